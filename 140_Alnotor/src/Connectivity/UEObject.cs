using Alnotor.DataCollection;
using Alnotor.Platform;
using Alnotor.Platform.Metadata;
using Alnotor.Warehouse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using Alnotor.Logic;

#if !NET_STANDARD
using System.Runtime.Serialization;
using System.Xml.Serialization;
#else
using System.Xml;
using System.Xml.Serialization;
#endif

using Newtonsoft.Json.Linq;


namespace Alnotor.Connectivity
{
#if ANDROID
    [DataContract(Namespace = "http://Alnotor.Logic/UEObject/2013/01/03")]
#elif !NET_STANDARD
    [DataContract]
#endif
    public class UEObject : IExpandable, IConvertible
    {
        private readonly ReadOnlyCollection<UEObject> _readonlyChilds;
        public JTokenType Type { get; set; } = JTokenType.Object;

        private readonly List<UEObject> _childs = new List<UEObject>();
        private string _defaultDateTimeFormat = "";

        public UEObject()
        {
            _readonlyChilds = new ReadOnlyCollection<UEObject>(_childs);
        }

        /// <summary>
        /// Creates new instance of UE object with specified name
        /// </summary>
        /// <param name="oName">Name of the object</param>
        public UEObject(string oName) : this()
        {
            OName = oName;
        }
        
        /// <summary>
        /// Object name
        /// </summary>
        public string OName { get; set; }

        public ReadOnlyCollection<UEObject> Childs
        {
            get { return _readonlyChilds; }
        }
        
        public object OValue { get; set; }

        [IgnoreDataMember]
        public bool HasValue { get { return OValue != null; } }

        [DataMember]
        public bool IsAttribute { get; set; }

        public bool Contains(string fieldName)
        {
            return _childs.Where(cust => string.Compare(cust.OName, fieldName, true) == 0).Count() > 0;
        }

        protected UEObject AddAttribute(string name, object value)
        {
            var attr = new UEObject { OName = name, OValue = value, IsAttribute = true };
            _childs.Add(attr);
            return attr;
        }

        public UEObject SetAttribute(string name, object value)
        {
            var attr = _childs.Where(cust => string.Compare(cust.OName, name, true) == 0 && cust.IsAttribute).FirstOrDefault();
            if (attr != null)
            {
                attr.OValue = value;
            }
            else
            {
                attr = AddAttribute(name, value);
            }

            return attr;
        }

        public UEObject GetAttribute(string name)
        {
            return _childs.Where(cust => string.Compare(cust.OName, name, true) == 0 && cust.IsAttribute).FirstOrDefault();
        }

        public UEObject AddNode(UEObject obj)
        {
            _childs.Add(obj);
            return obj;
        }

        public UEObject AddNode(string name, object value)
        {
            var node = new UEObject { OName = name, OValue = value, IsAttribute = false };
            _childs.Add(node);
            return node;
        }

        public UEObject GetNode(string name)
        {
            return _childs.Where(cust => string.Compare(cust.OName, name, true) == 0 && !cust.IsAttribute).FirstOrDefault();
        }

        public IList<UEObject> GetNodes(string name)
        {
            return _childs.Where(cust => string.Compare(cust.OName, name, true) == 0 && !cust.IsAttribute).ToList().AsReadOnly();
        }

        public void SetDateTimeFormat(string format)
        {
            _defaultDateTimeFormat = format;
        }

        #region XML
        public void FromXml(string xml)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            
            OName = doc.DocumentElement.Name;
            OValue = doc.Value;
            _childs.Clear();
            LoadAttributes(doc.DocumentElement, this);
            LoadNodes(doc.DocumentElement, this);
        }

        public string ToXml(bool withDeclaration)
        {
            var doc = new XmlDocument();
            var root = doc.CreateElement(OName ?? (Childs.Count == 1 ? Childs.First().OName : "root"));
            doc.AppendChild(root);

            if (withDeclaration)
            {
                var decl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                doc.InsertBefore(decl, root);
            }

            FillXmlElement(OName == null && Childs.Count == 1 ? Childs.First() : this, root);

            return doc.OuterXml;
        }

