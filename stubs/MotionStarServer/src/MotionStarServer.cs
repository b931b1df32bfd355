// Stand-in for the MotionStar tracker: answers on 127.0.0.1, TCP port 6000 and UDP port 5000, what
// 003's MotionStar sends (wake-up, statuses, setup, single shot, stop, shutdown). One sensor, at address 2; each single
// shot takes the next pose "x y z azimuth elevation roll" from its input, and repeats the last
// one once the input has ended.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MotionStarServer
{
    public class MotionStarServer
    {
        public const int PORT = 6000, UDP_PORT = 5000;
        const byte MSG_WAKE_UP = 0x0a, MSG_SHUT_DOWN = 0x0b, MSG_GET_STATUS = 0x65, MSG_SEND_SETUP = 0x66;
        const byte MSG_SINGLE_SHOT = 0x67, MSG_STOP_DATA = 0x69;
        const byte RSP_WAKE_UP = 0x14, RSP_SHUT_DOWN = 0x15, RSP_GET_STATUS = 0xc9, RSP_SEND_SETUP = 0xca;
        const byte RSP_STOP_DATA = 0xcd, DATA_PACKET = 0xd2, RSP_UNKNOWN = 0x32;
        const byte SENSOR = 2;
        const byte POSITION_ANGLE = 0x64; // 6 words of data in the high nibble, format 4 in the low

        /// <summary>
        /// Full scale of the positions; a count of 32767 stands for this many units.
        /// </summary>
        public const ushort SCALING = 144;

        private readonly TextReader poses;
        private float[] lastPose = new float[6];
        private byte format = POSITION_ANGLE;
        private TcpListener listener;
        private UdpClient udp;

        public MotionStarServer(TextReader poses)
        {
            this.poses = poses;
        }

        [STAThread]
        static void Main(string[] args)
        {
            new MotionStarServer(Console.In).start();
            Console.WriteLine("MotionStar stand-in on 127.0.0.1:" + PORT);
            Thread.Sleep(Timeout.Infinite);
        }

        public void start()
        {
            listener = new TcpListener(IPAddress.Loopback, PORT);
            listener.Start();
            Thread t = new Thread(acceptLoop);
            t.IsBackground = true;
            t.Start();
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, UDP_PORT));
            Thread u = new Thread(serveDatagrams);
            u.IsBackground = true;
            u.Start();
        }

        public void stop()
        {
            listener.Stop();
            udp.Close();
        }

        private void acceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Thread t = new Thread(() => serve(client));
                    t.IsBackground = true;
                    t.Start();
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        private void serve(TcpClient client)
        {
            NetworkStream ns = client.GetStream();
            try
            {
                byte[] header;
                while ((header = readBytes(ns, 16)) != null)
                {
                    byte[] body = readBytes(ns, (header[14] << 8) | header[15]);
                    if (body == null)
                        break;
                    byte[] packet = answer(header, body);
                    ns.Write(packet, 0, packet.Length);
                }
            }
            catch (IOException)
            {
                // the client went away
            }
            client.Close();
        }

        /// <summary>
        /// Each datagram is one command, header and data, answered with one datagram.
        /// </summary>
        private void serveDatagrams()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] datagram = udp.Receive(ref from);
                    byte[] header = new byte[16];
                    Array.Copy(datagram, header, 16);
                    byte[] body = new byte[datagram.Length - 16];
                    Array.Copy(datagram, 16, body, 0, body.Length);
                    byte[] packet = answer(header, body);
                    udp.Send(packet, packet.Length, from);
                }
            }
            catch (Exception)
            {
                // the stand-in was stopped
            }
        }

        private byte[] answer(byte[] header, byte[] body)
        {
            byte type = header[8];
            byte xtype = header[9];
            Console.WriteLine("command 0x" + type.ToString("x2") + " " + xtype);
            if (type == MSG_WAKE_UP)
                return reply(RSP_WAKE_UP, new byte[0]);
            if (type == MSG_GET_STATUS && xtype == 0)
                return reply(RSP_GET_STATUS, systemStatus());
            if (type == MSG_GET_STATUS)
                return reply(RSP_GET_STATUS, sensorStatus(xtype));
            if (type == MSG_SEND_SETUP)
            {
                format = body[6];
                return reply(RSP_SEND_SETUP, new byte[0]);
            }
            if (type == MSG_SINGLE_SHOT)
                return reply(DATA_PACKET, record(nextPose(), format));
            if (type == MSG_STOP_DATA)
                return reply(RSP_STOP_DATA, new byte[0]);
            if (type == MSG_SHUT_DOWN)
                return reply(RSP_SHUT_DOWN, new byte[0]);
            return reply(RSP_UNKNOWN, new byte[0]);
        }

        /// <summary>
        /// Sixteen bytes of system fields, then one status byte per bus address: the chassis holds
        /// the ERC at address 1 and the sensor at address 2, flagged accessible and running.
        /// </summary>
        private static byte[] systemStatus()
        {
            byte[] data = new byte[16 + 120];
            data[0] = 0x80;          // system running
            data[2] = SENSOR;        // addresses in use
            data[12] = SENSOR;       // devices in the chassis
            data[13] = 1;            // first address
            data[16 + SENSOR - 1] = 0xc0;
            return data;
        }

        /// <summary>
        /// The sensor's header (its scaling big-endian at bytes 8 and 9), then three filter tables
        /// of 14 bytes and two angle tables of 6.
        /// </summary>
        private static byte[] sensorStatus(byte address)
        {
            byte[] data = new byte[16 + 3 * 14 + 2 * 6];
            data[0] = 0xc0;
            data[6] = POSITION_ANGLE;
            data[7] = 1;
            data[8] = (byte)(SCALING >> 8);
            data[9] = (byte)SCALING;
            data[11] = address;
            return data;
        }

        private float[] nextPose()
        {
            string line = poses.ReadLine();
            while (line != null && line.Trim().Length == 0)
                line = poses.ReadLine();
            if (line != null)
            {
                string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                float[] pose = new float[6];
                for (int i = 0; i < 6 && i < parts.Length; i++)
                    pose[i] = float.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
                lastPose = pose;
            }
            return lastPose;
        }

        /// <summary>
        /// One record in the format the setup chose: address, format, as many big-endian counts as
        /// its high nibble says (six for position/angle, none for no data), two button bytes.
        /// Positions count in steps of SCALING / 32767, angles in steps of 180 / 32767 degrees.
        /// </summary>
        private static byte[] record(float[] pose, byte format)
        {
            byte[] data = new byte[2 + 2 * (format >> 4) + 2];
            data[0] = SENSOR;
            data[1] = format;
            for (int i = 0; i < (format >> 4) && i < 6; i++)
            {
                float scale = i < 3 ? SCALING : 180f;
                double counts = Math.Round(pose[i] / scale * 32767.0);
                short value = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, counts));
                data[2 + 2 * i] = (byte)(value >> 8);
                data[3 + 2 * i] = (byte)value;
            }
            return data;
        }

        private static byte[] reply(byte type, byte[] data)
        {
            byte[] packet = new byte[16 + data.Length];
            packet[8] = type;
            packet[10] = 3;
            packet[14] = (byte)(data.Length >> 8);
            packet[15] = (byte)data.Length;
            Array.Copy(data, 0, packet, 16, data.Length);
            return packet;
        }

        private static byte[] readBytes(NetworkStream ns, int count)
        {
            byte[] data = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = ns.Read(data, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return data;
        }
    }
}
