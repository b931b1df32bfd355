/*
 * Ordered map from string keys to BaseObjects. elems keeps the keys in first-insertion order and
 * table holds the values, so lookups by position and by key both work. It is built empty or from
 * an objectdictionary element, and toXML writes it back in key order.
 */
using System;
using System.Collections;
using System.Xml;


namespace AirPlug
{
	/// <summary>
	/// This holds key-value pairs where the value is some AIR object, such as
	/// Reference object.
	/// </summary>
	public class ObjectDictionary : BaseObject
	{
		private ArrayList elems = new ArrayList();
		private System.Collections.Hashtable table = new System.Collections.Hashtable();
		public ObjectDictionary()
		{
		}
		
		public ObjectDictionary(XmlElement node) {
			
			if(node.Name != null && node.Name.ToLower().Equals("objectdictionary")){
			
				XmlNodeList list = node.ChildNodes;
				for(int i=0;i<list.Count;i++){
				    XmlElement elem = (XmlElement) list[i];
				    // Only object elements with a name attribute and at least one child are read;
				    // the first child becomes the value.
				    if(elem.Name.ToLower().Equals("object") && elem.HasChildNodes && elem.HasAttribute("name")){
				        string name = elem.GetAttribute("name");
				        
						XmlElement child = (XmlElement) elem.FirstChild;
						BaseObject bo = BaseObject.createFromXml(child);
		                if(bo == null)
		                    bo = new RawXML(child);
				        put(name, bo);
				    }
				}
			}
		}
		
		public bool remove(string key)
		{
		    // Finds the key's position by a linear search of elems and drops the key from both
		    // collections; an unknown key returns false.
		    int pos = elems.IndexOf(key);
		    if(pos<0)
		        return false;
		    elems.RemoveAt(pos);
		    table.Remove(key);
		    return true;
		}
		
		public object get(int pos)
		{
		    object o = elems[pos];
		    if(o == null)
		        return null;
		    return table[o];
		}
		
		public object get(string key)
		{
		    return table[key];
		}

		public string getKey(int pos) {
		    
		    // A position past the end gives an empty string, not an exception.
		    if(elems.Count <= pos)
		        return "";
		    return elems[pos].ToString();
		}

		public int getCount() {
		    return elems.Count;
		}

		public void put(string key, BaseObject val)
		{
		    // A repeated key keeps its first position and only its value is replaced. For example,
		    // put a, put b, then put a again leaves the order a, b with the newer value under a.
		    if(!elems.Contains(key))
		        elems.Add( key);
		    table[key] = val;
		}
		
		public override string toXML()
		{
		    string str = "";
		    for(int j=0;j<getCount();j++){
		        string name = getKey(j);
		        Object o = get(j);
		        if(name != null){
		            BaseObject bo = (BaseObject) o;
		            string val = bo.toXML();
		            str += (  "<object name=\"" +  Utils.xmlStringEncode(name) 
		                    + "\">\n"  +  Utils.xmlIndent(val) + "</object>\n");
		        }
		    }
		    return "<objectdictionary>\n" + Utils.xmlIndent(str) + "</objectdictionary>\n";
		}
	}
}
