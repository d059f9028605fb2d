/*
 * Holds one key/value pair that writes itself to XML and reads itself back through the Alnotor
 * schema and formatter. On output, each non-null field becomes a typed attribute, a plain string
 * attribute or a child node. The private constructor reads these back in the same order,
 * attributes first and then nodes, using a static list of accepted type prefixes.
 */
using System;
using System.Text;
using System.Xml;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;

namespace Alnotor.Collections
{
    [Alnotor.Intellisense(true)]
    public class DictionaryItem : IXmlSelfSerializable
    {
        #region Public
        public DictionaryItem() { }

        public DictionaryItem(object key, object value)
        {
            this.Key = key;
            this.Value = value;
        }

        /// <summary>
        /// Null is refused only here; the XML constructor writes _key directly, so an item read
        /// from XML with no key keeps a null Key.
        /// </summary>
        public object Key
        {
            get
            {
                return _key;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("Key");
                _key = value;
            }
        }

        public object Value { get; set; }

        #endregion
        #region Internal implementation
        /// <summary>
        /// Short CLR names (Int32, Boolean, DateTime and so on) that the reader accepts as a type
        /// prefix, as in Int32_key. With any other prefix the whole attribute name is taken as the
        /// field name.
        /// </summary>
        private static StringCollection TypesForField;
        private object _key;

        static DictionaryItem()
        {
            TypesForField = new StringCollection();
            TypesForField.Add(typeof(bool).Name);
            TypesForField.Add(typeof(int).Name);
            TypesForField.Add(typeof(long).Name);
            TypesForField.Add(typeof(double).Name);
            TypesForField.Add(typeof(System.DateTime).Name);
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

        #endregion

        #region Xml serialization

        /// <summary>
        /// Attributes are read before child nodes, so a key or value found as a node overwrites one
        /// taken from an attribute.
        /// </summary>
        private DictionaryItem(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            string name = "";
            string value = "";
            int clrTypNumber = 0;

            // Each clr:Type attribute is only counted. After the second one, the next other
            // attribute ends attribute reading.
            while (formater.ReadAttribute(out name, out value))
            {
                if (name == "clr:Type") clrTypNumber++;
                else
                {
                    if (clrTypNumber > 1) break; //if we in child element whith clr:Type after parent - stop cicle.

                    // Example: attribute Int32_key="5" gives prefix Int32, a type from the
                    // formatter's TypeProvider, field name key, and Convertion.Convert then turns
                    // "5" into that type.
                    int pos = name.IndexOf('_');
                    if (pos != -1)
                    {
                        string keyFieldType = name.Substring(0, pos);
                        string keyFieldName = "";
                        System.Type keyType = null;

                        if (TypesForField.Contains(keyFieldType))
                        {
                            keyType = formater.TypeProvider.GetType(keyFieldType);
                        }
                        // If the prefix is unknown or no type is found, the value stays a string
                        // and the full name is the field name. So my_key matches neither key nor
                        // value and is dropped.
                        if (keyType == null)
                        {
                            keyType = typeof(string);
                            keyFieldName = name;
                        }
                        else
                        {
                            keyFieldName = name.Substring(pos + 1);
                        }

                        object keyValue = Convertion.Convert(value, keyType);
                        // If conversion yields null, the raw attribute text is stored instead.
                        if (keyValue == null) keyValue = value;
                        if (string.Equals(keyFieldName, "key", StringComparison.InvariantCultureIgnoreCase))
                        {
                            this._key = keyValue;
                        }
                        else if (string.Equals(keyFieldName, "value", StringComparison.InvariantCultureIgnoreCase))
                        {
                            this.Value = keyValue;
                        }
                    }
                    else
                    {
                        if (string.Equals(name, "key", StringComparison.InvariantCultureIgnoreCase))
                        {
                            this._key = value;
                        }
                        else if (string.Equals(name, "value", StringComparison.InvariantCultureIgnoreCase))
                        {
                            this.Value = value;
                        }
                    }
                }
            }

            object obj = null;
            // Child nodes named Key or Value, in any case, replace the field. Nodes that read as
            // null are ignored.
            while (formater.ReadNode(this, schema, out name, out obj))
            {
                if (obj != null)
                {
                    if (string.Equals(name, "key", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this._key = obj;
                    }
                    else if (string.Equals(name, "value", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.Value = obj;
                    }
                }
            }
        }

        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            WriteObjectToXml(schema, formater, "Key", _key);
            WriteObjectToXml(schema, formater, "Value", this.Value);
        }

        private void WriteObjectToXml(XmlSerializationSchema schema,  XmlSerializationFormatter formater, string fieldName, object obj)
        {
            // Null fields are not written at all, so after reading back they remain unset.
            if (obj == null) return;

            System.Type type = obj.GetType();

            // Example: an int key 7 becomes attribute Int32_key="7", and a DateTime value becomes
            // DateTime_value. The reader strips this prefix to restore the type.
            if (type.IsPrimitive || type == typeof(DateTime) || type == typeof(decimal))
            {
                string name = type.Name + "_" + fieldName.ToLowerInvariant();
                formater.WriteAttribute(schema, name, obj, false);
                return;
            }

            if (type == typeof(string))
            {
                formater.WriteAttribute(schema, fieldName.ToLowerInvariant(), obj);
                return;
            }

            // Any other object goes out as a child node named Key or Value, which the
            // constructor's node loop reads back.
            formater.WriteNode(schema, fieldName, obj, true);

        }

        #endregion
    }
}
