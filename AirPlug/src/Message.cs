/*
 * Holds one AIR message and converts it to and from its XML form. fromXml reads known child
 * elements into fields, turns xml-language content into a BaseObject through
 * BaseObject.createFromXml, and keeps any other child as a plain text entry. toXML writes the
 * fields back in a fixed order, followed by those entries and the history groups. Messages are
 * built here, framed by NetMessageProtocol and sent through Communicator.
 */
using System;
using System.Xml;

namespace AirPlug
{
	/// <summary>
	/// This represents a message that can be sent to any destination inside
	/// the AIR network. To send a message through one's connection, the user
	/// would call "sendMessage" or "postMessage" function in "AirPlug" object.
	/// </summary>
	public class Message : BaseObject
	{
		/// <summary>
		/// The id of sender of the message.
		/// </summary>
		public string from="" ;  	// unique ID or name.
		
		/// <summary>
		/// The name of "TCPConnection" object.
		/// It can be "CNS" which is the Central Name Server,
		///   an share whiteboard, or AIRCentral.
		/// </summary>
		public string to="" ; 	// Type of "TCPConnection" object.
		
		/// <summary>
		/// The content of this message.
		/// </summary>
		public string content = "";
		
		/// <summary>
		/// The time to live of this message. The system will drop the message
		/// after this amount of time has passed since the message was created.
		/// </summary>
		public double timetolive;
		
		/// <summary>
		/// Written as an attribute of the message element and parsed back with Double.Parse.
		/// </summary>
		public double priority;
		
		/// <summary>
		/// The id of message. This will be automatically generated when a message
		/// object is created.
		/// </summary>
		public string id="";		// unique ID or name.
		
		/// <summary>
		/// The language of contents. This can be "English" or "xml" etc.
		/// </summary>
		public string language="";	// language of content, xml means it is an XML message encoded as text
		
		/// <summary>
		/// This is typically not used.
		/// </summary>
		public string cc="";
		
		/// <summary>
		/// Not used.
		/// </summary>
		public string stored="";
		
		/// <summary>
		/// The type of this message. This is used for delivering the message to
		/// an appropriate window or a program.
		/// </summary>
		public string type="";
		
		/// <summary>
		/// Not used.
		/// </summary>
		public string isresponse="";
		
		/// <summary>
		/// Not used.
		/// </summary>
		public string phaseText = "";
		
		/// <summary>
		/// Holds various history information relevant to this message.
		/// </summary>
		public ObjectDictionary history = new ObjectDictionary();
		
		/// <summary>
		/// This holds the Time object to represent the time when the message was
		/// created.
		/// </summary>
		public Time postedTime = new Time();
		
		/// <summary>
		/// This holds the received time. This is not used.
		/// </summary>
		public Time receivedTime;
		
		/// <summary>
		/// Not used.
		/// </summary>
		public Reference inReplyTo;
		/// <summary>
		/// Keeps child elements that fromXml does not recognise, in arrival order, so toXML can
		/// write them back as name and text pairs.
		/// </summary>
		private TextDictionary entryMap = new TextDictionary();

		
		/// <summary>
		/// Constructs a blank message object.
		/// </summary>
		public Message()
		{
		    id = Utils.generateID();
		}
		
		/// <summary>
		/// Constructs a message using the arguments.
		/// </summary>
		/// <param name="from">The name of sender</param>
		/// <param name="to">The name of receiver</param>
		/// <param name="type">The type of this message</param>
		public Message(string from, string to, string type)
		{
			this.from = from;
			this.to = to;
			this.type = type;
			this.id = Utils.generateID();
			this.postedTime = new Time();
			// Only this constructor sets receivedTime at construction. Messages built with the
			// other constructors write no receivedtime element unless one is parsed.
			this.receivedTime = new Time();
		}
		
		public Message(string from, string to, string type, string content, string language) {
			
			this.to = to;
			this.from = from;
			this.content = content;
			this.language = language;
			id = Utils.generateID();
			this.type = type;
		
		}
		
		
		/// <summary>
		/// Content and language stay empty because toXML writes obj in place of content whenever
		/// obj is set.
		/// </summary>
		public Message(string from, string to, string type, BaseObject obj)
			
		{
			
			this.to = to;
			this.from = from;
			content = "";
			language = "";
			id = Utils.generateID();
			this.type = type;	
			this.obj = obj;
		}
		
		public Message(XmlElement message)
		{
			fromXml(message);
		}
		
		public Message(string xml)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, the parser fetches no external resources named in the document.
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			// Only the first message element is read.
			XmlElement messageNode = (XmlElement) doc.GetElementsByTagName("message")[0];
			fromXml(messageNode);
		}
		
		
		public BaseObject obj;
		
		
		
