/*
 * Keeps an XML element that has no more specific type and writes it back unchanged through its
 * OuterXml.
 */
using System;
using System.Xml;

namespace AirPlug
{
	/// <summary>
	/// This holds an XML data.
	/// </summary>
	public class RawXML : BaseObject
	{
	    public XmlElement xml;
	    
	    public RawXML(XmlElement node)
	    {
	        xml = node;
	    }
	    
	    public override string toXML()
	    {
	        return xml.OuterXml;
	    }
	    
	    public override String ToString()
	    {
	        return toXML();
	    }
	}
}
