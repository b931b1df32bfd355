/*
 * Holds a time as a single count of milliseconds and writes it as separate sec and msec
 * attributes.
 */
using System.Xml;

namespace AirPlug
{
	/// <summary>
	/// This holds the time at which a message is created.
	/// </summary>
	public class Time : BaseObject
	{
		/// <summary>
		/// Constructs a Time object that represents the current time.
		/// </summary>
		public Time()
		{
		    fullMS = Utils.getTime();
		}
		
		public Time(XmlElement node)
		{
		    // Rebuilds the millisecond count. For example, sec 12 and msec 345 give 12345, which
		    // toXML writes back as sec 12 and msec 345.
		    fullMS = 1000*long.Parse(node.GetAttribute("sec"));
		    fullMS +=  long.Parse(node.GetAttribute("msec"));
		}
		
		
		private long fullMS;
		
		
		public override string toXML()
		{
			return toXML("time");
		}
		
		public string toXML(string tag)
		{
		    return "<" + Utils.xmlStringEncode(tag) + " sec=\"" + (fullMS/1000) + "\" msec=\"" + (fullMS%1000) + "\" />";
		}
		
		public string toXML(string tag, string args)
		{
		    return "<" + tag + " sec=\"" + (int)(fullMS/1000) + "\" msec=\"" + (fullMS%1000)
		         + "\" "    + args + " />";
		}
	}
}
