/*
 * Connects to a CNS at the address given as the first argument, or a built-in default, on port
 * 10000. It then opens a two-way connection to WB1, registers a trigger for Visage.Action
 * messages, and posts a "WAVE" message of that type every 200 ms forever. Only a failed init ends
 * the program; the other failures are just printed. Triggered messages arrive through
 * acceptMessage.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace AirPlug
{
    class Tester : MessageAcceptor
    {
        int counter = 0;

        [STAThread]
        static void Main(string[] args)
        {
            Tester tester = new Tester();
			
            AirPlug plug = new AirPlug("Tester", args.Length > 0 ? args[0] : "203.0.113.10", 10000, tester);
			
            bool result = plug.init();
			if( ! result ) {
				System.Console.WriteLine( "Fail to connect to CNS." );
				Application.Exit();
				return;
			}
			
			result = plug.openTwoWayConnectionTo("WB1") ;
			if( ! result ) {
				System.Console.WriteLine("Could not open callback connection to WB1...");
			}
			
			// An empty trigger id counts as a failed registration.
			result = plug.addTrigger("WB1", "Visage.Action", false).Length != 0;
			if( ! result ) {
				System.Console.WriteLine("Could not register for messages of type Visage.Action...");
			} else {
				System.Console.WriteLine("Listening for messages of type Visage.Action...");
			}

			while(true)
			{
				Message msg = new Message("Tester2", "WB1", "Visage.Action");
				msg.content = "WAVE";
				msg.language = "English";
				plug.postMessage("WB1", msg, "");
				System.Threading.Thread.Sleep(200);
				
			}
        }

        /// <summary>
        /// Prints a running count of received messages, then returns the message unchanged.
        /// </summary>
        public Message acceptMessage(Message message)
        {
            System.Console.WriteLine( counter.ToString() + ". Accepted a regiestered message. " );
            counter++;
            return message;
        }

    }
}
