using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.DataCollection.Xml
{
    /// <summary>
    /// This class implementes the main bag structure with all object references for xml serialization classes.
    /// </summary>
    public class XmlSerializationFormatter
    {
        #region Private

        /// <summary>
        /// This field indicates that the file is empty and there is no root node.
        /// </summary>
        private bool empty;

        /// <summary>
        /// An internal bag of all XML stream readers and writers.
        /// </summary>
        private XmlSerializationBag bag;

        /// <summary>
        /// The main serializer instance;
        /// </summary>
        private XmlSerializer serializer;

        /// <summary>
        /// Used to store attributes. Actually, this field has the same lifetime with the class instance.
        /// </summary>
        private XmlAttributesDictionary attributes;

        /// <summary>
        /// Used to store deserialized nodes. Actually, this field has the same lifetime with the class instance.
        /// </summary>
        private XmlNodesDictionary nodes;

        /// <summary>
        /// Pool of attributes dictionaries.
        /// </summary>
        private static Stack attributesPool = new Stack();

        /// <summary>
        /// Pool of nodes dictionaries
        /// </summary>
        private static Stack nodesPool = new Stack();

        /// <summary>
        /// Internal reference to a currently (de)deserialising object
        /// </summary>
        internal object currentDeserialisingObj;

        /// <summary>
        /// Passes empty as false, so EndDeserialize will look for and consume a closing tag.
        /// </summary>
        internal XmlSerializationFormatter(XmlSerializer serializer, XmlSerializationBag bag)
            : this(serializer, bag, false)
        {
        }

        /// <summary>
        /// These flags drive the lazy attribute pass. Start is set on the first read access. End is
        /// set once every remaining attribute has been buffered into attributes, or when the
        /// element has none. After end is set, named lookups go only to the dictionary.
        /// </summary>
        internal bool startReadAttributesCalled = false;
        internal bool endReadAttributesCalled = false;

        /// <summary>
        /// Each instance takes one attributes dictionary and one nodes dictionary from the static
        /// pools. They go back to the pools only in EndDeserialize, after the closing tag is
        /// handled.
        /// </summary>
        internal XmlSerializationFormatter(XmlSerializer serializer, XmlSerializationBag bag, bool empty)
        {
            this.serializer = serializer;
            this.bag = bag;
            this.empty = empty;
            this.attributes = AquireAttributes();
            this.nodes = AquireNodes();
        }

        /// <summary>
        /// Creates a dictionary first when the pool is empty, so the caller always gets one.
        /// Released dictionaries are cleared before being pushed, so an acquired one starts empty.
        /// </summary>
        private static XmlAttributesDictionary AquireAttributes()
        {
            if (attributesPool.Count == 0) attributesPool.Push(new XmlAttributesDictionary());
            return attributesPool.Pop() as XmlAttributesDictionary;
        }

        private static void ReleaseAttributes(XmlAttributesDictionary d)
        {
            // Clearing before pushing keeps values buffered for one element from appearing in the
            // next element that reuses this dictionary.
            d.Clear(); attributesPool.Push(d);
        }

        private static XmlNodesDictionary AquireNodes()
        {
            // Same pooling rule as the attributes pool: create when empty, and the dictionary is
            // cleared on release.
            if (nodesPool.Count == 0) nodesPool.Push(new XmlNodesDictionary());
            return nodesPool.Pop() as XmlNodesDictionary;
        }

        private static void ReleaseNodes(XmlNodesDictionary d)
        {
            d.Clear(); nodesPool.Push(d);
        }

        #endregion

        #region Public

        /// <summary>
        /// Gets an instance of type provider used to correctly serialize and deserialize objects.
        /// </summary>
        public TypeProvider TypeProvider { get { return serializer.TypeProvider; } }

        /// <summary>
        /// The parameters the caller gave to this serialization (file path, lazy mode...); empty when none.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, object> ContextParams
        {
            get
            {
                if (bag.contextParams == null) bag.contextParams = new System.Collections.Generic.Dictionary<string, object>();
                return bag.contextParams;
            }
        }

        /// <summary>
        /// The name of the next child node without reading it; false at the parent's end tag.
        /// </summary>
        public bool PeekNode(out string xmlName)
        {
            if (!startReadAttributesCalled) this.StartReadAttributes();
            if (!endReadAttributesCalled) this.EndReadAttributes();

            serializer.SkipWhitespaces(bag);

            if (bag.reader.NodeType != XmlNodeType.Element)
            {
                xmlName = null;
                return false;
            }
            xmlName = bag.reader.Name;
            return true;
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, string value)
        {
            // A null value is written as the literal "null". A real string starting with "null"
            // gets a backslash, so readers can tell them apart. For example "nullable" is written
            // as "\nullable", and "null" itself as "\null". The reader strips the backslash again.
            if (value == null) bag.writer.WriteAttributeString(xmlName, "null");
            else if (value.StartsWith("null")) this.bag.writer.WriteAttributeString(xmlName, "\\null" + value.Substring("null".Length));
            else bag.writer.WriteAttributeString(xmlName, value);
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeNulls">Indicates whether to serialize property even if the value is null.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, string value, bool serializeNulls)
        {
            if (value == null)
            {
                // With serializeNulls false, nothing is written. The reader then sees the
                // attribute as missing, so a read with throwIfNotExisted true will throw.
                if (!serializeNulls) return;
                bag.writer.WriteAttributeString(xmlName, "null");
            }
            else if (value.StartsWith("null")) this.bag.writer.WriteAttributeString(xmlName, "\\null" + value.Substring("null".Length));
            else bag.writer.WriteAttributeString(xmlName, value);
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, bool value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeFalse">Indicates whether to serialize property even if the value is false.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, bool value, bool serializeFalse)
        {
            // False is omitted unless serializeFalse is set. The reader must then treat the
            // missing attribute as false.
            if (!value && !serializeFalse) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, sbyte value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, sbyte value, bool serializeZero)
        {
            // Zero is omitted unless serializeZero is set. Every numeric overload below follows
            // the same rule, so readers must treat a missing attribute as zero.
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, byte value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, byte value, bool serializeZero)
        {
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, short value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, short value, bool serializeZero)
        {
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, ushort value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, ushort value, bool serializeZero)
        {
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, int value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, int value, bool serializeZero)
        {
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, uint value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, uint value, bool serializeZero)
        {
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, long value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, long value, bool serializeZero)
        {
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, ulong value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, ulong value, bool serializeZero)
        {
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, float value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, float value, bool serializeZero)
        {
            // Negative zero compares equal to 0, so -0.0 is also omitted when serializeZero is
            // false.
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, double value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeZero">Indicates whether to serialize property even if the value is 0.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, double value, bool serializeZero)
        {
            // As for float, -0.0 is equal to 0 here and is skipped as well.
            if (value == 0 && !serializeZero) return;
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, TimeSpan value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, DateTime value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, Guid value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, CultureInfo value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, System.Drawing.Color value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, System.Drawing.Font value)
        {
            bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, object value)
        {
            // Write null if needed
            if (value == null) bag.writer.WriteAttributeString(xmlName, "null");
            else WriteAttribute(schema, xmlName, value, true);
        }

        /// <summary>
        /// Writes an attribute to the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to write.</param>
        /// <param name="value">Value of the attribute to write.</param>
        /// <param name="serializeNulls">Indicates whether to serialize property even if the value is null.</param>
        public void WriteAttribute(XmlSerializationSchema schema, string xmlName, object value, bool serializeNulls)
        {
            // Nulls are dropped only when serializeNulls is false. Otherwise they are written as
            // the literal "null", as in the one-argument overload.
            if (value == null && !serializeNulls) return;

            // Write null if needed
            if (value == null) bag.writer.WriteAttributeString(xmlName, "null");

            else
            {
                // Write string representation of the value
                string svalue = Convertion.ToString(value);
                // A value converting to exactly "null" becomes "\null", the same result the prefix
                // branch gives. The reader maps it back to the string "null", not to a null
                // reference.
                if (svalue == "null") this.bag.writer.WriteAttributeString(xmlName, "\\null");
                else if (svalue.StartsWith("null")) this.bag.writer.WriteAttributeString(xmlName, "\\null" + svalue.Substring("null".Length));
                else bag.writer.WriteAttributeString(xmlName, svalue);
            }
        }

        /// <summary>
        /// Initializes serialisation of a node. Internal serialisation information for a node should be provided based on provided value.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the xml node.</param>
        /// <param name="value">Value to serialise.</param>
        public void WriteNode(XmlSerializationSchema schema, string xmlName, object value)
        {
            // Defaults writeTypeName to true.
            this.WriteNode(schema, xmlName, value, true);
        }

        /// <summary>
        /// Initializes serialisation of a node. Internal serialisation information for a node should be provided based on provided value.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the xml node.</param>
        /// <param name="value">Value to serialise.</param>
        /// <param name="writeTypeName">Indicates whether the name of the type should be written.</param>
        public void WriteNode(XmlSerializationSchema schema, string xmlName, object value, bool writeTypeName)
        {
            // Child content is written through the same bag as this formatter's attributes.
            serializer.Serialize(value, xmlName, writeTypeName, bag);
        }

        /// <summary>
        /// Positions the reader on the first attribute. When the element has none, both flags are
        /// set at once. Later named reads then see an empty dictionary, and sequential reads return
        /// false immediately.
        /// </summary>
        private bool StartReadAttributes()
        {
            if (bag.reader.MoveToFirstAttribute())
            {
                this.startReadAttributesCalled = true;
                return true;
            }
            else
            {
                this.startReadAttributesCalled = true;
                this.endReadAttributesCalled = true;
                return false;
            }
        }

        /// <summary>
        /// Reads an attribute from the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to read.</param>
        /// <returns>Returns an attribute from the xml stream.</returns>
        public string ReadAttribute(XmlSerializationSchema schema, string xmlName)
        {
            // This overload throws when the attribute is missing.
            return this.ReadAttribute(schema, xmlName, true);
        }

        /// <summary>
        /// Reads an attribute from the xml stream.
        /// </summary>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the attribute to read.</param>
        /// <param name="throwIfNotExisted">Indicates whether to throw exception if attribute does not exist.</param>
        /// <returns>Returns an attribute from the xml stream.</returns>
        public string ReadAttribute(XmlSerializationSchema schema, string xmlName, bool throwIfNotExisted)
        {
            // Initialize reading of attributes if needed
            if (!startReadAttributesCalled) this.StartReadAttributes();

            // Check whether all attributes are already deserialized
            if (endReadAttributesCalled)
            {
                // Once everything is buffered, a stored null counts as missing. An attribute
                // written as "null" is therefore reported as not found when throwIfNotExisted is
                // true.
                if (attributes[xmlName] == null)
                {
                    if (throwIfNotExisted) throw new Exception(string.Format("Attribute '{0}' not found in '{1}'.", xmlName, schema.ObjectType.FullName));
                    return null;
                }
                return attributes[xmlName];
            }

            // If xmlns was specified (it should be as the first attribute in the serialised XML file)
            if (this.bag.reader.Name == "xmlns:clr") this.bag.reader.MoveToNextAttribute();

            // If clr:Type is the attribute that we don't need
            if (this.bag.reader.Name == "clr:Type") this.bag.reader.MoveToNextAttribute();

            // Maybe the attribute was read sequentially already
            string val = attributes[xmlName];
            // An earlier out-of-order lookup may have buffered this name. A buffered null is not
            // returned here, and the search goes on from the current reader position.
            if (val != null) return val;

            // Retrieve values from the xml stream
            string actualName = bag.reader.Name;
            // The reader sits on the next unconsumed attribute. xmlns:clr and clr:Type are stepped
            // over when they are at this position, so they are neither returned nor buffered. In
            // the strict check below, (Constraints | NoUnknownAttributes) == Constraints holds
            // only when that flag is set. With the flag set, any request that does not match the
            // next attribute in file order throws instead of buffering.
            string actualValue = bag.reader.Value;

            // Unwrap value
            if (actualValue == "null") actualValue = null;
            else if (actualValue.StartsWith(@"\null")) actualValue = "null" + actualValue.Substring(@"\null".Length);

            // Check whether it was the last attribute
            bool endReached = !bag.reader.MoveToNextAttribute();

            // Return a value if the first attribute is requested
            if (xmlName == actualName) return actualValue;

            // Throw unless possible unsequential reading constraint is disabled
            if (throwIfNotExisted && (serializer.Constraints | XmlSerializationConstraints.NoUnknownAttributes) == serializer.Constraints)
                throw new Exception(string.Format("ReadAttribute called with '{0}' attribute name, but file sequentially contains '{1}'.", xmlName, actualName));

            // Check whether it was the end of attributes list
            if (endReached)
            {
                // If we couldn't deserialize attribute, then just return
                if (throwIfNotExisted) throw new Exception(string.Format("Attribute '{0}' not found in '{1}'.", xmlName, schema.ObjectType.FullName));
                return null;
            }
            else
            {
                // Remember found value and recurse
                attributes.Add(actualName, actualValue);
                // The non-matching attribute is buffered so a later lookup by its name hits the
                // dictionary. Each skipped attribute adds one recursion level. For example, asking
                // for the fourth attribute first recurses three times.
                return this.ReadAttribute(schema, xmlName, throwIfNotExisted);
            }
        }

        /// <summary>
        /// Gets current attribute name and value and advance iterator to the next attribute.
        /// </summary>
        /// <param name="xmlName">Xml name of the current attribute.</param>
        /// <param name="value">Xml value of this attribute.</param>
        /// <returns>Returns false if no attributes are left.</returns>
        public bool ReadAttribute(out string xmlName, out string value)
        {
            // Initialize reading of attributes if needed
            if (!startReadAttributesCalled) this.StartReadAttributes();

            // Check whether all attributes are already deserialized
            if (endReadAttributesCalled)
            {
                // This sequential form never consults the buffer. Attributes already consumed by
                // named lookups are not replayed here.
                xmlName = null; value = null;
                return false;
            }

            // If xmlns was specified (it should be as the first attribute in the serialised XML file)
            if (this.bag.reader.Name == "xmlns:clr") this.bag.reader.MoveToNextAttribute();

            // If clr:Type is the attribute that we don't need
            if (this.bag.reader.Name == "clr:Type") this.bag.reader.MoveToNextAttribute();

            // Retrieve values from the xml stream
            xmlName = bag.reader.Name;
            // Values are unwrapped the same way as in named reads: "null" becomes null, and
            // "\nullx" becomes "nullx".
            value = bag.reader.Value;

            // Unwrap value
            if (value == "null") value = null;
            else if (value.StartsWith(@"\null")) value = "null" + value.Substring(@"\null".Length);

            // Check whether it was the last attribute
            bool endReached = !bag.reader.MoveToNextAttribute();

            // Read end attribute list if needed
            if (endReached) EndReadAttributes();
            // Returns true for the last attribute too. Only the following call returns false.
            return true;
        }

        /// <summary>
        /// Makes sure that the attributes reading procedure ended.
        /// </summary>
        public void EndReadAttributes()
        {
            // Read other attributes sequentially
            while (bag.reader.NodeType == System.Xml.XmlNodeType.Attribute) 
            {
                // The loop runs only while the reader is on an attribute. Read() from the last
                // attribute moves on to the element's content, which ends the loop.
                string actualName = bag.reader.Name;
                string actualValue = bag.reader.Value;
                if (actualValue == "null") actualValue = null;
                else if (actualValue.StartsWith(@"\null")) actualValue = "null" + actualValue.Substring(@"\null".Length);
                attributes.Add(actualName, actualValue);
                if (!bag.reader.MoveToNextAttribute())
                    bag.reader.Read();
            }

            // Every remaining attribute is now buffered, so named lookups from here on need no
            // stream access.
            this.endReadAttributesCalled = true;
        }

        /// <summary>
        /// Initializes deserialisation of a node.
        /// </summary>
        /// <param name="deserialisingObj">Instance of object that consumes the deserialisation.</param>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the node to be read.</param>
        /// <returns>Returns deserialized object.</returns>
        public object ReadNode(object deserialisingObj, XmlSerializationSchema schema, string xmlName)
        {
            // This overload throws when the node is missing.
            return this.ReadNode(deserialisingObj, schema, xmlName, true);
        }

        /// <summary>
        /// Initializes deserialisation of a node.
        /// </summary>
        /// <param name="deserialisingObj">Instance of object that consumes the deserialisation.</param>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the node to be read.</param>
        /// <param name="throwException">Indicates whether to throw an exception if node is missing.</param>
        /// <returns>Returns deserialized object.</returns>
        /// <summary>
        /// Passes over the node without reading it, for a value read later from its place in the file (GlobalVars'
        /// default values); valueTypes are the kinds of value it may hold, which need not be known here. False when
        /// the node is not next.
        /// </summary>
        public bool ReadNode(object deserialisingObj, XmlSerializationSchema schema, string xmlName, string[] valueTypes, bool throwException)
        {
            if (!startReadAttributesCalled) this.StartReadAttributes();
            if (!endReadAttributesCalled) this.EndReadAttributes();
            serializer.SkipWhitespaces(bag);
            if (bag.reader.NodeType == XmlNodeType.EndElement || bag.reader.Name != xmlName)
            {
                if (throwException) throw new SerializationException(string.Format("Xml does not conain '{0}' node.", xmlName));
                return false;
            }
            bag.reader.Skip();
            return true;
        }

        public object ReadNode(object deserialisingObj, XmlSerializationSchema schema, string xmlName, bool throwException)
        {
            // Initialize reading of attributes if needed
            if (!startReadAttributesCalled) this.StartReadAttributes();
            // The attribute list must be fully consumed before the reader can reach child nodes.
            if (!endReadAttributesCalled) this.EndReadAttributes();

            // Skip whitespaces and pass comments
            serializer.SkipWhitespaces(bag);

            object node = null;
            // At the parent's end tag there are no more children in the stream, so only a
            // previously buffered node can satisfy the request.
            if (bag.reader.NodeType == XmlNodeType.EndElement)
            {
                if (nodes.Get(xmlName, out node)) return node;
                if (throwException) throw new SerializationException(string.Format("Xml does not conain '{0}' node.", xmlName));
                return null;
            }

            // Save a reference to deserialising object to allow nested objects get null
            // Dont' forget that root object doesn't have a reference to it's parent.
            this.currentDeserialisingObj = deserialisingObj;

            // Save node name
            string nodeName = bag.reader.Name;

            // Read node content
            node = ResolveNode(serializer.Deserialize(schema, bag));

            // Return node if needed
            if (xmlName == nodeName) return node;

            // Throw unless possible unsequential reading constraint is disabled
            if (throwException && (serializer.Constraints | XmlSerializationConstraints.NoUnknownNodes) == serializer.Constraints)
                throw new Exception(string.Format("ReadNode called with '{0}' node name, but file sequentially contains '{1}'.", xmlName, bag.reader.Name));

            // With NoUnknownNodes set, the check above has already thrown on any out-of-order
            // request. Otherwise the node just read is stored before the buffer is checked.
            nodes.Add(nodeName, node);
            object storedNode;
            if (nodes.Get(xmlName, out storedNode)) return storedNode;

            // Read all nodes (and retrieve node if exist)
            // The node just read is buffered under its own name above; the next sibling is read.
            // Each recursion consumes one child, so the depth equals the number of children
            // skipped.
            return this.ReadNode(deserialisingObj, schema, xmlName, throwException);
        }

        /// <summary>
        /// Reads past the next node, with its children, without using it (after PeekNode: the node it named).
        /// </summary>
        public void Skip()
        {
            if (!startReadAttributesCalled) this.StartReadAttributes();
            if (!endReadAttributesCalled) this.EndReadAttributes();

            serializer.SkipWhitespaces(bag);
            bag.reader.Skip();
        }

        /// <summary>
        /// Reads past the named node without using it.
        /// </summary>
        public void Skip(object deserialisingObj, XmlSerializationSchema schema, string xmlName)
        {
            ReadNodeAsXml(deserialisingObj, schema, xmlName);
        }

        /// <summary>
        /// Reads next node from the xml stream with children from xml format
        /// </summary>
        /// <param name="deserialisingObj">Instance of object that consumes the deserialisation.</param>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the node to be read.</param>
        /// <returns>Returns node from the xml as string.</returns>
        public string ReadNodeAsXml(object deserialisingObj, XmlSerializationSchema schema, string xmlName)
        {
            // Initialize reading of attributes if needed
            if (!startReadAttributesCalled) this.StartReadAttributes();
            // Attributes must be fully consumed before the child node text can be read.
            if (!endReadAttributesCalled) this.EndReadAttributes();

            // Unlike ReadNode, this does not check the node buffer.
            return serializer.ReadNodeAsXml(schema, bag, xmlName, false);
        }

        /// <summary>
        /// Reads next node from the xml stream.
        /// </summary>
        /// <param name="deserialisingObj">Instance of object that consumes the deserialisation.</param>
        /// <param name="schema">Reference to the serialisation schema.</param>
        /// <param name="xmlName">Name of the node that was read.</param>
        /// <param name="node">Node that was read.</param>
        /// <returns>Returns false if end of list reached.</returns>
        public bool ReadNode(object deserialisingObj, XmlSerializationSchema schema, out string xmlName, out object node)
        {
            // Initialize reading of attributes if needed
            if (!startReadAttributesCalled) this.StartReadAttributes();
            // Finishes the attribute pass so the reader can reach child nodes.
            if (!endReadAttributesCalled) this.EndReadAttributes();

            // Skip whitespaces and pass comments
            serializer.SkipWhitespaces(bag);

            // Returns false at the parent's end tag. Nodes buffered by named ReadNode calls are
            // not returned by this sequential form.
            if (bag.reader.NodeType == XmlNodeType.EndElement)
            {
                xmlName = null;
                node = null;
                return false;
            }

            // Save a reference to deserialising object to allow nested objects get null
            // Dont' forget that root object doesn't have a reference to it's parent.
            this.currentDeserialisingObj = deserialisingObj;

            // Save node name
            xmlName = bag.reader.Name;

            // Read node content
            node = ResolveNode(serializer.Deserialize(schema, bag));

            // Everything is fine
            return true;
        }

        #endregion

        #region Internal

        /// <summary>
        /// Turns an intermediate deserialisation result into the actual object.
        /// </summary>
        private object ResolveNode(object node)
        {
            // A formatter result stands for an object whose deserialisation it handled, and its
            // currentDeserialisingObj is returned. An XmlSerializationInfo is turned into an
            // object by the bag helper. Any other value passes through unchanged.
            if (node is XmlSerializationFormatter) return (node as XmlSerializationFormatter).currentDeserialisingObj;
            if (node is XmlSerializationInfo) return bag.helper.CreateObject(node as XmlSerializationInfo);
            return node;
        }

        /// <summary>
        /// Order matters here: buffer the leftover attributes, then consume the end tag, then
        /// return the dictionaries to the pools.
        /// </summary>
        internal void EndDeserialize(XmlSerializationSchema parentSchema, XmlSerializationSchema schema)
        {
            if (!endReadAttributesCalled) EndReadAttributes();
            if (empty) return;  // An empty bag has no closing tag to check

            serializer.SkipWhitespaces(bag);
            // Only an end tag is consumed. If the reader is positioned elsewhere, nothing is read.
            if (bag.reader.NodeType == XmlNodeType.EndElement)
            {
                try
                {
                    // Reading past the closing tag can fail when the file was cut off during
                    // writing. These failures are absorbed so a partially written file still
                    // loads.
                    bag.reader.Read();
                }
                catch (IndexOutOfRangeException)
                {
                    // This extremal conditions can occur in case of missing closing tag
                    // commonly a result of crash during the file write, thus when "the wolf eats you" case occurs :)
                }
                catch (System.Xml.XmlException exp)
                {
                    // XmlExceptions that are not a tolerated truncation are rethrown with their
                    // original stack. In that case the dictionaries below are not returned to the
                    // pools.
                    if (!IsEatenEndTag(exp, parentSchema)) throw;
                }
            }

            // From here on the same dictionaries may be handed to another formatter, so this
            // instance must not read attributes or nodes again.
            ReleaseAttributes(attributes);
            ReleaseNodes(nodes);
        }

        /// <summary>
        /// Classifies the exception by reading its non-public resource field or property through
        /// reflection. When neither member exists on the running platform, the result is false and
        /// the exception propagates.
        /// </summary>
        private bool IsEatenEndTag(System.Xml.XmlException exp, XmlSerializationSchema parentSchema)
        {
            // Do this to preserve old reflection calls in comaptibility with Windows CE
            System.Reflection.FieldInfo fldExp = (exp.GetType().GetField("res", System.Reflection.BindingFlags.Default | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic));
            if (fldExp != null) // Maybe era, or CF or some other platform have other implementation
            {
                // Parent scheme null says that this caller is the top level caller
                if ((XmlSerializer.XmlResource("Xml_UnexpectedEndTag").Equals(fldExp.GetValue(exp))) || (23.Equals(fldExp.GetValue(exp))))
                {
                    // An unexpected end tag is tolerated only for the top-level caller
                    // (parentSchema null), and only when bag.partialOffset is non-zero.
                    if (parentSchema == null && this.bag.partialOffset != 0)
                        return true;
                }
            }

            // The multiple-roots case is checked at any depth, and is tolerated only when
            // bag.partialOffset is non-zero.
            System.Reflection.PropertyInfo propExp = (exp.GetType().GetProperty("ResString", System.Reflection.BindingFlags.Default | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic));
            if (propExp != null)
            {
                if (XmlSerializer.XmlResource("Xml_MultipleRoots").Equals(propExp.GetValue(exp, null)))
                {
                    if (this.bag.partialOffset != 0)
                        return true;
                }
            }
            return false;
        }

        #endregion
    }
}
