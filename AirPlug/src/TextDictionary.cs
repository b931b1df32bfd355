/*
 * Ordered map of string keys to string values, built empty or from the entry children of a
 * dictionary element. Like ObjectDictionary, elems keeps key order and table holds values. It has
 * no toXML of its own, so it writes out as BaseObject's empty string.
 */
using System;
using System.Collections;
using System.Xml;

namespace AirPlug
{
	/// <summary>
	/// This holds the key-value pairs such as "result = SUCCESS"
	/// </summary>
	public class TextDictionary : BaseObject
	{
		private ArrayList elems = new ArrayList();
		private System.Collections.Hashtable table = new System.Collections.Hashtable();
		public TextDictionary()
		{
		}
		
		public TextDictionary(XmlElement node) {
			
			// The element name is compared with case, unlike in BaseObject.createFromXml, so only
			// a lower-case dictionary element yields entries.
			if(node.Name != null && node.Name.Equals("dictionary")){
			
				XmlNodeList list = node.ChildNodes;
				for(int i=0;i<list.Count;i++){
				    XmlElement elem = (XmlElement) list[i];
				    if(elem.Name.Equals("entry")){
				        string name = elem.GetAttribute("name");
				        string eval = elem.InnerText;
				        put(name, eval);
				    }
				}
			}
		}
		
		public string get(int pos)
		{
		    object o = elems[pos];
		    if(o == null)
		        return null;
		    return table[o].ToString();
		}

		public string getKey(int pos) {
		    
		    if(elems.Count <= pos)
		        return "";
		    return elems[pos].ToString();
		}

		public int getCount() {
		    return elems.Count;
		}

		public void put(string key, string val)
		{
		    if(!elems.Contains(key))
		        elems.Add( key);
		    table[key] = val;
		}
	}
}