        private void FillXmlElement(UEObject source, XmlElement to)
        {
            if (source._childs.Count == 0 || source.OValue != null)
            {
                to.InnerText = Convertion.ToString(source.OValue);
            }

            bool hasSubnodes = false, hasText = false;
            var doc = to.OwnerDocument;
            foreach (var node in source._childs)
            {
                if (string.IsNullOrEmpty(node.OName))
                    continue;

                if (node.IsAttribute)
                {
                    if (node.HasValue)
                        to.SetAttribute(node.OName, node.AsString());
                    continue;
                }
                else if (node.OName.StartsWith(TEXT_PREFIX))
                {
                    to.InnerText = node.AsString();
                    hasText = true;
                    continue;
                }

                hasSubnodes = true;
                var child = doc.CreateElement(node.OName);
                to.AppendChild(child);
                FillXmlElement(node, child);
            }
            if (!hasSubnodes && !hasText)
            {
                if (source.OValue is DateTime && !string.IsNullOrEmpty(_defaultDateTimeFormat))
                    to.InnerText = ((DateTime)source.OValue).ToString(_defaultDateTimeFormat);
                else
                    to.InnerText = Convertion.ToString(source.OValue);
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

        private void LoadAttributes(XmlNode element, UEObject obj)
        {
            if (element.Attributes is null)
            {
                return;
            }

            foreach (XmlAttribute att in element.Attributes)
            {
                if (att.Name == nameof(IsArray) && att.Value == "true")
                {
                    obj.IsArray = true;
                    continue;
                }

                obj.AddAttribute(att.Name, att.Value);
            }
        }

        private void LoadNodes(XmlNode element, UEObject obj)
        {
            if (element.ChildNodes is null)
            {
                return;
            }

            foreach (XmlNode node in element.ChildNodes)
            {
                if (node is XmlText)
                {
                    obj.OValue = node.Value;
                    continue;
                }
                else if (node is XmlElement)
                {
                    var child = new UEObject(node.Name);
                    child.OValue = node.Value;
                    LoadAttributes(node, child);
                    LoadNodes(node, child);
                    obj.AddNode(child);
                }
            }
        }

        FieldValueCollection IExpandable.Fields
        {
            get { return new FieldValueCollection(); }
        }

        object IExpandable.GetField(string fieldName)
        {
            var prop = this.GetType().GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (prop != null)
                return prop.GetValue(this, null);

            var childFields = _childs.Where(cust => string.Compare(cust.OName, fieldName, true) == 0);
            
            int childOccurrences = childFields.Count();
            if (childOccurrences == 0)
                return null;
            if (childOccurrences == 1)
                return childFields.First();

            return new ReadOnlyCollection<UEObject>(childFields.ToList());
        }
        
        void IExpandable.SetField(string fieldName, object value)
        {
            var prop = this.GetType().GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (prop != null)
            {
                if (value is null || prop.PropertyType.IsAssignableFrom(value.GetType()))
                {
                    prop.SetValue(this, value, null);
                    return;
                }

                var newValue = Alnotor.DataCollection.Convertion.Convert(value, prop.PropertyType);
                prop.SetValue(this, newValue, null);
                return;
            }

            var childFields = _childs.Where(cust => string.Compare(cust.OName, fieldName, true) == 0);
            var childOccurrences = childFields.Count();
            if (childOccurrences == 0)
                return;
            if (childOccurrences == 1)
            {
                childFields.First().OValue = value;
                return;
            }

            foreach (var node in childFields)
                node.OValue = value;
        }
        #endregion

        #region Converting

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
            throw new InvalidCastException();
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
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
            return (uint)Convertion.ToInt32(OValue);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convertion.ToInt32(OValue);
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
            if (OValue == null)
                return DateTime.MinValue;

            if (OValue is DateTime)
                return (DateTime)OValue;

            DateTime result;
            if (!string.IsNullOrEmpty(_defaultDateTimeFormat) &&
                DateTime.TryParseExact(OValue.ToString(), _defaultDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;

            return Convertion.ToDateTime(OValue.ToString());
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return AsDateTime();
        }

        public string AsString()
        {
            return Convertion.ToString(OValue);
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return AsString();
        }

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

        #endregion

        #region JSON

        public bool IsArray { get; set; }


        public void FromJson(string json, bool hasAttributePrefix = false)
        {
            var node = JObject.Parse(json);
            
            _childs.Clear();
            LoadNodes(node, this, hasAttributePrefix);
        }

        public string ToJson(bool needAttributePrefix = false)
        {
            JContainer result = new JObject();
            LoadNodes(this, result, needAttributePrefix);
            if (OName != null && OName != (result.FirstOrDefault() as JProperty)?.Name)
                result = new JObject(new JProperty(this.OName, result));
            return result.ToString();
        }

        private void LoadNodes(JToken fromNode, UEObject toNode, bool hasAttributePrefix)
        {
            var property = fromNode as JProperty;
            if (property != null)
            {
                var newNode = new UEObject(property.Name);
                newNode.Type = property.Value.Type;
                if (property.Value.Type == JTokenType.Object)
                {
                    LoadNodes(property.Value, newNode, hasAttributePrefix);
                }
                else
                {
                    if (property.Value.Type == JTokenType.Array &&
                        property.Value.Children().Count() > 0)
                    {
                        var isOnlyOne = property.Value.Children().Count() < 2;
                        foreach (var arrayValue in property.Value.Children())
                        {
                            
                            var newANode = new UEObject(property.Name);
                            newANode.Type = arrayValue.Type;
                            if (arrayValue.HasValues)
                            {
                                LoadNodes(arrayValue, newANode, hasAttributePrefix);
                            }
                            else
                            {
                                newANode.OValue = arrayValue.ToObject<object>();
                            }

                            if (isOnlyOne)
                                newANode.IsArray = true;

                            toNode.AddNode(newANode);
                        }

                        return;
                    }
                    else if (property.Value.Type == JTokenType.Array)
                    {
                        newNode.IsArray = true;
                    }
                    newNode.IsAttribute = hasAttributePrefix ? property.Name.StartsWith(ATTRIBUTE_PREFIX) : !property.Name.StartsWith(TEXT_PREFIX);
                    newNode.OName = hasAttributePrefix ? property.Name.TrimStart(ATTRIBUTE_PREFIX_CHAR) : property.Name;
                    newNode.OValue = property.Value.ToObject<object>();
                }
                toNode.AddNode(newNode);
            }
            else
            {
                foreach (var token in fromNode.Children())
                {
                    LoadNodes(token, toNode, hasAttributePrefix);
                }
            }
        }

        public const string ATTRIBUTE_PREFIX = "@";
        public const char ATTRIBUTE_PREFIX_CHAR = '@';
        public const string TEXT_PREFIX = "#";
        public const string TEXT_PROPERTY_NAME = "#text";

        private void LoadNodes(UEObject fromNode, JContainer toNode, bool needAttributePrefix)
        {
            if (fromNode.Childs.Count == 0 && fromNode.OValue != null && fromNode.OName != null)
            {
                if (fromNode.IsArray)
                {
                    toNode.Add(new JProperty(fromNode.OName, new JArray(fromNode.OValue)));
                }
                else
                {
                    toNode.Add(new JProperty(fromNode.OName, fromNode.OValue));
                }
            }

            for (var i = 0; i < fromNode.Childs.Count; i++)
            {
                var needArray = fromNode.Childs[i].IsArray || (i < fromNode.Childs.Count - 1 && fromNode.Childs[i].OName == fromNode.Childs[i + 1].OName);
                if (!needArray && fromNode.Childs[i].Childs.Count == 0)
                {
                    var name = (fromNode.Childs[i].IsAttribute & needAttributePrefix ? ATTRIBUTE_PREFIX : "") + fromNode.Childs[i].OName;
                    var value = fromNode.Childs[i].OValue ?? new JObject();
                    toNode.Add(new JProperty(name, value));
                    if(fromNode.OValue != null && !toNode.Children<JProperty>().Any(p => p.Name == TEXT_PROPERTY_NAME))
                        toNode.Add(new JProperty(TEXT_PROPERTY_NAME, fromNode.OValue));
                    continue;
                }

                JContainer newNode;
                if (!needArray)
                    newNode = new JObject();
                else
                    newNode = new JArray();
                if (needArray && fromNode.Childs[i].OValue != null)
                {
                    if (!(fromNode.Childs[i].OValue is JArray))
                    {
                        var arrayName = fromNode.Childs[i].OName;
                        for (; i < fromNode.Childs.Count && fromNode.Childs[i].OName == arrayName; i++)
                        {
                            newNode.Add(fromNode.Childs[i].OValue);
                        }
                        i--;
                    }
                }
                else if (needArray)
                {
                    do
                    {
                        var contianer = new JObject();
                        LoadNodes(fromNode.Childs[i], contianer, needAttributePrefix);
                        newNode.Add(contianer);
                        i++;
                    } while (i < fromNode.Childs.Count && fromNode.Childs[i - 1].OName == fromNode.Childs[i].OName);

                    i--;
                }
                else
                {
                    LoadNodes(fromNode.Childs[i], newNode, needAttributePrefix);
                }
                toNode.Add(toNode.Type == JTokenType.Array ? (JToken)newNode : new JProperty(fromNode.Childs[i].OName, newNode));
            }
        }
        #endregion
    }
}
