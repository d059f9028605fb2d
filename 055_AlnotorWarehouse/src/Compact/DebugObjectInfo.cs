/*
 * Captures one debugged value as a node (name, key, type name, display value, kind and element
 * count) and writes it to or reads it from XML attributes. The object constructors chain from the
 * two-argument one, each adding a key, a scope id or a forced kind on top. The key constructor
 * turns enumerables under the IEnumerable scope into counted collection nodes. SetParent links
 * nodes into a tree that KeyPath walks root-first. Scope id and parent are not written, so they do
 * not survive a round trip.
 */
namespace Alnotor.Warehouse.Compact {
    using Alnotor.DataCollection.Xml;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data.SqlClient;
    using System.Data.Common;
    using System.Reflection;

    public class DebugObjectInfo : IXmlSelfSerializable {
        /// <summary>
        /// HasChilds is true for every kind except Value.
        /// </summary>
        public enum DebugObjectType {
            /// <summary>
            /// Простое значение, которе не содержит ссылок
            /// </summary>
            Value,
            /// <summary>
            /// Объект со свойствами
            /// </summary>
            Complex,
            /// <summary>
            /// Объект-коллекция
            /// </summary>
            Collection,
            /// <summary>
            /// Евалют-выражение
            /// </summary>
            Evaluate,
        }
        /// <summary>
        /// Key that makes the three-argument constructor treat an enumerable as a collection node.
        /// </summary>
        public const string IEnumerableScopeName = "#IEnumerable";
        public const string IEnumerableViewName = "Представление результата";
        /// <summary>
        /// Segment that AddKey puts before the name of an Evaluate node.
        /// </summary>
        public const string EvaluteExpressionScopeName = "#EvaluteExpression";
        /// <summary>
        /// Stays -1 unless the node became a collection or a count attribute was read.
        /// </summary>
        private int count = -1;

        /// <summary>
        /// The value comes back as the text the formatter reads, not the original object. An
        /// objectType text that names no DebugObjectType member makes Enum.Parse throw.
        /// </summary>
        public DebugObjectInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater) {
            this.key = formater.ReadAttribute(schema, "key", false);
            this.value = formater.ReadAttribute(schema, "value", false);
            this.name = formater.ReadAttribute(schema, "name", false);
            this.typeName = formater.ReadAttribute(schema, "typeName", false);
            this.category = formater.ReadAttribute(schema, "category", false);
            this.objectType = (DebugObjectType)Enum.Parse(typeof(DebugObjectType), formater.ReadAttribute(schema, "objectType", false));
            string countStr = formater.ReadAttribute(schema, "count", false);
            if (countStr != null)
                this.count = int.Parse(countStr);
        }

        /// <summary>
        /// Null and simple types become Value nodes that keep obj itself, and anything else becomes
        /// Complex and keeps only obj.ToString(). For example, an int 5 stays the boxed 5, while a
        /// list keeps its ToString text. typeName stays null for null input.
        /// </summary>
        public DebugObjectInfo(object obj, string name) {
            this.name = name;
            if(obj == null) {
                this.objectType = DebugObjectType.Value;
            }else {
                Type t = obj.GetType();
                if(IsSimpleType(t)) {
                    this.objectType = DebugObjectType.Value;
                }else {
                    this.objectType = DebugObjectType.Complex;
                }
                this.typeName = t.FullName;
            }
            if(this.value == null) {
                if(obj == null) {
                    this.value = obj;
                }else if(this.objectType == DebugObjectType.Value) {
                    this.value = obj;
                }else {
                    this.value = obj.ToString();
                }
            }
        }

        /// <summary>
        /// Extended constructor
        /// </summary>
        /// <param name="obj">custom object</param>
        /// <param name="name">name object</param>
        /// <param name="key">key scope parent object</param>
        public DebugObjectInfo(object obj, string name, string key)
            : this(obj, name) {
            this.key = key;
            // An enumerable under this key becomes a Collection. Its count is ICollection.Count
            // when available; otherwise the sequence is enumerated once in full. The value becomes
            // the formatted count, and typeName becomes the most specific of IList, ICollection
            // and IEnumerable. Example: a List<int> of 3 items gives count 3, value "3 записей"
            // and typeName System.Collections.IList. A 4-char string is not an ICollection, so it
            // is enumerated to count 4. Other keys keep the two-argument classification.
            if(key == DebugObjectInfo.IEnumerableScopeName) {
                if(obj is IEnumerable) {
                    this.objectType = DebugObjectType.Collection;
                    if(obj is ICollection) {
                        count = (obj as ICollection).Count;
                    } else {
                        count = 0;
                        foreach(object item in obj as IEnumerable) {
                            count++;
                        }
                    }
                    this.value = string.Format("{0} записей", count);
                    if(obj is IList) {
                        this.typeName = "System.Collections.IList";
                    } else if(obj is ICollection) {
                        this.typeName = "System.Collections.ICollection";
                    } else {
                        this.typeName = "System.Collections.IEnumerable";
                    }
                }
            }
        }

