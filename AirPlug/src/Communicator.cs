/*
 * Manages every TCP connection a component holds: one to the CNS, cached outgoing connections to
 * named components, receiving connections, and a listener for inbound ones. Names are turned into
 * addresses by asking the CNS, and the answers are cached. init connects to the CNS, binds to get
 * a listening port and starts the listener; after that, sendReceiveMessage opens connections on
 * demand. Incoming messages on any connection come back through receiveMessage, which answers
 * pings itself and passes the rest to the message acceptor.
 */
using System;
using System.Net.Sockets;
using System.Collections;

namespace AirPlug
{
	/// <summary>
	/// This class manages the connections to AIR. You probably want to use
	/// AirPlug object instead.
	/// </summary>
	public class Communicator : MessageAcceptor, MessageReceiver
	{
		/// <summary>
		/// This object holds the information about the CNS.
		/// </summary>
		private TCPLocation cnsLocation;
		
		/// <summary>
		/// This is the TCPConnection to the CNS.
		/// </summary>
		private NetworkConnection cnsCon;
		
		/// <summary>
		/// By this object, the receiver can accept a message and
		/// return what it should return.
		/// </summary>
		internal MessageAcceptor messageAcceptor;
		/// <summary>
		/// Created by connectToServer on the port the CNS hands out; it stays null until then.
		/// </summary>
		private IncomingSocketConnector incomingListener;
		
		/// <summary>
		/// This is the name of this component.
		/// </summary>
		internal string compName = "";
		/// <summary>
		/// Maps names to TCPLocation objects and is filled by resolve. It starts with the CNS
		/// entry, so the CNS never needs resolving.
		/// </summary>
		private Hashtable cnsCache = new Hashtable();
		
		/// <summary>
		/// Outgoing connections by component name. sendReceiveMessage fills it and
		/// findExistingConnection reuses its entries.
		/// </summary>
		private Hashtable sendConnections = new Hashtable();
		/// <summary>
		/// Connections opened by openReceivingConnection, kept only so destroy can close them.
		/// </summary>
		private Hashtable receiveConnections = new Hashtable();
		/// <summary>
		/// Never changed in this class, so connectToServer always starts the listener.
		/// </summary>
		private bool shouldListen = true;
		
		/// <summary>
		/// Creates a communicator object that is ready to connect to AIR.
		/// In case of whiteboards, you should always give "listenPort" as 
		/// TCPLocation.NO_LISTEN. In that case, DO NOT CALL
		/// openReceivingConnection.
		/// </summary>
		/// <param name="name">The name of this component. Should be unique
		/// in the entire AIR network.</param>
		/// <param name="cnsHost">Address of the CNS.</param>
		/// <param name="cnsPort">Port number of the CNS.</param>
		public Communicator(string name, string cnsHost, int cnsPort)
		{
			cnsLocation = new TCPLocation(cnsHost, cnsPort, "CNS");
			compName = name;
			cnsCache.Add("CNS", cnsLocation);
		}
		
		/// <summary>
		/// Initializes the component. You need to call this function before
		/// you can call any of messaging functions.
		/// </summary>
		/// <returns>"true" if successful,
		/// "false" if cannot connect to CNS.</returns>
		public bool init()
		{
			if(!connectToServer())
				return false;
			
			return true;
		}

		/// <summary>
		/// This function will connect to the CNS and negotiate the binding to the
		/// network. It will be done automatically by calling the "init()" function.
		/// </summary>
		/// <returns></returns>
		public bool connectToServer() {
			
			// A second call keeps the existing CNS connection but still binds and creates a new
			// listener.
			if(cnsCon == null){
				
				TcpClient client;
				try {
					// This TcpClient only checks that the CNS accepts a connection. It is closed
					// once the NetworkConnection has been built, and any failure on the way makes
					// the method return false.
					client = new TcpClient(cnsLocation.addr, cnsLocation.port );
					NetworkStream stream = client.GetStream();
					cnsCon = new NetworkConnection(cnsLocation.addr, cnsLocation.port, new NetMessageProtocol());
					client.Close();
				} catch(Exception) {
					return false;
				}
				if(cnsCon == null)
					return false;
				
				cnsCon.name = "CNS";
			}

			// The port comes from the CNS BIND reply. A failed bind returns 0 and stops here,
			// while NO_LISTEN (-1) passes this check.
			int listenPort = bind();
			if (listenPort <= 0 && listenPort != TCPLocation.NO_LISTEN)
			{
				Console.WriteLine("Cannot bind to the server!");
				return false;
			}
			
			if(shouldListen){
				incomingListener = new IncomingSocketConnector(listenPort, new NetMessageProtocol(), this);
				if(!incomingListener.init())
					return false;
				
				incomingListener.start();

			}
			Console.WriteLine("Connected to server.");
			return true;
		}
		
