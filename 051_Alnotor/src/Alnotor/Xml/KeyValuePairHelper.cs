using System;
using System.Collections.Generic;

namespace Alnotor.Xml
{
	/// <summary>
	/// Helper for KeyValuePair&lt;TKey, TValue&gt;, closed over the pair's arguments by
	/// XmlSerializationHelperService; like DictionaryEntryHelper it writes "key" and "value" and
	/// builds the pair whole.
	/// </summary>
	public class KeyValuePairHelper<TKey, TValue> : IXmlSerializationHelper
	{
		private XmlSerializationSchema schema;

		public KeyValuePairHelper()
		{
			schema = new XmlSerializationSchema(typeof(KeyValuePair<TKey, TValue>));
			schema.AddEntry("key", typeof(TKey), false);
			schema.AddEntry("value", typeof(TValue), false);
		}

		public XmlSerializationSchema GetSerializationSchema()
		{
			return schema;
		}

		public XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj, TypeProvider typeProvider)
		{
			KeyValuePair<TKey, TValue> pair = (KeyValuePair<TKey, TValue>)obj;
			XmlSerializationInfo info = new XmlSerializationInfo(this.schema);
			info.AddValue("key", pair.Key);
			info.AddValue("value", pair.Value);
			return info;
		}

		public bool CanCreateObjects
		{
			get { return true; }
		}

		public object CreateObject(XmlSerializationInfo info, TypeProvider typeProvider)
		{
			return new KeyValuePair<TKey, TValue>((TKey)info.GetValue("key"), (TValue)info.GetValue("value"));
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
