/*
 * Samples two readings, Alpha and Beta, from the Tk3dInputU9 device every 20 ms and keeps the last
 * ten of each in sliding windows. It compares how much each one varies to classify head movement
 * as a shake or a nod. Each change of classification is posted to WB1 through AirPlug on the
 * head-action topic. A second thread posts "none" once no movement has been seen for RESET_TIME.
 * Both threads share the last-detection time and the current state, always under one mutex. The
 * AirPlug connection must succeed before either thread sends anything.
 */
using System;
using AirPlug;
using TKINPUTU9Lib;
using System.Windows.Forms;
using Message = AirPlug.Message;



namespace MotionSensor
{
    /// <summary>
    /// State "no" is posted as "shake", "yes" as "nod", and "none" as "none".
    /// </summary>
    enum HeadMovementState
    {
        none,
        yes,
        no
    }



    class Motion : MessageAcceptor
    {
        /// <summary>
        /// Ten samples at 20 ms each cover roughly the last 200 ms of movement.
        /// </summary>
        private const int   WINDOW_SIZE = 10;
        private const double SHAKE_THRESHOLD = 4.0;
        private const double NOD_THRESHOLD = 0.25;
        private const int   SAMPLING    = 20;

        /// <summary>
        /// Milliseconds with no detection before the state returns to none. Because the check runs
        /// every 500 ms, the reset arrives between 1500 and about 2000 ms.
        /// </summary>
        private const int   RESET_TIME = 1500;


        private const String WB = "WB1";
        private const String PUBLISHING = "input.action.head";

        #region about process and module

        private const String   MY_NAME = "HeadMovement";
        private const String   VERSION = "0.0.0.1";
        #endregion

        /// <summary>
        /// Read and written by both the sampling loop and resetTimer, only while mut is held.
        /// </summary>
        private static long lastUpdate = 0;
        private static HeadMovementState headState = HeadMovementState.none;
        private static System.Threading.Mutex mut = new System.Threading.Mutex();


