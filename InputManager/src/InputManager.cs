/*
 * Console entry point that connects the communicator, asks WB1 for finger-shape, wrist-position
 * and calibration-status triggers, then keeps the process running. Analysis and forwarding of the
 * triggers happen in the communicator's acceptMessage override, not here.
 */
using System;
using System.Threading;

using AirPlug;
using AirPlugUtility;

using System.Windows.Forms;

namespace QuataDorCapture
{
    class InputManager
    {
        const string PUBLISHING = "input.manager";
        const string MY_NAME = "input_manager";
        static PlugCommunicator plug;

        
        [STAThread]
        static void Main(string[] args)
        {
            
            plug = new PlugCommunicator(PUBLISHING, MY_NAME);

            // A failed Init is the only case that stops startup; the return is what ends Main.
            if (!plug.Init())
            {
                Console.WriteLine("Fail to connect to CNS.");
                Application.Exit();
                return;
            }


            // A failed two-way connection is only reported, and trigger registration is still
            // attempted.
            if (!plug.openTwoWayConnectionTo("WB1"))
            {
                Console.WriteLine("Could not open callback connection to WB1...");
            }

            //
            // register for the triggers
            //
            if (plug.addTrigger("WB1", "input.shape.fingers", false).Length == 0)
            {
                Console.WriteLine("Could not register for messages of type input.shape.fingers...");
            }
            else
            {
                Console.WriteLine("Listening for messages of type input.shape.fingers...");
            }

            // An empty array from addTrigger is treated as a failed registration.
            if (plug.addTrigger("WB1", "input.position.wrist", false).Length == 0)
            {
                Console.WriteLine("Could not register for messages of type input.position.wrist...");
            }
            else
            {
                Console.WriteLine("Listening for messages of type input.position.wrist...");
            }

            // Its result is not checked, and acceptMessage passes this message type to no
            // analysis.
            plug.addTrigger("WB1", "input.position.wrist.calibration.status", false);

            //
            // message loop
            //
            while (true)
            {
                // Main only sleeps forever, so the process keeps running.
                Thread.Sleep(1000);
            }
        }
    }
}