		private void fromXml(XmlElement message)
		{
			// Both attributes must hold numbers, since Double.Parse throws on a missing, and so
			// empty, attribute.
			priority = Double.Parse(message.GetAttribute("priority"));
			timetolive = Double.Parse(message.GetAttribute("timetolive"));
			
			XmlNodeList list = message.ChildNodes;
			int i;
			for(i=0;i<list.Count;i++){
				// Each child is cast to XmlElement, so the message element may hold only elements.
				// The default XmlDocument load drops the whitespace between tags.
				XmlElement node = (XmlElement) list[i];
				if(node.Name.Equals("from")){
					from = node.InnerText;
					continue;
				}
				if(node.Name.Equals("to")){
					to = node.InnerText;
					continue;
				}
				if(node.Name.Equals("cc")){
					cc = node.InnerText;
					continue;
				}
				if(node.Name.Equals("id")){
					id = node.InnerText;
					continue;
				}
				if(node.Name.Equals("type")){
					type = node.InnerText;
					continue;
				}
				if(node.Name.Equals("stored")){
					stored = node.InnerText;
					continue;
				}
				if(node.Name.Equals("isresponse")){
					isresponse = node.InnerText;
					continue;
				}
				
				// Content needs a language attribute to be read here; a content element without
				// one falls through to the entry map. For xml, a first child element becomes obj
				// (for example, a tcplocation element yields a TCPLocation). When there is no such
				// element, the text is kept in content.
				if(node.Name.Equals("content") && node.HasAttribute("language")){
					
					language = node.GetAttribute("language");
					if(language.Equals("xml")){
						XmlNodeList children = node.ChildNodes;
						if(children != null && children.Count >0 && children[0] is XmlElement){
							XmlElement subNode = (XmlElement) children[0];
							obj = BaseObject.createFromXml(subNode);
							if(obj == null){
								content = subNode.OuterXml;
							}
						}else{
							content = node.InnerText;
						}
						
					}
					else{
						content = node.InnerText;
					}
					continue;
				}
				
				// Time(node) reads the sec and msec attributes of this element.
				if(node.Name.Equals("postedtime")){
					postedTime = new Time(node);
					continue;
				}
				
				if(node.Name.Equals("receivedtime")){
					receivedTime = new Time(node);
					continue;
				}
				
				// So this would be a regular body entry..	
				entryMap.put(node.Name, node.InnerText);
			}
		}
		
		
		
		
		
		
		public override int getBinaryChunkCount()
		{
		    if(obj == null)
		        return 0;
		    return obj.getBinaryChunkCount();
		}		
		
		/// <summary>
		/// Builds the body first and indents it inside the message element, which carries priority
		/// and timetolive as attributes.
		/// </summary>
		public override string toXML()
		{
			string historyStr = "";
		
			if(inReplyTo != null)
			{
			    historyStr = "<inreplyto>\n"
				+ Utils.xmlIndent(inReplyTo.toXML())  + "</inreplyto>\n";
			}
			
			// Elements are written in a fixed order: type, id, from, to, cc, inreplyto when set,
			// stored, isresponse, postedtime, and receivedtime when set.
			string str = "<type>" + Utils.xmlStringEncode(type) + "</type>\n"
				+ "<id>" + Utils.xmlStringEncode(id) + "</id>\n"
				+ "<from>" + Utils.xmlStringEncode(from) + "</from>\n"
				+ "<to>" + Utils.xmlStringEncode(to) + "</to>\n"
				+ "<cc>" + Utils.xmlStringEncode(cc) + "</cc>\n"
				+ historyStr + "<stored>" + Utils.xmlStringEncode(stored) + "</stored>\n"
				+ "<isresponse>" + Utils.xmlStringEncode(isresponse) + "</isresponse>\n"
				+ postedTime.toXML("postedtime") + "\n"
				;
			if(receivedTime !=null)	
				str += receivedTime.toXML("receivedtime") + "\n";
			
			// Content takes one of three forms: obj serialized as XML; text with language xml (in
			// any case) inserted unescaped as XML; or any other text, escaped, with its language
			// in the attribute.
			if(obj != null)	
				str += "<content language=\"xml\">\n" +  Utils.xmlIndent(obj.toXML())
					+ "\n</content>\n";
			else if(language.ToLower().Equals("xml"))
				str += "<content language=\"xml\">\n" +  Utils.xmlIndent(content)
						+ "\n</content>\n";
			else
				str +=  "<content language=\"" + Utils.xmlStringEncode(language) + "\">"
					+ Utils.xmlStringEncode(content)
					+ "</content>\n";
			
			for(int i=0;i<entryMap.getCount();i++){
				string key = entryMap.getKey(i);
				string val = entryMap.get(i);
				// Entries with empty keys are skipped; key and value are both escaped when
				// written.
				if(key != null && val != null && key.Length >0){
					str += "<" + Utils.xmlStringEncode(key) + ">"
						+ Utils.xmlStringEncode(val)
						+ "</" + Utils.xmlStringEncode(key) + ">\n";
				}
			}
			
			// History keys are authors and values are ObjectCollections of References. Each author
			// becomes a group element, and the history element is written only when at least one
			// group exists.
			string groupstr = "";
			for(int i=0;i<history.getCount();i++){
				string author = history.getKey(i);
				ObjectCollection oc = (ObjectCollection) history.get(i);
				if(oc != null){
					string chstr = "";
					for(int j=0;j<oc.getCount();j++){
						Reference r = (Reference) oc.get(j);
						if(r != null){
							chstr += r.toXML();
						}
					}
					groupstr += "<group author=\"" + Utils.xmlStringEncode(author)
						+ "\">\n" + Utils.xmlIndent(chstr) + "</group>";
				}}
				
			if(groupstr.Length > 0){
				str += "<history>\n" + Utils.xmlIndent(groupstr) + "</history>";
			}
			
			
			return "<message priority=\"" + priority  + "\" timetolive=\"" + timetolive + "\">\n"
				+ Utils.xmlIndent(str) + "</message>\n";
		
		}
	}
}
