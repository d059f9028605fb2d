using System;
using System.Collections;
using System.Collections.Specialized;

namespace Alnotor.Xml
{
	/// <summary>
	/// Helper for StringDictionary: its pairs are written as DictionaryEntry items (which
	/// DictionaryEntryHelper writes) and put back one by one.
	/// </summary>
	public class StringDictionaryHelper : IXmlSerializationHelper
	{
		private XmlSerializationSchema schema;

		public StringDictionaryHelper()
		{
			schema = new XmlSerializationSchema(typeof(StringDictionary));
			schema.AddItemType(typeof(DictionaryEntry));
		}

		public XmlSerializationSchema GetSerializationSchema()
		{
			return schema;
		}

		public XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj, TypeProvider typeProvider)
		{
			XmlSerializationInfo info = new XmlSerializationInfo(this.schema);
			// StringDictionary enumerates its pairs as DictionaryEntry.
			info.OverrideItems(obj as IEnumerable);
			return info;
		}

		public bool CanCreateObjects
		{
			get { return false; }
		}

		public object CreateObject(XmlSerializationInfo info, TypeProvider typeProvider)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

		public bool CanPopulateObjects
		{
			get { return true; }
		}

		public void PopulateObject(object obj, XmlSerializationInfo info, TypeProvider typeProvider)
		{
			StringDictionary dictionary = (StringDictionary)obj;
			dictionary.Clear();
			foreach (object item in info.Items)
			{
				if (item is DictionaryEntry)
				{
					DictionaryEntry entry = (DictionaryEntry)item;
					dictionary[(string)entry.Key] = (string)entry.Value;
				}
			}
		}
	}
}