        public DebugObjectInfo(object obj, string scopeId, string name, string key)
            : this(obj, name, key) {
            this.scopeId = scopeId;
        }

        /// <summary>
        /// Overrides the kind after the chained constructors ran, so the value, count and typeName
        /// set there stay as they were.
        /// </summary>
        public DebugObjectInfo(object obj, string scopeId, string name, string key, DebugObjectType dot)
            : this(obj, scopeId, name, key) {
            this.objectType = dot;
        }

        public DebugObjectInfo() {
        }

        private string scopeId;
        private string key;
        private string name;
        private object value;
        private string typeName;
        private DebugObjectType objectType;
        [XmlSerializable(XmlSerializationType.Attribute)]
        public string ScopeId {
            get { return scopeId; }
        }
        public string Key {
            get { return this.key; }
        }
        /// <summary>
        /// Recurses to the parent first, so segments come out root-first. An Evaluate node adds the
        /// expression marker and then its name. Other nodes add their key, or their name when the
        /// key is null or empty. Example: a root named order with no key and a child keyed
        /// #IEnumerable give [order, #IEnumerable]. A parent chain that loops never ends the
        /// recursion.
        /// </summary>
        private void AddKey(List<string> result) {
            if(this._parent != null) {
                this._parent.AddKey(result);
            }
            if(this.objectType == DebugObjectType.Evaluate) {
                result.Add(EvaluteExpressionScopeName);
                result.Add(this.Name);
                return;
            }
            if(string.IsNullOrEmpty(this.Key)) {
                result.Add(this.Name);
                return;
            }
            if(!string.IsNullOrEmpty(this.Key)) {
                result.Add(this.Key);
            }
        }
        [XmlSerializable(XmlSerializationType.Attribute)]
        public IEnumerable<string> KeyPath {
            get {
                // A new list is built on every read.
                List<string> result = new List<string>();
                this.AddKey(result);
                return result;
            }
        }
        public string Name {
            get { return name; }
        }
        private string category {
            get;
        }
        public string Category {
            get { return category; }
        }
        public object Value {
            get { return value; }
        }
        public string TypeName {
            get { return typeName; }
        }
        [XmlSerializable(XmlSerializationType.Attribute)]
        public Type Type {
            get;
        }
        public DebugObjectType ObjectType {
            get { return objectType; }
        }
        [XmlSerializable(XmlSerializationType.Attribute)]
        public bool HasChilds {
            get { return this.ObjectType != DebugObjectType.Value; }
        }
        public int Count {
            get { return this.count; }
        }

        /// <summary>
        /// Non-primitive types that the Type overload treats as plain values.
        /// </summary>
        private static Type[] _simpleTypes = new Type[] { 
            typeof(string),
            typeof(decimal),
            typeof(DateTime),
            typeof(DateTimeOffset),
            typeof(TimeSpan),
            typeof(Guid)
        };

        /// <summary>
        /// True for primitives, listed types, enums, and Nullable&lt;T&gt; with a simple T; for
        /// example, int? recurses on int and returns true.
        /// </summary>
        public static bool IsSimpleType(Type type) {
            return
                type.IsPrimitive ||
                _simpleTypes.Contains(type) ||
                type.IsEnum ||
                Convert.GetTypeCode(type) != TypeCode.Object ||
                (type.IsGenericType &&
                 type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsSimpleType(type.GetGenericArguments()[0]))
                   ;
        }

        /// <summary>
        /// Applies the same test to obj's runtime type and treats null as simple; the Nullable
        /// branch calls the Type overload.
        /// </summary>
        public static bool IsSimpleType(object obj) {
            if(obj == null)
                return true;
            Type type = obj.GetType();
            return type.IsPrimitive ||
                new Type[] { 
                    typeof(String),
                    typeof(Decimal),
                    typeof(DateTime),
                    typeof(DateTimeOffset),
                    typeof(TimeSpan),
                    typeof(Guid)
                }.Contains(type) ||
                type.IsEnum ||
                Convert.GetTypeCode(type) != TypeCode.Object||
                (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsSimpleType(type.GetGenericArguments()[0]))
                   ;
        }

        public override string ToString() {
            // A null value shows as the text null.
            if(this.value == null)
                return "null";
            if(this.value is string)
                return this.value as string;
            return this.value.ToString();
        }

        DebugObjectInfo _parent;

        public void SetParent(DebugObjectInfo parent) {
            this._parent = parent;
        }

        /// <summary>
        /// Writes the seven attributes the XML constructor reads, count included even when it is
        /// -1.
        /// </summary>
        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater) {
            formater.WriteAttribute(schema, "key", this.key, false);
            formater.WriteAttribute(schema, "value", this.value, false);
            formater.WriteAttribute(schema, "name", this.name, false);
            formater.WriteAttribute(schema, "typeName", this.typeName, false);
            formater.WriteAttribute(schema, "category", this.category, false);
            formater.WriteAttribute(schema, "objectType", this.objectType, false);
            formater.WriteAttribute(schema, "count", this.count, false);
        }
    }
}
