/*
 * Lets the XML serializer handle DictionaryEntry values through a fixed schema of two object-typed
 * entries, key and value, built once per helper. Writing copies the entry's Key and Value into a
 * serialization info, and reading constructs a new entry from those two values, so this helper
 * only creates objects; populating an existing one throws.
 */
using System;
using System.Collections;
using System.Xml;

namespace Alnotor.Xml
{
	public class DictionaryEntryHelper : IXmlSerializationHelper
	{
		private XmlSerializationSchema schema;

		public DictionaryEntryHelper()
		{
			schema = new XmlSerializationSchema(typeof(DictionaryEntry));
			schema.AddEntry("key", typeof(object), false);
			schema.AddEntry("value", typeof(object), false);
		}

		public XmlSerializationSchema GetSerializationSchema()
		{
			return schema;
		}

		public XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj, TypeProvider typeProvider)
		{
			DictionaryEntry entry = (DictionaryEntry)obj;
			XmlSerializationInfo info = new XmlSerializationInfo(this.schema);
			info.AddValue("key", entry.Key);
			info.AddValue("value", entry.Value);
			return info;
		}

		public bool CanCreateObjects
		{
			get { return true; }
		}

		public object CreateObject(XmlSerializationInfo info, TypeProvider typeProvider)
		{
			// DictionaryEntry is a struct, so it is built whole from both stored values in one
			// step.
			return new DictionaryEntry(info.GetValue("key"), info.GetValue("value"));
		}

		public bool CanPopulateObjects
		{
			get { return false; }
		}

		public void PopulateObject(object obj, XmlSerializationInfo info, TypeProvider typeProvider)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

	}
}
