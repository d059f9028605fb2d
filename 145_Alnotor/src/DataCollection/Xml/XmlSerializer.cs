using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Globalization;
using System.Collections;
using System.Reflection;
using System.Threading;

namespace Alnotor.DataCollection.Xml
{
    /// <summary>
    /// Implements XML serialization for objects.
    /// </summary>
    public class XmlSerializer : XmlSerializerBase, ISerializer
    {
        /// <summary>
        /// Namespace for writing additional xml attributes, e.g. 'clr:Type'.
        /// </summary>
        public const string XmlnsClr = "clr";

        /// <summary>
        /// Attribute that declares the default namespace 'xmlns:clr'.
        /// </summary>
        public const string XmlnsClrAttributeName = "xmlns:clr";

        /// <summary>
        /// Declares element type attribute.
        /// </summary>
        public const string NodeTypeAttributeName = "clr:Type";


        /// <summary>
        /// Marks reference instead of node. May be prefix.
        /// </summary>
        public const string RefPrefix = "ref:";

        /// <summary>
        /// Text written for null values.
        /// </summary>
        public const string NullValue = "null";

        /// <summary>
        /// Escaped form of a string value equal to NullValue.
        /// </summary>
        public const string NullValueEscaped = "\\null";

        /// <summary>
        /// Uri of the 'clr' namespace.
        /// </summary>
        private const string ClrNamespaceUri = "http://schemas.example/clr";


        /// <summary>
        /// Populates XmlReader with settings on deserializing plain text (without root element).
        /// Such text cannot be deserialized with regular XmlTextReader.
        /// </summary>
        private static void SetNoNormalize(XmlReader reader)
        {
            // The concrete reader type must expose a non-public instance property called
            // Normalization, because the property is set without checking that it was found.
            // Setting it to false stops the reader from normalizing line ends and attribute
            // whitespace in values.
            System.Reflection.PropertyInfo prop = reader.GetType().GetProperty("Normalization", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            prop.SetValue(reader, false, null);
        }

        /// <summary>
        /// Creates XMLReader to make use with plain text (without root tag).
        /// </summary>
        /// <returns>XmlREader with desired settings.</returns>
        public static XmlReader CreateReader(Stream stream)
        {
            // All three CreateReader overloads build their settings in the same way and differ
            // only in the source that XmlReader.Create wraps.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CheckCharacters = false; // Suppress exceptions on reading binary data, e.g. in graphics
            XmlReader xonsReader = XmlReader.Create(stream, settings);
            // This runs on a newly created reader, before the caller reads anything from it.
            SetNoNormalize(xonsReader);
            // The caller owns the returned reader and must close it.
            return xonsReader;
        }


        /// <summary>
        /// Creates XMLReader to make use with plain text (without root tag).
        /// </summary>
        /// <returns>XmlREader with desired settings.</returns>
        public static XmlReader CreateReader(string filename)
        {
            // XmlReader.Create opens the file itself here, so closing the returned reader also
            // releases the file.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CheckCharacters = false; // Suppress exceptions on reading binary data, e.g. in graphics
            XmlReader xonsReader = XmlReader.Create(filename, settings);
            SetNoNormalize(xonsReader);
            return xonsReader;
        }


        /// <summary>
        /// Creates XMLReader to make use with plain text (without root tag).
        /// </summary>
        /// <returns>XmlREader with desired settings.</returns>
        public static XmlReader CreateReader(TextReader textReader)
        {
            // Callers that pass a StringReader or StreamReader keep ownership of that text reader
            // and its stream.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CheckCharacters = false; // Suppress exceptions on reading binary data, e.g. in graphics
            XmlReader xonsReader = XmlReader.Create(textReader, settings);
            SetNoNormalize(xonsReader);
            return xonsReader;
        }


        /// <summary>
        /// Private object used to suppress XmlSerializer handling of Object<=>Reference relationship.
        /// </summary>
        public bool NotUseRefs { get; set; }

        /// <summary>
        /// When true, unknown child nodes, unknown attributes (with the matching constraint) and
        /// failures while reading items throw. When false, unknown nodes are consumed as raw XML
        /// and dropped, and failed items are skipped.
        /// </summary>
        public bool ThrowExceptionsForNotExistedProperties { get; set; }


        /// <summary>
        /// Deserialization booster.
        /// In general case it is not used.
        /// </summary>
        public IXmlDeserializationBooster Booster
        {
            // Deserialize consults this only for self-serializable member types. A null result
            // falls back to the (schema, formatter) constructor.
            get { return booster; }
            set { booster = value; }
        }
        private IXmlDeserializationBooster booster;

        /// <summary>
        /// The dictionary is created once per serializer, and ContextParams hands out this same
        /// instance for callers to fill.
        /// </summary>
        private Dictionary<String, Object> _contextParams = new Dictionary<string, object>();

        public Dictionary<String, Object> ContextParams
        {
            get { return _contextParams; }
        }

        #region serialization routines

        /// <summary>
        /// Separation routine to get XmlSerializationSchema object from object's type.
        /// Collects additional information from bag context for resource strings.
        /// </summary>
        private XmlSerializationSchema GetSchema(XmlSerializationBag bag, Type objectType)
        {
            // Schemas are cached per bag and keyed by type, and a null lookup result is treated as
            // a miss. A null objectType skips the lookup and asks the helper directly.
            XmlSerializationSchema schema = (objectType == null) ? null : bag.schemaLookup[objectType] as XmlSerializationSchema;
            if (schema == null)
            {
                schema = bag.helper.GetSerializationSchema(objectType);
                // Added only after a miss, so each type is built once per serialization or
                // deserialization run.
                bag.schemaLookup.Add(objectType, schema);
            }

            // Assigned on hits as well as misses, so a cached schema always carries the current
            // bag's context before it is handed out.
            schema.Context = bag.context;
            return schema;
        }

        /// <summary>
        /// Main private serialization routine.
        /// </summary>
        internal void Serialize(object root, string rootName, bool writeTypeName, XmlSerializationBag bag)
        {
            // The branch order matters: null first, then strings, primitives and anything
            // convertible to string (unless it serializes itself), then objects. In index mode, or
            // when ObjectSerialized has a handler, every object is written in full and no
            // back-references are used.
            try
            {
                if (root == null)
                {
                    SerializeNull(rootName, bag);
                }
                else if (root.GetType().IsPrimitive || (root is String) || (Convertion.CanConvert(root, typeof(String) ,false) && !(root is IXmlSelfSerializable)))
                {
                    // Values sent here never get a reference number, which matches the read side,
                    // where text content goes through DeserializePrimitiveKnownOrNull and is not
                    // registered.
                    SerializePrimitive(rootName, root, writeTypeName, bag);
                }
                else if (bag.index != null || ObjectSerialized != null)
                {
                    SerializeNew(root, rootName, writeTypeName, bag);
                }
                else
                {
                    // If the same object is met a second time, the first occurrence has already
                    // been written in full, so this occurrence becomes an element whose text is
                    // that object's "ref:N" key, for example <Owner>ref:0</Owner>.
                    String reference = bag.referenceLookup[root] as String;
                    if (reference != null)
                    {
                        SerializeKnown(rootName, reference, bag);
                    }
                    else
                    {
                        SerializeNew(root, rootName, writeTypeName, bag);
                    }
                }
            }
            catch (SerializationException)
            {
                // A SerializationException from a nested call is passed up unchanged, so only the
                // innermost failure is wrapped and outer recursion levels do not add more layers.
                throw;
            }
            catch (Exception ex)
            {
                // ToString may itself throw on a half-built object, so the type name stands in for
                // the message in that case.
                string rootString;
                if (root != null)
                {
                    try
                    {
                        rootString = root.ToString();
                    }
                    catch
                    {
                        rootString = root.GetType().Name;
                    }
                }
                else
                {
                    rootString = NullValue;
                }

                // The message names the offending value and the element name, and keeps the
                // original exception as the inner exception.
                SerializationException ex2 = new SerializationException(String.Format("Ошибка при сериализации. объект={0}, узел={1}", rootString, rootName), ex);
                throw ex2;
            }
        }

        /// <summary>
        /// Writes only element node with NullValue attribute.
        /// </summary>
        /// <param name="rootName"></param>
        /// <param name="bag"></param>
        private static void SerializeNull(string rootName, XmlSerializationBag bag)
        {
            // Produces an element such as <Name>null</Name>. On reading, "null" is not a reference
            // key and equals NullValue, so DeserializePrimitiveKnownOrNull returns null for
            // non-primitive member types.
            bag.writer.WriteStartElement(rootName);
            // Written raw, so no escaping is applied; the constant contains no markup characters.
            bag.writer.WriteRaw(NullValue);
            bag.writer.WriteEndElement();
        }


        /// <summary>
        /// Writes node that refers to already serialized node.
        /// </summary>
        private void SerializeKnown(string rootName, string reference, XmlSerializationBag bag)
        {
            // The element body is the "ref:N" key itself. The reader looks it up in
            // bag.referenceLookup to get back the object built earlier.
            bag.writer.WriteStartElement(rootName);
            bag.writer.WriteRaw(reference);
            bag.writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes object of type that has primitive Convertion (Int32, String, Double, etc).
        /// </summary>
        private void SerializePrimitive(string rootName, object value, bool writeTypeName, XmlSerializationBag bag)
        {
            // The element name is the member or type name chosen by the caller. The clr:Type
            // attribute is added only when the runtime type differs from what the reader would
            // infer.
            bag.writer.WriteStartElement(rootName);
            if (writeTypeName)
            {
                bag.writer.WriteAttributeString(NodeTypeAttributeName, typeProvider.GetTypeName(value.GetType()));
            }

            // Convertion.ToString decides the textual form. A null result is written as the text
            // "null", and an empty result is written as an explicitly empty element.
            String stringValue = Convertion.ToString(value);

            if (stringValue == null)
            {
                bag.writer.WriteString(NullValue);
                bag.writer.WriteEndElement();
            }
            else if (stringValue.Length == 0)
            {
                // WriteFullEndElement forces <X></X> instead of <X />. The reader then sees an
                // EndElement right after the start tag and parses an empty value, rather than
                // taking the empty-node path that builds a default instance.
                bag.writer.WriteFullEndElement();
            }
            else
            {
                bag.writer.WriteString(stringValue);
                bag.writer.WriteEndElement();
            }
        }

        /// <summary>
        /// The ns argument is written as the attribute's value. A prefixed name is split so the
        /// writer gets a prefix and a local name, for example "xmlns:clr" becomes prefix xmlns and
        /// local name clr, which declares the clr prefix.
        /// </summary>
        private void WriteNameSpace(XmlSerializationBag bag, string attributeName, string ns)
        {
            if (attributeName.IndexOf(":") > -1)
            {
                string[] parts = attributeName.Split(':');
                // The namespace argument is null, so the writer resolves the prefix itself. For
                // "clr:Type" this depends on an xmlns:clr declaration being in scope.
                bag.writer.WriteAttributeString(parts[0], parts[1], null, ns);
            }
            else
            {
                bag.writer.WriteAttributeString(attributeName, ns);
            }
        }

        /// <summary>
        /// StringWriter reports UTF-16 by default. Overriding Encoding makes WriteStartDocument
        /// declare encoding="utf-8" in string output, so the text matches the files written with
        /// Encoding.UTF8.
        /// </summary>
        class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get
                {
                    return Encoding.UTF8;
                }
            }
        }