		/// <summary>
		/// This is not used.
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public Message acceptMessage(Message message)
		{
			return null;
		}

		/// <summary>
		/// This will look at "type" of the given message and accept it as
		/// "receive" otherwise.
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public Message receiveMessage(Message message) {
		
			// first we see if it is just typical responses that we need not bother
			//   apps (therefore don't pass through acceptMessage at all)
			if(message == null){
		       return null;
			} else if(message.isresponse.Length > 0) { // responses get priority processing
				// A message that is itself a reply is logged and dropped without reaching the
				// acceptor.
				Console.WriteLine("Warning: " + compName + " received unsolicited reply message:\n-> "
				                  + message.toXML() + "\n");
				return null;
			}
		
			message.receivedTime = new Time();
		
			Message result = null;
		
			// Pings are recognised here without regard to case and answered with a PING_SUCCESS
			// reply tied to the ping's id; they never reach the acceptor.
			if(message.type.ToLower().Equals("ping")){
				result = new Message(compName, message.from, "PING_SUCCESS");
				result.isresponse = message.id;
				return result;
			}
			
			if(messageAcceptor != null)
				result = messageAcceptor.acceptMessage(message);
			else
				result = acceptMessage(message);
			
			// Links any answer to the request. isresponse takes the request id, and inReplyTo
			// either carries over the request's own inReplyTo or becomes a new Reference to the
			// request.
			if(result != null) {
				result.isresponse = message.id;
				if(message.inReplyTo != null) {
					result.inReplyTo = message.inReplyTo;
				}
				else {
					result.inReplyTo = new Reference(message);
				}
			}
			
			return result;
		}

		/// <summary>
		/// This function asks CNS to gives us an available port number.
		/// </summary>
		/// <returns>The port number available of this machine.</returns>
		public int bind()
		{
			// Returns 0 when there is no reply or the reply is not BIND_ACCEPT. Otherwise the
			// reply content must be a decimal integer, since int.Parse throws on anything else.
			Message reply = sendReceiveMessage("CNS", new Message(compName, "CNS", "BIND"));
			if(reply == null) {
				Console.WriteLine("Fail to bind to CNS because of some failure.");
				return 0;
			}
			if(reply.type != "BIND_ACCEPT") {
				Console.WriteLine("Return message of binding is not successful: " + reply.type);
				return 0;
			}
			
			return int.Parse(reply.content);
		}

		/// <summary>
		/// Opens a receiving connection from somewhere.
		/// </summary>
		/// <param name="receiver">The message receiver object that can accept
		/// and process a message.</param>
		/// <param name="name">The name of the component that we want to connect to.</param>
		/// <returns></returns>
		public bool openReceivingConnection(MessageReceiver receiver, string name)
		{
			NetworkConnection newC = openConnection(name);
			if(newC == null) 
				return false;
			
			// A connection that fails receiver setup is destroyed at once and not stored.
			if(!newC.initializeAsReceiver(receiver, compName)) {
				newC.destroy();
				return false;
			}
			if(!receiveConnections.ContainsKey(name))
				receiveConnections.Add(name, newC);
			// The stored object's name gets a trailing asterisk; for example, a name A becomes A*.
			newC.name = name + "*";
			return true;
		}
		
