/*
 * Holds a host address, port and name, built directly or from the attributes of a tcplocation
 * element such as the one in a CNS RESOLVE_SUCCESS reply. Communicator seeds its name cache with
 * the CNS entry built from these fields and opens connections to addr and port.
 */
using System.Xml;

namespace AirPlug
{
	/// <summary>
	/// This object holds the TCP connection information; the address to connect to
	/// and the port number. This can be used to represent 
	/// 'CNS' (the Central Name Server), AIRCentral, or any share whiteboards.
	/// You can also set the location to not listen by using NO_LISTEN.
	/// </summary>
	public class TCPLocation : BaseObject
	{
		/// <summary>
		/// Communicator.connectToServer lets this value through its bind check, where any other
		/// port of zero or less counts as a failure.
		/// </summary>
		public const int NO_LISTEN = -1;
		
		/// <summary>
		/// The port number to connect to on TCP connection.
		/// </summary>
		public int port;
		
		/// <summary>
		/// The host name to connect to on TCP connection.
		/// </summary>
		public string addr = "";
		
		/// <summary>
		/// This represents the ID or name of those entities:
		/// 'CNS' (the Central Name Server), AIRCentral, or any share whiteboards.
		/// </summary>
		public string name = "";
		
		/// <summary>
		/// Creates an empty TCPLocation. To construct one, you can set the address,
		/// name, or port.
		/// </summary>
		public TCPLocation()
		{
		}
		
		/// <summary>
		/// Creates a new TCPLocation using the given information for
		/// IP address, port number, and its human readable name.
		/// </summary>
		/// <param name="address">The IP address</param>
		/// <param name="portnum">The port number</param>
		/// <param name="alias">Human readable name</param>
		public TCPLocation(string address, int portnum, string alias)
		{
			addr = address;
			port = portnum;
			name = alias;
		}
		
		/// <summary>
		/// Creates a stream coding a TCPLocation given its XML stored in "node".
		/// </summary>
		/// <param name="node">The XML encoding a TCPLocation.</param>
		public TCPLocation(XmlElement node)
		{
			addr = node.GetAttribute("address");
			// The port attribute must be an integer, since int.Parse throws on an empty or
			// non-numeric value.
			port = int.Parse(node.GetAttribute("port"));
			name = node.GetAttribute("name");
		}
	}
}