        /// <summary>
        /// Converts special chars \x00-\x19 to xml entity reference &#xNN.
        /// As it is Utf-8, only ASCII is escaped.
        /// </summary>
        /// <param name="s">Source string</param>
        /// <returns>Converted string.</returns>
        private static string CustomEscapeSpecialChars(string s)
        {
            // Null and empty input come back unchanged.
            if (string.IsNullOrEmpty(s)) return s;

            StringBuilder sb = new StringBuilder(s.Length);

            foreach (char c in s)
            {
                if (c < ' ')
                {
                    // X2 yields two uppercase hex digits, which covers the whole range below 0x20.
                    sb.Append("&#x").Append(((int) c).ToString("X2")).Append(";");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Used for string output. Carriage returns and line feeds in element text and attribute
        /// values are written as character references instead of literal characters, so the
        /// produced XML has no physical line breaks inside values and the line breaks survive a
        /// reader that normalizes line ends.
        /// </summary>
        class XmlTextWriterNoNewLineInElements : XmlTextWriter
        {
            public XmlTextWriterNoNewLineInElements(TextWriter w) : base(w)
            {
            }

            /// <summary>
            /// Ordinary characters are collected into runs and passed to the base WriteString,
            /// which still escapes '&lt;', '&amp;' and similar characters. Each special character
            /// first flushes the pending run, so the output order matches the input. For example
            /// "a\r\nb" is written as "a&amp;#x0d;&amp;#x0a;b".
            /// </summary>
            public override void WriteString(string text)
            {
                // The text must not be null, because its Length is read before anything else.
                var escapeString = new StringBuilder(text.Length);

                foreach (var c in text)
                {
                    switch (c)
                    {
                        case '\r':
                            if (escapeString.Length > 0)
                            {
                                base.WriteString(escapeString.ToString());
                                escapeString.Length = 0;
                            }
                            // WriteRaw is used so the '&' of the reference is not escaped again by
                            // the base writer.
                            WriteRaw("&#x0d;");
                            break;
                        case '\n':
                            if (escapeString.Length > 0)
                            {
                                base.WriteString(escapeString.ToString());
                                escapeString.Length = 0;
                            }
                            WriteRaw("&#x0a;");
                            break;
                        case '\t':
                            if (escapeString.Length > 0)
                            {
                                base.WriteString(escapeString.ToString());
                                escapeString.Length = 0;
                            }
                            // Tabs go through WriteCharEntity, which produces a numeric character
                            // reference in the same way.
                            base.WriteCharEntity(c);
                            break;
                        default:
                            escapeString.Append(c);
                            break;
                    }
                }
                // Flushes the run that follows the last special character, or the whole text when
                // there was none.
                if (escapeString.Length > 0)
                {
                    base.WriteString(escapeString.ToString());
                }
            }
        }


        /// <summary>
        /// Arguments of serialization event
        /// </summary>
        public class SerializationEventArgs
        {
            /// <summary>
            /// Ctor
            /// </summary>
            /// <param name="root">Root object</param>
            /// <param name="position">Position in stream</param>
            public SerializationEventArgs(Object root, Int64 position)
            {
                // Position is the stream offset of the element's '<', worked out by SerializeNew
                // after flushing the writer.
                Root = root;
                Position = position;
            }

            /// <summary>
            /// Root object for serialization
            /// </summary>
            public Object Root { get; set; }

            /// <summary>
            /// Position in stream
            /// </summary>
            public long Position { get; set; }
        }


        /// <summary>
        /// Handlers receive each non-null object written through SerializeNew together with its
        /// start offset. Subscribing turns off back-references, so every occurrence is written in
        /// full and reported.
        /// </summary>
        public delegate void SerializationHandler(object sender, SerializationEventArgs e);

        /// <summary>
        /// Occures on serializing every not-null object.
        /// </summary>
        public event SerializationHandler ObjectSerialized;


        /// <summary>
        /// Main routine for serialization of new object.
        /// </summary>
        private void SerializeNew(object root, string rootName, bool writeTypeName, XmlSerializationBag bag)
        {
            // if object is star-serializable i.e. has method WriteXml
            if (root is IXmlSerializableWithTypeName)
            {
                (root as IXmlSerializableWithTypeName).WriteXml(bag.writer);
                // Such an object writes its whole element itself, start tag included. It gets no
                // reference number, no index entry and no event, so the reader must be able to
                // handle it as an ordinary node.
                return;
            }


            // get info about where does current node start
            bag.writer.WriteStartElement(rootName);

            // update index if required
            if (bag.index != null)
            {
                // XmlTextWriter buffers output, so the flush makes the base stream's Position
                // include the "<name" just written. For example, if the flush ends at 105 for
                // "<Item", the stored offset is 105 - 4 - 1 = 100, the position of '<'. The
                // subtraction counts characters, so it matches byte offsets only for names written
                // with one byte per character.
                bag.writer.Flush(); // zero length of empty element issue workaround
                // With NotUseRefs, no index entries are kept at all.
                if (!NotUseRefs)
                {
                    // Index mode writes a repeated object in full each time, but the index keeps
                    // the offset of its first occurrence only.
                    if (!bag.index.ContainsKey(root))
                    {
                        bag.index.Add(root, (UInt32) (bag.underlyingStream.Position - rootName.Length - 1));
                    }
                }
            }

            // update event arguments if event handler was declared
            if (ObjectSerialized != null)
            {
                bag.writer.Flush();
                // Uses the same '<' offset arithmetic as the index, so the event and the index
                // agree on each object's position.
                ObjectSerialized.Invoke(this, new SerializationEventArgs(root, bag.underlyingStream.Position - rootName.Length - 1));
            }

            // write type info if required or xmlns:clr
            if (writeTypeName)
            {
                // Written before any other attribute, because Deserialize looks for the type only
                // in the element's first attribute.
                WriteNameSpace(bag, NodeTypeAttributeName, typeProvider.GetTypeName(root.GetType()));
            }
            // Only the outermost element declares the clr prefix. Nested type attributes rely on
            // that declaration being in scope.
            if (root == bag.root)
            {
                WriteNameSpace(bag, XmlnsClrAttributeName, ClrNamespaceUri);
            }

            // add to reference lookup if writer mode is not index mode
            if (ObjectSerialized == null && !NotUseRefs)
            {
                // In index mode the object is already in the index here unless NotUseRefs is set,
                // so no reference numbers are handed out in index mode.
                if (bag.index == null || !bag.index.ContainsKey(root))
                {
                    // Keys are numbered by the count of objects seen so far. The first new object
                    // becomes "ref:0" and the next "ref:1", and Deserialize must count nodes in
                    // the same order to resolve them.
                    bag.referenceLookup.Add(root, RefPrefix + bag.referenceLookup.Count);
                }
            }


            // get schema type and lookup if instance is self-serializable
            Type objectType = root is Type ? root as Type : root.GetType();
            // A Type root uses the schema of that type itself, which serves to write a class's
            // static data.
            XmlSerializationSchema schema = GetSchema(bag, objectType);
            // IXmlSelfSerializable instances skip the helper and write their own members through
            // the formatter.
            IXmlSelfSerializable selfSerialize = root as IXmlSelfSerializable;

            if (root is Type)
            {
                // Only a public static WriteObjectData taking the schema and a formatter counts.
                // Without it, a Type root falls through to the ordinary paths below.
                System.Reflection.MethodInfo methodInfo = objectType.GetMethod("WriteObjectData", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (methodInfo != null)
                {
                    // it is really self-serializable

                    XmlSerializationFormatter formatter = new XmlSerializationFormatter(this, bag);
                    methodInfo.Invoke(null, new object[] {schema, formatter});
                    // Always writes an explicit end tag, so the element is never self-closing,
                    // even when no data was written.
                    bag.writer.WriteFullEndElement();
                    return;
                }
            }

            if (selfSerialize != null)
            {
                XmlSerializationFormatter formatter = new XmlSerializationFormatter(this, bag);
                // The formatter wraps this serializer and the bag, so nested values written by the
                // object share the same writer, reference numbering and schema cache.
                selfSerialize.WriteObjectData(schema, formatter);
                bag.writer.WriteFullEndElement();
                return;
            }

            // get serialization info by looping through schema
            XmlSerializationInfo jotter = bag.helper.GetObjectData(schema, root);
            // The helper turns the schema and the live object into entries (members) and Items
            // (collection elements), which the passes below write in order.
            if (jotter == null)
            {
                throw new InvalidOperationException("GetObjectData cannot return null as XmlSerializationInfo.");
            }


            // write entries to stream
            int attributeCount = 0;
            // The first pass writes attributes only, because XML requires all attributes of an
            // element before any of its content.
            foreach (XmlSerializationEntry entry in jotter)
            {
                if (entry.schemaEntry.treatAsAttribute)
                {
                    String str;
                    // A null member becomes "null". A real string "null" becomes "\null", so that
                    // Deserialize can tell the two apart and restore each one.
                    if (entry.value == null)
                    {
                        str = NullValue;
                    }
                    else
                    {
                        str = Convertion.ToString(entry.value);
                        if (str == NullValue)
                        {
                            str = NullValueEscaped;
                        }
                    }
                    // The attribute name is the schema's xmlMemberName as it stands. Deserialize
                    // lowers its first character before looking it up.
                    bag.writer.WriteAttributeString(entry.schemaEntry.xmlMemberName, str);
                    
                    attributeCount++;
                }
            }


            // write non=primitive items
            foreach (object item in jotter.Items)
            {
                // A null item is written as an empty <null/> element. Deserialize recognises that
                // name and adds a null item.
                if (item == null)
                {
                    SerializeNull(bag);
                }
                else
                {
                    // Each item element is named after the item's own type and carries no type
                    // attribute, since the reader resolves the type from the element name.
                    Serialize(item, typeProvider.GetTypeName(item), false, bag);
                }
            }


            // Element members exist only when some entries were not written as attributes.
            // Otherwise only items, if any, form the content.
            if (attributeCount < jotter.Entries.Count)
            {
                // write non-primitive properties
                foreach (XmlSerializationEntry entry in jotter.Entries)
                {
                    // Members go after the items, so on reading, items and members may appear in
                    // either order because the read loop handles each child by its name.
                    if (!entry.schemaEntry.treatAsAttribute)
                    {
                        // A Reference member is written only as the reference to an object this write has already
                        // written (none are kept with NotUseRefs or an index), never as the object itself.
                        if (entry.schemaEntry.referenceOnly && (entry.value == null || !(bag.referenceLookup[entry.value] is String)))
                            continue;
                        // For example, a member declared as object that holds a derived type gets
                        // a clr:Type attribute. A null value never gets one and is written through
                        // SerializeNull.
                        bool writeType = entry.value != null && entry.schemaEntry.memberType != entry.value.GetType();
                        Serialize(entry.value, entry.schemaEntry.xmlMemberName, writeType, bag);
                    }
                }
                // Forces <X ...></X> even when every member was skipped, so the element is not
                // written self-closing.
                bag.writer.WriteFullEndElement();
            }
            else
            {
                // Gives a self-closing tag only when no items were written. The reader's
                // empty-node path then builds the object from its attributes alone.
                bag.writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the element &lt;null /&gt; used for null collection items. The other
        /// SerializeNull overload writes null member values instead.
        /// </summary>
        private void SerializeNull(XmlSerializationBag bag)
        {
            bag.writer.WriteStartElement(NullValue);
            bag.writer.WriteEndElement();
        }

        /// <summary>
        /// Inernal method to serialize object.
        /// </summary>
        private IDictionary<object, UInt32> Serialize(object root, ISerializationHelper helper, XmlWriter writer, bool buildIndex)
        {
            // The overload chain adds a null context and null context parameters.
            return Serialize(root, helper, writer, buildIndex, null);
        }

        private IDictionary<object, UInt32> Serialize(object root, ISerializationHelper helper, XmlWriter writer, bool buildIndex, IDictionary<string, object> contextParams)
        {
            return Serialize(root, helper, writer, buildIndex, null, contextParams);
        }

        /// <summary>
        /// The central entry point: it checks the writer, writes the declaration, builds the bag
        /// and starts the recursion with the root.
        /// </summary>
        private IDictionary<object, UInt32> Serialize(object root, ISerializationHelper helper, XmlWriter writer, bool buildIndex, object context, IDictionary<string, object> contextParams)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // The declaration is written before the null check, so a null root leaves a document
            // that has a declaration and no root element, and the method returns null.
            writer.WriteStartDocument();
            if (root == null)
            {
                return null;
            }

            // One bag serves the whole run, so its reference numbering and schema cache cover the
            // entire graph written here.
            XmlSerializationBag bag = new XmlSerializationBag(root, null, writer, helper, context, contextParams);

            // Only an XmlTextWriter exposes a stream whose Position can give offsets. For any
            // other writer, underlyingStream stays null.
            if (writer is XmlTextWriter)
            {
                bag.underlyingStream = (writer as XmlTextWriter).BaseStream;
            }

            // An index needs real stream offsets, so a writer without a base stream, such as an
            // XmlTextWriter over a StringWriter, is rejected.
            if (buildIndex)
            {
                if (bag.underlyingStream == null)
                {
                    throw new ArgumentException("writer");
                }
                bag.index = new PartialDictionary<object, UInt32>();
            }
            // The root element is named after the root's type and carries no type attribute.
            Serialize(root, typeProvider.GetTypeName(root), false, bag);
            // Returns the object-to-offset map in index mode and null otherwise.
            return bag.index;
        }

        /// <summary>
        /// Default serialization method.
        /// Uses default helper to build serialization schema when required.
        /// </summary>
        public void Serialize(object root, ISerializationHelper helper, XmlWriter writer)
        {
            Serialize(root, helper, writer, null);
        }

        /// <summary>
        /// Default serialization method.
        /// Uses default helper to build serialization schema when required.
        /// </summary>
        public void Serialize(object root, ISerializationHelper helper, XmlWriter writer, object context)
        {
            // Uses caller-supplied context and no context parameters. The caller owns the writer
            // and must close it.
            Serialize(root, helper, writer, false, context, null);
        }

        /// <summary>
        /// Default serialization method.
        /// Uses default helper to build serialization schema when required.
        /// </summary>
        public void Serialize(object root, ISerializationHelper helper, string filename)
        {
            // The file is created or overwritten. It is closed even when serialization throws,
            // which can leave a partly written file.
            XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
            try
            {
                Serialize(root, helper, writer, false);
            }
            finally
            {
                writer.Close();
            }
        }


        /// <summary>
        /// Serializes an object with default serialization helper.
        /// </summary>
        public void Serialize(object root, XmlWriter writer)
        {
            // this.helper is the serializer's default helper.
            Serialize(root, this.helper, writer, false);
        }


        /// <summary>
        /// Serializes an object with default serialization helper and writes it to file.
        /// </summary>
        public void Serialize(object root, string filename)
        {
            Serialize(root, filename, null);
        }

        /// <summary>
        /// Serializes an object with default serialization helper and writes it to file.
        /// </summary>
        public void Serialize(object root, string filename, IDictionary<string, object> contextParams)
        {
            // Same as the string-path overload above, but with context parameters passed down into
            // the bag.
            XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
            try
            {
                Serialize(root, helper, writer, false, contextParams);
            }
            finally
            {
                writer.Close();
            }
        }


        /// <summary>
        /// Serializes an object with default helper and writes object's offsets in stream.
        /// </summary>
        public IDictionary<object, UInt32> SerializeWithIndex(object root, ISerializationHelper helper, string filename)
        {
            // Returns each written object's offset of its '<' in the file, which
            // DeserializeFilePartially accepts to read that object back.
            XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
            try
            {
                return Serialize(root, helper, writer, true);
            }
            finally
            {
                writer.Close();
            }
        }


        /// <summary>
        /// Serializes an object with default helper and writes object's offsets in stream.
        /// </summary>
        public IDictionary<object, UInt32> SerializeWithIndex(object root, XmlWriter writer)
        {
            // The writer must be an XmlTextWriter over a stream, otherwise Serialize throws
            // ArgumentException.
            return Serialize(root, helper, writer, true);
        }


        /// <summary>
        /// Serializes an object with default helper and writes it to file.
        /// </summary>
        public IDictionary<object, UInt32> SerializeWithIndex(object root, string filename)
        {
            XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
            try
            {
                return Serialize(root, helper, writer, true);
            }
            finally
            {
                writer.Close();
            }
        }


        /// <summary>
        /// Serializes an object with custom helper and returns its string representation.
        /// </summary>
        public string Serialize(object root, ISerializationHelper helper)
        {
            // The cast selects the context overload. A bare null would match the XmlWriter, string
            // and object overloads alike.
            return Serialize(root, helper, (object)null);
        }

        public string Serialize(object root, ISerializationHelper helper, object context)
        {
            // The string writer makes the declaration read utf-8, and the custom XmlTextWriter
            // writes line breaks inside text as character references.
            Utf8StringWriter sw = new Utf8StringWriter();
            Serialize(root, helper, new XmlTextWriterNoNewLineInElements(sw), context);
            sw.Close();
            // The builder of a StringWriter can still be read after Close, so the full XML text is
            // returned.
            return sw.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Serializes an object with default serialization helper and returns its string representation.
        /// </summary>
        public string Serialize(object root)
        {
            return Serialize(root, helper);
        }

        /// <summary>
        /// Serializes an object with default serialization helper and returns its string representation.
        /// </summary>
        public string Serialize(object root, object context)
        {
            return Serialize(root, helper, context);
        }

        #endregion

        #region deserialization serviced methods

        internal object Deserialize(XmlSerializationSchema parentSchema, XmlSerializationBag bag)
        {
            string s = null;
            // readNext true means a primitive's end tag is consumed, so the reader moves on to the
            // next sibling.
            return Deserialize(parentSchema, bag, null, ref s, true);
        }

        internal object Deserialize(XmlSerializationSchema parentSchema, XmlSerializationBag bag, bool readNext)
        {
            string s = null;
            // Passing false leaves the reader on the end tag of a primitive value, which the
            // partial file reader uses for its top-level read.
            return Deserialize(parentSchema, bag, null, ref s, readNext);
        }

        public delegate object SubscribeReadUnknownTypeDelegate(XmlSerializationSchema parentSchema, XmlReader reader, String nodeName);
        /// <summary>
        /// Handlers get the chance to read a child node whose name matches no schema entry and
        /// whose type cannot be resolved.
        /// </summary>
        public event SubscribeReadUnknownTypeDelegate SubscribeReadUnknownType;

        private object ReadTypeForEvent(XmlSerializationSchema parentSchema, XmlReader reader, String nodeName)
        {
            if (SubscribeReadUnknownType != null)
            {
                // Handlers are tried in subscription order. The first non-null result is returned
                // and the remaining handlers are not called.
                foreach (SubscribeReadUnknownTypeDelegate readUnknownTypeDelegate in SubscribeReadUnknownType.GetInvocationList())
                {
                    Object result = readUnknownTypeDelegate(parentSchema, reader, nodeName);
                    if (result != null)
                        return result;
                }
            }
            // Null means no handler claimed the node, and the caller then throws or skips it.
            return null;
        }

        internal object Deserialize(XmlSerializationSchema parentSchema, XmlSerializationBag bag, string[] nodesForPass, ref string readNodeName, bool readNext)
        {
            // skip comments & whitespaces and save node name
            do
            {
                // Each pass skips whitespace and comments. Any node whose name matches
                // nodesForPass, compared without case, is read as raw XML and thrown away.
                SkipWhitespaces(bag);
                String nodeNameLower = bag.reader.Name;
                if (nodesForPass != null)
                {
                    bool pass = false;
                    foreach (string nodeForPass in nodesForPass)
                        if (String.Compare(nodeForPass, nodeNameLower, true) == 0)
                        {
                            pass = true;
                            break;
                        }
                    if (pass)
                    {
                        ReadNodeAsXml(parentSchema, bag, nodeNameLower, true);
                        // An end tag after skipped nodes means the parent has no more children to
                        // read.
                        if (bag.reader.NodeType == XmlNodeType.EndElement)
                            return null;
                    }
                    else
                        break;
                }
                else
                    break;
            } while (true);


            // save node name
            string nodeName = bag.reader.Name;
            // Reported back to the caller even when the method returns null for a skipped node.
            readNodeName = nodeName;

            // preinit some variables
            XmlSerializationSchemaEntry entry = null;
            Type memberType = null;
            // Starts as the element name and is replaced by the clr:Type value when that attribute
            // comes first.
            string nodeType = nodeName;

            string nodeNameNormalized = nodeName;
            object result = null;
            // Captured before the reader moves onto attributes, because IsEmptyElement only
            // describes the element node.
            bool emptyNode = bag.reader.IsEmptyElement;
            bool readTypeFromNode = false; //флаг что считали тип из ноды (если он стал отличаться от xml.NodeName);

            // try to read type attribute
            if (bag.reader.HasAttributes)
            {
                // Only the first attribute is checked, which is why SerializeNew writes clr:Type
                // before any other attribute.
                bag.reader.MoveToFirstAttribute();
                if (bag.reader.Name == NodeTypeAttributeName)
                {
                    readTypeFromNode = true;
                    nodeType = bag.reader.Value;
                }
                // Returns to the element so the steps below start from the element node again.
                bag.reader.MoveToElement();
            }

            // handle nil member
            if (nodeNameNormalized == NullValue)
            {
                // Consumes <null/> or the start of a null element and yields null without
                // registering a reference number, which matches the writer, where null values
                // never get one.
                bag.reader.Read();
                return null;
            }

            // check if parent schema is self-serializable or no:
            bool isObjectSelfSerialized = false;

            // determine type and check the node is known (when creating object from schema)
            if (parentSchema != null)
            {
                // A self-serializable parent reads its own children, so unknown nodes under it are
                // allowed to continue with an unresolved type.
                isObjectSelfSerialized = typeof (IXmlSelfSerializable).IsAssignableFrom(parentSchema.ObjectType);
                // The node name is looked up as given, without the first-letter lowering applied
                // to attribute names.
                entry = parentSchema[nodeNameNormalized];
                if (entry == null)
                {
                    // if node is unknown check if type is known or try lookup
                    memberType = typeProvider.GetType(nodeType);
                    // For ordinary parents, a node that is neither a member nor a known item type
                    // is given to event handlers, then either throws or is consumed as raw XML and
                    // ignored.
                    if (!isObjectSelfSerialized)
                    {
                        if (memberType == null)
                        {
                            // if node is unknown check if type is known or try lookup in event topmost nodes
                            Object resultFromEvent = this.ReadTypeForEvent(parentSchema, bag.reader, nodeType);
                            if (resultFromEvent != null)
                                return resultFromEvent;

                            // if node is unknown and has no reference to type - throw exception / read as xml / read as text
                            if (ThrowExceptionsForNotExistedProperties)
                            {
                                throw new SerializationException(String.Format("Serialization schema for '{0}' doesn't allow '{1}' child nodes.", parentSchema.ObjectType.FullName, nodeNameNormalized));
                            }
                            else
                            {
                                ReadNodeAsXml(parentSchema, bag, nodeName, false);
                                // Keeps readNodeName aligned with the node that was consumed.
                                readNodeName = nodeName;
                                return null;
                            }
                        }

                        // The type resolved, but the parent's schema does not accept it as an
                        // item, so the node is handled like an unknown one.
                        if (!parentSchema.ContainsItemType(memberType))
                        {
                            // if schema doesn't contain type as known item type than read xml or as text
                            if (ThrowExceptionsForNotExistedProperties)
                            {
                                throw new SerializationException(String.Format("Serialization schema for '{0}' doesn't allow '{1}' child nodes.", parentSchema.ObjectType.FullName, nodeNameNormalized));
                            }
                            else
                            {
                                ReadNodeAsXml(parentSchema, bag, nodeName, false);
                                readNodeName = nodeName;
                                return null;
                            }
                        }
                    }
                }
                else
                {
                    // A clr:Type on a known member overrides the declared member type, for example
                    // a derived class stored in a base-typed property. An unresolvable name is an
                    // error whatever ThrowExceptionsForNotExistedProperties says.
                    if (readTypeFromNode)
                    {
                        memberType = typeProvider.GetType(nodeType);

                        if (memberType == null)
                        {
                            throw new SerializationException(String.Format("Cannot resolve '{0}' type.", nodeType));
                        }
                    }
                    else
                    {
                        memberType = entry.MemberType;
                    }
                }
            }
            else if (memberType == null)
            {
                // Root element: the type comes from clr:Type when present, otherwise from the
                // element name.
                memberType = typeProvider.GetType(nodeType);
            }


            // try to locate type by node name if previous attempt failed
            if (memberType == null)
            {
                // Second chance when clr:Type named a type the provider does not know: the element
                // name itself is tried.
                memberType = typeProvider.GetType(nodeNameNormalized);
            }


            // throw an exception if type could not have been located or created
            if (memberType == null)
            {
                // The root and children of ordinary parents must resolve. Only children of
                // self-serializable parents go on with a null type.
                if (parentSchema == null)
                {
                    throw new SerializationException(String.Format("Cannot resolve '{0}' type. Please, check contains of XmlSerializer.TypeProvider object.", nodeType));
                }

                if (!isObjectSelfSerialized)
                {
                    throw new SerializationException(String.Format("Cannot resolve '{0}' type inside {1} section. Please, check contains of XmlSerializer.TypeProvider object.", nodeType, parentSchema.ObjectType.FullName));
                }
            }

            // add to lookup if index is required or if deserializer is in !NotUsRef mode
            string reference = null;
            // The key is reserved before any children are read, so a parent gets a lower number
            // than its descendants, just as SerializeNew registers the parent before writing its
            // contents. For example, the root is "ref:0" and its first object child "ref:1".
            if (!NotUseRefs)
            {
                reference = RefPrefix + bag.referenceLookup.Count;
            }

            XmlSerializationSchema schema = null;
            XmlSerializationInfo jotter = null;

            if (memberType == null)
            {
                // An unresolved type inside a self-serializable parent gets a plain object schema,
                // so the code below always has a schema to work with.
                schema = new XmlSerializationSchema(typeof(object));
            }
            else
            {
                schema = GetSchema(bag, memberType);
            }

            // Self-serialized members read their own attributes and content through a formatter,
            // so the attribute pass and the text checks below are skipped for them.
            bool isMemberSelfSerialized = (typeof(IXmlSelfSerializable).IsAssignableFrom(memberType));
            bool isMemberSelfSerializedCollection = false;
            if (isMemberSelfSerialized)
            {
                // Self-serialized collections keep the reader on the element, so the formatter can
                // read their items.
                isMemberSelfSerializedCollection = typeof(ICollection).IsAssignableFrom(memberType);
            }

            // For ordinary types, attributes become jotter values keyed by lowered member names.
            if (!isMemberSelfSerialized)
            {
                #region read all attributes

                if (bag.reader.MoveToFirstAttribute())
                {
                    // attributes are used to build serialization jotter
                    int attributeCount = 0;
                    do
                    {
                        String attributeName = bag.reader.Name;
                        String attributeValue = bag.reader.Value;

                        // The type attribute and the clr namespace declaration are markup used by
                        // the serializer, not data, so they are not counted as members.
                        if (attributeName != NodeTypeAttributeName && attributeName != XmlnsClrAttributeName)
                        {
                            // normalize name (first character to lower)
                            attributeName = Char.ToLower(attributeName[0], CultureInfo.InvariantCulture) + attributeName.Substring(1, attributeName.Length - 1);
                            // The info object is created only when at least one data attribute
                            // exists, so an element without data attributes keeps jotter null
                            // until later.
                            if (jotter == null)
                            {
                                jotter = new XmlSerializationInfo(schema);
                            }

                            // Reverses the writer's encoding: "null" means a null value and
                            // "\null" means the literal string "null".
                            if (attributeValue == NullValue)
                            {
                                attributeValue = null;
                            }
                            else if (attributeValue == NullValueEscaped)
                            {
                                attributeValue = NullValue;
                            }

                            // Counts unknown attributes too, so an element that has only unknown
                            // attributes is not treated as attribute-free below.
                            attributeCount++;

                            // find corresponding schema entry for node name
                            if (schema[attributeName] != null)
                            {
                                jotter.AddValue(attributeName, attributeValue);
                            }
                            else
                            {
                                // The OR test is true only when the NoUnknownAttributes flag is
                                // already set in constraints. Unknown attributes throw only when
                                // that flag and ThrowExceptionsForNotExistedProperties are both
                                // on; otherwise they are dropped.
                                if ((constraints | XmlSerializationConstraints.NoUnknownAttributes) == constraints
                                    && ThrowExceptionsForNotExistedProperties)
                                {
                                    throw new SerializationException(String.Format("Serialization schema for '{0}' doesn't allow '{1}' attributes (found in '{2}' node).", parentSchema == null ? nodeType : parentSchema.ObjectType.FullName, attributeName, nodeName));
                                }
                            }
                        }
                    } while (bag.reader.MoveToNextAttribute());
                    
                    // if nodes contain zero attributes - create empty object of type
                    if (emptyNode && attributeCount == 0)
                    {
                        // An empty element whose only attributes are the type and namespace
                        // markup, for example <Item clr:Type="..."/>, is consumed here and becomes
                        // a default instance.
                        bag.reader.Read();
                        if (memberType.IsArray)
                        {
                            // Arrays have no parameterless constructor, so an empty array of the
                            // element type is created instead.
                            result = Array.CreateInstance(memberType.GetElementType(), 0);
                        }
                        else
                        {
                            // Requires a public parameterless constructor on the member type.
                            result = Activator.CreateInstance(memberType);
                        }
                        if (!NotUseRefs)
                        {
                            // Registered even though the writer also gave this object a number,
                            // which keeps the two numberings aligned.
                            bag.referenceLookup[reference] = result;
                        }
                        return result;
                    }
                }
                else if (emptyNode)
                {
                    // if node contains no attributes - create empty object of type
                    bag.reader.Read();
                    // An empty node of unresolved type under a self-serializable parent gives
                    // null, with no reference recorded.
                    if (memberType == null)
                    {
                        return result;
                    }

                    if (memberType.IsPrimitive)
                    {
                        // For example, <Int32/> becomes 0 converted to the member type.
                        result = Alnotor.DataCollection.Convertion.Convert(0, memberType);
                    }
                    else if (memberType == typeof(String))
                    {
                        result = String.Empty;
                    }
                    else
                    {
                        // Any other empty element without attributes becomes a default instance,
                        // in the same way as the attribute-only case above.
                        result = Activator.CreateInstance(memberType);
                    }

                    if (!NotUseRefs)
                    {
                        bag.referenceLookup[reference] = result;
                    }
                    return result;
                }

                #endregion
            }

            // skip comments & whitespaces and save node name
            XmlNodeType currentNodeType;
            // These record where the reader was before it advanced, for the end-tag checks below.
            string currentNodeName;
            bool readNextDone;
            do
            {
                currentNodeType = bag.reader.NodeType;
                currentNodeName = bag.reader.Name;
                readNextDone = false;
                // Ordinary members always move past the start tag. A self-serialized member stays
                // put when it has attributes or is a collection, so its formatter can still read
                // them, and readNextDone records which of the two happened.
                if (!isMemberSelfSerialized || (!bag.reader.HasAttributes && !isMemberSelfSerializedCollection))
                {
                    bag.reader.Read();
                    readNextDone = true;
                }
            } while (bag.reader.NodeType == XmlNodeType.Comment || bag.reader.NodeType == XmlNodeType.CDATA);

            // Comments and CDATA sections right after the start tag were passed over by the loop
            // above, so they are not part of a value.
            XmlNodeType nodeTypeNoComment = bag.reader.NodeType;
            // Leading whitespace is kept as part of the value rather than skipped.
            if (nodeTypeNoComment == XmlNodeType.Whitespace)
            {
                string leadingWhitespace = bag.reader.Value;
                bag.reader.Read();
                if (bag.reader.NodeType == XmlNodeType.Text)
                {
                    // For example, "<Name>  x</Name>" gives "  x" and not "x".
                    return DeserializePrimitiveKnownOrNull(nodeName, schema, bag, leadingWhitespace, readNext);
                }
                if (bag.reader.NodeType == XmlNodeType.EndElement) //may be self-serialized object case
                {
                    // Whitespace-only content counts as the value only when no attributes or items
                    // were collected and the type has no item types and converts from string. For
                    // example, <Name>   </Name> gives "   ".
                    if (!(jotter != null && (jotter.Entries.Count > 0 || !jotter.ItemsAreEmpty)) && (schema.ItemTypes.Count == 0 && Convertion.CanConvert(schema.ObjectType, typeof(String))))
                    {
                        bag.reader.Read();
                        return leadingWhitespace;
                    }
                }
            }
            else
            {
                if (nodeTypeNoComment == XmlNodeType.Text)
                {
                    // Text directly after the start tag is a primitive value, a "ref:N"
                    // back-reference or the text "null".
                    return DeserializePrimitiveKnownOrNull(nodeName, schema, bag, readNext);
                }

                if (nodeTypeNoComment == XmlNodeType.EndElement)
                {
                    // An immediate end tag that closes this element counts as an empty value. The
                    // Attribute case happens because a failed MoveToNextAttribute leaves the
                    // reader on the last attribute; when that attribute is clr:Type, for example
                    // <Name clr:Type="..."></Name>, the element likewise has empty content.
                    if ((currentNodeType == XmlNodeType.Element && currentNodeName == bag.reader.Name) || (currentNodeType == XmlNodeType.Attribute && currentNodeName == NodeTypeAttributeName))
                    {
                        if (!isMemberSelfSerialized)
                        {
                            // Returns String.Empty converted to the schema type, without
                            // registering a reference.
                            return DeserializePrimitiveKnownOrNull(nodeName, schema, bag, readNext);
                        }
                    }
                }
            }

            if (isMemberSelfSerialized)
            {
                // The formatter is told whether the element was empty, so the object knows there
                // is no content to read.
                XmlSerializationFormatter formatter = new XmlSerializationFormatter(this, bag, emptyNode);
                // When the reader has already passed the start tag, attributes can no longer be
                // read, so the formatter is marked as having finished that step.
                formatter.startReadAttributesCalled = formatter.endReadAttributesCalled = readNextDone;

                // The formatter is registered under this node's key before construction, so a
                // nested back-reference to the object being built resolves, through
                // DeserializePrimitiveKnownOrNull, to the formatter's currentDeserialisingObj. The
                // key is overwritten with the finished object afterwards.
                if (!NotUseRefs)
                {
                    // add formatter to dictionary, prevent adding another one.
                    if (reference != null && !bag.referenceLookup.ContainsKey(reference))
                        bag.referenceLookup.Add(reference, formatter);
                }

                // now we create customer's object !!!!
                if (booster != null)
                    result = booster.CreateObject(schema.ObjectType, schema, formatter);

                if (result == null)
                {
                    // The constructor may have any visibility but must take exactly
                    // (XmlSerializationSchema, XmlSerializationFormatter) in that order.
                    ConstructorInfo ctor = schema.ObjectType.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(XmlSerializationSchema), typeof(XmlSerializationFormatter) }, null);
                    if (ctor == null)
                    {
                        throw new SerializationException(String.Format("{0} doesn't contain ctor.", schema.ObjectType.Name));
                    }

                    result = ctor.Invoke(new object[] { schema, formatter });
                }

                // Called once the object exists, whichever way it was created, so the formatter
                // can finish reading the element.
                formatter.EndDeserialize(parentSchema, schema);

                if (!NotUseRefs)
                {
                    bag.referenceLookup[reference] = result;
                }

                IXmlSerializableNotify notify = result as IXmlSerializableNotify;

                if (notify != null)
                {
                    notify.Deserialized();
                }
            }
            else if (memberType != null && (memberType.IsPrimitive || memberType == typeof(String)))
            {
                // A primitive element that ends immediately converts null into the member type.
                if (bag.reader.NodeType == XmlNodeType.EndElement)
                {
                    result = Convertion.Convert(null, memberType);
                }
                else
                {
                    do
                    {
                        bag.reader.Read();
                        if (bag.reader.NodeType == XmlNodeType.Element)
                        {
                            // Child elements inside a primitive value are rejected outright.
                            throw new SerializationException(String.Format("Primitive node '{0}' cannot contain subnodes.", nodeName));
                        }
                    } while (bag.reader.NodeType != XmlNodeType.Text && bag.reader.NodeType == XmlNodeType.EndElement);

                    result = DeserializePrimitiveKnownOrNull(nodeName, schema, bag, readNext);
                }
            }
            else
            {
                // create new jotter if type has no attributes but has no jotter yet
                if (jotter == null)
                {
                    // Members can also arrive as child elements, so an info object is needed even
                    // when no attributes were found.
                    jotter = new XmlSerializationInfo(schema);
                }

                // add reference
                if (!NotUseRefs)
                {
                    // The info object stands in for the object under this node's key until the
                    // built object replaces it at the end of the method.
                    if (!bag.referenceLookup.ContainsKey(reference))
                    {
                        bag.referenceLookup.Add(reference, jotter);
                    }
                }

                // An empty element with attributes is built from the attributes alone.
                if (emptyNode)
                {
                    result = bag.helper.CreateObject(jotter);
                }
                else
                {
                    // main deserialization loop ----------------- start ----------
                    while (true)
                    {
                        // Whitespace and comments between children are skipped. Any node that is
                        // not an element, usually the parent's end tag, ends the loop.
                        SkipWhitespaces(bag);
                        nodeTypeNoComment = bag.reader.NodeType;
                        if (nodeTypeNoComment != XmlNodeType.Element)
                        {
                            break;
                        }

                        string nodeNameLower = bag.reader.Name;
                        // A child's type name defaults to its element name and is replaced by a
                        // leading clr:Type attribute.
                        string memberTypeName = nodeNameLower;

                        // last part of <ctor-read> initialization: try to read typeName from node
                        if (bag.reader.HasAttributes)
                        {
                            bag.reader.MoveToFirstAttribute();
                            if (bag.reader.Name == NodeTypeAttributeName)
                            {
                                memberTypeName = bag.reader.Value;
                            }
                            bag.reader.MoveToElement();
                        }

                        if (memberTypeName == NullValue)
                        {
                            // <null/> children become null items.
                            jotter.AddItem(Deserialize(schema, bag));
                        }
                        else
                        {
                            // find corresponding schema entry for node name
                            XmlSerializationSchemaEntry jotterEntry = schema[nodeNameLower];
                            if (jotterEntry != null)
                            {
                                // Member values are stored under their element name. Deserialize
                                // reads the child fully, including its end tag.
                                jotter.AddValue(nodeNameLower, Deserialize(schema, bag));
                            }
                            else
                            {
                                // try to locate type entry in schema as entry
                                Type itemType = typeProvider.GetType(memberTypeName);
                                // A child that is not a member but whose type the schema accepts
                                // as an item type is read as a collection item.
                                if (itemType != null && schema.ContainsItemType(itemType))
                                {
                                    try
                                    {
                                        jotter.AddItem(Deserialize(schema, bag));
                                    }
                                    catch (OutOfMemoryException)
                                    {
                                        // Out-of-memory is rethrown unchanged rather than
                                        // inspected or hidden.
                                        throw;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Specialy for Mobile Framework

                                        Exception ex1 = ex;

                                        System.Reflection.FieldInfo resReflection = null;
                                        string exMessage = null;
                                        // Walks the exception and its inner exceptions looking for
                                        // a private resource field, so that parser errors wrapped
                                        // by nested calls can still be recognised.
                                        while (ex1 != null && resReflection == null)
                                        {
                                            resReflection = ex1.GetType().GetField("res", BindingFlags.Instance | BindingFlags.NonPublic);

                                            if (resReflection == null && ex1 is XmlException)
                                            {
                                                resReflection = ex1.GetType().GetField("ResString", BindingFlags.Instance | BindingFlags.NonPublic);
                                            }
                                            
                                            if (resReflection != null)
                                            {
                                                exMessage = (String)resReflection.GetValue(ex);
                                                break;
                                            } 

                                            ex1 = ex1.InnerException;
                                        }

                                        if (exMessage != null)
                                        {
                                            // An unclosed quote and an unexpected end of file are
                                            // reported as FormatException, which the public file
                                            // and stream readers pass through unwrapped.
                                            if ("Xml_UnclosedQuote".Equals(exMessage))
                                            {
                                                throw new FormatException("Ошибка при десериализации объекта. Незакрытая кавычка", ex);
                                            }

                                            if ("Xml_UnexpectedEOF".Equals(exMessage))
                                            {
                                                throw new FormatException("Ошибка при десериализации объекта. Неожиданный конец файла.", ex);
                                            }
                                        }

                                        // Other item failures throw only when
                                        // ThrowExceptionsForNotExistedProperties is set; otherwise
                                        // the item is dropped and reading goes on with the next
                                        // child.
                                        if (ThrowExceptionsForNotExistedProperties)
                                        {
                                            throw;
                                        } // else do nothing
                                    }
                                }
                                else
                                {
                                    // With the NoUnknownNodes flag set, unknown children either
                                    // throw or are read and thrown away.
                                    if ((constraints | XmlSerializationConstraints.NoUnknownNodes) == constraints)
                                    {
                                        if (ThrowExceptionsForNotExistedProperties)
                                        {
                                            throw new SerializationException(
                                                String.Format("Serialization for '{0}' schema doesn't allow '{1}' child nodes as entries of '{2}' node.", schema.ObjectType.FullName, nodeNameLower, typeProvider.GetTypeName(schema.ObjectType)));
                                        }
                                        else
                                        {
                                            // Still has to be read so the reader moves past the
                                            // unknown element.
                                            Deserialize(schema, bag); //read unknown type-prop
                                        }
                                    }
                                    else
                                    {
                                        // read unknown node and add to items if known type is returned 
                                        object unknown = Deserialize(schema, bag);
                                        // Without the constraint, an unknown child is still read,
                                        // and its result becomes an item only when its runtime
                                        // type is accepted, for example when an event handler
                                        // built it.
                                        if (unknown != null && schema.ContainsItemType(unknown.GetType()))
                                        {
                                            jotter.AddItem(unknown);
                                        }
                                    }
                                }
                            }
                        }
                        nodeTypeNoComment = bag.reader.NodeType;
                    }
                    // main deserialization loop ----------------- end ------------

                    // simple check of end condition
                    if (nodeTypeNoComment == XmlNodeType.EndElement || bag.reader.EOF)
                    {
                        if (nodeTypeNoComment == XmlNodeType.EndElement)
                        {
                            // Outside index and event modes the end tag is consumed directly. Both
                            // modes are checked here, and the partial readers turn index mode on,
                            // so their reads go through the checked branch.
                            if (bag.index == null && ObjectSerialized == null)
                            {
                                bag.reader.Read();
                            }
                            else
                            {
                                try
                                {
                                    // Reading past the last end tag of a fragment that started at
                                    // an offset can hit parser errors about more content after the
                                    // element.
                                    bag.reader.Read();
                                }

                                catch (XmlException ex)
                                {
                                    PropertyInfo resProp = ex.GetType().GetProperty("ResString", BindingFlags.Instance | BindingFlags.NonPublic);

                                    // A multiple-roots error is tolerated only when
                                    // bag.partialOffset is nonzero, that is when reading started
                                    // part way into the document.
                                    if (resProp != null && XmlResource("Xml_MultipleRoots").Equals(resProp.GetValue(ex, null)) && bag.partialOffset != 0)
                                    {
                                        // several roots are expected when reading from an offset
                                    }
                                    else
                                    {
                                        FieldInfo resReflection = ex.GetType().GetField("res", BindingFlags.Instance | BindingFlags.NonPublic);

                                        // An unexpected-end-tag error is tolerated only at the top
                                        // level, where parentSchema is null, and only when reading
                                        // started at a nonzero offset.
                                        if (resReflection != null && (XmlResource("Xml_UnexpectedEndTag").Equals(resReflection.GetValue(ex)) || 23.Equals(resReflection.GetValue(ex))) && parentSchema == null && bag.partialOffset != 0)
                                        {
                                            // Do nothing
                                        }
                                        else
                                        {
                                            throw ex; 
                                        }
                                    }
                                }
                            }
                        }


                        // check if there are special settings in schema
                        if (entry != null && entry.serializeByContent)
                        {
                            // With serializeByContent on the member's schema entry, the parent
                            // receives the raw info object instead of a built instance.
                            result = jotter;
                        }
                        else
                        {
                            // The helper builds the instance from the collected members and items.
                            result = bag.helper.CreateObject(jotter);
                        }
                    }
                    else
                    {
                        // Reached when the loop stopped on something that is neither an element
                        // nor an end tag and the reader is not at EOF.
                        throw new SerializationException(String.Format("Invalid xml element '{0}' found.", bag.reader.NodeType.ToString()));
                    }
                }
            }

            // add reference
            if (!NotUseRefs)
            {
                // Replaces any placeholder stored earlier under this node's key with the final
                // result.
                bag.referenceLookup[reference] = result;
            }

            IXmlSerializableNotify resultNotifyable = result as IXmlSerializableNotify;
            if (resultNotifyable != null)
            {
                // Runs after the object is registered, so the callback sees the finished object.
                resultNotifyable.Deserialized();
            }

            return result;
        }

        /// <summary>
        /// Advances past every node kind that carries no data, leaving the reader on an element,
        /// text, end tag or EOF.
        /// </summary>
        internal void SkipWhitespaces(XmlSerializationBag bag)
        {
            XmlNodeType type = bag.reader.NodeType;
            while (type == XmlNodeType.Whitespace ||
                   type == XmlNodeType.CDATA ||
                   type == XmlNodeType.Comment ||
                   type == XmlNodeType.DocumentType ||
                   type == XmlNodeType.Entity ||
                   type == XmlNodeType.EndEntity ||
                   type == XmlNodeType.ProcessingInstruction ||
                   type == XmlNodeType.SignificantWhitespace
                 )
            {
                try
                {
                    bag.reader.Read();
                }
                catch (Exception)
                {
                    // A read failure here closes the reader before throwing, so it cannot be used
                    // again.
                    bag.reader.Close();
                    throw new SerializationException(String.Format("Invalid whitespace reading '{0}' found. Error ", bag.reader.NodeType.ToString()));
                }

                type = bag.reader.NodeType;
            }
        }


        internal object DeserializePrimitiveKnownOrNull(string xmlNodeName, XmlSerializationSchema schema, XmlSerializationBag bag, bool readNext)
        {
            // The overload without leading whitespace.
            return DeserializePrimitiveKnownOrNull(xmlNodeName, schema, bag, null, readNext);
        }


        private object DeserializePrimitiveKnownOrNull(string xmlNodeName, XmlSerializationSchema schema, XmlSerializationBag bag, string leadingWhitespace, bool readNext)
        {
            string value;

            // An immediate end tag gives an empty string value.
            if (bag.reader.NodeType == XmlNodeType.EndElement)
            {
                value = String.Empty;
            }
            else
            {
                value = (leadingWhitespace == null) ? bag.reader.Value : leadingWhitespace + bag.reader.Value;
                // Joins adjacent text and whitespace nodes. For example, text "12" followed by the
                // end tag gives "12". A comment or child element inside the value stops the
                // joining and then fails the end-tag check below.
                do
                {
                    bag.reader.Read();
                    if (bag.reader.NodeType != XmlNodeType.Text && bag.reader.NodeType != XmlNodeType.Whitespace)
                        break;
                    value += bag.reader.Value; 
                } while (true);
            }

            if (bag.reader.NodeType != XmlNodeType.EndElement)
            {
                throw new SerializationException(String.Format("'{0}' node have no closing tag.", xmlNodeName));
            }

            // read must be after end element but not for object-values
            if (readNext)
            {
                // With readNext false the reader stays on the end tag.
                bag.reader.Read();
            }

            // Undoes the writer's escape: "\null" becomes "null" and "\nullx" becomes "nullx".
            if (value.StartsWith(NullValueEscaped))
            {
                value = NullValue + value.Substring(NullValueEscaped.Length);
            }

            if (schema.ObjectType.IsPrimitive || schema.ObjectType == typeof(String))
            {
                // Primitive and string targets are parsed with the invariant culture, for example
                // "1.5" to 1.5 as a double. For these types the text is never treated as a
                // reference key.
                return Convert.ChangeType(value, schema.ObjectType, CultureInfo.InvariantCulture);
            }

            // Any other text is first tried as a "ref:N" key, which finds the object or
            // placeholder registered under it. The text "null" finds nothing.
            object result = bag.referenceLookup[value];

            // if referenced object is XmlSerializationFormatter, then get it's object
            if (result is XmlSerializationFormatter)
            {
                // it's can be self-refenrece.
                return (result as XmlSerializationFormatter).currentDeserialisingObj;
            }


            // Text that is neither a key nor "null" is converted to the schema type when
            // Convertion allows it, and otherwise returned as the raw string.
            if (result == null && value != NullValue)
            {
                if (Convertion.CanConvert(value, schema.ObjectType))
                {
                    return Convertion.Convert(value, schema.ObjectType);
                }

                return value;
            }
            
            return result;
        }
        
        /// <summary>
        /// Consumes one whole element as markup text. Unless quickNotSafe is set, it also reserves
        /// reference numbers for the object elements inside, so the numbering stays in step with a
        /// writer that numbered those objects.
        /// </summary>
        internal string ReadNodeAsXml(XmlSerializationSchema parentSchema, XmlSerializationBag bag, string nodeName, bool quickNotSafe)
        {
            SkipWhitespaces(bag);

            string attributeName = bag.reader.Name;
            // The reader must be on an element with exactly this name; anything else throws.
            if (attributeName != nodeName)
            {
                throw new SerializationException();
            }

            StringChunk rootNodeName = new StringChunk(null, 0, 0);
            bool detectRef = false;

            string reference = null;

            // ReadOuterXml returns the element with its content and moves the reader past its end.
            string result = bag.reader.ReadOuterXml();

            if (quickNotSafe)
                return result;


            // Stops one character early because each step may look at the next character.
            for (int i = 0; i < result.Length - 1; i++)
            {
                char curr = result[i];

                if (curr == '<')
                {
                    //next node detected!
                    detectRef = true;

                    char next = result[i + 1];
                    // Every start tag reserves the next number, mapped to the tag's name, and is
                    // remembered as the last start tag.
                    if (next != '/')
                    {
                        //save root node name
                        int indexOfAnyNodeNameEnd = result.IndexOfAny(new char[] { ' ', '>' }, i);

                        // The name runs from after '<' up to the first space or '>'.
                        rootNodeName = new StringChunk(result, i + 1, indexOfAnyNodeNameEnd - i - 1);

                        if (!NotUseRefs)
                        {
                            reference = RefPrefix + bag.referenceLookup.Count;
                            bag.referenceLookup[reference] = result.Substring(i + 1, indexOfAnyNodeNameEnd - i - 1);
                        }
                    }
                }

                else if (detectRef)
                {
                    //anything, except /, breakes reference-ables 
                    if (curr != '/')
                    {
                        // Any character other than '/' straight after '<' means a start tag, so
                        // end-tag matching stops until the next '<'.
                        detectRef = false;
                    }
                    else
                    {
                        int indexOfAnyNodeNameEnd = result.IndexOfAny(new char[] { ' ', '>' }, i);

                        if (indexOfAnyNodeNameEnd != -1)
                        {
                            detectRef = false;

                            StringChunk thisNodeName = new StringChunk(result, i + 1, indexOfAnyNodeNameEnd - i - 1);

                            // An end tag matching the last start tag means that element held only
                            // text. Its number is released, just as the writer gives no number to
                            // primitive values. For "<A><B>1</B></A>", B's number is released and
                            // A's is kept.
                            if (rootNodeName == thisNodeName)
                            {
                                bag.referenceLookup.Remove(reference);
                            }
                        }
                    }
                }
            }

            // The returned markup is not used by the deserializing callers, which ignore the
            // node's content.
            return result;
        }

        /// <summary>
        /// Refers to part of a string by start and length, so tag names can be compared without
        /// creating substrings.
        /// </summary>
        struct StringChunk
        {
            private string s;
            private int start;
            private int length;

            public StringChunk(string s, int start, int length)
            {
                this.s = s;
                this.start = start;
                this.length = length;
            }

            public static bool operator ==(StringChunk c1, StringChunk c2)
            {
                // Chunks of different length never match.
                if (c1.length != c2.length)
                    return false;
                // A chunk with no source string, such as the initial empty root-name chunk, never
                // equals anything, not even another empty chunk.
                if (c1.s == null)
                {
                    return false;
                }
                // Compares case-sensitively with the invariant culture over the shared length.
                return String.Compare(c1.s, c1.start, c2.s, c2.start, c1.length, false, CultureInfo.InvariantCulture) == 0;
            }

            public static bool operator !=(StringChunk c1, StringChunk c2)
            {
                return !(c1 == c2);
            }
        }

        #endregion

        #region deserialization methods

        /// <summary>
        /// The reader must not have been read yet; the main overload does the first Read itself.
        /// </summary>
        public object Deserialize(XmlReader reader, ISerializationHelper helper, IDictionary<string, object> contextParams)
        {
            return Deserialize(reader, helper, null, contextParams);
        }

        public object Deserialize(XmlReader reader, ISerializationHelper helper)
        {
            return Deserialize(reader, helper, null, null);
        }

        public object Deserialize(XmlReader reader, ISerializationHelper helper, Stream baseStream)
        {
            return Deserialize(reader, helper, baseStream, null);
        }

        /// <summary>
        /// The first Read sets Name and NodeType. Empty input gives null.
        /// </summary>
        public object Deserialize(XmlReader reader, ISerializationHelper helper, Stream baseStream, IDictionary<string, object> contextParams)
        {
            // read first node to initialize Name and NodeType property
            try
            {
                if (!reader.Read())
                {
                    return null;
                }
            }
            catch (XmlException ex)
            {
                PropertyInfo resProp = ex.GetType().GetProperty("ResString", BindingFlags.Instance | BindingFlags.NonPublic);

                // Multiple-roots and unexpected-end-tag errors on that first Read are tolerated
                // and everything else is rethrown. Neither check requires a nonzero offset here.
                if (resProp == null || !XmlResource("Xml_MultipleRoots").Equals(resProp.GetValue(ex, null)))
                {
                    FieldInfo resReflection = ex.GetType().GetField("res", BindingFlags.Instance | BindingFlags.NonPublic);

                    if (resReflection == null || !(XmlResource("Xml_UnexpectedEndTag").Equals(resReflection.GetValue(ex)) || 23.Equals(resReflection.GetValue(ex))))
                    {
                        throw;
                    }
                }
            }

            // The XML declaration written by Serialize is skipped so the first node handled is the
            // root element.
            if (reader.NodeType == XmlNodeType.XmlDeclaration)
            {
                if (!reader.Read())
                {
                    return null;
                }
            }


            // create bag and pass it to main deserialize routine
            XmlSerializationBag bag = new XmlSerializationBag(null, reader, null, helper, contextParams);
            // A watching stream passed here lets its tag offsets follow the reader's progress.
            bag.underlyingStream = baseStream;
            // parentSchema is null, so the root's type comes from its name or clr:Type.
            return Deserialize(null, bag);
        }


        /// <summary>
        /// Deserializes text from XmlReader.
        /// </summary>
        public object Deserialize(XmlReader reader)
        {
            // Whitespace nodes are reported so leading whitespace in values can be kept, and
            // namespace processing is turned on so prefixed names such as clr:Type are understood.
            if (reader is XmlTextReader)
            {
                (reader as XmlTextReader).WhitespaceHandling = WhitespaceHandling.All;
                (reader as XmlTextReader).Namespaces = true;
            }
            return Deserialize(reader, helper);
        }


        /// <summary>
        /// Deserializes object with custom helper from string.
        /// </summary>
        public object Deserialize(string xml, ISerializationHelper helper)
        {
            StringReader stringReader = new StringReader(xml);
            // Goes through CreateReader so normalization is switched off for string input as well.
            XmlReader xmlReader = CreateReader(stringReader);
            // A null helper falls back to the serializer's default helper.
            return Deserialize(xmlReader, helper ?? this.helper);
        }


        /// <summary>
        /// Deserializes object with default helper from string.
        /// </summary>
        public object Deserialize(string xml)
        {
            return Deserialize(xml, null);
        }
        /// <summary>
        /// Deserializes object with default helper from string with type guess.
        /// </summary>
        public object DeserializeWithType(string xml, Type type)
        {
            // The result's type is decided by the root element name and its clr:Type attribute.
            return Deserialize(xml);
        }

        /// <summary>
        /// Deserializes object with default serialization helper from file.
        /// </summary>
        public object DeserializeFile(string path, IDictionary<string, object> contextParams)
        {
            try
            {
                // FileShare.Read lets other readers open the file while it is being read.
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.CheckCharacters = false; // Suppress exceptions on reading binary data, e.g. in graphics
                    using (XmlReader reader = XmlReader.Create(stream, settings))
                    {
                        // Normalization is switched off before the first Read, in the same way as
                        // in CreateReader.
                        SetNoNormalize(reader);
                        try
                        {
                            return Deserialize(reader, helper, contextParams);
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                // Out-of-memory and FormatException, the latter including the unclosed-quote and
                // end-of-file cases, pass through unwrapped. Everything else is wrapped with the
                // file path.
                throw;
            }
            catch (FormatException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SerializationException("Ошибка при десериализации файла '" + path + "'", 
                    ex);
            }
        }

        /// <summary>
        /// Deserializes object with default serialization helper from file.
        /// </summary>
        public object DeserializeFile(string path)
        {
            return DeserializeFile(path, null);
        }

        /// <summary>
        /// Deserializes object with default serialization helper from given Stream
        /// </summary>
        public object DeserializeFromStream(Stream stream)
        {
            try
            {
                // Input is decoded as UTF-8 whatever its declaration says. Closing the XmlReader
                // leaves the caller's stream open, because the reader does not close the text
                // reader it was given.
                XmlReader reader = CreateReader(new StreamReader(stream, Encoding.UTF8));
                try
                {
                    return Deserialize(reader, helper);
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (FormatException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Any failure except FormatException is wrapped in a SerializationException that
                // keeps the original as its inner exception.
                throw new SerializationException("Ошибка при десериализации потока", e);
            }
        }


        /// <summary>
        /// Deserializes object with default serialization helper from file and watches xml tags in stream.
        /// </summary>
        public object DeserializeFileAndWatchOffsets(string path, string[] watchingTags, out List<XmlTagPosition> offsets)
        {
            XmlWatchFileStream stream = null;

            try
            {
                // The out parameter is set before anything can fail.
                offsets = null;
                object resultObject = null;

                try
                {
                    // One retry after 300 ms covers a file that is briefly held by another
                    // process. A second IOException is wrapped by the outer catch.
                    stream = new XmlWatchFileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (IOException)
                {
                    Thread.Sleep(300);
                    stream = new XmlWatchFileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                // Tags are registered before reading starts, so every occurrence is recorded as
                // the stream is read.
                foreach (var tag in watchingTags)
                {
                    stream.AddTag(tag);
                }

                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {

                    XmlReader xonsReader = CreateReader(reader);
                    try
                    {
                        // The watching stream is also passed as baseStream, so the bag can see the
                        // same stream that is recording offsets.
                        resultObject = Deserialize(xonsReader, helper, stream);
                    }
                    finally
                    {
                        xonsReader.Close();
                    }
                }

                // Read only after the whole document has been consumed, so the list covers the
                // entire file.
                offsets = stream.FindedTags;
                return resultObject;
            }
            catch (FormatException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SerializationException("Ошибка при десериализации файла '" + path + "'", 
                    ex);
            }
            finally
            {
                if (stream != null)
                {
                    // Closes the stream on every path, including when opening the StreamReader or
                    // the parse failed.
                    stream.Close();
                }
            }
        }


        /// <summary>
        /// The framework's own value of an XmlException resource (its res field): the key on .NET, the text on Mono.
        /// </summary>
        internal static string XmlResource(string name)
        {
            // Reads a static field of the framework's internal XML resource type through
            // reflection.
            FieldInfo field = typeof(XmlReader).Assembly.GetType("System.Xml.Res").GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // When the field is missing the key itself is returned, so comparisons then test the
            // resource key.
            return field != null ? (string)field.GetValue(null) : name;
        }

        /// <summary>
        /// Deserializes object from file from specified offset with default helper.
        /// </summary>
        public object DeserializeFilePartially(string path, long offset)
        {
            // Reads a single object written by SerializeWithIndex, whose offset points at the
            // object's '<'. Index mode writes every occurrence in full with no back-references, so
            // the fragment needs nothing outside itself.
            FileStream stream = null;

            try
            {
                try
                {
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (IOException)
                {
                    Thread.Sleep(300);
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                // The offset is a byte position in the file.
                stream.Seek(offset, SeekOrigin.Begin);

                NameTable nameTable = new NameTable();
                XmlNamespaceManager namespaceManager = new XmlNamespaceManager(nameTable);
                XmlParserContext parserContext = new XmlParserContext(nameTable, namespaceManager, null, null, null, null, null, null, XmlSpace.Default);
                // Fragment mode lets the reader start inside a document, where the element at the
                // offset is not the document root.
                XmlTextReader xonsReader = new XmlTextReader(stream, XmlNodeType.Element, parserContext);

                try
                {

                    // The xmlns:clr declaration sits on the original root, which is never read
                    // here, so the prefix is declared in the parser context to keep clr:Type
                    // attributes resolvable.
                    parserContext.NamespaceManager.AddNamespace(XmlnsClr, ClrNamespaceUri);
                    
                    xonsReader.WhitespaceHandling = WhitespaceHandling.All;
                    xonsReader.Namespaces = true;

                    // Moves onto the object's start tag.
                    xonsReader.Read();

                    XmlSerializationBag bag = new XmlSerializationBag(null, xonsReader, null, helper);
                    // Setting an index puts the end-of-element handling into its checked mode.
                    bag.index = new PartialDictionary<object, UInt32>();
                    // A nonzero offset is what lets the multiple-roots and end-tag errors past the
                    // fragment's end be tolerated. Offset 0 keeps strict behaviour.
                    bag.partialOffset = offset;
                    // readNext false keeps a primitive root from reading past its end tag.
                    return Deserialize(null, bag, false);
                }
                finally
                {
                    xonsReader.Close();
                }
            }
            catch (FormatException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SerializationException("Ошибка при десериализации файла '" + path + "', смещение: " + offset,
                    ex);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }


        /// <summary>
        /// Deserializes object from string from specified offset with default helper.
        /// </summary>
        public object DeserializeStringPartially(string xml, int offset)
        {
            // The offset counts characters of the string, and zero or a negative value reads from
            // the start. An offset beyond the string's length throws, and the outer catch wraps
            // that exception.
            if (offset > 0)
            {
                xml = xml.Substring(offset);
            }

            try
            {

                NameTable nameTable = new NameTable();
                XmlNamespaceManager namespaceManager = new XmlNamespaceManager(nameTable);

                XmlParserContext parserContext = new XmlParserContext(nameTable, namespaceManager, null, null, null, null, null, null, XmlSpace.Default);
                // The same fragment-mode setup as DeserializeFilePartially, reading from the
                // shortened string.
                XmlTextReader reader = new XmlTextReader(xml, XmlNodeType.Element, parserContext);
                try
                {
                    // Declares the clr prefix, whose declaration may have been cut off with the
                    // skipped text.
                    parserContext.NamespaceManager.AddNamespace(XmlnsClr, ClrNamespaceUri);

                    reader.WhitespaceHandling = WhitespaceHandling.All;
                    reader.Namespaces = true;

                    reader.Read();

                    XmlSerializationBag bag = new XmlSerializationBag(null, reader, null, helper);
                    bag.index = new PartialDictionary<object, UInt32>();
                    // With offset 0 the tolerance for extra content after the element stays off.
                    bag.partialOffset = offset;
                    // Unlike the file version, readNext is true here.
                    return Deserialize(null, bag);
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (FormatException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The message includes the remaining XML text and the offset.
                throw new SerializationException("Ошибка при десериализации строки '" + xml + "', смещение: " + offset,
                                                 ex);
            }
        }

        /// <summary>
        /// Copies parsed XML node by node into an existing writer, which the caller still owns
        /// afterwards.
        /// </summary>
        public static void CopyXml(string source, XmlTextWriter writer)
        {
            // The source is parsed with CheckCharacters and normalization off, as in the other
            // readers.
            XmlReader reader = CreateReader(new StringReader(source));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    // Self-closing source elements produce no EndElement node, so they are closed
                    // straight after their attributes.
                    case XmlNodeType.Element:
                        // Write the Start Tag
                        writer.WriteStartElement(reader.Name);

                        // Write the Attributes
                        if (reader.HasAttributes)
                            writer.WriteAttributes(reader, true);

                        // For Empty Tags like <NodeName />. Since they don't have an end tag
                        // so we need to close them from reader node.
                        if (reader.IsEmptyElement)
                            writer.WriteEndElement();
                        break;
                    case XmlNodeType.EndElement:
                        writer.WriteEndElement();
                        break;
                    case XmlNodeType.Text:
                        writer.WriteString(reader.Value);
                        break;
                    case XmlNodeType.Whitespace:        //NodeType 13
                    case XmlNodeType.SignificantWhitespace: //NodeType 14
                        writer.WriteWhitespace(reader.Value);
                        break;
                    case XmlNodeType.CDATA:
                        writer.WriteCData(reader.Value);
                        break;
                    case XmlNodeType.EntityReference:
                        writer.WriteEntityRef(reader.Name);
                        break;
                    case XmlNodeType.ProcessingInstruction:
                    case XmlNodeType.XmlDeclaration:
                        writer.WriteProcessingInstruction(reader.Name, reader.Value);
                        break;
                    case XmlNodeType.DocumentType:
                        // The doctype's public and system identifiers are read as attributes of
                        // the doctype node.
                        writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
                        break;
                    case XmlNodeType.Comment:
                        writer.WriteComment(reader.Value);
                        break;
                }

                // Flushing after every node keeps the target writer's stream up to date as the
                // copy goes on.
                writer.Flush();
            }

            // The reader is closed only when the loop ends normally.
            reader.Close();
        }



        #endregion

    }
}
