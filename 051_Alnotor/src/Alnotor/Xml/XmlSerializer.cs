/*
 * Converts object graphs to XML and back, driven by per-type schemas from
 * XmlSerializationHelperService and type names resolved through a shared TypeProvider. When
 * writing, the public Serialize overloads write the XML declaration, build a bag for the run and
 * call the internal Serialize. That call writes null, primitive or string-convertible values as
 * text, repeats of an object already written as its "ref:N" text, and anything else through
 * SerializeNew, which recurses into attributes, items and member nodes. When reading, Deserialize
 * walks the same shape: it resolves each element's type by member name, xsi:type or element name,
 * gathers values into an XmlSerializationInfo and lets the helper create or fill the object. Both
 * directions number objects in the bag's reference lookup, so reference text can be mapped back to
 * the object it names.
 */
using System;
using System.Reflection;
using System.Text;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alnotor.Xml
{
	public class XmlSerializer
	{
		public const string Xmlns = "http://www.w3.org/2001/XMLSchema-instance";
		public const string XmlnsAttributeName = "xmlns:xsi";
		public const string NodeTypeAttributeName = "xsi:type";
		/// <summary>
		/// A reference id is this prefix plus the reference lookup's count when the object is
		/// registered, so the first object gets "ref:0" and the third "ref:2".
		/// </summary>
		public const string RefPrefix = "ref:";
		/// <summary>
		/// Null marker: written as raw element content for null members, as the attribute value of
		/// null attribute members, and as the element name of null list items.
		/// </summary>
		public const string NullValue = "xsi:null";
		/// <summary>
		/// Written in place of an attribute value whose text is exactly the null marker, so the
		/// reader can tell a real value from null; on reading, element text that starts with it has
		/// the prefix turned back into the marker.
		/// </summary>
		public const string NullValueEscaped = @"\xsi:null";

		TypeProvider typeProvider;
		XmlSerializationHelperService helper;
		/// <summary>
		/// When true, unknown child nodes are skipped and unknown attributes are ignored; when
		/// false they raise SerializationException.
		/// </summary>
		bool relaxedMode = true;
		/// <summary>
		/// Only adds tab indentation; the newlines are written whether this is set or not.
		/// </summary>
		bool formattedDocument = false;

		public XmlSerializer()
		{
			typeProvider = new TypeProvider();
			// The helper is built over the same provider instance that this serializer exposes and
			// registers types into.
			helper = new XmlSerializationHelperService(typeProvider);
		}

		public TypeProvider TypeProvider
		{
			get { return typeProvider; }
		}

		public XmlSerializationHelperService HelperService
		{
			get { return helper; }
		}

		public bool RelaxedMode
		{
			get { return relaxedMode; }
			set { relaxedMode = value; }
		}

		/// <summary>
		/// Stored on the helper service rather than on this object.
		/// </summary>
		public bool UseUpperCaseAttributeNames
		{
			get { return helper.UseUpperCaseAttributeNames; }
			set { helper.UseUpperCaseAttributeNames = value; }
		}

		public bool FormattedDocument
		{
			get { return formattedDocument; }
			set { formattedDocument = value; }
		}

		/// <summary>
		/// Adds the type, then every member type and item type reachable from its schema, so their
		/// names resolve while deserializing. Registering a type that is already known still walks
		/// its schema.
		/// </summary>
		public void RegisterType(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			if (!typeProvider.Contains(type))
				typeProvider.Add(type);
			RegisterTypePrivate(type);
		}

		/// <summary>
		/// Each type is added before it is walked, so a type that is already present, including one
		/// reached through a cycle, is not visited again and the recursion ends.
		/// </summary>
		void RegisterTypePrivate(Type type)
		{
			var schema = helper.GetSerializationSchema(type);
			foreach (XmlSerializationSchemaEntry entry in schema.Entries)
				if (!typeProvider.Contains(entry.MemberType))
				{
					typeProvider.Add(entry.memberType);
					RegisterTypePrivate(entry.memberType);
				}
			foreach (Type type1 in schema.ItemTypes)
				if (!typeProvider.Contains(type1))
				{
					typeProvider.Add(type1);
					RegisterTypePrivate(type1);
				}
		}

		/// <summary>
		/// Caches schemas in the bag by type, so each schema is built once per serialization or
		/// deserialization run.
		/// </summary>
		XmlSerializationSchema GetSchema(XmlSerializationBag bag, Type objectType)
		{
			XmlSerializationSchema schema = objectType == null ? null : bag.schemaLookup[objectType] as XmlSerializationSchema;
			if (schema == null)
			{
				schema = this.helper.GetSerializationSchema(objectType);
				bag.schemaLookup.Add(objectType, schema);
			}
			return schema;
		}

		/// <summary>
		/// WriteFullEndElement keeps an explicit closing tag after the CDATA section.
		/// </summary>
		internal void WriteCData(string cdata, string nodeName, XmlSerializationBag bag)
		{
			bag.writer.WriteStartElement(nodeName);
			bag.writer.WriteCData(cdata);
			bag.writer.WriteFullEndElement();
		}

		/// <summary>
		/// writeTypeName adds an xsi:type attribute so the reader can resolve a runtime type that
		/// differs from the declared one; suppressStringConvertion forces a string-convertible
		/// object to be written with its members instead of as text.
		/// </summary>
		internal void Serialize(object root, string rootName, bool writeTypeName, bool suppressStringConvertion, XmlSerializationBag bag)
		{
			if (root == null)
				SerializeNull(rootName, bag);
			else if (root.GetType().IsPrimitive || root is string)
				SerializePrimitive(rootName, root, writeTypeName, bag);
			else
			{
				var schema = GetSchema(bag, root.GetType());
				if (!suppressStringConvertion && schema.StringConvertable)
					SerializePrimitive(rootName, root, writeTypeName, bag);
				else
				{
					// An object found in the lookup was already written in this run, so only its
					// "ref:N" text is emitted; this keeps shared objects and cycles from being
					// written again or looping.
					var reference = bag.referenceLookup[root] as string;
					if (reference != null)
						SerializeKnown(rootName, reference, bag);
					else
						SerializeNew(root, rootName, writeTypeName, bag);
				}
			}
		}

		/// <summary>
		/// For example a null member Name gives &lt;Name&gt;xsi:null&lt;/Name&gt;.
		/// </summary>
		void SerializeNull(string rootName, XmlSerializationBag bag)
		{
			bag.writer.WriteStartElement(rootName);
			bag.writer.WriteRaw(NullValue);
			bag.writer.WriteEndElement();
			OnWriteFullEndElement(bag);
		}

		/// <summary>
		/// For example a member pointing back to the root gives &lt;Owner&gt;ref:0&lt;/Owner&gt;,
		/// because the root is registered first while the lookup is empty.
		/// </summary>
		void SerializeKnown(string rootName, string reference, XmlSerializationBag bag)
		{
			bag.writer.WriteStartElement(rootName);
			bag.writer.WriteRaw(reference);
			bag.writer.WriteEndElement();
			OnWriteFullEndElement(bag);
		}

		/// <summary>
		/// The value's text comes from Convertion.ToString; the reader parses it back with the
		/// invariant culture.
		/// </summary>
		void SerializePrimitive(string rootName, object value, bool writeTypeName, XmlSerializationBag bag)
		{
			bag.writer.WriteStartElement(rootName);
			if (writeTypeName)
				bag.writer.WriteAttributeString(NodeTypeAttributeName, typeProvider.GetTypeName(value.GetType()));
			bag.writer.WriteString(Convertion.ToString(value));
			bag.writer.WriteEndElement();
			OnWriteFullEndElement(bag);
		}

		void SerializeNew(object root, string rootName, bool writeTypeName, XmlSerializationBag bag)
		{
			OnWriteStartElement(bag);
			bag.writer.WriteStartElement(rootName);
			// Depth used for formatted output; the decrement at the end of this method restores it
			// for the parent.
			bag.indent++;
			if (writeTypeName)
				bag.writer.WriteAttributeString(NodeTypeAttributeName, typeProvider.GetTypeName(root.GetType()));
			// Only the top object declares the xsi namespace, which binds the xsi: prefix used by
			// the type attributes and null markers below it.
			if (root == bag.root)
				bag.writer.WriteAttributeString(XmlnsAttributeName, Xmlns);
			// The object is registered before its members are written, so a member that points
			// back to it is written as a reference instead of recursing.
			bag.referenceLookup.Add(root, RefPrefix + bag.referenceLookup.Count);
			// A Type instance is described by the schema of the type it represents, not by the
			// schema of System.Type.
			Type objectType = root is Type ? root as Type : root.GetType();
			XmlSerializationSchema schema = GetSchema(bag, objectType);
			// Item processor
			IXmlSelfSerializable itemProcessor = root as IXmlSelfSerializable;
			// Self-serializing objects write their own content through the formatter; a full end
			// tag follows when it wrote nodes, otherwise the element collapses to an empty tag.
			if (itemProcessor != null)
			{
				var formatter = new XmlSerializationFormatter(this, bag);
				itemProcessor.WriteObjectData(schema, formatter);
				// print end element if needed
				if (formatter.writtenNodesCount > 0)
				{
					OnWriteFullEndElement(bag);
					bag.writer.WriteFullEndElement();
				}
				else
					bag.writer.WriteEndElement();
			}
			// More complex type
			else
			{
				XmlSerializationInfo info = this.helper.GetObjectData(schema, root);
				if (info == null)
					throw new InvalidOperationException("GetObjectData cannot return null as XmlSerializationInfo.");
				// attributes
				int counter = 0;
				// Attribute members are written first because XmlWriter accepts attributes only
				// before any child content.
				foreach (XmlSerializationEntry entry in info)
					if (entry.schemaEntry.treatAsAttribute)
					{
						string value;
						if (entry.value == null)
							value = NullValue;
						else
						{
							value = Convertion.ToString(entry.value);
							if (value == NullValue)
								value = NullValueEscaped;
						}
						bag.writer.WriteAttributeString(entry.schemaEntry.xmlMemberName, value);
						counter++;
					}
				// embedded items
				int itemCount = 0;
				// Embedded items become child elements named by their type name; when the provider
				// reports that name as invalid, "Item" is used with an xsi:type attribute. Null
				// items become an empty <xsi:null/> element.
				foreach (object item in info.Items)
				{
					if (item == null)
						SerializeNull(bag);
					else
					{
						// Using item type name
						if (typeProvider.TypeNameIsInvalid(item.GetType()))
							Serialize(item, "Item", true, false, bag);
						// Using declared type name
						else
							Serialize(item, typeProvider.GetTypeName(item), false, false, bag);
					}
					itemCount++;
				}
				// nodes
				if (counter < info.Entries.Count)
				{
					// Reached only when some entries were not written as attributes (counter
					// counts those that were).
					foreach (XmlSerializationEntry entry in info.Entries)
						if (!entry.schemaEntry.treatAsAttribute)
						{
							// The embedded list entry is skipped because its contents were already
							// written as items above.
							if (entry.schemaEntry != schema.embeddedListEntry)
							{
								// xsi:type is added only when the runtime type differs from the
								// declared type, for example an int held by a member declared as
								// object.
								bool doWriteTypeName = entry.value == null ? false : entry.schemaEntry.memberType != entry.value.GetType();
								Serialize(entry.value, entry.schemaEntry.xmlMemberName, doWriteTypeName, entry.schemaEntry.suppressStringConvertion, bag);
							}
						}
					OnWriteFullEndElement(bag);
					bag.writer.WriteFullEndElement();
				}
				else
				{
					// With no member nodes a short end tag is written, and the newline before it
					// is added only when items were written.
					if (itemCount > 0)
						OnWriteFullEndElement(bag);
					bag.writer.WriteEndElement();
				}
			}
			bag.indent--;
		}

		/// <summary>
		/// Empty element named by the null marker, used for null list items.
		/// </summary>
		void SerializeNull(XmlSerializationBag bag)
		{
			bag.writer.WriteStartElement(NullValue);
			bag.writer.WriteEndElement();
			OnWriteFullEndElement(bag);
		}

		/// <summary>
		/// Newline, then one tab per nesting level when formatting is on; at indent 2 that is two
		/// tabs.
		/// </summary>
		void OnWriteStartElement(XmlSerializationBag bag)
		{
			bag.writer.WriteWhitespace(Environment.NewLine);
			if (formattedDocument && bag.indent > 0)
				bag.writer.WriteWhitespace(new string('\t', bag.indent));
		}

		/// <summary>
		/// Uses one tab fewer than the current depth, so at indent 3 it writes two tabs and at
		/// indent 1 none.
		/// </summary>
		void OnWriteFullEndElement(XmlSerializationBag bag)
		{
			bag.writer.WriteWhitespace(Environment.NewLine);
			if (formattedDocument && bag.indent > 1)
				bag.writer.WriteWhitespace(new string('\t', bag.indent - 1));
		}

		/// <summary>
		/// The declaration is written even for a null root, which then leaves only the declaration.
		/// The root element is named by the provider's type name for the root and carries no
		/// xsi:type.
		/// </summary>
		public void Serialize(object root, XmlWriter writer, Dictionary<string, Object> serializationHeaders)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");
			writer.WriteStartDocument();
			if (root == null)
				return;
			XmlSerializationBag bag = new XmlSerializationBag(root, null, writer, serializationHeaders);
			// XmlSerializableTypeAttribute on the root's class can force the root to be written
			// with its members even when its schema is string-convertible.
			XmlSerializableTypeAttribute typeAttr = Attribute.GetCustomAttribute(root.GetType(), typeof(XmlSerializableTypeAttribute)) as XmlSerializableTypeAttribute;
			Serialize(root, typeProvider.GetTypeName(root), false, typeAttr != null && typeAttr.SuppressStringConvertion, bag);
		}

		public void Serialize(object root, XmlWriter writer)
		{
			Serialize(root, writer, null);
		}

		/// <summary>
		/// The file is written as UTF-8, and the writer is closed even when serialization throws.
		/// </summary>
		public void Serialize(object root, string filename, Dictionary<string, object> serializationHeaders)
		{
			XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
			try
			{
				Serialize(root, writer, serializationHeaders);
			}
			finally
			{
				writer.Close();
			}
		}

		public void Serialize(object root, string filename)
		{
			Serialize(root, filename, null);
		}

		/// <summary>
		/// Utf8StringWriter makes the XML declaration say UTF-8 instead of the UTF-16 that a plain
		/// StringWriter reports.
		/// </summary>
		public string Serialize(object root, Dictionary<string, Object> serializationHeaders)
		{
			using (Utf8StringWriter stream = new Utf8StringWriter())
			{
				Serialize(root, new XmlTextWriter(stream), serializationHeaders);
				stream.Close();
				return stream.GetStringBuilder().ToString();
			}
		}

		public string Serialize(object root)
		{
			return Serialize(root, (Dictionary<string, Object>)null);
		}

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
		/// Reads the element at the reader's position and leaves the reader after its end tag.
		/// parentSchema is the enclosing element's schema (null at the root); obj is an existing
		/// instance to fill, or null.
		/// </summary>
		internal object Deserialize(XmlSerializationSchema parentSchema, object obj, XmlSerializationBag bag)
		{
			SkipWhitespaces(bag);
			string rootName = bag.reader.Name;
			XmlSerializationSchemaEntry currentSchemaEntry = null;
			Type nodeType = null;
			string typeName = rootName, xmlNodeName = rootName;
			bool isEmpty = bag.reader.IsEmptyElement;
			bool hasTypeAttr = false;
			// Only the first attribute is checked for xsi:type, which matches the writer placing
			// the type attribute first.
			if (bag.reader.HasAttributes)
			{
				// Read Type and reference attributes
				bag.reader.MoveToFirstAttribute();
				if (bag.reader.Name == NodeTypeAttributeName)
				{
					hasTypeAttr = true;
					typeName = bag.reader.Value;
				}
				bag.reader.MoveToElement();
			}

			// check null value tag
			if (xmlNodeName == NullValue)
			{
				// A <xsi:null/> list item is consumed and read as null.
				bag.reader.Read();
				return null;
			}

			var iXmlSerializableImpl = false;
			var iXmlSelfSerializableImpl = false;
			// try resolve type
			if (parentSchema != null)
			{
				// Resolution order: a member name in the parent schema gives the declared member
				// type, or the xsi:type type when that is present; otherwise the element or type
				// name must be a type the parent allows as an item.
				iXmlSerializableImpl = typeof(IXmlSerializable).IsAssignableFrom(parentSchema.ObjectType);
				iXmlSelfSerializableImpl = typeof(IXmlSelfSerializable).IsAssignableFrom(parentSchema.ObjectType);
				currentSchemaEntry = parentSchema.GetByXmlMemberName(xmlNodeName, true);
				if (currentSchemaEntry == null)
				{
					// Under a self-serializing parent an unresolved name is passed on with a null
					// type for the parent to handle.
					nodeType = typeProvider.GetType(typeName);
					if (!iXmlSelfSerializableImpl)
					{
						if (nodeType == null)
							if (relaxedMode)
							{
								bag.reader.Skip();
								return null;
							}
							else
								throw new SerializationException(
									string.Format("Current serialization schema doesn't allow '{0}' child nodes as entries of '{1}' node.",
									typeName, typeProvider.GetTypeName(parentSchema.ObjectType))
								);
						else if (!parentSchema.ContainsItemType(nodeType))
							throw new SerializationException(
								string.Format("Current serialization schema doesn't allow '{0}' child nodes as items of '{1}' node.",
								typeName, typeProvider.GetTypeName(parentSchema.ObjectType))
							);
					}
				}
				else if (hasTypeAttr)
					nodeType = typeProvider.GetType(typeName);
				else
					nodeType = currentSchemaEntry.MemberType;
			}
			else
				nodeType = typeProvider.GetType(xmlNodeName);

			// An unresolved type throws at the root and under ordinary parents; only
			// self-serializing parents accept it.
			if (nodeType == null)
			{
				if (parentSchema == null)
					throw new SerializationException(
						string.Format("Cannot resolve '{0}' type. Please, check contains of XmlSerializer.TypeProvider object.",
						typeName));
				else if (!iXmlSelfSerializableImpl)
					throw new SerializationException(
						string.Format("Cannot resolve '{0}' type inside {1} section. Please, check contains of XmlSerializer.TypeProvider object.",
						typeName, typeProvider.GetTypeName(parentSchema.ObjectType))
					);
			}

			// The id is taken from the count before any child is read, so children registered
			// later get higher numbers.
			string textReference = RefPrefix + bag.referenceLookup.Count;
			// create info and schema
			XmlSerializationSchema schema = null;
			XmlSerializationInfo info = null;
			// With no resolved type, a schema for object is used.
			if (nodeType == null)
				schema = new XmlSerializationSchema(typeof(object));
			else
				schema = GetSchema(bag, nodeType);

			// empty reference
			if (bag.reader.IsEmptyElement && !bag.reader.HasAttributes)
			{
				// An empty element without attributes gives an empty string for string types; for
				// non-primitive types it gives a new instance from the default constructor.
				bag.reader.Read();
				if (obj == null)
					if (nodeType == typeof(string))
						obj = string.Empty;
					else if (nodeType.IsPrimitive || nodeType == typeof(decimal))
						obj = Convert.ChangeType(null, nodeType);
					else
						obj = Activator.CreateInstance(nodeType);
				bag.referenceLookup[textReference] = obj;
				if (obj is IXmlSerializatioCallback)
					(obj as IXmlSerializatioCallback).OnDeserializationComplete(schema);
				return obj;
			}

			// An instance is created up front only when the parent does not serialize itself and
			// the helper allows empty instances for this type.
			if (!(iXmlSerializableImpl || iXmlSelfSerializableImpl))
			{
				if (obj == null)
					if (helper.CanCreateEmptyInstances(nodeType))
						obj = Activator.CreateInstance(nodeType);
			}
			// Attributes fill the info. xsi:type and xmlns:xsi are skipped, and other xmlns:
			// declarations record a prefix that is then stripped from later attribute names before
			// matching.
			if (!typeof(IXmlSelfSerializable).IsAssignableFrom(nodeType))
			{
				if (bag.reader.MoveToFirstAttribute())
				{
					do
					{
						string attrName = bag.reader.Name, attrValue = bag.reader.Value;
						if (attrName == NodeTypeAttributeName)
							continue;
						if (attrName == XmlnsAttributeName)
							continue;
						if (attrName.StartsWith("xmlns:"))
							bag.namespaces.Add(attrName.Substring("xmlns:".Length) + ':');
						if (bag.namespaces.Count > 0)
							if (attrName.Contains(":"))
								foreach (string prefix in bag.namespaces)
									if (attrName.StartsWith(prefix))
									{
										attrName = attrName.Substring(prefix.Length);
										break;
									}
						if (info == null)
							info = new XmlSerializationInfo(schema);
						// Reverses the writer's null escaping: the marker becomes null, and the
						// escaped marker becomes the literal marker text.
						if (attrValue == NullValue)
							attrValue = null;
						else if (attrValue == NullValueEscaped)
							attrValue = NullValue;
						if (info.schema.GetByXmlMemberName(attrName) != null)
							info.AddValue(attrName, attrValue);
						else if (!relaxedMode)
							throw new SerializationException(
								String.Format("Serialization schema for '{0}' doesn't allow '{1}' attributes (found in '{2}' node).",
								parentSchema == null ? typeName : typeProvider.GetTypeName(parentSchema.ObjectType), attrName, xmlNodeName));
					}
					while (bag.reader.MoveToNextAttribute());
				}
			}
			XmlNodeType readerNodeType;
			// nodeType1 and name record where the reader was before it advances; the end-tag test
			// below uses them to spot an element that closes at once, like <X></X>.
			REREAD:
			XmlNodeType nodeType1 = bag.reader.NodeType;
			string name = bag.reader.Name;
			// A self-serializing type that has attributes keeps the reader on its start element so
			// the formatter can read the attributes itself.
			if (!typeof(IXmlSelfSerializable).IsAssignableFrom(nodeType) || typeof(IXmlSelfSerializable).IsAssignableFrom(nodeType) && !bag.reader.HasAttributes)
				bag.reader.Read();
			readerNodeType = bag.reader.NodeType;
			if (readerNodeType == XmlNodeType.Comment)
				goto REREAD;
			if (readerNodeType == XmlNodeType.Whitespace)
			{
				SkipWhitespaces(bag);
				// From here, text, CDATA, or an end tag directly after the start tag is read as a
				// primitive or reference value; anything else is read as an object.
				readerNodeType = bag.reader.NodeType;
			}
			// Primitive known or NullValue
			if (readerNodeType == XmlNodeType.Text)
				return DeserializePrimitiveKnownOrNull(xmlNodeName, schema, info, obj, bag);
			// Primitive known or NullValue with CDATA
			else if (readerNodeType == XmlNodeType.CDATA)
				return DeserializePrimitiveKnownOrNull(xmlNodeName, schema, info, obj, bag);
			// Primitive with type attribute
			else if (readerNodeType == XmlNodeType.EndElement && ((// Simple element
				(nodeType1 == XmlNodeType.Element && name == bag.reader.Name)
				// Simple element with explicit csharp type
				|| (nodeType1 == XmlNodeType.Attribute && name == NodeTypeAttributeName && xmlNodeName == bag.reader.Name))))
				return DeserializePrimitiveKnownOrNull(xmlNodeName, schema, info, obj, bag);
			// Create object and populate info
			else
			{
				// Self-serializing types are built by a (schema, formatter) constructor, found
				// through public or non-public lookup; without one a SerializationException is
				// thrown.
				if (typeof(IXmlSelfSerializable).IsAssignableFrom(nodeType))
				{
					// lookup constructor
					XmlSerializationFormatter formatter = new XmlSerializationFormatter(this, bag, xmlNodeName, isEmpty);
					ConstructorInfo constructor = schema.objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
						new Type[] { typeof(XmlSerializationSchema), typeof(XmlSerializationFormatter) }, null);
					if (constructor == null)
						throw new SerializationException("'" + schema.objectType.FullName + "' doesn't implement .ctor(" + typeof(XmlSerializationSchema).FullName + " schema, " + typeof(XmlSerializationFormatter).FullName + " formatter) constructor.");
					// call constructor
					if (textReference != null && !bag.referenceLookup.Contains(textReference))
						bag.referenceLookup.Add(textReference, formatter);
					// When an instance already exists, the constructor runs on that instance
					// instead of creating a new one.
					if (obj == null)
						obj = constructor.Invoke(new object[] { schema, formatter});
					else
						obj = constructor.Invoke(obj, new object[] { schema, formatter });
					// call callback
					formatter.EndDeserialize(schema);
					if (obj is IXmlSerializatioCallback)
						(obj as IXmlSerializatioCallback).OnDeserializationComplete(schema);
					// save reference
					bag.referenceLookup[textReference] = obj;
				}
				// primitive type, but has sub nodes
				else if (nodeType != null && nodeType.IsPrimitive || nodeType == typeof(string))
				{
					// An immediate end tag gives the converted null value; otherwise the loop
					// rejects any child element of a primitive node.
					if (bag.reader.NodeType == XmlNodeType.EndElement)
						obj = Convertion.Convert(null, nodeType);
					else
					{
						do
						{
							bag.reader.Read();
							if (bag.reader.NodeType == XmlNodeType.Element)
								throw new SerializationException("Primitive node '" + xmlNodeName + "' cannot contain subnodes.");
						}
						while (bag.reader.NodeType != XmlNodeType.Text && bag.reader.NodeType == XmlNodeType.EndElement);
						obj = DeserializePrimitiveKnownOrNull(xmlNodeName, schema, null, obj, bag);
					}
				}
				else
				{
					// The info is registered as this element's reference while its children are
					// read, and the built object replaces it at the end.
					if (info == null)
						info = new XmlSerializationInfo(schema);
					if (!bag.referenceLookup.Contains(textReference))
						bag.referenceLookup.Add(textReference, info);
					if (isEmpty)
						;
					else
					{
						while (true)
						{
							SkipWhitespaces(bag);
							readerNodeType = bag.reader.NodeType;
							if (readerNodeType != XmlNodeType.Element)
								break;

							string subNodeName = bag.reader.Name;
							string typeName2 = subNodeName;
							// As at the top, only the first attribute is checked for xsi:type.
							if (bag.reader.HasAttributes)
							{
								// Read Type and reference attributes
								bag.reader.MoveToFirstAttribute();
								if (bag.reader.Name == NodeTypeAttributeName)
									typeName2 = bag.reader.Value;
								bag.reader.MoveToElement();
							}

							// read NullValue as subentry
							if (typeName2 == NullValue)
								info.AddItem(Deserialize(schema, null, bag));
							else
							{
								// A child element is a member (matched by name), an item (a null
								// marker or a type the schema allows as an item), or unknown,
								// which is skipped in relaxed mode and rejected otherwise.
								currentSchemaEntry = schema[subNodeName];
								// A member that cannot be written gets its current value from obj,
								// so that instance is filled in place instead of being replaced.
								if (currentSchemaEntry != null)
									if (currentSchemaEntry.basedOn != null && !currentSchemaEntry.basedOn.CanWrite)
										info.AddValue(subNodeName, Deserialize(schema, currentSchemaEntry.TryGetValue(obj), bag));
									else
										info.AddValue(subNodeName, Deserialize(schema, null, bag));
								else
								{
									Type childType = typeProvider.GetType(typeName2);
									// Sub items
									if (childType != null && schema.ContainsItemType(childType))
										info.AddItem(Deserialize(schema, null, bag));
									else
									{
										if (!relaxedMode)
											throw new SerializationException(
												"Serialization schema for {{" + schema.objectType.FullName + "}} type doesn't allow '" + subNodeName + "' child nodes as entries of '" + typeProvider.GetTypeName(schema.ObjectType) + "' node.");
										else
										{
											bag.reader.Skip();
											SkipWhitespaces(bag);
										}
									}
								}
							}
							readerNodeType = bag.reader.NodeType;
						}
						// jump over end element
						if (readerNodeType == XmlNodeType.EndElement)
						{
							// Consumes the end tag. An XmlException whose non-public ResString
							// equals "Xml_InvalidCharacter" is treated as reaching the end, and
							// other XmlExceptions are rethrown.
							try
							{
								bag.reader.Read();
							}
							catch (XmlException ex)
							{
								PropertyInfo pi = ex.GetType().GetProperty("ResString", BindingFlags.Instance | BindingFlags.NonPublic);
								if ("Xml_InvalidCharacter".Equals(pi.GetValue(ex, null)))
									goto END_ELEMENT;
								else
									throw;
							}
						}
						else if (readerNodeType == XmlNodeType.None)
							goto END_ELEMENT;
						else if (readerNodeType == XmlNodeType.Text)
						{
							if (schema == null) throw new SerializationException("!!");
							if (schema.textContentEntry == null) throw new SerializationException("!!");
							if (info == null) throw new SerializationException("!!");
							// Text after the child elements goes to the schema's text-content
							// entry and must be followed directly by the end tag.
							info.AddValue(schema.textContentEntry, bag.reader.Value);
							bag.reader.Read();
							if (bag.reader.NodeType == XmlNodeType.EndElement)
							{
								bag.reader.Read();
								goto END_ELEMENT;
							}

							throw new SerializationException(
								"Invalid xml element '" + bag.reader.NodeType.ToString() + "' found after reading Text element content.");
						}
						else
						{
							throw new SerializationException(
								"Invalid xml element '" + bag.reader.NodeType.ToString() + "' found.");
						}
					}
				END_ELEMENT:
					;
				}

				// The object is created from the info when there is no instance or when obj is
				// itself an info; otherwise the info's values are copied into the existing
				// instance.
				if (obj is XmlSerializationInfo)
					obj = helper.CreateObject(obj as XmlSerializationInfo);
				else if (obj == null)
					obj = helper.CreateObject(info);
				else
					helper.PopulateObject(obj, info, typeProvider);
				// save reference
				bag.referenceLookup[textReference] = obj;
				if (obj is IXmlSerializatioCallback)
					(obj as IXmlSerializatioCallback).OnDeserializationComplete(schema);
				return obj;
			}
		}

		/// <summary>
		/// Stops at the first element, text, CDATA, end tag or end of input.
		/// </summary>
		internal void SkipWhitespaces(XmlSerializationBag bag)
		{
			XmlNodeType nt = bag.reader.NodeType;
			while (nt == XmlNodeType.Whitespace || nt == XmlNodeType.Comment ||
				nt == XmlNodeType.DocumentType || nt == XmlNodeType.Entity ||
				nt == XmlNodeType.EndEntity || nt == XmlNodeType.ProcessingInstruction ||
				nt == XmlNodeType.SignificantWhitespace)
			{
				bag.reader.Read();
				nt = bag.reader.NodeType;
			}
		}

		/// <summary>
		/// The reader sits on text, CDATA, or an end tag for empty content; the end tag is required
		/// and consumed before the value is interpreted.
		/// </summary>
		internal object DeserializePrimitiveKnownOrNull(string xmlNodeName, XmlSerializationSchema schema, XmlSerializationInfo info, object obj, XmlSerializationBag bag)
		{
			string value = bag.reader.Value;
			// empty node value
			if (bag.reader.NodeType == XmlNodeType.EndElement)
				value = string.Empty;
			else
				bag.reader.Read();
			SkipWhitespaces(bag);
			if (bag.reader.NodeType != XmlNodeType.EndElement)
				throw new SerializationException(
					string.Format("'{0}' node have no closing tag.", xmlNodeName));
			bag.reader.Read();
			// The null marker means null only for string types.
			if (value == NullValue && schema.ObjectType == typeof(string))
				return null;
			if (value.StartsWith(NullValueEscaped))
				value = NullValue + value.Substring(NullValueEscaped.Length);
			// Primitives and strings are parsed with the invariant culture, so "3.5" reads as 3.5
			// whatever the current culture is.
			if (schema.ObjectType.IsPrimitive || schema.ObjectType == typeof(string))
				return Convert.ChangeType(value, schema.ObjectType, System.Globalization.CultureInfo.InvariantCulture);
			else
			{
				// Other values are first looked up as reference text, so "ref:0" returns whatever
				// is stored for the root.
				object reference = bag.referenceLookup[value];
				// A formatter in the lookup means the object is still being constructed, so the
				// instance it is building is returned.
				if (reference is XmlSerializationFormatter)
					return (reference as XmlSerializationFormatter).currentDeserialisingObj;
				else if (reference == null && value != NullValue)
				{
					// Text that is not a known reference goes to the text-content entry if the
					// schema has one; otherwise Convertion converts it when it can, or the raw
					// string is returned.
					if (schema.textContentEntry != null)
					{
						if (info == null)
							info = new XmlSerializationInfo(schema);
						info.AddValue(schema.textContentEntry, value);
						if (obj == null)
							return helper.CreateObject(info);
						else
						{
							helper.PopulateObject(obj, info);
							return obj;
						}
					}
					else if (Convertion.CanConvert(value, schema.ObjectType))
						return Convertion.Convert(value, schema.ObjectType);
					else
						return value;
				}
				else
					return reference;
			}
		}

		/// <summary>
		/// It's not recommended to use this function directly.
		/// </summary>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="serializationHeaders">Application context.</param>
		public object Deserialize(XmlReader reader, Dictionary<string, Object> serializationHeaders)
		{
			// Do settings stuff			
			if (reader is XmlTextReader)
			{
				(reader as XmlTextReader).WhitespaceHandling = WhitespaceHandling.All;
				(reader as XmlTextReader).Namespaces = true;
				(reader as XmlTextReader).XmlResolver = null;
			}
			// read xml declaration
			try
			{
				// Empty input gives null, either because Read returns false or because the reader
				// throws with the non-public resource key "Xml_MissingRoot".
				if (!reader.Read())
					return null;
			}
			catch (XmlException ex)
			{
				PropertyInfo pi = ex.GetType().GetProperty("ResString", BindingFlags.Instance | BindingFlags.NonPublic);
				if ("Xml_MissingRoot".Equals(pi.GetValue(ex, null)))
					return null;
				else
					throw;
			}
			// Input must begin with an XML declaration, which the Serialize overloads always
			// write.
			if (reader.NodeType != XmlNodeType.XmlDeclaration)
				throw new SerializationException("Invalid file format - no xml declaration found.");
			if (!reader.Read())
				return null;
			// create bag
			XmlSerializationBag bag = new XmlSerializationBag(null, reader, null, null);
			// The root is read with no parent schema, so its element name must be a type name
			// known to the provider.
			return Deserialize(null, null, bag);
		}

		public object Deserialize(XmlReader reader)
		{
			return Deserialize(reader, null);
		}

		public object Deserialize(string xml, Dictionary<string, Object> serializationHeaders)
		{
			StringReader strReader = new StringReader(xml);
			XmlTextReader reader = new XmlTextReader(strReader);
			return Deserialize(reader);
		}

		public object Deserialize(string xml)
		{
			return Deserialize(xml, null);
		}

		public object DeserializeFile(string path)
		{
			return DeserializeFile(path, null);
		}

		public object DeserializeFile(string path, Dictionary<string, Object> serializationHeaders)
		{
			// The file is read as UTF-8, and the reader is closed on return or on an exception.
			XmlReader reader = new XmlTextReader(new StreamReader(path, Encoding.UTF8));
			try
			{
				return Deserialize(reader);
			}
			finally
			{
				reader.Close();
			}
		}
	}
}
