// Stand-in for the optical marker camera's SDK (002's COM classes), as managed classes of the
// same names, for where there is no COM. One camera; each line of standard input is one frame,
// "x1 y1 [x2 y2 ...]" marker positions. Once the input has ended the last frame repeats.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace QuataDor
{
    public delegate void _INPCameraEvents_FrameAvailableEventHandler(NPCamera pCamera);
    public delegate void _INPCameraCollectionEvents_DeviceArrivalEventHandler(NPCamera pCamera);
    public delegate void _INPCameraCollectionEvents_DeviceRemovalEventHandler(NPCamera pCamera);

    /// <summary>
    /// The cameras present. Enum finds the one camera and raises DeviceArrival for it the first
    /// time; this camera is never removed.
    /// </summary>
    public class NPCameraCollectionClass : IEnumerable
    {
        public event _INPCameraCollectionEvents_DeviceArrivalEventHandler DeviceArrival;
        public event _INPCameraCollectionEvents_DeviceRemovalEventHandler DeviceRemoval;
        private readonly ArrayList cameras = new ArrayList();

        public void Enum()
        {
            if (cameras.Count > 0)
                return;
            NPCamera camera = new NPCamera(1);
            cameras.Add(camera);
            if (DeviceArrival != null)
                DeviceArrival(camera);
        }

        public IEnumerator GetEnumerator()
        {
            return cameras.GetEnumerator();
        }
    }

    /// <summary>
    /// Start reads frames from standard input on a thread of its own and raises FrameAvailable
    /// for each on the thread that started the camera, through its message loop, at most 120
    /// frames a second.
    /// </summary>
    public class NPCamera
    {
        public event _INPCameraEvents_FrameAvailableEventHandler FrameAvailable;
        private readonly int serialNumber;
        private TextReader input;
        private volatile bool running;
        private NPCameraFrame current;

        public NPCamera(int serialNumber)
        {
            this.serialNumber = serialNumber;
        }

        public int SerialNumber
        {
            get { return serialNumber; }
        }

        public void Open()
        {
            input = Console.In;
        }

        public void Close()
        {
            input = null;
        }

        public void Start()
        {
            // A window of this thread's own carries each frame into its message loop.
            Control loop = new Control();
            IntPtr handle = loop.Handle;
            TextReader reader = input;
            running = true;
            Thread t = new Thread(() => readFrames(reader, loop));
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            running = false;
        }

        private void readFrames(TextReader reader, Control loop)
        {
            string last = null;
            try
            {
                while (running && reader != null)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                        line = last;
                    if (line == null)
                        break;
                    last = line;
                    NPCameraFrame frame = NPCameraFrame.parse(line);
                    loop.Invoke((MethodInvoker)delegate
                    {
                        current = frame;
                        if (running && FrameAvailable != null)
                            FrameAvailable(this);
                    });
                    Thread.Sleep(1000 / 120 + 1);
                }
            }
            catch (Exception)
            {
                // the window that took the frames is gone
            }
        }

        /// <summary>
        /// The frame that was last made available, once; null when it was taken already.
        /// </summary>
        public NPCameraFrame GetFrame(int lTimeout)
        {
            NPCameraFrame frame = current;
            current = null;
            return frame;
        }

        public void DrawFrame(NPCameraFrame pFrame, int hwnd)
        {
            Control target = Control.FromHandle(new IntPtr(hwnd));
            if (target == null)
                return;
            using (Graphics g = target.CreateGraphics())
            using (SolidBrush brush = new SolidBrush(Color.White))
            {
                g.Clear(Color.Black);
                for (int i = 0; i < pFrame.Count; i++)
                {
                    NPObject o = pFrame.Item(i);
                    g.FillEllipse(brush, (float)(double)o.X - 4, (float)(double)o.Y - 4, 8, 8);
                }
            }
        }
    }

    public class NPCameraFrame
    {
        private readonly ArrayList objects = new ArrayList();

        internal static NPCameraFrame parse(string line)
        {
            NPCameraFrame frame = new NPCameraFrame();
            string[] values = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i + 1 < values.Length; i += 2)
                frame.objects.Add(new NPObject(double.Parse(values[i], CultureInfo.InvariantCulture),
                    double.Parse(values[i + 1], CultureInfo.InvariantCulture)));
            return frame;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public NPObject Item(int a_vlIndex)
        {
            return (NPObject)objects[a_vlIndex];
        }

        /// <summary>
        /// A managed frame holds nothing to release.
        /// </summary>
        public void Free()
        {
        }
    }

    public interface INPObject
    {
        object X { get; }
        object Y { get; }
    }

    /// <summary>
    /// One marker seen in a frame, in camera pixels.
    /// </summary>
    public class NPObject : INPObject
    {
        private readonly double x;
        private readonly double y;

        public NPObject(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public object X
        {
            get { return x; }
        }

        public object Y
        {
            get { return y; }
        }
    }

    public interface INPSmoothing
    {
        int Amount { get; set; }
    }

    public class NPSmoothingClass : INPSmoothing
    {
        public int Amount { get; set; }
    }
}
