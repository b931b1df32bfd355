/*
 * Describes one message type to route to a whiteboard, written as a trigger element for
 * AirPlug.sendTriggers. Its retrieveXML text is not part of that element; sendTriggers gathers it
 * into a separate retrieves block.
 */
namespace AirPlug
{
	/// <summary>
	/// Holds a trigger for a message to an other system.
	/// </summary>
	public class Trigger : BaseObject
	{
		
		/// <summary>
		/// The type of messages to accept.
		/// </summary>
		public string type;
		
		/// <summary>
		/// The whiteboard that needs to receives the matching messages
		/// </summary>
		public string whiteboard;
		
		/// <summary>
		/// Whether to send the messages of the same type as this trigger.
		/// </summary>
		public bool allowSelfTriggering;
		
		/// <summary>
		/// The header for a message that is triggered for when this trigger happens.
		/// </summary>
		public string retrieveXML;
		
		/// <summary>
		/// Creates a trigger ready to be converted into XML.
		/// </summary>
		/// <param name="whiteboard">the whiteboard to send the matching messages to</param>
		/// <param name="type">the type of messages to accept.</param>
		public Trigger(string whiteboard, string type)
		{
			this.whiteboard = whiteboard;
			this.type = type;
			// Set to an empty string rather than left null because sendTriggers reads its Length.
			retrieveXML = "";
		}
		
		
		/// <summary>
		/// Creates a trigger ready to be converted into XML.
		/// </summary>
		/// <param name="whiteboard">The whiteboard to send the matching messages to.</param>
		/// <param name="type">The type of message to accept.</param>
		/// <param name="retrieveXML">The trigger sent in the message is a query.</param>
		public Trigger(string whiteboard, string type, string retrieveXML)
		{
			this.whiteboard = whiteboard;
			this.type = type;
			this.retrieveXML = retrieveXML;
		}
		
		public override string toXML() {
			// The allowselftriggering attribute appears only when the flag is set. The whiteboard
			// is written as the from attribute.
			if(allowSelfTriggering)
				return "<trigger allowselftriggering=\"yes\" from=\"" + Utils.xmlStringEncode(whiteboard)
					+ "\" type=\"" +  Utils.xmlStringEncode(type) + "\" />\n";
			else
				return "<trigger from=\"" + Utils.xmlStringEncode(whiteboard)
					+ "\" type=\"" +  Utils.xmlStringEncode(type) + "\" />\n";
		
		}
	}
}
