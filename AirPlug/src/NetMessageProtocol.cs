/*
 * Frames messages for the TCP stream: a 7-character ASCII tag, one zero byte, a 4-byte body length
 * from Utils.int2bytes, then the UTF-8 XML body. sendMessage and initializeAsReceiver build frames
 * with getMessageAndHeaderBytes and write them to the stream, tagged Message and Receive.
 * receiveMessage reads one frame back and parses a Message from it.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Text;

namespace AirPlug
{
	/// <summary>
	/// This is a protocol to use when sending AIR Message.
	/// </summary>
	public class NetMessageProtocol
	{
		/// <summary>
		/// The stream last passed to sendMessage or initializeAsReceiver. Writes go through it, so
		/// each connection needs its own instance, which makeCopy supplies.
		/// </summary>
		private NetworkStream myStream;
		
		/// <summary>
		/// This sends a message to the specified stream.
		/// </summary>
		public bool sendMessage(NetworkStream ns, Message message)
		{
			if(this.myStream != ns)
				this.myStream = ns;
			
			string messageStr = message.toXML();
			
			byte[] b = getMessageAndHeaderBytes(messageStr, "Message", 0);
			
			if( b == null || b.Length ==0 )	 {
				Console.WriteLine("Error in generating outgoing XML message");
				return false;
			}
			
			try {
				myStream.Write(b, 0, b.Length);
			} catch (Exception ioe) {
				Console.WriteLine("Error in sending message, " + ioe);
				return false;
			}
					
			return true;
		}
		
		/// <summary>
		/// Receives a message from the given stream.
		/// </summary>
		/// <param name="ns">The NetworkStream through which to receive the message.</param>
		/// <param name="timeout">Not used.</param>
		/// <returns>The message.</returns>
		public Message receiveMessage(NetworkStream ns, int timeout) {
			
			// Reads the tag as ASCII characters; the length and body are then read as raw bytes.
			BinaryReader inStream = new BinaryReader(ns, System.Text.Encoding.ASCII);
			
			string headerString = new string(inStream.ReadChars(7));
		
			
			if(headerString.Equals("Message")) {
				inStream.ReadByte();
                int msglen = Utils.bytes2int(inStream.ReadBytes(4));
				
				
				if(msglen < 0)
					return null;
				
				MemoryStream received = new MemoryStream();
				// The body is read in pieces of at most 8192 bytes until the stated length is
				// reached. A read of zero ends the loop early and leaves a shorter body. For
				// example, a length of 20000 takes reads of 8192, 8192 and 3616 bytes when each
				// read fills its buffer.
				byte[] chunk = new byte[Math.Min(msglen, 8192)];
				int remaining = msglen;
				while(remaining > 0) {
					int read = inStream.Read(chunk, 0, Math.Min(chunk.Length, remaining));
					if(read <= 0)
						break;
					received.Write(chunk, 0, read);
					remaining -= read;
				}
				// The body is decoded as UTF-8, matching getMessageAndHeaderBytes.
				string messageStr = Encoding.UTF8.GetString(received.ToArray());
			
				Message m = new Message(messageStr);
				if ( AirPlug.DEBUG )
					Console.WriteLine(m.toXML());

				return m;
			} else if(headerString.Equals("BinaryM")) {
				// don't have binary message decode here.
			} else {
				return null;
			}
			return null;
		}
		
		/// <summary>
		/// Builds the header and the body bytes of an outgoing message.
		/// </summary>
		/// <param name="messageXml"></param>
		/// <param name="headline"></param>
		/// <param name="extraspace"></param>
		/// <returns></returns>
		public byte[] getMessageAndHeaderBytes(string messageXml, string headline, int  extraspace) {
			
			byte[] body = Encoding.UTF8.GetBytes(messageXml);
			// The frame is 12 header bytes, plus the body, plus extraspace zero bytes that the
			// length field does not count. With extraspace 0, a 4-byte body makes a 16-byte frame.
			byte[] data = new byte[   12 + body.Length + extraspace];

		    // put the headline in
			char[] headlineChars = headline.ToCharArray();
			
		    int i;
			// Only the first 7 characters of headline are used. It must have at least 7, or
			// indexing throws, and each character is cast to a single byte.
			for(i=0;i<7;i++)
				data[i] = (byte) headlineChars[i];
			data[7] = ((byte) 0 );
			
			// put the xml length in
			byte[] xmllenbytes = Utils.int2bytes(body.Length);
		    for(i=0;i<4;i++)
		        data[i+8] = xmllenbytes[i];
		    
		    // attach message contents
		    
		    Array.Copy(body, 0, data, 12, body.Length);
		    
		    return data;
		}

		/// <summary>
		/// Makes a copy of this protocol object.
		/// </summary>
		/// <returns>The copy of this protocol object.</returns>
		public NetMessageProtocol makeCopy()
		{
			return new NetMessageProtocol();
		}
		
		/// <summary>
		///  tells the server who you are, so it can figure out what to send back
		/// </summary>
		/// <param name="stream">The network stream to send the message.</param>
		/// <param name="myname">The name of this component.</param>
		/// <returns></returns>
		public bool initializeAsReceiver(NetworkStream stream, string myname) {
			
			if(this.myStream != stream)
				this.myStream = stream;
			
			// responsibility for where the message should go is now in the "to" field
			Message m = new Message(myname, "", "RECEIVE_NAME_NOTIFICATION");
			
			string xml = m.toXML();
			// The same framing is used, with the tag Receive.
			byte[] data = getMessageAndHeaderBytes(xml, "Receive", 0);
			
			if(stream == null) {
				Console.WriteLine("Error code NMP-2");
				return false;
			}
			
			if(data == null) {
				Console.WriteLine("Error code NMP-3");
				return false;
			}
			
			if(data.Length == 0) {
				Console.WriteLine("Error code NMP-4");
				return false;
			}
			
			
			try {
				myStream.Write(data, 0, data.Length);
			} catch (Exception){
				Console.WriteLine("Error code NMP-5");
			    return false;
			}
			
			return true;
		}
	}
}
