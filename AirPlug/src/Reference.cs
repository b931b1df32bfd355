/*
 * Points at another message by its id, stored, type, sender and posted time, read from or written
 * to the attributes of a reference element.
 */
using System.Xml;

namespace AirPlug
{
	/// <summary>
	/// A reference to another piece of information, usually a message.
	/// </summary>
	public class Reference : BaseObject
	{
		public string id = "";
		public string stored = "";
		public string type = "";
		public string from = "";
		public Time postedTime;
		
		public Reference()
		{
		}
		
		public Reference(XmlElement node) {
			
			id = node.GetAttribute("id");
			stored = node.GetAttribute("stored");
			type = node.GetAttribute("type");
			from = node.GetAttribute("from");
			// The sec and msec attributes are read from this same reference element.
			postedTime = new Time(node);
		}

		public Reference(Message msg) {

			if(msg == null)
				return;
			id = msg.id;
			stored = msg.stored;
			type = msg.type;
			from = msg.from;
			postedTime = msg.postedTime;
		}

		public override string toXML() {
			
			// Without a posted time, for example when built from a null message, only an empty
			// reference element is written.
			if(postedTime == null)
				return "<reference />";
			
		
			
			string args = "id=\"" +  Utils.xmlStringEncode(id) + "\" stored=\""
				+  Utils.xmlStringEncode(stored) + "\" type=\"" +  Utils.xmlStringEncode(type) + "\" from=\""
				+  Utils.xmlStringEncode(from) + "\"";
		
		    return postedTime.toXML("reference",args) + "\n";
		
		}
	}
}
