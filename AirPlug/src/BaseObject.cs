/*
 * Base type for the objects that travel inside messages as XML, with a factory that rebuilds them
 * from parsed elements. Subclasses override toXML. The binary methods default to empty results, so
 * no binary data is produced unless a subclass overrides them.
 */
using System;
using System.Xml;
namespace AirPlug
{
	/// <summary>
	/// This is the base object for all objects that can be sent across
	/// TCP as XML. It can also be converted into binary for more efficient
	/// parsing by the receiver, if the receiver know how to interpret the
	/// binary.
	/// </summary>
	public class BaseObject : AIRBase
	{
	
		public BaseObject()
		{
		}
	
		/// <summary>
		/// Picks the subclass from the element name, ignoring case. Any name not listed becomes
		/// RawXML, so the only null result is for a null element or one with an empty name. For
		/// example, an element named ObjectCollection yields an ObjectCollection.
		/// </summary>
		public static BaseObject createFromXml(XmlElement node)
		{
			if(node == null  || node.Name == null || node.Name == ""){
				return null;
			}
			
			if(node.Name.ToLower().Equals("message")){
				return new Message(node);
			}
			else if(node.Name.ToLower().Equals("tcplocation")){
				return new TCPLocation(node);
			}
			else if(node.Name.ToLower().Equals("dictionary")){
				return new TextDictionary(node);
			}
			else if(node.Name.ToLower().Equals("objectcollection")){
				return new ObjectCollection(node);
			}
			else if(node.Name.ToLower().Equals("objectdictionary")){
				return new ObjectDictionary(node);
			}
			else{
				return new RawXML(node);
			}
		}
		
		
		public virtual string toXML()
		{
			return "";
		}
		
		public virtual int getBinarySize(int chunk)
		{
		    return 0;
		}
		
		public virtual int getBinaryChunkCount()
		{
		    return 0;
		}
		
		// these are used if one wanted to send this object binary. (Mostly for
		//   future use)
		
		public virtual int toBinaryBuffer(int chunk, byte[] data, int offset, int  maxlen)
		{
		    return 0;
		}
		
		public virtual bool fromBinaryBuffer(int chunk, byte[] data, int offset, int len)
		{
		   return false;
		}
	}
}