		/// <summary>
		/// Sends a message.
		/// </summary>
		/// <param name="to">The name of the receiving component.</param>
		/// <param name="message">The message to be sent.</param>
		/// <returns>"true" upon success,
		/// "false" otherwise.</returns>
		public bool sendMessage(string to, Message message)
		{
			Message r = sendReceiveMessage(to, message);
			if(r == null)
				return false;
			if(!r.type.Equals("RECEIVE_ACCEPT")) {
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// This checks if this Communicator has a connection to the given component.
		/// </summary>
		/// <param name="name">The name of the component.</param>
		/// <returns>The TCPConnection object to the component.</returns>
		public NetworkConnection findExistingConnection(string name)
		{
		    // The CNS connection is kept apart from sendConnections, so it is looked up by name
		    // here.
		    if(name.Equals("CNS"))
				return cnsCon;
			
			return (NetworkConnection)sendConnections[name];
		}
		
		/// <summary>
		/// This sends a message to the component and gets a reply.
		/// </summary>
		/// <param name="to">The name of the component to send the received message.</param>
		/// <param name="message">The message to send.</param>
		/// <returns>The received message.</returns>
		public Message sendReceiveMessage(string to, Message message) {
		    NetworkConnection myNC = findExistingConnection(to);
		    if(myNC == null) {
				Console.WriteLine("Created a new connection.");
		        // A missing CNS connection is never reopened here; only connectToServer creates
		        // it. Before init, every call to the CNS returns null.
		        if(to.ToLower().Equals("cns"))
					return null;
				myNC = openConnection(to);
				if(myNC == null)
					return null;
		        sendConnections[to] = myNC;
		    }
			
		    // Waits on the connection for the reply, passing 1000 as its timeout value.
		    return myNC.sendReceiveMessage(message, 1000);
		}
		
		/// <summary>
		/// This looks up the location of the component.
		/// </summary>
		/// <param name="name">The name of the component.</param>
		/// <returns>The TCPLocation object containing the location information.</returns>
		public TCPLocation resolve(string name) {
			
		    // The cache is checked first; the CNS is asked only on a miss.
		    TCPLocation ret = (TCPLocation) cnsCache[name];
			
		    if(ret != null)
				return ret;
			
		    Message reply = sendReceiveMessage("CNS", new Message(compName, "CNS", 
		                                       "RESOLVE_REQUEST", name, "English"));
		    // Only a RESOLVE_SUCCESS reply whose content language is xml counts. Its parsed
		    // content object must be a TCPLocation, or the cast throws.
		    if(reply == null || !reply.type.Equals("RESOLVE_SUCCESS") || !reply.language.Equals("xml"))
				return null;
			
		    if(reply.obj != null)
				ret = (TCPLocation) reply.obj;
			
			
			
			// A null result is stored too. A Hashtable reads a null value the same as a missing
			// key, so the next resolve asks the CNS again.
			cnsCache[name] = ret;

		    return ret;
		}
		
		/// <summary>
		/// Opens a TCP connection to the given component by using the
		/// information given by the CNS.
		/// </summary>
		/// <param name="name">The name of the component</param>
		/// <returns>The TCPConnection object to the requested component.</returns>
		public NetworkConnection openConnection(string name)
		{
		    // Reuses a cached connection. A new connection is not added to sendConnections here;
		    // the caller does that.
		    NetworkConnection connection = findExistingConnection(name);
		    if(connection != null)
				return connection;
		    
		    TCPLocation where= null;
		    if(name.Equals("CNS"))
		        where = cnsLocation;
		    else
		    	where  = resolve(name);
		    
		    if(where == null)
				return null;
		    
		    try {
				connection = new NetworkConnection(where.addr, where.port, new NetMessageProtocol());
				connection.name = name;
		    } catch(Exception) {
				Console.WriteLine("Fail to open the connection to " + name);
				return null;
		    }
		    return connection;
		}
		
		/// <summary>
		/// Closes all the connections.
		/// </summary>
		public void destroy()
		{
		    // Closes in a fixed order: the CNS connection, then the listener (stopped first so it
		    // takes no more clients, then its accepted connections), then every sending and
		    // receiving connection. Both maps are emptied so a later call finds nothing to close.
		    if(cnsCon != null)
				cnsCon.destroy();
		    cnsCon = null;
		    
		    if(incomingListener!=null){
		    	incomingListener.stopAll();
				incomingListener.destroy();
		    }
			incomingListener = null;
			
		    foreach(NetworkConnection c in sendConnections.Values)
	    	{
				if(c != null)
					c.destroy();
		    }
		    
		    sendConnections.Clear();
		    
		    foreach(NetworkConnection c in receiveConnections.Values){
				if(c != null)
					c.destroy();
		    }
		    receiveConnections.Clear();
		}
	}
}
