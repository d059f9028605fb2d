using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection.Emit;
using System.Xml;
using System.Runtime.Serialization;
using System.Drawing;
using System.Security;

namespace Alnotor.Xml {
	/// <summary>
	/// Xml serialization formatter
	/// </summary>
	public class XmlSerializationFormatter : IServiceProvider {
		#region construction/destruction
		internal XmlSerializationFormatter(XmlSerializer serializer, XmlSerializationBag bag)
			: this(serializer, bag, null, false) {
		}
		internal XmlSerializationFormatter(XmlSerializer serializer, XmlSerializationBag bag, string nodeName, bool empty) {
			this.serializer = serializer;
			this.bag = bag;
			this.nodeName = nodeName;
			this.empty = empty;
		}
		#endregion

		#region fields
		private bool empty;
		private string nodeName;

		private XmlSerializationBag bag;
		private XmlSerializer serializer;
		private Dictionary<string, string> attributes;
		private ArrayList nodes;

		internal int writtenNodesCount = 0;

		private bool startReadAttributesCalled = false;
		private bool noAttributes = false;
		private bool endReadAttributesCalled = false;
		internal object currentDeserialisingObj;
		private bool doNotReadMoreNodes = false;
		#endregion

		#region api
		/// <summary>
		/// Serialized object archive headers
		/// </summary>
		public Dictionary<string, object> Headers {
			get {
				return bag.headers;
			}
		}
		#endregion

		#region attributes serialization
		/// <summary>
		/// Writes as xml attribute the serialized string value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, string value) {
			// Null is written as the marker "xsi:null". A real string that begins with the marker
			// gets a leading backslash, so the reader can tell it apart from null.
			if (value == null)
				bag.writer.WriteAttributeString(xmlName, "xsi:null");
			else
				if (value.StartsWith("xsi:null"))
					bag.writer.WriteAttributeString(xmlName, @"\xsi:null" + value.Substring("xsi:null".Length));
				else
					bag.writer.WriteAttributeString(xmlName, value);
		}

