/*
 * Wraps an AirPlug connection so a client can post English-language messages to a single
 * whiteboard and keep track of the triggers it registers. Init must run before the send,
 * connection and trigger methods, because they all use plug, which Init creates from the CNS
 * address, whiteboard and port in Config. Subclasses override acceptMessage to handle triggered
 * messages; the base returns null. Close destroys plug only if Init has created it.
 */
using System;
using System.Collections.Generic;
using AirPlug;

namespace AirPlugUtility
{
    public class AirPlugCommunicator : AirPlug.MessageAcceptor 
    {
        private string PUBLISHING;
        private string MY_NAME;
        private string CNS;
        private string WB;
        private int PORT;
        private System.Collections.ArrayList triggers;
        private AirPlug.AirPlug plug;

        /// <summary>
        /// Leaves PUBLISHING and MY_NAME null, though they are later used as the default message
        /// type and as the client name passed to AirPlug in Init.
        /// </summary>
        public AirPlugCommunicator()
        {
            triggers = new System.Collections.ArrayList();
        }

        public void Close()
        {
            if( plug != null )
                plug.destroy();
        }

        public AirPlugCommunicator(string publishing, string my_name)
        {
            PUBLISHING = publishing;
            MY_NAME = my_name;
            triggers = new System.Collections.ArrayList();
        }

        public bool Init()
        {
            Config config = new Config();
            
            CNS = config.CNS_ADDRESS;
            WB = config.WHITE_BOARD;
            PORT = config.CNS_PORT;
            
            plug = new AirPlug.AirPlug(MY_NAME, CNS, PORT, this);

            // plug stays assigned even when init fails, so Close still destroys it.
            if( !plug.init() ) {
				System.Console.WriteLine( "Fail to connect to CNS." );
                return false;
			}

            return true;
        }

        /// <summary>
        /// Uses PUBLISHING as the message type, while the overload below takes the type explicitly;
        /// both return postMessage's result.
        /// </summary>
        public bool sendMessage(string messageContent)
        {
            Message message = new Message(MY_NAME, WB, PUBLISHING);
            message.language = "English";
            message.content = messageContent;
            return plug.postMessage(WB, message, "");
        }

        public bool sendMessage(string messageContent, string type)
        {
            Message message = new Message(MY_NAME, WB, type);
            message.language = "English";
            message.content = messageContent;
            return plug.postMessage(WB, message, "");
        }

        public virtual Message acceptMessage(Message message)
        {
            return null;
        }

        public bool openTwoWayConnectionTo( string name )
        {
            return plug.openTwoWayConnectionTo(name);
        }

        /// <summary>
        /// The returned id is also kept in triggers, so removeAllTriggers can remove them later.
        /// </summary>
        public string addTrigger(string whiteboard, string type, bool allowSelfTriggering)
        {
            string id = plug.addTrigger(whiteboard, type, allowSelfTriggering);
            triggers.Add(id);

            return id;
        }

        public void removeAllTriggers()
        {
            // Loops over a ToArray copy because removing from the ArrayList while enumerating it
            // directly would throw.
            foreach(string id in triggers.ToArray())
            {
                plug.removeTrigger(id);
                triggers.Remove(id);
            }
        }
    }

}
