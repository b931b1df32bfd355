// Stand-in for the 3D input device library: the device is not here, so each GetDeviceData takes
// the next line of standard input, "alpha beta" in degrees; once the input has ended the last
// reading repeats.
using System;
using System.Globalization;
using System.IO;

namespace TKINPUTU9Lib
{
    /// <summary>
    /// One reading of the device's two angles.
    /// </summary>
    public struct TTK3DISTATE
    {
        public double Alpha;
        public double Beta;
    }

    public class Tk3dInputU9Class
    {
        private TextReader sensor;
        private TTK3DISTATE last;

        public void CreateDevice()
        {
            sensor = Console.In;
        }

        /// <summary>
        /// The readings are taken at GetDeviceData; there is nothing to gather beforehand.
        /// </summary>
        public void Poll(int device)
        {
        }

        public void GetDeviceData(int device, ref TTK3DISTATE state)
        {
            string line = sensor.ReadLine();
            if (line != null)
            {
                string[] values = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length >= 2)
                {
                    last.Alpha = double.Parse(values[0], CultureInfo.InvariantCulture);
                    last.Beta = double.Parse(values[1], CultureInfo.InvariantCulture);
                }
            }
            state = last;
        }
    }
}