		/// <summary>
		/// Writes as xml attribute the serialized string value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, string value, bool serializeNulls) {
			if (value == null) {
				// With serializeNulls false a null produces no attribute at all, so reading it
				// back must use the non-throwing ReadAttribute overload.
				if (serializeNulls)
					bag.writer.WriteAttributeString(xmlName, "xsi:null");
				else
					return;
			} else
				if (value.StartsWith("xsi:null"))
					bag.writer.WriteAttributeString(xmlName, @"\xsi:null" + value.Substring("xsi:null".Length));
				else
					bag.writer.WriteAttributeString(xmlName, value);
		}

		/// <summary>
		/// Writes as xml attribute the serialized boolean value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, bool value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized boolean value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, bool value, bool serializeFalse) {
			// The flag overloads omit default values (false or zero) unless told otherwise;
			// readers must then treat a missing attribute as that default.
			if ((value == false) && (serializeFalse == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized signed byte value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, sbyte value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized signed byte value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, sbyte value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized byte value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, byte value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized byte value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, byte value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized signed short value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, short value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized signed short value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, short value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized unsigned short value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, ushort value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized unsigned short value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, ushort value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized signed int value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, int value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized signed int value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, int value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized unsigned int value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, uint value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized unsigned int value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, uint value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized signed long value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, long value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized signed long value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, long value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized unsigned long value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, ulong value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized unsigned long value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, ulong value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized single value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, float value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized single value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, float value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized double value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, double value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized double value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, double value, bool serializeZero) {
			if ((value == 0) && (serializeZero == false))
				return;
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized TimeSpan value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, TimeSpan value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized DataTime value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, DateTime value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized Guid value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, Guid value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized CultureInfo value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, CultureInfo value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized Color value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, Color value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized Font value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, Font value) {
			bag.writer.WriteAttributeString(xmlName, Convertion.ToString(value));
		}

		/// <summary>
		/// Writes as xml attribute the serialized object value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, object value) {
			if (value == null)
				bag.writer.WriteAttributeString(xmlName, "xsi:null");
			else
				WriteAttribute(schema, xmlName, value, true);
		}

		/// <summary>
		/// Writes as xml attribute the serialized object value
		/// </summary>
		public void WriteAttribute(XmlSerializationSchema schema, string xmlName, object value, bool serializeNulls) {
			// Non-null values go through Convertion.ToString and then the same marker escaping as
			// strings, so a value whose text starts with "xsi:null" reads back unchanged.
			if ((value == null) && (serializeNulls == false))
				return;
			if (value == null)
				bag.writer.WriteAttributeString(xmlName, "xsi:null");
			else {
				string s = Convertion.ToString(value);
				if (s == "xsi:null")
					bag.writer.WriteAttributeString(xmlName, @"\xsi:null");
				else
					if (s.StartsWith("xsi:null"))
						bag.writer.WriteAttributeString(xmlName, @"\xsi:null" + s.Substring("xsi:null".Length));
					else
						bag.writer.WriteAttributeString(xmlName, s);
			}
		}
		#endregion

		#region nodes serialization
		/// <summary>
		/// Writes as xml node the serialized object value
		/// </summary>
		public void WriteNode(XmlSerializationSchema schema, string xmlName, object value) {
			WriteNode(schema, xmlName, value, true);
		}

		/// <summary>
		/// Writes as xml node the serialized object value
		/// </summary>
		public void WriteNode(XmlSerializationSchema schema, string xmlName, object value, bool writeTypeName) {
			// Every node written through the formatter increments writtenNodesCount, including
			// CData nodes.
			serializer.Serialize(value, xmlName, writeTypeName, false, bag);
			writtenNodesCount++;
		}

		/// <summary>
		/// Writes as xml cdata node the serialized string value
		/// </summary>
		public void WriteCData(XmlSerializationSchema schema, string xmlName, string value) {
			serializer.WriteCData(value, xmlName, bag);
			writtenNodesCount++;
		}
		#endregion

		#region attributes deserialization
		private void StartReadAttributes() {
			// Positions the reader on the first attribute. An element with none sets noAttributes,
			// and every later read then reports the attribute as missing.
			if (bag.reader.MoveToFirstAttribute() == false)
				noAttributes = true;
			startReadAttributesCalled = true;
		}

		/// <summary>
		/// Reads string xml attribute
		/// </summary>
		public string ReadAttribute(XmlSerializationSchema schema, string xmlName) {
			return ReadAttribute(schema, xmlName, true);
		}

		/// <summary>
		/// Reads string xml attribute
		/// </summary>
		public string ReadAttribute(XmlSerializationSchema schema, string xmlName, bool throwIfNotExisted) {
			// Attributes are consumed in document order with a single reader cursor, so callers
			// should ask for them in the order they were written. Attributes read out of order are
			// buffered in the attributes dictionary.
			if (startReadAttributesCalled == false)
				StartReadAttributes();
			if (noAttributes) {
				if (throwIfNotExisted)
					throw new Exception(string.Format("Attribute '{0}' not found in {{{1}}}.", xmlName, schema.ObjectType.FullName));
				else
					return null;
			}
			// The type marker attribute is not a field, so it is stepped over before matching
			// names.
			if (bag.reader.Name == "xsi:type")
				bag.reader.MoveToNextAttribute();
			// Once EndReadAttributes has drained the reader, only the buffered dictionary can
			// answer.
			if (endReadAttributesCalled)
				if ((attributes == null) || (attributes.ContainsKey(xmlName) == false)) {
					if (throwIfNotExisted)
						throw new Exception(string.Format("Attribute '{0}' not found in {{{1}}}.", xmlName, schema.ObjectType.FullName));
					else
						return null;
				} else
					return attributes[xmlName];
			if ((attributes != null) && attributes.ContainsKey(xmlName))
				return attributes[xmlName];
			string readName = bag.reader.Name;
			string value = bag.reader.Value;
			// This reverses the writer's escaping: the bare marker becomes null, and
			// "\xsi:null..." loses its backslash.
			if (value == "xsi:null")
				value = null;
			else
				if (value.StartsWith(@"\xsi:null"))
					value = "xsi:null" + value.Substring(@"\xsi:null".Length);
			// The cursor moves on before the name is compared, so a match consumes this attribute
			// and a mismatch buffers it.
			bool last = bag.reader.MoveToNextAttribute() == false;
			if (xmlName == readName)
				return value;
			else {
				// In strict mode any out-of-order attribute is an error. Relaxed mode buffers it
				// and keeps searching forward.
				if (throwIfNotExisted && (serializer.RelaxedMode == false))
					throw new Exception(string.Format("ReadAttribute called with '{0}' attribute name, but file sequentially contains '{1}'.", xmlName, readName));
				if (attributes == null)
					attributes = new Dictionary<string, string>();
				if (last == false) {
					// Dictionary.Add throws if the element repeats an attribute name that is
					// already buffered.
					attributes.Add(readName, value);
					return ReadAttribute(schema, xmlName, throwIfNotExisted);
				} else
					if (throwIfNotExisted)
						throw new Exception(string.Format("Attribute '{0}' not found in {{{1}}}.", xmlName, schema.ObjectType.FullName));
					else
						return null;
			}
		}

		/// <summary>
		/// Called when attributes deserialization should stop
		/// </summary>
		public void EndReadAttributes() {
			// Drains the remaining attributes into the buffer and moves past them to the element
			// content. Later nodes can only be read after this step.
			while (bag.reader.NodeType == XmlNodeType.Attribute) {
				string name = bag.reader.Name;
				string value = bag.reader.Value;
				if (value == "xsi:null")
					value = null;
				else
					if (value.StartsWith(@"\xsi:null"))
						value = "xsi:null" + value.Substring(@"\xsi:null".Length);
				if (attributes == null)
					attributes = new Dictionary<string, string>();
				attributes.Add(name, value);
				if (bag.reader.MoveToNextAttribute() == false)
					bag.reader.Read();
			}
			endReadAttributesCalled = true;
		}
		#endregion

		#region nodes deserialization
		/// <summary>
		/// Reads object xml node
		/// </summary>
		public object ReadNode(object deserialisingObj, XmlSerializationSchema schema, string xmlName) {
			return ReadNode(deserialisingObj, schema, xmlName, true);
		}

		/// <summary>
		/// Reads object xml node
		/// </summary>
		public object ReadNode(object deserialisingObj, XmlSerializationSchema schema, string xmlName, bool throwException) {
			if (startReadAttributesCalled == false)
				StartReadAttributes();
			// The depth is taken while still on an attribute, before the reader leaves the
			// element. A later lower depth or an end tag means the element's children are
			// exhausted.
			int depth = bag.reader.Depth;
			if (endReadAttributesCalled == false)
				EndReadAttributes();
			if (doNotReadMoreNodes == false)
				serializer.SkipWhitespaces(bag);
			object value;
			// After the children run out, only nodes buffered earlier can satisfy the request;
			// doNotReadMoreNodes stops the reader from going into the parent's content.
			if ((doNotReadMoreNodes == true) || (bag.reader.NodeType == XmlNodeType.EndElement) || (bag.reader.Depth < depth)) {
				doNotReadMoreNodes = true;
				if (FindNodeValue(xmlName, out value))
					return value;
				if (throwException)
					throw new System.Runtime.Serialization.SerializationException(string.Format("Xml does not conaint '{0}' node.", xmlName));
				else
					return null;
			}

			currentDeserialisingObj = deserialisingObj;
			string readName = bag.reader.Name;
			// A returned formatter stands for an object that was filled in place, so the object it
			// was deserializing is used.
			value = serializer.Deserialize(schema, null, bag);
			if (value is XmlSerializationFormatter)
				value = (value as XmlSerializationFormatter).currentDeserialisingObj;
			if (xmlName == readName)
				return value;
			else {
				// Child nodes in the wrong order are handled like attributes: an error in strict
				// mode, otherwise buffered by name and the search goes on. The error text shows
				// the reader's current name after the node was read, not readName.
				if (throwException && (serializer.RelaxedMode == false))
					throw new Exception(string.Format("ReadNode called with '{0}' node name, but file sequentially contains '{1}'.", xmlName, bag.reader.Name));
				if (nodes == null)
					nodes = new ArrayList();
				// A list keeps buffered nodes in read order; a duplicate name is allowed and the
				// first one wins on lookup.
				nodes.Add(new object[] { readName, value });
				object found;
				if (FindNodeValue(xmlName, out found))
					return found;
				return ReadNode(deserialisingObj, schema, xmlName, throwException);
			}
		}

		private bool FindNodeValue(string xmlNodeName, out object value) {
			if (nodes == null) {
				value = null;
				return false;
			}
			for (int i = 0; i < nodes.Count; i++) {
				object[] tmp = nodes[i] as object[];
				if (xmlNodeName.Equals(tmp[0])) {
					value = tmp[1];
					return true;
				}
			}
			value = null;
			return false;
		}
		#endregion

		#region private methods
		/// <summary>
		/// Finishes the element after the fields are read: any unread attributes are buffered, then
		/// trailing end tags are consumed so the reader sits past this element. Self-closing
		/// elements have no end tag, so they stop early.
		/// </summary>
		internal void EndDeserialize(XmlSerializationSchema schema) {
			if (endReadAttributesCalled == false)
				EndReadAttributes();
			if (empty)
				return;
			serializer.SkipWhitespaces(bag);
			while ((bag.reader.Name != nodeName) && (bag.reader.NodeType == XmlNodeType.EndElement)) {
				bag.reader.Read();
				serializer.SkipWhitespaces(bag);
			}
			if (bag.reader.NodeType == XmlNodeType.EndElement)
				bag.reader.Read();
		}
		#endregion

		#region type resolve api
		/// <summary>
		/// Resolves type with it's name
		/// </summary>
		public Type ResolveType(string typeName) {
			return serializer.TypeProvider.GetType(typeName);
		}

		/// <summary>
		/// Occurs when type resolve is performed
		/// </summary>
		public event Alnotor.Xml.TypeProvider.TypeResolveEventHandler TypeResolve {
			add {
				serializer.TypeProvider.TypeResolve += value;
			}
			remove {
				serializer.TypeProvider.TypeResolve -= value;
			}
		}

		/// <summary>
		/// Occurs when type resolve is performed inside typeName tag
		/// </summary>
		public event Alnotor.Xml.TypeProvider.TypeResolveEventHandler TypeResolveOverride {
			add {
				serializer.TypeProvider.TypeResolveOverride += value;
			}
			remove {
				serializer.TypeProvider.TypeResolveOverride -= value;
			}
		}
		#endregion

		#region IServiceProvider Members

		/// <summary>
		/// Registers service object
		/// </summary>
		public void RegisterService(object service, Type serviceType) {
			// Dictionary.Add throws if the same service type is registered twice in one
			// serialization call.
			bag.servicesLookup.Add(serviceType, service);
		}

		/// <summary>
		/// Gets the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the type of service object to get</param>
		public object GetService(Type serviceType) {
			object service;
			// An unregistered type returns null rather than throwing, as IServiceProvider expects.
			bag.servicesLookup.TryGetValue(serviceType, out service);
			return service;
		}
		#endregion
	}

	/// <summary>
	/// Per-call state shared by every formatter in one serialize or deserialize pass: the reader or
	/// writer, headers, lookups and registered services.
	/// </summary>
	internal class XmlSerializationBag {
		public object root;
		public XmlReader reader;
		public XmlWriter writer;
		public int indent;
		public Dictionary<string, object> headers;
		public Hashtable schemaLookup = new Hashtable();
		public Hashtable referenceLookup = new Hashtable();
		public Dictionary<Type, object> servicesLookup = new Dictionary<Type, object>();

		public List<string> namespaces = new List<string>();
		public XmlSerializationBag(object root, XmlReader reader, XmlWriter writer, Dictionary<string, object> headers) {
			this.root = root;
			this.reader = reader;
			this.writer = writer;
			this.headers = headers;
			// Headers are never null, so Headers can always be used without a check.
			if (headers == null)
				this.headers = new Dictionary<string, object>();
		}
	}
}
