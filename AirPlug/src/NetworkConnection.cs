/*
 * Wraps one TCP stream that speaks the AirPlug message protocol, in one of three modes held in
 * type. An outgoing connection opens its own socket and serves callers of sendReceiveMessage,
 * which holds the stream's lock across one request and its reply; meanwhile its background thread
 * only idles. Incoming connections, and outgoing ones switched by initializeAsReceiver, have that
 * thread read messages, hand each to the MessageReceiver and write back its reply or a
 * RECEIVE_ACCEPT. destroy ends the loop and closes the stream.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace AirPlug
{
    enum ConnectionType
    {
        OUTGOING,
        RECEIVER,
        INCOMING_MULTI_USE
    };
    public class NetworkConnection
    {

        private string host;
        public string name;
        private int port;
        private Thread trd;
        
        private ConnectionType type;
        private NetworkStream ns;

        private NetMessageProtocol netProtocol;
        private MessageReceiver messageReceiver;

        private long timeLastUsed;
        private IncomingSocketConnector isc;

        private Time lastRead = new Time();
        private Time lastWrite = new Time();

        /// <summary>
        /// Cleared by destroy to end the run loop after its current pass, or at once if the loop
        /// is blocked in a read of the stream that destroy closes.
        /// </summary>
        private bool shouldBeRunning = true;
        public NetworkConnection(string host, int port, NetMessageProtocol netProtocol)
        {
            this.netProtocol = netProtocol;
            this.host = host;
            this.port = port;
            type = ConnectionType.OUTGOING;
            // Connects synchronously, so an unreachable host or port throws here before any thread
            // starts.
            TcpClient cl = new TcpClient(host, port);
            ns = cl.GetStream();
            trd = new Thread(new ThreadStart(run));
            trd.Start();
        }

        public NetworkConnection(NetworkStream stream, NetMessageProtocol netProtocol,MessageReceiver messageReceiver,IncomingSocketConnector isc)
    {
            this.netProtocol = netProtocol;
            this.ns = stream;
            this.messageReceiver = messageReceiver;
            type = ConnectionType.INCOMING_MULTI_USE;
            timeLastUsed = Utils.getTime();
            this.isc = isc;
            trd = new Thread(new ThreadStart(run));
            trd.Start();
        }

        void run()
        {
            Message message = null;
            Message toSend = null;
            while (shouldBeRunning)
            {
                // Outgoing mode only sleeps 20 ms per pass; the same thread starts reading once
                // initializeAsReceiver changes type.
                if (type == ConnectionType.OUTGOING) {
                    Thread.Sleep(20);
                }
                else
                {

                    // A read error while still running is not caught and escapes the thread.
                    try
                    {
                        // Passes 100 in the position where sendReceiveMessage passes its caller's
                        // timeout; a null result is skipped and shouldBeRunning is checked again.
                        message = netProtocol.receiveMessage(ns, 100);
                    }
                    catch (Exception) when (!shouldBeRunning)
                    {
                        // destroy closed the stream under this read.
                        break;
                    }
                    if (message != null)
                    {
                        toSend = messageReceiver.receiveMessage(message);
                        if (AirPlug.DEBUG)
                        {
                            Console.WriteLine("Receiving -----------------");
                            Console.WriteLine(message.toXML());
                        }
                        // A null reply from the receiver is still answered with RECEIVE_ACCEPT, so
                        // each received message gets one response written.
                        if (toSend != null)
                        {
                            netProtocol.sendMessage(ns, toSend);
                        }
                        else
                        {
                            netProtocol.sendMessage(ns, new Message(message.to, message.from, "RECEIVE_ACCEPT"));
                        }
                    }
                }
            }
            // Outgoing streams are not closed here; destroy closes them.
            if (type != ConnectionType.OUTGOING)
            {
                if (ns != null)
                    ns.Close();
            }
        }
        public Message sendReceiveMessage(Message message, int timeout)
        {
            try
            {
                // Locking the stream keeps concurrent callers from interleaving their request and
                // reply pairs.
                Monitor.Enter(ns);
                // Failures come back as status messages with empty endpoints rather than as
                // exceptions, and only an outgoing connection may send here.
                if (type != ConnectionType.OUTGOING)
                {
                    return new Message("", "", "SEND_FAILED");
                }
                if (!netProtocol.sendMessage(ns, message))
                {
                    return new Message("", "", "SEND_FAILED");
                }
                lastWrite = new Time();
                Message readM = netProtocol.receiveMessage(ns, timeout);
                if (readM == null)
                {
                    return new Message("", "", "RECEIVE_FAILED");
                }
                lastRead = new Time();
                return readM;
            }
            finally
            {
                Monitor.Exit(ns);
            }
        }
        /// <summary>
        /// The flag is cleared before the stream closes, so a read broken by the close fails while
        /// shouldBeRunning is false, and the catch filter ends the loop quietly.
        /// </summary>
        public void destroy()
        {
            shouldBeRunning = false;
            if (ns != null)
            {
                ns.Close();
            }
        }

        public bool initializeAsReceiver(MessageReceiver messageReceiver, String myname)
        {
            // Returns true if already a receiver and refuses incoming connections; if the protocol
            // step fails, the connection stays outgoing and sendReceiveMessage still works.
            if (type == ConnectionType.RECEIVER)
            {
                return true;
            }
            if (type == ConnectionType.INCOMING_MULTI_USE)
            {
                return false;
            }
            if (!netProtocol.initializeAsReceiver(ns,myname))
            {
                return false;
            }
            this.messageReceiver = messageReceiver;
            type = ConnectionType.RECEIVER;
            return true;
        }

    }
}
