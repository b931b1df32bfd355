/*
 * Read-only list of objects rebuilt from an objectcollection element; it can only be created from
 * XML.
 */
using System;
using System.Collections;
using System.Xml;

namespace AirPlug
{
	/// <summary>
	/// This holds a collection of objects.
	/// </summary>
	public class ObjectCollection : BaseObject
	{
		private ArrayList elems = new ArrayList();
		
		public ObjectCollection(XmlElement node)
		{
		    if(node.Name != null && node.Name.ToLower().Equals("objectcollection")){
		        XmlNodeList list = node.ChildNodes;
		        for(int i=0;i<list.Count;i++){
		            XmlElement elem = (XmlElement) list[i];
		            // Each object child contributes its first child element, rebuilt through
		            // BaseObject.createFromXml. Object elements with no children are skipped, and
		            // other elements are ignored.
		            if(elem.Name.ToLower().Equals("object") && elem.HasChildNodes){
		                XmlElement child = (XmlElement) elem.FirstChild;
		                BaseObject bo = BaseObject.createFromXml(child);
		                if(bo == null)
		                    bo = new RawXML(child);
		                elems.Add(bo);
		            }
		        }
		        
		    }    
		}

		public object get(int pos) {
		    
		    return elems[pos];
		}

		public int getCount() {
		    return elems.Count;
		}
	}
}
