// Stand-in for the AIR network: the CNS, AIRCentral and the whiteboard share one loopback port
// and tell requests apart by the message's "to". It speaks the framing of 006's
// NetMessageProtocol and wraps deliveries as MessageProcessor.getTriggerMessage reads them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using AirPlug;

namespace AirServer
{
    public class AirServer
    {
        class Subscription
        {
            public string type;
            public bool allowSelf;
        }

        private readonly int port;
        private readonly string whiteboard;
        private TcpListener listener;
        private readonly object sync = new object();
        private readonly Dictionary<string, int> boundPorts = new Dictionary<string, int>();
        private readonly Dictionary<string, List<Subscription>> triggers = new Dictionary<string, List<Subscription>>();
        private readonly Dictionary<string, BlockingCollection<Message>> deliveryLines = new Dictionary<string, BlockingCollection<Message>>();

        public AirServer(int port, string whiteboard)
        {
            this.port = port;
            this.whiteboard = whiteboard;
        }

        [STAThread]
        static void Main(string[] args)
        {
            Config config = new Config();
            AirServer server = new AirServer(config.CNS_PORT, config.WHITE_BOARD);
            server.start();
            Console.WriteLine("AIR stand-in on 127.0.0.1:" + config.CNS_PORT + ", whiteboard " + config.WHITE_BOARD);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                int space = line.IndexOf(' ');
                string type = space < 0 ? line : line.Substring(0, space);
                string content = space < 0 ? "" : line.Substring(space + 1).Trim();
                server.post(new Message("console", config.WHITE_BOARD, type, content, content.StartsWith("<") ? "xml" : "English"));
            }
            Thread.Sleep(Timeout.Infinite);
        }

