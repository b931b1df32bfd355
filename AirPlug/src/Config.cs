/*
 * Reads a CNS name, address and port and a whiteboard name from an XML file into public fields.
 * The parameterless constructor reads config.xml, which is resolved against the current directory.
 * Whenever construction completes, the field initializers have been overwritten with values from
 * the file.
 */
using System.IO;
using System.Xml;

namespace AirPlug
{
    public class Config
    {
        public Config() : this("config.xml") { }
        public string CNS_NAME="CNS";
        public string CNS_ADDRESS="localhost";
        public string WHITE_BOARD = "WB1";
        public int CNS_PORT=10000;
        public Config(string filename)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the loader from fetching external DTDs or entities that the
            // file references.
            doc.XmlResolver = null;
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                doc.Load(fs);

            // The first CNS and WhiteBoard elements are required; if one is missing, the lookup
            // throws.
            XmlElement cns = (XmlElement)doc.GetElementsByTagName("CNS")[0];
            CNS_NAME = ((XmlElement)cns.GetElementsByTagName("Name")[0]).InnerText;
            CNS_ADDRESS = ((XmlElement)cns.GetElementsByTagName("Address")[0]).InnerText;
            // int.Parse throws on a non-numeric or out-of-range port, which fails the whole
            // construction.
            CNS_PORT = int.Parse(((XmlElement)cns.GetElementsByTagName("Port")[0]).InnerText);

            XmlElement whiteboard = (XmlElement)doc.GetElementsByTagName("WhiteBoard")[0];
            // If the Name attribute is absent, GetAttribute returns an empty string rather than
            // throwing.
            WHITE_BOARD = whiteboard.GetAttribute("Name");
        }
    }
}
