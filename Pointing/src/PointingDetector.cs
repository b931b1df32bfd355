/*
 * Reads positions from a MotionStar tracker in an endless loop and turns them into "right" or
 * "left" pointing messages posted through AirPlug. Main connects to the CNS using Config values,
 * then compares the first two readings of the first sensor against thresholds. It tracks a Status
 * so that each direction is posted once when entered, not on every sample. acceptMessage is the
 * MessageAcceptor callback handed to AirPlug and returns each message unchanged.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using AirPlug;
using MotionCapture;
using Message = AirPlug.Message;

namespace Pointing {
    enum Status { idle, pointingRight, pointingLeft };
    
    class PointingDetector : MessageAcceptor {

        const string PUBLISHING = "input.action.pointing";
        const string MY_NAME = "Pointing";

        [STAThread]
        static void Main(string[] args) {
            // instance of the message processor
            PointingDetector detector = new PointingDetector();

            // receiving the CNS information (IP, port number)
            Config info = new Config();
            string cnsAddress = info.CNS_ADDRESS;
            String whiteBoard = info.WHITE_BOARD;
            int portnum = info.CNS_PORT;

            // Last reported state; a message is posted only when the new direction differs from
            // it, so repeated samples stay silent.
            Status myStatus = Status.idle;

            MotionStar motionStar = new MotionStar(args.Length > 0 ? args[0] : "10.228.144.95");
            // Initialization happens before the loop's single_shot calls.
            motionStar.initialize();

            // connecting to AirPlug
            AirPlug.AirPlug plug = new AirPlug.AirPlug(MY_NAME, cnsAddress, portnum, detector);
            // connecting to cns module
            if (plug.init() == false)
            {
                // if it fail to connect, quit
                Console.WriteLine("Fail to connect to CNS.");
                Application.Exit();
                return;
            }

            // One message object is reused for every post; only its content changes.
            Message msg = new Message(MY_NAME, whiteBoard, PUBLISHING);
            msg.language = "English";

            while (true)
            {
                MC_Data data = motionStar.single_shot();
                // At 10 or above the status resets to idle without posting, so the next left or
                // right reading is reported again even if it matches the previous one.
                if (data.data[0][1] >= 10)
                {
                    //plane close; idle state
                    myStatus = Status.idle;
                }
                else
                {
                    // Readings between 50 and 55 match neither branch and keep the current status;
                    // for example, 52 after 56 stays pointingRight and posts nothing.
                    if (data.data[0][0] >= 55.0f)
                    {//pointing right state
                        if (myStatus != Status.pointingRight)
                        {
                            msg.content = "right";
                            myStatus = Status.pointingRight;

                            Console.Write("right");
                            Console.WriteLine(plug.postMessage("WB1", msg, ""));
                        }
                    }
                    else if (data.data[0][0] <= 50.0f)
                    {//pointing left state
                        if (myStatus != Status.pointingLeft)
                        {
                            msg.content = "left";
                            myStatus = Status.pointingLeft;

                            Console.Write("left");
                            Console.WriteLine(plug.postMessage("WB1", msg, ""));
                        }
                    }
                    // Pauses 200 ms after each reading below the threshold on the second value.
                    Thread.Sleep(200);
                }
            }
        }


        // called by airplug in every request
        public Message acceptMessage(Message message)
        {
            // code for processing message
            Console.WriteLine("Accepted a regiestered message. ");

            // return the same message (no processing)
            return message;
        }
    }
}
