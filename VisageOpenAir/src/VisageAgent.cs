/*
 * Connects to a message hub through AirPlug, listens on a whiteboard for speech-markup and
 * pointing messages, and turns them into Operation objects that a player pulls one at a time.
 * acceptMessage is the entry point for incoming messages. Speech messages have their XML flattened
 * by traverseCastCommand into text with BOOKMARK marks, are stamped with the time and are
 * enqueued. Pointing messages only update the pointing state, which the next flattening reads.
 * getNextOperation drains the queue, and stop destroys the plug that start created, so it must
 * follow start.
 */
using System;
using System.Xml;
using AirPlug;

namespace VisageOpenAir
{
    /// <summary>
    /// acceptMessage produces only Speak and getNextOperation only Null; the other values are not
    /// set here.
    /// </summary>
    public enum PlayerCommand {
        Null,
        Wave,
        Stop,
        Speak,
        Gesture
    }

    /// <summary>
    /// Holds the side named by the last pointing message; it starts idle and no message sets it
    /// back to idle.
    /// </summary>
    public enum PointingState {
        idle,
        right,
        left
    }
	public class VisageAgent : MessageAcceptor
	{
        public const String VERSION = "0.0.0.3";
        public const String MY_NAME = "Visage";
        /// <summary>
        /// Both trigger types are registered on the whiteboard in start and matched again in
        /// acceptMessage.
        /// </summary>
        public const String TRIGGER_CAST = "output.speech.text.absmarked";
        public const String TRIGGER_POINTING = "input.action.pointing";

        /// <summary>
        /// These defaults are overwritten by the constructor with the values from Config.
        /// </summary>
        public String CNS_ADDRESS = "10.228.144.94";
        public int CNS_PORT = 10000;
        public String WB = "WB1";

        /// <summary>
        /// Filled by the message callback and drained by getNextOperation, possibly from different
        /// threads, so the queue is a synchronized one.
        /// </summary>
        private System.Collections.Queue operations = System.Collections.Queue.Synchronized(new System.Collections.Queue());
        private PointingState state = PointingState.idle;
        private AirPlug.AirPlug plug = null;
        [STAThread()]
		private static void Main(String[] args)
		{
            VisageAgent agent = new VisageAgent();
            agent.start();
            // All work happens when messages arrive, so Main only keeps the process alive.
            while (true)
                System.Threading.Thread.Sleep(100);
		}

        public VisageAgent() 
        {
            Config conf = new Config();
            CNS_ADDRESS = conf.CNS_ADDRESS;
            CNS_PORT = conf.CNS_PORT;
            WB = conf.WHITE_BOARD;
        }

        public void start() {
            // The agent passes itself as the acceptor, which is how incoming messages reach
            // acceptMessage.
            plug = new AirPlug.AirPlug(MY_NAME, CNS_ADDRESS, CNS_PORT, this);
            // On a failed init, start returns before any trigger is registered.
            if(!plug.init()) {
                System.Console.WriteLine("Fail to connect to CNS.");
                System.Windows.Forms.Application.Exit();
                return;
            }

            // A failed two-way connection is only logged; trigger registration still goes ahead.
            if (!plug.openTwoWayConnectionTo(WB))
            {
                System.Console.WriteLine("Could not open callback connection to " + WB + "...");
            }

            // An empty array from addTrigger is taken as a failed registration.
            if (plug.addTrigger(WB, TRIGGER_CAST, false).Length == 0) {
                System.Console.WriteLine("Could not register for messages of type " + TRIGGER_CAST);
            }
            else {
                System.Console.WriteLine("Listening for messages of type " + TRIGGER_CAST);
            }

            if (plug.addTrigger(WB, TRIGGER_POINTING, false).Length == 0)
            {
                System.Console.WriteLine("Could not register for messages of type " + TRIGGER_POINTING);
            }
            else
            {
                System.Console.WriteLine("Listening for messages of type " + TRIGGER_POINTING);
            }

            System.Console.WriteLine("Plug initialized......");
        }

        /// <summary>
        /// Never returns null: on an empty queue it returns a new Operation with command Null, null
        /// text and timestamp 0, so callers can poll without blocking.
        /// </summary>
        public Operation getNextOperation() {
            Operation op = new Operation();
            if (operations.Count == 0)
            {
                op.command = PlayerCommand.Null;
            }
            else
            {
                op = (Operation)operations.Dequeue();
            }
            return op;
        }

        public void stop() {
            plug.destroy();
        }

        /// <summary>
        /// Depth-first walk that threads the growing string through each call. For example, with
        /// state left, &lt;gesture&gt;&lt;phrase&gt;Hi&lt;/phrase&gt;&lt;/gesture&gt; gives
        /// "&lt;BOOKMARK MARK='left'/&gt;Hi": the gesture adds the mark before its children, then
        /// the phrase adds its text. With state idle, no mark is added.
        /// </summary>
        private String traverseCastCommand(XmlElement node, String output)
        {
            if (node.LocalName.Equals("gesture"))
            {
                if (state == PointingState.left)
                {
                    output += "<BOOKMARK MARK='left'/>";
                    
                }
                else if (state == PointingState.right)
                {
                    output += "<BOOKMARK MARK='right'/>";
                }
             }
            XmlNodeList children = node.ChildNodes;
            
            for (int i = 0; i < children.Count; ++i)
            {
                // Only a phrase's own text nodes contribute text; comment nodes are skipped.
                if (children[i].NodeType == XmlNodeType.Element )
                {
                    // The result is assigned back because strings are immutable and each call
                    // returns the extended copy.
                    output = traverseCastCommand((XmlElement)children[i], output);
                }
                else if (children[i].NodeType == XmlNodeType.Text && node.LocalName.Equals("phrase"))
                {
                    output += children[i].Value;
                }
            }

            return output;
        }

        public Message acceptMessage(Message message)
        {
            Message triggerMessage = MessageProcessor.getTriggerMessage(message);

                if (triggerMessage.type.Equals(TRIGGER_CAST))
                {
                    if (triggerMessage.obj != null)
                    {
                        Operation op = new Operation();

                        // The payload is cast to RawXML, so any other object type throws here.
                        XmlElement cmd = ((RawXML)triggerMessage.obj).xml;

                        op.command = PlayerCommand.Speak;
                        // The mark reflects the pointing state at the moment this message is
                        // handled.
                        op.text = traverseCastCommand(cmd, "");
                        op.timestamp = Utils.getTime();

                        operations.Enqueue(op);
                    }
                    else
                    {
                        System.Console.WriteLine("Got a null.");
                    }
                }
                else if (triggerMessage.type.Equals(TRIGGER_POINTING))
                {
                    // Content other than right or left leaves the state unchanged.
                    if (triggerMessage.content.Equals("right"))
                    {
                        state = PointingState.right;
                    }
                    else if (triggerMessage.content.Equals("left"))
                    {
                        state = PointingState.left;
                    }
                }
            // Always returns null, whatever the message type.
            return null;
        }
	}
}
