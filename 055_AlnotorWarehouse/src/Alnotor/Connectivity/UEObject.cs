using System;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alnotor.DataCollection;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Represents a hierarchical data that can be de-serialized from XML or JSON and serialized to XML or JSON.
    /// </summary>
	public class UEObject : IExpandable, IConvertible
	{
		/// <summary>
		/// Prefix for attribute names, used in de-serialization
		/// </summary>
		public const string ATTRIBUTE_PREFIX = "@";

		/// <summary>
		/// Prefix for attribute names, used in de-serialization as char
		/// </summary>
		public const char ATTRIBUTE_PREFIX_CHAR = '@';

		/// <summary>
		/// Prefix for TEXT attribute names  
		/// </summary>
		public const string TEXT_PREFIX = "#";

        /// <summary>
		/// Prefix for TEXT attribute name in JSON
		/// </summary>
		public const string TEXT_PROPERTY_NAME = "#text";

        /// <summary>
        /// List of child nodes
        /// </summary>
		List<UEObject> _childs = new List<UEObject>();

        /// <summary>
        /// Readonly collection of UEObject child nodes
        /// </summary>
		ReadOnlyCollection<UEObject> _readonlyChilds;

        /// <summary>
        /// Default constructor
        /// </summary>
		public UEObject()
		{
			// The read-only wrapper is a live view over _childs, so later adds and the Clear in
			// FromXml and FromJson show through Childs without rebuilding it.
			_readonlyChilds = new ReadOnlyCollection<UEObject>(_childs);
		}

        /// <summary>
        /// Constructor with name value
        /// </summary>
        /// <param name="oName">String name of new node</param>
		public UEObject(string oName)
			: this()
		{
			OName = oName;
		}

        /// <summary>
        /// Gets or sets name of node, such as "login"
        /// </summary>
        public string OName { get; set; }

        /// <summary>
        /// Gets readonly list of child nodes
        /// </summary>
        public ReadOnlyCollection<UEObject> Childs { get { return _readonlyChilds; } }

        /// <summary>
        /// Gets or sets value of this node
        /// </summary>
		public object OValue { get; set; }

        /// <summary>
        /// Has non-null value?
        /// </summary>
		public bool HasValue { get { return OValue != null; } }

        /// <summary>
        /// True if this node is actually the XML attribute
        /// </summary>
        public bool IsAttribute { get; set; }

        /// <summary>
        /// Checks if object contains children with name fieldName
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <returns>True if contains</returns>
		public bool Contains(string fieldName)
		{
			// Name matching is case-insensitive and covers both attributes and element nodes.
			if (_childs.Where(cust => { return string.Compare(cust.OName, fieldName, true) == 0; }).Count() > 0)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// Create child node
        /// </summary>
        /// <param name="name">Name of node</param>
        /// <param name="value">Value of attribute</param>
        /// <returns>Child node created</returns>
		protected UEObject AddAttribute(string name, object value)
		{
			UEObject uo = new UEObject()
			{
				OName = name,
				OValue = value,
				IsAttribute = true
			};
			_childs.Add(uo);
			return uo;
		}

        /// <summary>
        /// Sets the attribute.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
		public UEObject SetAttribute(string name, object value)
		{
			// Only an existing attribute is updated; an element node with the same name is left
			// alone and a new attribute is added beside it.
			UEObject uo = _childs.Where(cust => { return string.Compare(cust.OName, name, true) == 0 && cust.IsAttribute; }).FirstOrDefault();
			if (uo != null)
			{
				uo.OValue = value;
			}
			else
			{
				uo = AddAttribute(name, value);
			}
			return uo;
		}

        /// <summary>
        /// Gets the attribute.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
		public UEObject GetAttribute(string name)
		{
			return _childs.Where(cust => { return string.Compare(cust.OName, name, true) == 0 && cust.IsAttribute; }).FirstOrDefault();
		}

        /// <summary>
        /// Add new child node
        /// </summary>
        /// <param name="obj">Node</param>
        /// <returns>The node</returns>
		public UEObject AddNode(UEObject obj)
		{
			_childs.Add(obj);
			return obj;
		}

        /// <summary>
        /// Create child node
        /// </summary>
        /// <param name="name">Name of node</param>
        /// <param name="value">Value</param>
        /// <returns></returns>
		public UEObject AddNode(string name, object value)
		{
			UEObject uo = new UEObject()
			{
				OName = name,
				OValue = value,
				IsAttribute = false
			};
			_childs.Add(uo);
			return uo;
		}

        /// <summary>
        /// Gets node by name
        /// </summary>
        /// <param name="name">Name of node</param>
        /// <returns>Node, or null if not found</returns>
		public UEObject GetNode(string name)
		{
			// Returns the first matching element in insertion order; attributes with the same name
			// are skipped.
			return _childs.Where(cust => { return string.Compare(cust.OName, name, true) == 0 && !cust.IsAttribute; }).FirstOrDefault();
		}

        /// <summary>
        /// Gets nodes list by names
        /// </summary>
        /// <param name="name">Name of nodes</param>
        /// <returns>Read-only list of nodes, empty if none found</returns>
		public IList<UEObject> GetNodes(string name)
		{
			var subset = _childs.Where(cust => { return string.Compare(cust.OName, name, true) == 0 && !cust.IsAttribute; });
			// The result is a snapshot, so later additions to this node do not appear in it.
			return new ReadOnlyCollection<UEObject>(subset.ToList());
		}

        /// <summary>
        /// Sets default date and time format
        /// </summary>
        /// <param name="format">DateTime format string</param>
		public void SetDateTimeFormat(string format)
		{
			_defaultDateTimeFormat = format;
		}

        /// <summary>
        /// Fills values from XML string
        /// </summary>
        /// <param name="xml">XML string</param>
		public void FromXml(string xml)
		{
			var xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xml);
			// The root element name becomes this node's name; its attributes and children are
			// loaded into this node rather than into a new child.
			OName = xmlDoc.DocumentElement.Name;
			OValue = xmlDoc.Value;
			// Clearing before loading makes repeated calls replace the tree instead of appending
			// to it.
			this._childs.Clear();
			LoadAttributes(xmlDoc.DocumentElement, this);
			LoadNodes(xmlDoc.DocumentElement, this);
		}

        /// <summary>
        /// Converts this instance to XML string
        /// </summary>
        /// <param name="withDeclaration">Determines if XML should have declaration part.</param>
		public string ToXml(bool withDeclaration)
		{
			var xmlDoc = new XmlDocument();
			// With no name and exactly one child, the child becomes the root element, so the XML
			// has no extra wrapper; otherwise "root" is used.
			XmlElement root = xmlDoc.CreateElement(this.OName ?? (this.Childs.Count == 1 ? this.Childs.First().OName : "root"));
			xmlDoc.AppendChild(root);

			if (withDeclaration)
			{
				XmlDeclaration decl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
				xmlDoc.InsertBefore(decl, root);
			}

			FillXmlElement(this.OName == null && this.Childs.Count == 1 ? this.Childs.First() : this, root);

			return xmlDoc.OuterXml;
		}

		void FillXmlElement(UEObject source, XmlElement to)
		{
			// Text is written first for leaves or valued nodes, but it is written again once the
			// children are known, and a "#" child overrides it.
			if (source._childs.Count == 0 || source.OValue != null)
			{
				to.InnerText = Convertion.ToString(source.OValue);
			}
			bool hasNodes = false, hasText = false;
			XmlDocument owner = to.OwnerDocument;
			foreach (UEObject node in source._childs)
			{
				if (!string.IsNullOrEmpty(node.OName))
				{
					if (node.IsAttribute)
					{
						if (node.HasValue)
						{
							// Attributes with a null value are omitted rather than written as
							// empty strings.
							to.SetAttribute(node.OName, node.AsString());
						}
					}
					else if (node.OName.StartsWith(TEXT_PREFIX))
					{
						to.InnerText = node.AsString();
						hasText = true;
					}
					else
					{
						hasNodes = true;
						XmlElement childNode = owner.CreateElement(node.OName);
						to.AppendChild(childNode);
						FillXmlElement(node, childNode);
					}
				}
			}

			// When neither child elements nor a "#" child were written, the value decides the inner
			// text.
			if (!hasNodes && !hasText)
			{
				// The date format applies only when it is set on the node passed to ToXml; child
				// nodes do not carry their own format.
				if (source.OValue is DateTime && !string.IsNullOrEmpty(_defaultDateTimeFormat))
				{
					to.InnerText = ((DateTime)source.OValue).ToString(_defaultDateTimeFormat);
				}
				else
				{
					to.InnerText = Convertion.ToString(source.OValue);
				}
			}
		}

		PropertyInfo[] IExpandable.GetProperties(FieldInfoCollection declaredFields)
		{
			return new PropertyInfo[0];
		}

		PropertyInfo IExpandable.GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}

		private string _defaultDateTimeFormat = "";

		private void LoadAttributes(XmlNode element, UEObject obj)
		{
			if (element.Attributes == null) return;
			foreach (XmlAttribute attr in element.Attributes)
			{
				// IsArray="true" is read as a flag on the node and is not kept as an attribute.
				if (attr.Name == "IsArray" && attr.Value == "true")
				{
					obj.IsArray = true;
				}
				else
				{
					obj.AddAttribute(attr.Name, attr.Value);
				}
			}
		}

		private void LoadNodes(XmlNode element, UEObject obj)
		{
			if (element.ChildNodes == null) return;
			foreach (XmlNode node in element.ChildNodes)
			{
				// If several text nodes are present, the last one becomes the value.
				if (node is XmlText)
				{
					obj.OValue = node.Value;
				}
				else
				{
					if (node is XmlElement)
					{
						UEObject newNod = new UEObject(node.Name);
						newNod.OValue = node.Value;
						LoadAttributes(node, newNod);
						LoadNodes(node, newNod);
						obj.AddNode(newNod);
					}
				}
			}
		}

		FieldValueCollection IExpandable.Fields
		{
			get { return new FieldValueCollection(); }
		}

		object IExpandable.GetField(string fieldName)
		{
			// Public properties such as OName or OValue take precedence over child nodes of the
			// same name.
			PropertyInfo prop = GetType().GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			if (prop != null)
			{
				return prop.GetValue(this, null);
			}

			var subset = _childs.Where(cust => { return string.Compare(cust.OName, fieldName, true) == 0; });
			int miCount = subset.Count();
			if (miCount == 0)
				return null;
			if (miCount == 1)
				return subset.First();
			// One match returns the node itself, several return a read-only list, and none returns
			// null, so callers must handle all three shapes.
			return new ReadOnlyCollection<UEObject>(subset.ToList());
		}

		void IExpandable.SetField(string fieldName, object value)
		{
			PropertyInfo prop = GetType().GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			if (prop != null)
			{
				// A value that cannot be assigned directly is converted to the property type
				// first.
				if (value == null || prop.PropertyType.IsAssignableFrom(value.GetType()))
				{
					prop.SetValue(this, value, null);
				}
				else
				{
					object v = Convertion.Convert(value, prop.PropertyType);
					prop.SetValue(this, v, null);
				}
				return;
			}

			var subset = _childs.Where(cust => { return string.Compare(cust.OName, fieldName, true) == 0; });
			int miCount = subset.Count();
			if (miCount == 0)
				return;
			// With several matching children, each one receives the same value; with none, the
			// value is silently dropped.
			if (miCount == 1)
				subset.First().OValue = value;
			else
			{
				foreach (UEObject cust in subset)
				{
					cust.OValue = value;
				}
				return;
			}

		}

		TypeCode IConvertible.GetTypeCode()
		{
			return TypeCode.Object;
		}

		public bool AsBoolean()
		{
			return Convertion.ToBoolean(OValue);
		}

		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			return AsBoolean();
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			throw new NotImplementedException();
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			throw new NotImplementedException();
		}

		byte IConvertible.ToByte(IFormatProvider provider)
		{
			throw new NotImplementedException();
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			throw new NotImplementedException();
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			throw new NotImplementedException();
		}

		public int AsInt32()
		{
			return Convertion.ToInt32(OValue);
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			return AsInt32();
		}

		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			// Unsigned and 64-bit conversions go through Int32, so their range is limited to that
			// of Int32.
			return (uint)Convertion.ToInt32(OValue);
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			return (long)Convertion.ToInt32(OValue);
		}

		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			return (ulong)Convertion.ToInt32(OValue);
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			return (float)Convertion.ToDouble(OValue);
		}

		public double AsDouble()
		{
			return Convertion.ToDouble(OValue);
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			return AsDouble();
		}

		public decimal AsDecimal()
		{
			return Convertion.ToDecimal(OValue);
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			return AsDecimal();
		}

		public DateTime AsDateTime()
		{
			// A null value gives DateTime.MinValue instead of throwing.
			if (this.OValue == null) return DateTime.MinValue;
			if (this.OValue is DateTime)
				return (DateTime)this.OValue;
			DateTime dt;
			if (!string.IsNullOrEmpty(_defaultDateTimeFormat))
			{
				// The exact default format is tried first with the invariant culture, and general
				// parsing is the fallback.
				if (DateTime.TryParseExact(OValue.ToString(), _defaultDateTimeFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
				{
					return dt;
				}
			}
			return Convertion.ToDateTime(this.OValue.ToString());
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			return AsDateTime();
		}

		public string AsString()
		{
			return Convertion.ToString(this.OValue);
		}

		string IConvertible.ToString(IFormatProvider provider)
		{
			return AsString();
		}

		/// <summary>
		/// Only int, string, double, decimal, DateTime and bool are supported; any other type
		/// throws InvalidCastException.
		/// </summary>
		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			if (conversionType == typeof(int))
				return AsInt32();
			if (conversionType == typeof(string))
				return AsString();
			if (conversionType == typeof(double))
				return AsDouble();
			if (conversionType == typeof(decimal))
				return AsDecimal();
			if (conversionType == typeof(DateTime))
				return AsDateTime();
			if (conversionType == typeof(bool))
				return AsBoolean();
			throw new InvalidCastException(string.Format("Can not convert value to type '{0}'", conversionType.Name));
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is an array.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is array; otherwise, <c>false</c>.
		/// </value>
		public bool IsArray { get; set; }

		/// <summary>
		/// Gets or sets the type of the JSON.
		/// </summary>
		/// <value>
		/// The type of the JSON.
		/// </value>
		public JTokenType Type { get; set; } = JTokenType.Object;

        /// <summary>
        /// Fills values from JSON string
        /// </summary>
        /// <param name="json">JSON string</param>
        /// <param name="hasAttributePrefix">if set to <c>true</c> the JSON has attribute prefix.</param>
		public void FromJson(string json, bool hasAttributePrefix = false)
		{
			// The top-level JSON must be an object; JObject.Parse rejects arrays and scalars.
			var jsonObject = JObject.Parse(json);

			this._childs.Clear();

			LoadNodes(jsonObject, this, hasAttributePrefix);
		}

		/// <summary>
		/// Converts this instance to JSON.
		/// </summary>
		/// <param name="needAttributePrefix">if set to <c>true</c> the JSON needs attribute prefix.</param>
		/// <returns></returns>
		public string ToJson(bool needAttributePrefix = false)
		{
			JContainer root = new JObject();

			LoadNodes(this, root, needAttributePrefix);

			// The result is wrapped under OName only when the first generated property has a
			// different name. For example, OName "login" with a first property "user" gives
			// {"login":{...}}. The first-element lookup assumes root is not empty.
			if (this.OName != null && this.OName != (Enumerable.First(root) as JProperty).Name)
				root = new JObject(new JProperty(this.OName, root));

			return root.ToString();
		}

		/// <summary>
		/// Loads the nodes.
		/// </summary>
		/// <param name="fromNode">From node.</param>
		/// <param name="toNode">To node.</param>
		/// <param name="hasAttributePrefix">if set to <c>true</c> [has attribute prefix].</param>
		private void LoadNodes(JToken fromNode, UEObject toNode, bool hasAttributePrefix)
		{
			JProperty property = fromNode as JProperty;
			if (property != null)
			{

				UEObject node = new UEObject(property.Name);
				node.Type = property.Value.Type;

				if (property.Value.Type == JTokenType.Object)
                {
                    LoadNodes(property.Value, node, hasAttributePrefix);
                }
                else if(property.Value.Type == JTokenType.Array && property.Value.Children().Count() > 0)
                {
                    // Check: if we have more than 1 or just 1 value in the array
                    bool hasOneValue = property.Value.Children().Count() < 2;

                    foreach(var child in property.Value.Children())
                    {
                        // Each array element becomes a sibling node with the property name; ToJson
                        // groups consecutive same-named siblings back into an array.
                        var newNode = new UEObject(property.Name);
                        newNode.Type = child.Type;
                        
                        if(child.HasValues)
                        {
                            LoadNodes(child, newNode, hasAttributePrefix);
                        }
                        else
                        {
                            newNode.OValue = child.ToObject<object>(); 
                        }

                        if (hasOneValue)
                            newNode.IsArray = true;

                        toNode.AddNode(newNode);
                    }

                    // Array elements are added directly, so the property node created above is
                    // discarded.
                    return;
                }
				else
				{
                    // An empty array reaches this point and is kept as an array-flagged scalar
                    // node.
                    if (property.Value.Type == JTokenType.Array)
                        node.IsArray = true;

                    // Without prefix mode, every scalar except a "#" name counts as an attribute;
                    // with prefix mode, only "@" names do.
                    node.IsAttribute = hasAttributePrefix ? property.Name.StartsWith(ATTRIBUTE_PREFIX) : !property.Name.StartsWith(TEXT_PREFIX);
					node.OName = hasAttributePrefix ? property.Name.TrimStart(ATTRIBUTE_PREFIX_CHAR) : property.Name;
					node.OValue = property.Value.ToObject<object>();
				}
				toNode.AddNode(node);
			}
			else
			{
				foreach (var child in fromNode.Children())
				{
					LoadNodes(child, toNode, hasAttributePrefix);
				}
			}
		}

		/// <summary>
		/// Loads the nodes.
		/// </summary>
		/// <param name="fromNode">From node.</param>
		/// <param name="toNode">To node.</param>
		/// <param name="needAttributePrefix">if set to <c>true</c> [need attribute prefix].</param>
		private void LoadNodes(UEObject fromNode, JContainer toNode, bool needAttributePrefix)
		{
			if (fromNode.Childs.Count == 0 && fromNode.OValue != null && fromNode.OName != null)
			{
                if (fromNode.IsArray)
                    toNode.Add(new JProperty(fromNode.OName, new JArray(fromNode.OValue)));
                else
				    toNode.Add(new JProperty(fromNode.OName, fromNode.OValue));
			}

			for (var i = 0; i < fromNode.Childs.Count; i++)
			{
                // A child is written as an array when it is flagged or when the next sibling has
                // the same name, so same-named nodes must be adjacent to be grouped.
                var isArray = fromNode.Childs[i].IsArray || (i < fromNode.Childs.Count - 1 && fromNode.Childs[i].OName == fromNode.Childs[i + 1].OName);

				if (!isArray && fromNode.Childs[i].Childs.Count == 0)
				{
					// A childless node with a null value is written as an empty object rather than
					// null.
					toNode.Add(new JProperty((fromNode.Childs[i].IsAttribute && needAttributePrefix ? ATTRIBUTE_PREFIX : string.Empty) + fromNode.Childs[i].OName, fromNode.Childs[i].OValue != null ? fromNode.Childs[i].OValue : new JObject()));

					// The parent's own value is emitted once as "#text", after its first scalar child.
					if (fromNode.OValue != null && !toNode.Children<JProperty>().Any(p => p.Name == TEXT_PROPERTY_NAME))
					{
						toNode.Add(new JProperty(TEXT_PROPERTY_NAME, fromNode.OValue));
					}
				}
				else
				{
					JContainer node;

					if (!isArray)
					{
						node = new JObject();
					}
					else
					{
						node = new JArray();
					}

					if (isArray && fromNode.Childs[i].OValue != null)
                    {
						if (!(fromNode.Childs[i].OValue is JArray))
                        {
                            // For scalar arrays, the following children of the same name are added.
                            var arrayName = fromNode.Childs[i].OName;
                            while(i < fromNode.Childs.Count && fromNode.Childs[i].OName == arrayName)
                            {
                                node.Add(fromNode.Childs[i].OValue);
                                i++;
                            }
                            // The loop index is stepped back because the for loop increments it
                            // again.
                            i--;
                        }
                    }
                    else if(isArray)
                    {
                        do
                        {
                            var childNode = new JObject();
							LoadNodes(fromNode.Childs[i], childNode, needAttributePrefix);
							node.Add(childNode);
                            i++;
                        } while (i < fromNode.Childs.Count && fromNode.Childs[i - 1].OName == fromNode.Childs[i].OName);
                        i--;
                    }
                    else
                    {
						LoadNodes(fromNode.Childs[i], node, needAttributePrefix);
					}

					// Inside an array container, the value is added without a property name.
					toNode.Add(toNode.Type != JTokenType.Array ? new JProperty(fromNode.Childs[i].OName, node) : node as object);
				}
			}
		}
    }
}