        public void start()
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread accept = new Thread(acceptLoop);
            accept.IsBackground = true;
            accept.Start();
        }

        public void stop()
        {
            listener.Stop();
            lock (sync)
            {
                foreach (BlockingCollection<Message> line in deliveryLines.Values)
                    line.CompleteAdding();
                deliveryLines.Clear();
            }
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

        /// <summary>
        /// Answers the requests on one connection until it closes, or until a Receive hand-shake
        /// turns it into the delivery line of the component that sent it.
        /// </summary>
        private void serve(TcpClient client)
        {
            NetworkStream ns = client.GetStream();
            try
            {
                string header;
                string xml;
                while (readFrame(ns, out header, out xml))
                {
                    Message m = new Message(xml);
                    if (header == "Receive")
                    {
                        deliverOn(client, m.from);
                        return;
                    }
                    writeFrame(ns, answer(m, xml));
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException))
                    Console.WriteLine("Error: " + e.Message);
            }
            client.Close();
        }

        private Message answer(Message m, string xml)
        {
            if (m.to == "CNS")
            {
                if (m.type == "BIND")
                {
                    int free = freePort();
                    lock (sync)
                        boundPorts[m.from] = free;
                    return new Message("CNS", m.from, "BIND_ACCEPT", free.ToString(), "English");
                }
                if (m.type == "RESOLVE_REQUEST")
                {
                    int where = -1;
                    lock (sync)
                    {
                        if (m.content == "CNS" || m.content == "AIRCentral" || m.content == whiteboard)
                            where = port;
                        else if (boundPorts.ContainsKey(m.content))
                            where = boundPorts[m.content];
                    }
                    if (where < 0)
                        return new Message("CNS", m.from, "RESOLVE_FAILED", m.content, "English");
                    return new Message("CNS", m.from, "RESOLVE_SUCCESS", "<tcplocation address=\"127.0.0.1\" port=\""
                        + where + "\" name=\"" + Utils.xmlStringEncode(m.content) + "\" />", "xml");
                }
            }
            else if (m.to == "AIRCentral" && m.type == "AIR.Subscribe")
            {
                subscribe(m);
                return new Message("AIRCentral", m.from, "RECEIVE_ACCEPT");
            }
            else if (m.to == whiteboard)
            {
                route(m, xml);
                return new Message(whiteboard, m.from, "RECEIVE_ACCEPT");
            }
            return new Message(m.to, m.from, "UNKNOWN_REQUEST");
        }

        /// <summary>
        /// Replaces the triggers of the subscribing component with those of the triggers list.
        /// </summary>
        private void subscribe(Message m)
        {
            List<Subscription> list = new List<Subscription>();
            RawXML raw = m.obj as RawXML;
            if (raw != null && raw.xml.Name == "triggers")
            {
                foreach (XmlNode node in raw.xml.ChildNodes)
                {
                    XmlElement t = node as XmlElement;
                    if (t == null || t.Name != "trigger" || t.GetAttribute("from") != whiteboard)
                        continue;
                    Subscription s = new Subscription();
                    s.type = t.GetAttribute("type");
                    s.allowSelf = t.GetAttribute("allowselftriggering") == "yes";
                    list.Add(s);
                }
            }
            lock (sync)
                triggers[m.from] = list;
            Console.WriteLine("subscribe from=" + m.from + " triggers=" + list.Count);
        }

        /// <summary>
        /// Posts a message to the whiteboard as if a component had sent it.
        /// </summary>
        public void post(Message m)
        {
            route(m, m.toXML());
        }

        private void route(Message m, string xml)
        {
            Console.WriteLine("post    from=" + m.from + " type=" + m.type + " content=" + describe(m));
            lock (sync)
            {
                foreach (KeyValuePair<string, List<Subscription>> component in triggers)
                {
                    if (!deliveryLines.ContainsKey(component.Key))
                        continue;
                    foreach (Subscription s in component.Value)
                    {
                        if (s.type != m.type || (component.Key == m.from && !s.allowSelf))
                            continue;
                        deliveryLines[component.Key].Add(wrap(component.Key, m, xml));
                        Console.WriteLine("deliver to=" + component.Key + " from=" + m.from + " type=" + m.type + " content=" + describe(m));
                        break;
                    }
                }
            }
        }

        private Message wrap(string to, Message posted, string xml)
        {
            string dict = "<objectdictionary>\n"
                + "<object name=\"TriggerMessage\">\n" + xml + "</object>\n"
                + "<object name=\"Trigger\">\n" + new Trigger(whiteboard, posted.type).toXML() + "</object>\n"
                + "<object name=\"Whiteboard\">\n<tcplocation address=\"127.0.0.1\" port=\"" + port
                + "\" name=\"" + Utils.xmlStringEncode(whiteboard) + "\" />\n</object>\n"
                + "</objectdictionary>";
            return new Message(whiteboard, to, posted.type, dict, "xml");
        }

        /// <summary>
        /// Sends the queued deliveries of one component, each answered on the same line before the
        /// next goes out. Posts only queue, so a component may post from inside its handler.
        /// </summary>
        private void deliverOn(TcpClient client, string name)
        {
            BlockingCollection<Message> queue = new BlockingCollection<Message>();
            lock (sync)
            {
                if (deliveryLines.ContainsKey(name))
                    deliveryLines[name].CompleteAdding();
                deliveryLines[name] = queue;
            }
            NetworkStream ns = client.GetStream();
            ns.ReadTimeout = 10000;
            try
            {
                foreach (Message m in queue.GetConsumingEnumerable())
                {
                    string header;
                    string reply;
                    writeFrame(ns, m);
                    if (!readFrame(ns, out header, out reply))
                        break;
                }
            }
            catch (Exception)
            {
                // the component went away
            }
            lock (sync)
            {
                if (deliveryLines.ContainsKey(name) && deliveryLines[name] == queue)
                    deliveryLines.Remove(name);
            }
            client.Close();
        }

        private static string describe(Message m)
        {
            RawXML raw = m.obj as RawXML;
            return raw != null ? raw.xml.OuterXml : m.content;
        }

        private static int freePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int free = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return free;
        }

        /// <summary>
        /// Reads one frame: 7 ASCII letters, a 0 byte, a 4-byte little-endian length, the XML.
        /// </summary>
        private static bool readFrame(NetworkStream ns, out string header, out string xml)
        {
            header = null;
            xml = null;
            byte[] head = readBytes(ns, 12);
            if (head == null)
                return false;
            header = Encoding.ASCII.GetString(head, 0, 7);
            byte[] length = new byte[4];
            Array.Copy(head, 8, length, 0, 4);
            byte[] body = readBytes(ns, Utils.bytes2int(length));
            if (body == null)
                return false;
            xml = Encoding.UTF8.GetString(body);
            return true;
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

        private static void writeFrame(NetworkStream ns, Message m)
        {
            byte[] frame = new NetMessageProtocol().getMessageAndHeaderBytes(m.toXML(), "Message", 0);
            ns.Write(frame, 0, frame.Length);
        }
    }
}
