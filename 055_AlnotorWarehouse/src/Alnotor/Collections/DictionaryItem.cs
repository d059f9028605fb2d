/*
 * Holds one key/value pair and writes and reads it through the XML formatter. Primitive, DateTime
 * and decimal values are written as attributes named by type and field, such as "Int32_key".
 * Strings become plain "key" or "value" attributes, and anything else becomes a child node. The
 * private reading constructor parses all three forms back, attributes first and then child nodes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alnotor;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;

namespace Alnotor.Collections
{
	/// <summary>
	/// Dictionary item - key, value pair.
	/// </summary>
	[Intellisense(true)]
	public class DictionaryItem : IXmlSelfSerializable
	{
		/// <summary>
		/// Short CLR type names, such as "Int32" or "DateTime". An attribute prefix must match one
		/// of these to be converted on reading; any other prefix leaves the value a string.
		/// </summary>
		static StringCollection TypesForField;

		private object _key;

		/// <summary>
		/// Constructor a new <see cref="DictionaryItem"/>.
		/// </summary>
		public DictionaryItem()
		{
		}

		/// <summary>
		/// Constructor a new <see cref="DictionaryItem"/>.
		/// </summary>
		/// <param name="key">item key</param>
		/// <param name="value">item value</param>
		public DictionaryItem(object key, object value)
		{
			Key = key;
			Value = value;
		}

		static DictionaryItem()
		{
			TypesForField = new StringCollection();
			TypesForField.Add(typeof(bool).Name);
			TypesForField.Add(typeof(int).Name);
			TypesForField.Add(typeof(long).Name);
			TypesForField.Add(typeof(double).Name);
			TypesForField.Add(typeof(DateTime).Name);
			TypesForField.Add(typeof(decimal).Name);
			TypesForField.Add(typeof(float).Name);
			TypesForField.Add(typeof(byte).Name);
			TypesForField.Add(typeof(sbyte).Name);
			TypesForField.Add(typeof(short).Name);
			TypesForField.Add(typeof(ushort).Name);
			TypesForField.Add(typeof(uint).Name);
			TypesForField.Add(typeof(ulong).Name);
			TypesForField.Add(typeof(char).Name);
		}
		/// <summary>
		/// Gets or sets the key of the entry in question.
		/// </summary>
		public object Key
		{
			get
			{
				return _key;
			}
			set
			{
				// The reading constructor assigns _key directly, so it bypasses this null check
				// and leaves the key null when no key is read.
				if (value == null)
					throw new ArgumentNullException("Key");
				_key = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the entry in question.
		/// </summary>
		public object Value { get; set; }

		private DictionaryItem(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string name = "";
			string strValue = "";
			int processed = 0;

			while (formater.ReadAttribute(out name, out strValue))
			{
				// clr:Type attributes are counted and skipped. Once more than one has been seen,
				// the next other attribute ends the attribute loop.
				if (name == "clr:Type")
				{
					++processed;
					continue;
				}
				if (processed > 1)
					break;

				//находим _
				int underscore = name.IndexOf('_');
				//если есть 
				if (underscore != -1)
				{
					// For "Int32_key"="5" the prefix "Int32" is in the list, so the type is
					// resolved through the formatter, the field becomes "key" and the value
					// converts to the int 5.
					string typeName = name.Substring(0, underscore);

					string fieldName = "";
					Type type = null;
					if (TypesForField.Contains(typeName))
					{
						type = formater.TypeProvider.GetType(typeName);
					}
					// With an unknown prefix the text stays a string and the whole name is the
					// field name. So "my_key" matches neither field here nor below and is ignored.
					if (type == null)
					{
						type = typeof(string);
						fieldName = name;
					}
					else
					{
						fieldName = name.Substring(underscore + 1);
					}

					object value = Convertion.Convert(strValue, type);
					if (value == null)
						value = strValue;
					if (string.Equals(fieldName, "key", StringComparison.InvariantCultureIgnoreCase))
					{
						_key = value;
						continue;
					}
					if (string.Equals(fieldName, "value", StringComparison.InvariantCultureIgnoreCase))
					{
						Value = value;
						continue;
					}
				}

				// обработка свойств без типа
				if (string.Equals(name, "key", StringComparison.InvariantCultureIgnoreCase))
				{
					_key = strValue;
					continue;
				}
				if (string.Equals(name, "value", StringComparison.InvariantCultureIgnoreCase))
				{
					Value = strValue;
					continue;
				}
			}

			object obj = null;
			// Child nodes carry the values that were not written as attributes. Nodes that read as
			// null leave the field unchanged.
			while (formater.ReadNode(this, schema, out name, out obj))
			{
				if (obj == null)
					continue;
				if (string.Equals(name, "key", StringComparison.InvariantCultureIgnoreCase))
				{
					_key = obj;
					continue;
				}
				if (string.Equals(name, "value", StringComparison.InvariantCultureIgnoreCase))
				{
					Value = obj;
					continue;
				}
			}
		}

	#region IXmlSelfSerializable Members

		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			WriteObjectToXml(schema, formater, "Key", _key);
			WriteObjectToXml(schema, formater, "Value", Value);
		}

		private void WriteObjectToXml(XmlSerializationSchema schema, XmlSerializationFormatter formater, string fieldName, object obj)
		{
			// Null is written as nothing, so on reading the field keeps its default null.
			if (obj == null)
			{
				return;
			}

			Type t = obj.GetType();

			// числовые типы только в атрибутах
			if (t.IsPrimitive || t == typeof(DateTime) || t == typeof(decimal))
			{
				// For example, a double Value becomes "Double_value", the form the reading
				// constructor splits at the underscore.
				string attributeName = t.Name + "_" + fieldName.ToLowerInvariant();
				formater.WriteAttribute(schema, attributeName, obj, false);
				return;
			}
			// строки в аттрибутах
			if (t == typeof(string))
			{
				formater.WriteAttribute(schema, fieldName.ToLowerInvariant(), obj);
				return;
			}
			// остальные (a <Member> sub element)
			formater.WriteNode(schema, fieldName, obj, true);
		}
		#endregion
	}

	public class DictionaryItemCollection : ThreadSafeCollection<DictionaryItem>
	{
		public DictionaryItemCollection() : base() { }
	}
}
