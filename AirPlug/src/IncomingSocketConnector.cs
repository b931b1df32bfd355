/*
 * Accepts inbound TCP connections on a background thread and wraps each in a NetworkConnection
 * that reports messages to the given receiver. The order is init, which only creates the listener,
 * then start, which spawns the thread that begins listening. stopAll ends the loop, and the thread
 * then closes all accepted connections.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace AirPlug
{
	/// <summary>
	/// This listens to the specified TCP port and awaits the incoming connection.
	/// </summary>
	public class IncomingSocketConnector
	{
		private int port;
		private MessageReceiver messageReceiver;
		private NetMessageProtocol netProtocol;
		private TcpListener listener;
		/// <summary>
		/// Synchronized because the accept thread adds to it while connectionIsDone and destroy may
		/// run on other threads.
		/// </summary>
		private ArrayList connectionList = ArrayList.Synchronized(new ArrayList());
		private bool shouldBeRunning = true;
		
		private Thread workingThread; 
		/// <summary>
		/// Creates an IncomingSocketConnector given the port from CNS getting the name
		/// of myself.
		/// </summary>
		/// <param name="port"></param>
		/// <param name="netProtocol"></param>
		/// <param name="messageReceiver"></param>
		public IncomingSocketConnector(int port, NetMessageProtocol netProtocol, MessageReceiver messageReceiver)
		{
			this.port = port;
			this.netProtocol = netProtocol;
			this.messageReceiver = messageReceiver;
			
		}

		/// <summary>
		/// This function will be called in very beginning to initialize itself.
		/// </summary>
		/// <returns></returns>
		public bool init()
		{
		    try {
				listener = new TcpListener(IPAddress.Any, port);
		    } catch(Exception) {
				return false;
		    }
		    return true;
		}
		
		/// <summary>
		/// Closes all connections to other components.
		/// </summary>
		public void destroy()
		{
		    // Works on a snapshot, so removals made while the connections close cannot change the
		    // list under the loop.
		    object[] connections = connectionList.ToArray();
		    for(int i = 0;i<connections.Length;i++) {
		    	NetworkConnection nc = (NetworkConnection)connections[i];
				nc.destroy();
		    }
		    connectionList.Clear();
		}
		
		
		
		/// <summary>
		/// Stop listening to the port and will not accept any incoming connection.
		/// </summary>
		public void stopAll() 
		{
		    shouldBeRunning = false;
		    // Stopping the listener makes a waiting AcceptTcpClient throw; that is how the run
		    // loop leaves its blocking wait.
		    listener.Stop();
		}
		
		/// <summary>
		/// This will be called by the created network connection when its thread is closed
		/// so that this component can remove the network connection from the list.
		/// </summary>
		/// <param name="networkConnection"></param>
		public void connectionIsDone(NetworkConnection networkConnection) 
		{
			connectionList.Remove(networkConnection);
		}
		
		/// <summary>
		/// Starts the listening.
		/// </summary>
		public void start()
		{
			workingThread = new Thread(new ThreadStart(this.run));
			workingThread.Start();
		}
		/// <summary>
		/// This function is thread's function.
		/// </summary>
		public void run()
		{
			// Counter that names accepted connections 0, 1, 2 and so on.
			int nc = 0;			
			NetworkConnection conn=null;
		    try {
				listener.Start();
				while(shouldBeRunning) {
					TcpClient cl = listener.AcceptTcpClient();
					Console.WriteLine("Accepted a client.");
					NetworkStream ns = cl.GetStream();
					try {
						// Each connection gets its own protocol copy, since a NetMessageProtocol
						// remembers the stream it last used. This object is passed so the
						// connection can call connectionIsDone.
						conn = new NetworkConnection(ns, netProtocol.makeCopy(), messageReceiver, this);
						conn.name = "" + (nc++);
					} catch(Exception) {
						conn = null;
					}
					if(conn != null)
						connectionList.Add(conn);
				}
			
		    } catch(Exception e) {
		    	// stopAll ends a waiting accept with an exception; only other failures are told.
		    	if(shouldBeRunning) {
		    		Console.WriteLine(e);
					Console.WriteLine(e.StackTrace);
		    	}
			}
			// Runs whether the loop ended normally or by an exception, so every accepted
			// connection is closed when the thread ends.
			destroy();
		}
	}
}
