/*
 * Describes one node of a value tree for an external debugger, either built from a live object or
 * read back from XML attributes. The object constructors chain. The two-argument one classifies
 * the value as simple or expandable and keeps the value itself or its text. The key overload turns
 * an enumerable under the "#IEnumerable" key into a counted collection, and later overloads add a
 * scope id and can force the node type. SetParent links nodes so KeyPath can rebuild the path from
 * the root, and WriteObjectData writes the same attributes the XML constructor reads.
 */
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse.Compact
{
   
    /// <summary>
    /// Информация об объекте для внешнего отладчика
    /// </summary>
    public class DebugObjectInfo : IXmlSelfSerializable
    {
        /// <summary>
        /// Set only through SetParent; the parent chain must end, since KeyPath walks it
        /// recursively.
        /// </summary>
        private DebugObjectInfo _parent;

        /// <summary>
        /// Ключ общего контекста проекта
        /// </summary>
        public const string IEnumerableScopeName = "#IEnumerable";

        /// <summary>
        /// Отображаемое имя элементво общего контекста проекта
        /// </summary>
        public const string IEnumerableViewName = "Представление результата";

        /// <summary>
        /// Ключ контекста частных выражений, вводимым пользователем в отладчике
        /// </summary>
        public const string EvaluteExpressionScopeName = "#EvaluteExpression";

        private string scopeId;
        private string key;
        private string name;
        private object value;
        private string typeName;
        private DebugObjectType objectType;
        /// <summary>
        /// -1 means no count is known; only collection nodes and nodes read with a "count"
        /// attribute get another value.
        /// </summary>
        private int count = -1;

        #region Типы Enum
        /// <summary>
        /// Тип DebugObjectInfo
        /// </summary>
        public enum DebugObjectType
        {
            /// <summary>
            /// Простое значение
            /// </summary>
            Value = 0,
            /// <summary>
            /// Можно раскрыть
            /// </summary>
            Complex = 1,
            /// <summary>
            /// Коллекция
            /// </summary>
            Collection = 2,
            /// <summary>
            /// Вычисляемое выражение
            /// </summary>
            Evaluate = 3
        };
        #endregion Типы Enum

        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="schema">Схема</param>
        /// <param name="formater">Форматер</param>
        public DebugObjectInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Values come back as attribute text, so Value holds a string rather than the original
            // object.
            key = formater.ReadAttribute(schema, "key");
            this.value = formater.ReadAttribute(schema, "value");
            this.name = formater.ReadAttribute(schema, "name");
            this.typeName = formater.ReadAttribute(schema, "typeName");
            category = formater.ReadAttribute(schema, "category");
            // Enum.Parse throws when the "objectType" attribute is missing or names no member of
            // DebugObjectType.
            this.objectType = (DebugObjectType)System.Enum.Parse(typeof (DebugObjectType),
                                                          formater.ReadAttribute(schema, "objectType"));
            var c = formater.ReadAttribute(schema, "count");
            // Without the attribute the count stays -1; a non-numeric value makes int.Parse throw.
            if (c != null)
            {
                this.count = int.Parse(c);
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj">Объект от которого получаем данные</param>
        /// <param name="name">Имя объекта</param>
        public DebugObjectInfo(object obj, string name)
        {
            this.name = name;
            // A null object becomes a Value node with a null value and no type name.
            if (obj==null)
            {
                objectType = DebugObjectType.Value;
            }
            else
            {
                var type = obj.GetType();

                if (IsSimpleType(type))
                {
                    objectType = DebugObjectType.Value;
                }
                else objectType = DebugObjectType.Complex;

                typeName = type.FullName;
            }
            // Simple values are kept as the object itself; expandable objects are kept only as
            // their ToString text.
            if (value == null)
            {
                if (obj == null || ObjectType==DebugObjectType.Value)
                {
                    value = obj;
                }
                else
                {
                    value = obj.ToString();
                }
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj">Объект от которого получаем данные</param>
        /// <param name="name">Имя объекта</param>
        /// <param name="key">Ключ элемента в родительской коллекции</param>
        public DebugObjectInfo(object obj, string name, string key)
            : this(obj, name)
        {
            this.key = key;
            // Only the "#IEnumerable" key triggers collection handling; the same enumerable under
            // another key stays a Complex node. A string is enumerable, so under this key it also
            // becomes a collection, counted by characters.
            if (key == IEnumerableScopeName && obj is IEnumerable)
            {
                this.objectType = DebugObjectType.Collection;
                if (obj is ICollection)
                {
                    this.count = (obj as ICollection).Count;
                }
                else
                {
                    // Sources that are not ICollection are enumerated once in full just to count
                    // them.
                    count = 0;

                    foreach (var el in (obj as IEnumerable))
                    {
                        count++;
                    }
                }
                // For example, a List<int> of three items gives the value "3 записей" and the type
                // name System.Collections.IList.
                this.value = string.Format("{0} записей", this.count);

                if (obj is IList)
                {
                    this.typeName = "System.Collections.IList";
                }
                else if (obj is ICollection)
                {
                    this.typeName = "System.Collections.ICollection";
                }
                else
                {
                    this.typeName = "System.Collections.IEnumerable";
                }
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj">Объект от которого получаем данные</param>
        /// <param name="scopeId">Идентификатор контекста селекта</param>
        /// <param name="name">Имя объекта</param>
        /// <param name="key">Ключ элемента в родительской коллекции</param>
        public DebugObjectInfo(object obj, string scopeId, string name, string key)
            : this(obj, name, key)
        {
            this.scopeId = scopeId;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj">Объект от которого получаем данные</param>
        /// <param name="scopeId">Идентификатор контекста селекта</param>
        /// <param name="name">Имя объекта</param>
        /// <param name="key">Ключ элемента в родительской коллекции</param>
        /// <param name="dot">Тип объекта</param>
        public DebugObjectInfo(object obj, string scopeId, string name, string key, DebugObjectType dot)
            : this(obj, scopeId, name, key)
        {
            // The given type replaces whatever the chained constructors chose, for example
            // Evaluate for a user-entered expression.
            this.objectType = dot;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public DebugObjectInfo()
        {
        }

        #region Properties

        /// <summary>
        /// Идентификатор контекста селекта
        /// </summary>
        [XmlSerializable(XmlSerializationType.Properties)]
        public string ScopeId {
            get { return scopeId; } 
        }

        /// <summary>
        /// Ключ элемента в родительской коллекции
        /// </summary>
        public string Key
        {
            get { return key; }
        }

        /// <summary>
        /// Recurses to the root first, so keys are added from root to leaf. An Evaluate node adds
        /// two entries, the expression scope key and its name; other nodes add their key, or their
        /// name when the key is empty.
        /// </summary>
        private void AddKey(List<string> result)
        {
            if (_parent != null)
            {
                _parent.AddKey(result);
            }

            if (objectType==DebugObjectType.Evaluate)
            {
                result.Add(EvaluteExpressionScopeName);
                result.Add(this.Name);
            }
            else if (string.IsNullOrEmpty(this.Key))
            {
                result.Add(this.Name);
            }
            else
            {
                result.Add(this.Key);
            }
        }

        /// <summary>
        /// Путь к ключу элемента в общем пространстве имен запроса
        /// </summary>
        [XmlSerializable(XmlSerializationType.Properties)]
        public IEnumerable<string> KeyPath
        {
            // A node keyed "0" whose parent is keyed "#IEnumerable" yields ["#IEnumerable", "0"];
            // a parentless Evaluate node named "x" yields ["#EvaluteExpression", "x"]. A new list
            // is built on each read.
            get
            {
                var path = new List<string>();
                AddKey(path);
                return path;
            }
        }

        /// <summary>
        /// Имя элемента отладки
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Assigned only by the XML constructor; nodes built from objects have no category.
        /// </summary>
        private string category { get; }
        /// <summary>
        /// Категория элемента отладки
        /// </summary>
        public string Category
        {
            get { return category; }
        }

        /// <summary>
        /// Значение элемента отладки
        /// </summary>
        public Object Value
        {
            get { return this.value; }
        }

        /// <summary>
        /// Имя типа элемента отладки
        /// </summary>
        public string TypeName
        {
            get { return this.typeName; }
        }

        /// <summary>
        /// Тип объекта
        /// </summary>
        [XmlSerializable(XmlSerializationType.Properties)]
        public Type Type { get; }

        /// <summary>
        /// Тип элемента отладки
        /// </summary>
        public DebugObjectType ObjectType
        {
            get { return this.objectType; }
        }

        /// <summary>
        /// Можно ли раскрыть элемент отладки
        /// </summary>
        [XmlSerializable(XmlSerializationType.Properties)]
        public bool HasChilds
        {
            // Complex, Collection and Evaluate nodes all count as expandable.
            get { return ObjectType != DebugObjectType.Value; }
        }

        /// <summary>
        /// Количество элементов коллекции
        /// </summary>
        public int Count
        {
            get
            {
                return this.count;
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Non-primitive types that are still shown as plain values.
        /// </summary>
        static Type[] _simpleTypes = new[]
            {
                typeof (string),
                typeof (decimal),
                typeof (DateTime),
                typeof (DateTimeOffset),
                typeof (TimeSpan),
                typeof (Guid)
            };

        /// <summary>
        /// Проверяет, относится ли тип к примитивам
        /// </summary>
        /// <param name="type">проверяемый тип</param>
        /// <returns>True, если является примитивом, иначе - false</returns>
        public static bool IsSimpleType(Type type)
        {
            // Primitives, the listed types and enums are simple; Nullable<T> counts as simple when
            // T does, checked by recursing on the type argument.
            return
                type.IsPrimitive ||
                _simpleTypes.Contains(type) ||
                type.IsEnum ||
                Convert.GetTypeCode(type) != TypeCode.Object ||
                (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsSimpleType(type.GetGenericArguments()[0]));
        }

        /// <summary>
        /// Проверяет, относится ли тип к примитивам
        /// </summary>
        /// <param name="obj">проверяемый объект</param>
        /// <returns>True, если является примитивом, иначе - false. Null является примитивом, чтобы отображался как null</returns>
        public static bool IsSimpleType(object obj)
        {
            // Null counts as simple so it is displayed as null.
            if (obj == null)
                return true;

            var type = obj.GetType();

            return
                type.IsPrimitive ||
                (new[]{
                typeof (string),
                typeof (decimal),
                typeof (DateTime),
                typeof (DateTimeOffset),
                typeof (TimeSpan),
                typeof (Guid)
                }).Contains(type) ||
                type.IsEnum ||
                Convert.GetTypeCode(type) != TypeCode.Object ||
                (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && DebugObjectInfo.IsSimpleType(type.GetGenericArguments()[0]));
        }
        #endregion Methods

        #region Overrides
        /// <summary>
        /// Переопределенное приведение объекта к строке
        /// </summary>
        /// <returns>Строка, сформированная по данным объекта</returns>
        public override string ToString()
        {
            // A null value prints as the text "null".
            if (this.value == null) return @"null";
            if (this.value is string) return value as string;
            else return this.value.ToString();
        }


        #endregion Overrides

        #region Methods

        /// <summary>
        /// Устанавливает родительский узел
        /// </summary>
        /// <param name="parent"></param>
        public void SetParent(DebugObjectInfo parent)
        {
            // The parent is used only to build KeyPath and is not serialized.
            this._parent=parent;
        }
        #endregion Methods

        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Attribute names must match those read by the XML constructor. The parent link is not
            // written, so a node read back has none until SetParent is called.
            formater.WriteAttribute(schema, "key", key);
            formater.WriteAttribute(schema, "value", value);
            formater.WriteAttribute(schema, "name", name);
            formater.WriteAttribute(schema, "typeName", typeName);
            formater.WriteAttribute(schema, "category", category);
            formater.WriteAttribute(schema, "objectType", objectType);
            formater.WriteAttribute(schema, "count", count);
        }
    }
}
