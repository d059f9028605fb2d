using System;
using System.Collections;
using System.Collections.Specialized;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Helper that DefaultHelper preregisters for StringDictionary: StringDictionary is no IList and
	/// no IDictionary, so its pairs are written as DictionaryEntry items and added back one by one.
	/// </summary>
	public class StringDictionaryHelper : SerializationHelperBase
	{
		public override XmlSerializationSchema GetSerializationSchema(Type objectType)
		{
			if (objectType == null)
			{
				throw new ArgumentNullException("objectType");
			}

			XmlSerializationSchema schema = new XmlSerializationSchema(objectType);
			schema.AddItemType(typeof(DictionaryEntry));
			return schema;
		}

		public override XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj)
		{
			if (obj == null)
			{
				return null;
			}

			XmlSerializationInfo serializationInfo = new XmlSerializationInfo(schema);
			// StringDictionary enumerates its pairs as DictionaryEntry.
			serializationInfo.OverrideItems(obj as IEnumerable);
			return serializationInfo;
		}

		public override void PopulateObject(object obj, XmlSerializationInfo info)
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
