/*
 * Wraps Communicator with the calls an application uses: posting messages, opening reply
 * connections and keeping a list of triggers registered with AIRCentral. Every trigger change
 * rebuilds the whole list into one XML registration and posts it as an AIR.Subscribe message, so
 * AIRCentral always gets a full copy, not a change. Incoming messages reach the MessageAcceptor
 * given to the constructor through Communicator.receiveMessage. init must succeed before any call
 * here that sends.
 */
namespace AirPlug
{
	/// <summary>
	/// This is the basic interface to one's application to communicate with the AIR network.
	/// </summary>
	public class AirPlug : Communicator
	{
		/// <summary>
		/// When true, NetMessageProtocol.receiveMessage prints each received message as XML.
		/// </summary>
		static public bool DEBUG = false;
		/// <summary>
		/// The version number of this component.
		/// </summary>
		static public string VERSION = "0.0.0.6";
		
		/// <summary>
		/// This holds registered triggers.
		/// </summary>
		private ObjectDictionary triggers = new ObjectDictionary();
		
		/// <summary>
		/// Create an AirPlug object.
		/// </summary>
		/// <param name="name">The name of this application. This should be unique in the AIR network.</param>
		/// <param name="cnsHost">The IP address of CNS</param>
		/// <param name="cnsPort">The port number of CNS</param>
		/// <param name="messageAcceptor">The object that handles the incoming messages.
		/// (This object must have a function "acceptMessage")</param>
		public AirPlug(string name, string cnsHost, int cnsPort, MessageAcceptor messageAcceptor) : base(name, cnsHost,cnsPort)
		{
			
			// Set after the base constructor has run. Communicator.receiveMessage hands non-ping
			// messages to this object; if it is null, Communicator.acceptMessage is used instead,
			// and that answers nothing.
			this.messageAcceptor = messageAcceptor;
		}
		
		
		
		/// <summary>
		/// Sends a message to AIR.
		/// For example, if you want to broadcast a "MEETING_LOG" to CAMS (Collaborative Meeting Adaptation System), just set the "whiteboard" argument as "AIRCentral", 
		/// and the message type should be "AIR.Broadcast". 
		/// If you want to send request it directly to CAMS, in this case, you have to know the IP address of CAMS, and you have to open a connection to CAMS by
		/// calling "openTwoWayConnectionTo" function, and then you can send a request message to CAMS, the message type can be "CAMS.Add". Then CAMS will reply to your message.
		/// </summary>
		/// <param name="whiteboard">The name of the receiver.
		/// For broadcast, this should be "AIRCentral".</param>
		/// <param name="msg">The message that you want to send.</param>
		/// <param name="cc">You can leave this as "".</param>
		/// <returns>"true" if it is accepted,
		/// "false" otherwise.</returns>
		public bool postMessage(string whiteboard, Message msg, string cc)
		{
			// A null cc throws here, so callers pass an empty string when there is none. A
			// non-empty value overwrites any cc already on the message.
			if(cc.Length >0)
				msg.cc = cc;
			// The posted time is stamped again at send time, replacing whatever the message was
			// built with.
			msg.postedTime = new Time();
			
			// True only when the receiver answers with a RECEIVE_ACCEPT message; no reply or any
			// other reply type gives false.
			return sendMessage(whiteboard, msg);
		}
	
		
		/// <summary>
		/// This opens a connection to the specified component if there isn't one already.
		/// This is needed if you want to handle the replies to your messages.
		/// For example, let's say your application has already open connection
		/// to two components, "CAMS" and "MyWhiteboard".
		/// These are calls to openTwoWayConnectionTo.
		/// </summary>
		/// <param name="name">The name of the target component. </param>
		/// <returns>"true" if it connects to the component,
		/// "false" otherwise.</returns>
		public bool openTwoWayConnectionTo(string name)
		{
			// Passes this object as the receiver, so messages arriving on the new connection go
			// through Communicator.receiveMessage and then to the message acceptor.
			return openReceivingConnection(this, name);
		}
		
		
		/// <summary>
	    /// This registers the trigger with AIRCentral, which will start routing any messages
	    /// of the specified type to the whiteboard.  Messages that already are 
	    /// being handled in some way by AIR will not be routed to the whiteboard.
		/// For example, let's say that you want a response everytime "MEETING_LOG"
		/// message is sent. Use something like:
		/// <code>
		/// airclient.addTrigger( "myplayer_id", "MEETING_LOG");
		/// </code>
		/// You have to have a window in your application to receive this message.
		/// 
	    /// </summary>
		/// <param name="whiteboard">The name of the receiving whiteboard.</param>
		/// <param name="type">The type of the message.</param>
		/// <param name="allowSelfTriggering">Let this object to receive the messages sent by itself.</param>
		/// <returns></returns>
		public string addTrigger(string whiteboard, string type, bool allowSelfTriggering)
	    {
	        
			// The ID is the key into triggers and is what removeTrigger later takes.
			string id = Utils.generateID("trigger");
	        Trigger t = new Trigger(whiteboard, type);
			t.allowSelfTriggering = allowSelfTriggering;
			
			
	        // The trigger is stored before sending because sendTriggers serializes the whole
	        // dictionary. If AIRCentral rejects the new list, the trigger is removed and the
	        // smaller list is posted again, and the caller gets an empty string instead of an ID.
	        triggers.put(id, t);
	        if(!sendTriggers())
	        {
	            // remove trigger 
	            removeTrigger(id);
	            return "";
	        }
	        return id;		
		}
	    
		/// <summary>
		/// Rebuilds the full registration from every stored trigger, in the order they were first
		/// added, and posts it to replace what AIRCentral held. Trigger elements go into a triggers
		/// block and any non-empty retrieveXML strings into a following retrieves block. For
		/// example, two triggers with no retrieveXML give just a triggers block holding two trigger
		/// elements.
		/// </summary>
		public bool sendTriggers()
	    {
	        if ( triggers.getCount() == 0 )
	        {
	            return overwriteRegistration("<triggers>\n</triggers>\n");   // an empty list ends the registration.
	        }
	        
	        string mstr = "";

		    string retrieveString = "";
		
	        for(int i = 0; i < triggers.getCount(); i++)
	        {
	            Trigger t = (Trigger)triggers.get(i);
	            
				if(t!=null) {
		            mstr += t.toXML();
		            if(t.retrieveXML.Length >0)
					retrieveString += t.retrieveXML + "\n";
				}
	        }
		
	        mstr = "<triggers>\n" +  Utils.xmlIndent(mstr) + "</triggers>\n";
		    if(retrieveString.Length >0)
				mstr += "<retrieves>\n" +  Utils.xmlIndent(retrieveString) + "</retrieves>\n";
	        
	        return overwriteRegistration(mstr);
	    }
		
		/// <summary>
		///  overwrite or activate (or in the future completely delete?) an existing registration
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public bool overwriteRegistration(string xml)
	    {
	        // The XML travels as message content with language xml, so Message.toXML writes it
	        // unescaped inside the content element.
	        return postMessage("AIRCentral", new Message(compName, "AIRCentral", 
	                                                     "AIR.Subscribe", xml, "xml"), "");
	    }
		
		
		/// <summary>
		/// This removes the trigger given its ID which was returned by addTrigger function.
		/// </summary>
		/// <param name="id">The ID of the registered trigger.</param>
		/// <returns>"true" if successful,
		/// "false" otherwise.</returns>
		public bool removeTrigger(string id)
	    {
	        triggers.remove(id);
	        return sendTriggers();
	    }
	}
}