        [STAThread]
        static void Main(string[] args)
        {
            DoubleQueue alphaQue = new DoubleQueue(WINDOW_SIZE);
            DoubleQueue betaQue = new DoubleQueue(WINDOW_SIZE); 

            Tk3dInputU9Class device = new Tk3dInputU9Class();
            TTK3DISTATE state = new TTK3DISTATE();

            device.CreateDevice();

            device.Poll(0);


            Motion motion = new Motion();

            Config conf = new Config();
            // The static plug is set here before the reset thread starts, because resetTimer posts
            // through it.
            plug = new AirPlug.AirPlug(MY_NAME, conf.CNS_ADDRESS, conf.CNS_PORT, motion);


            if (!plug.init())
            {

                Console.WriteLine("Fail to connect to CNS.");
                Application.Exit();
                return;
            }
            Console.WriteLine("Connected to server.");
            Console.WriteLine("Waiting for sensor to be initilized...");
            System.Threading.Thread.Sleep(3000);
            Console.WriteLine("Ok");




            System.Threading.Thread t = new System.Threading.Thread(resetTimer);
            t.Start();


            while (true)
            {
                System.Threading.Thread.Sleep(SAMPLING);
                device.GetDeviceData(0, ref state);
                alphaQue.enqueue(state.Alpha);
                betaQue.enqueue(state.Beta);
                double deviationA = alphaQue.getDeviation();
                double deviationB = betaQue.getDeviation();

                // Both spreads under 0.1 means the head is still, so the sample is skipped and the
                // state is left unchanged.
                if (deviationA < 0.1 && deviationB < 0.1)
                {
                    continue;
                }
                // Alpha spread over beta spread. For example, 2.0 / 0.4 = 5 is above SHAKE_THRESHOLD
                // and counts as a shake, and 0.05 / 0.5 = 0.1 is below NOD_THRESHOLD and counts as a
                // nod.
                // A zero beta spread with alpha at 0.1 or more gives infinity, which also counts
                // as a shake.
                double ratio = deviationA / deviationB;
                mut.WaitOne();
                // Ratios from 0.25 to 4.0 inclusive change neither the state nor lastUpdate.
                if (!Double.IsNaN(ratio))
                {
                    if (ratio > SHAKE_THRESHOLD)
                    {
                        // The timestamp is refreshed on every shake sample, so continued shaking
                        // holds off the reset. A message is sent only when the state changes.
                        lastUpdate = getTime();
                        if (headState != HeadMovementState.no)
                        {
                            Console.Write("Head shake......");
                            headState = HeadMovementState.no;
                            Message msg = new Message(MY_NAME, WB, PUBLISHING);
                            msg.language = "English";
                            msg.content = "shake";
                            System.Console.WriteLine(plug.postMessage(WB, msg, ""));
                        }
                    }
                    else if (ratio < NOD_THRESHOLD)
                    {
                        lastUpdate = getTime();
                        if (headState != HeadMovementState.yes)
                        {
                            Console.Write("Head nod......");
                            headState = HeadMovementState.yes;
                            Message msg = new Message(MY_NAME, WB, PUBLISHING);
                            msg.language = "English";
                            msg.content = "nod";
                            System.Console.WriteLine(plug.postMessage(WB, msg, ""));
                        }
                    }
                }
                mut.ReleaseMutex();
            }
        }
        static AirPlug.AirPlug plug = null;
        /// <summary>
        /// Logs the incoming message and returns it unchanged.
        /// </summary>
        public Message acceptMessage(Message message)
        {
            Console.WriteLine("Accepted a regiestered message. ");
            return message;
        }
        private static void resetTimer()
        {
            while (true)
            {
                mut.WaitOne();
                // Example: lastUpdate 10000 and now 11600 gives a gap of 1600, which is at least
                // 1500, so "none" is posted once. Later passes skip this because the state is
                // already none.
                if (getTime() - lastUpdate >= RESET_TIME && headState != HeadMovementState.none)
                {
                    Console.Write("Normal......");

                    headState = HeadMovementState.none;

                    Message msg = new Message(MY_NAME, WB, PUBLISHING);
                    msg.language = "English";
                    msg.content = "none";
                    System.Console.WriteLine(plug.postMessage(WB, msg, ""));
                }
                mut.ReleaseMutex();
                // The sleep happens after releasing the mutex, so the sampling loop is not blocked
                // during the wait.
                System.Threading.Thread.Sleep(500);

            }
        }

        private static long getTime()
        {
            // Only differences between calls are used, so any fixed base gives correct gaps.
            DateTime dt = new DateTime(1970, 1, 1);
            dt = dt.ToLocalTime();
            return (long)(DateTime.Now - dt).TotalMilliseconds;
        }
    }

    /// <summary>
    /// A fixed-capacity window of doubles that fills in order, then drops the oldest value on each
    /// new one.
    /// </summary>
    class DoubleQueue
    {
        double[] queue;
        int count = 0;
        public DoubleQueue(int max)
        {
            queue = new double[max];
        }

        public void enqueue(double d)
        {
            if (count <= queue.Length - 1)
            {
                queue[count] = d;
                count++;
            }
            else
            {
                // Example: with capacity 3 holding [1,2,3], enqueuing 4 shifts the values left and
                // gives [2,3,4].
                for (int i = 0; i < queue.Length - 1; i++)
                {
                    queue[i] = queue[i + 1];
                }
                queue[queue.Length - 1] = d;
            }
        }

        public double getAvg()
        {
            double ans = 0.0;
            for (int i = 0; i < count; i++)
            {
                ans += queue[i];
            }
            // With count 0 this is 0/0, which is NaN. Main always enqueues before reading.
            return ans / count;
        }

        public double getDeviation()
        {
            double ans = 0.0;
            double avg = getAvg();
            for (int i = 0; i < count; i++)
            {
                double diff = queue[i] - avg;
                ans += diff*diff;
            }
            // Population standard deviation, dividing by count. Example: [1,3] has average 2,
            // squared differences summing to 2, and 2/2 = 1, so the result is 1.
            return Math.Sqrt(ans / count);
        }
    }

}
