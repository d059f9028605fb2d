/*
 * Compares two object graphs for structural equality through reflection and lists which public
 * properties differ between two objects. Compare handles one pair: nulls, identity, type mismatch,
 * strings and op_Equality, then it hands off to CompareProperties for fields and properties and to
 * CompareEnumerable for elements, and both of these recurse back into Compare. A shared dictionary
 * of already-paired objects travels through every call, so a pair met again is taken as equal,
 * which stops recursion on cyclic references. The level argument counts nesting depth and only
 * drives a periodic warning log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Сравнение объектов
    /// </summary>
    public static class ObjectComparer
    {
        /// <summary>
        /// Values of these types always compare equal.
        /// </summary>
        private static HashSet<Type> NotCompareTypes = new HashSet<Type> { typeof(System.Threading.ReaderWriterLock) };

        private static HashSet<string> GetEventNames(Type type)
        {
            var names = from ev in type.GetEvents() select ev.Name;
            return new HashSet<string>(names.ToList());
        }

        /// <summary>
        /// Определел, является ли тип простым: Простой тип - всё, что может быть записано, как примитивы, то есть строки, целые, 
        /// вещественные, DateTime и т.д
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSimpleType(this Type type)
        {
            // Every value type counts as simple, including enums and user structs, so Compare
            // checks such values with Equals instead of walking their members.
            return
                   type.IsValueType ||
                   type.IsPrimitive ||
                   new Type[] { 
                       typeof(String),
                       typeof(Decimal),
                       typeof(DateTime),
                       typeof(DateTimeOffset),
                       typeof(TimeSpan),
                       typeof(Guid)
                   }.Contains(type) ||
                   Convert.GetTypeCode(type) != TypeCode.Object;
        }

        /// <summary>
        /// Возвращает значение свойства объекта
        /// </summary>
        /// <param name="name">Имя свойства</param>
        /// <param name="type">Тип объекта</param>
        /// <param name="obj">Объект</param>
        /// <returns></returns>
        public static object GetPropertyValue(string name, Type type, object obj)
        {
            // GetField and GetProperty together let one call read either a field or a property of
            // that name, public or not.
            return type.InvokeMember(name,
                        BindingFlags.Instance |
                         BindingFlags.Public | BindingFlags.NonPublic |
                        BindingFlags.GetField | BindingFlags.GetProperty,
                        null, obj, null);
        }

        /// <summary>
        /// Returns false for file-path and generated-file-name members, including the
        /// compiler-generated backing field whose name begins with "&lt;FilePath&gt;", so those are
        /// left out of document comparisons.
        /// </summary>
        private static bool CheckDocPropName(string name)
        {
            return !(name == "FilePath" || name.StartsWith("<FilePath>") || name == "_filePath") && !(name == "_uni") && !(name == "isGeneratedFileName") && !(name == "isGeneratedFileName") && !(name == "Alnotor.Warehouse.IActivity.IsGeneratedFileName");
        }
        private static bool CheckActionCollectionName(string name)
        {
            // Returns false for the back-references to the owning document type, group and
            // activity.
            return !(name == "DocumentType") && !(name == "ParentGroup") && !(name == "ParentActivity") && !(name == "ParentDocumentType");
        }

        /// <summary>
        /// Поэлементное сравнение объектов
        /// </summary>
        public static bool CompareProperties(Type type, object obj1, object obj2, Dictionary<object, HashSet<object>> ComparedObject, int level)
        {
            // Starts from all instance fields and non-indexed properties, public and non-public;
            // the filters below then drop members for particular types.
            var members = from mem in type.GetMembers(BindingFlags.Instance
                | BindingFlags.Public | BindingFlags.NonPublic)
                          where (mem is System.Reflection.FieldInfo ||
                          (mem is PropertyInfo &&
                          ((PropertyInfo)mem).GetIndexParameters().Count() == 0))
                          select mem;

            // Identifiers are excluded for actions, so two actions that differ only in id compare
            // equal.
            if (typeof(Action).IsAssignableFrom(type))
            {
                members = from mem in members
                          where (mem.Name != "id" && mem.Name != "Id")
                          select mem;
            }
            if (typeof(Operation).IsAssignableFrom(type) || typeof(DocumentType).IsAssignableFrom(type) || typeof(DocumentTableInfo).IsAssignableFrom(type))
            {
                members = from mem in members
                          where (CheckDocPropName(mem.Name))
                          select mem;
            }
            if (typeof(ActionCollection).IsAssignableFrom(type))
            {
                // For action collections only properties are kept, minus the parent links.
                members = from mem in members
                          where mem.MemberType == MemberTypes.Property && CheckActionCollectionName(mem.Name)
                          select mem;
            }
            // A field named like an event is that event's backing delegate and is excluded.
            var eventsNames = GetEventNames(type);
            members = from mem in members
                      where (mem is System.Reflection.FieldInfo == false || !eventsNames.Contains(mem.Name))
                      select mem;

            // Сложный хак - для нового дотнета нужно сравнить Count, но не является виртуальным свойством, поэтому нужно задавать вручную
            if (type == typeof(System.Collections.ArrayList))
                members = from mem in members where mem.Name == "Count" select mem;

            MemberInfo[] membersList = members.ToArray();

            foreach (MemberInfo mem in membersList)
            {
                object val1 = GetPropertyValue(mem.Name, type, obj1);
                object val2 = GetPropertyValue(mem.Name, type, obj2);

                // IsComparedObjects runs first so the pair is recorded before recursing, and an
                // already recorded pair is taken as equal; the first differing member ends the
                // loop with false.
                if (!IsComparedObjects(val1, val2, ComparedObject) &&
                    !Compare(val1, val2, ComparedObject, level + 1) )
                    return false;
            }
            return true;
        }

        public static List<string> GetChangedProperties(object obj1, object obj2)
        {
            List<string> ret = new List<string>();

            // If either object is null the result is an empty list, not a list of all properties.
            if (obj1 == null || obj2 == null)
                return ret;

            Type type = obj1.GetType();

            Dictionary<object, HashSet<object>> ComparedObject = new Dictionary<object, HashSet<object>>();

            IsComparedObjects(obj1, obj2, ComparedObject);
            // Only public instance properties without index parameters are checked, read by name
            // through obj1's type, so obj2 must expose them too.
            var members = from mem in type.GetProperties(BindingFlags.Instance
                | BindingFlags.Public)
                          where mem.GetIndexParameters().Count() == 0
                          select mem;

            // Сложный хак - для нового дотнета нужно сравнить Count, но не является виртуальным свойством, поэтому нужно задавать вручную
            if (type == typeof(System.Collections.ArrayList))
                members = from mem in members where mem.Name == "Count" select mem;

            foreach (PropertyInfo mem in members)
            {
                string name = mem.Name;
                // Each property gets a fresh dictionary seeded with the root pair, so pairs
                // recorded while checking one property do not make later properties look equal,
                // while references back to the roots still count as equal.
                ComparedObject = new Dictionary<object, HashSet<object>>();
                IsComparedObjects(obj1, obj2, ComparedObject);
                object val1 = GetPropertyValue(name, type, obj1);
                object val2 = GetPropertyValue(name, type, obj2);

                if (!IsComparedObjects(val1, val2, ComparedObject) && 
                    !Compare(val1, val2, ComparedObject, 0))
                        ret.Add(mem.Name);
            }
            return ret;
        }

        /// <summary>
        /// Уже сравнивались
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="ComparedObject"></param>
        /// <returns></returns>
        static bool IsComparedObjects(object obj1, object obj2, Dictionary<object, HashSet<object>> ComparedObject)
        {
            // Null and simple values are never recorded and always give false.
            if (obj1 == null || obj2 == null)
                return false;

            if (IsSimpleType(obj1.GetType()))
                return false;

            HashSet<object> hs = null;

            // Records obj1 against each obj2 it was paired with and returns true only when this
            // exact pair is already recorded. For example, a first call with (a, b) stores it and
            // returns false, a second (a, b) returns true, and (a, c) returns false and adds c.
            if (!ComparedObject.TryGetValue(obj1, out hs))
            {
                hs = new HashSet<object>();

                hs.Add(obj2);
                ComparedObject.Add(obj1, hs);
                return false;
            }
            else
            {
                if (!hs.Contains(obj2))
                {
                    hs.Add(obj2);
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// В связи с тем, что у оператора \n и \r нет единого стандарта - приводим \n к \r\n
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string GetNRString(string str)
        {
            // Inserts '\r' before each '\n' that is not already preceded by one and leaves a lone
            // '\r' as is; "a\nb\r\nc" becomes "a\r\nb\r\nc".
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                if (ch == '\n')
                {
                    if (i == 0)
                        sb.Append('\r');
                    else
                    {
                        if (str[i - 1] != '\r')
                            sb.Append('\r');
                    }
                }
                sb.Append(ch);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Поэлементное сравнение двух строк
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        private static bool CompareString(object obj1, object obj2)
        {
            String str1 = (string)obj1;
            String str2 = (string)obj2;

            // Exact equality is tried first, and only on a mismatch are both sides normalized, so
            // "x\ny" and "x\r\ny" compare equal.
            bool ret = str1 == str2;

            if (!ret)
            {
                str1 = GetNRString(str1);
                str2 = GetNRString(str2);

                ret = str1 == str2;
            }

            return ret;
        }

        /// <summary>
        /// Поэлементное сравнение объектов
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool Compare(object obj1, object obj2, Dictionary<object, HashSet<object>> ComparedObjects, int level)
        {
            // Exactly one null is unequal, and both null or the same reference is equal. Different
            // runtime types are unequal even when related by inheritance.
            if (obj1 == null && obj2 != null || obj1 != null && obj2 == null)
                return false;

            if (obj1 == null && obj2 == null)
                return true;

            if (obj1 == obj2)
                return true;

            Type type1 = obj1.GetType();
            Type type2 = obj2.GetType();

            if (type1 != type2)
                return false;

            if (type1 == typeof(String))
                return CompareString(obj1, obj2);

            // типы, которые сравнивать не нужно, из них значимые данные всегда можно извлечь с помощью других средств
            if (NotCompareTypes.Contains(type1))
                return true;

            // level rises by one for each nested member or element, and a warning is logged at
            // every 300th level.
            if (level % 300 == 0 && level > 0)
                Log.Write(string.Format(MultiLang.TR.Translate("BLJcTA-2304", "\"Nesting Compare {0} type {1}"), level, type1.FullName), Log.LogType.Warning);

            // проверяем на наличие метода op_Equality
            var methods = from a in type1.GetMethods()
                          where a.Name == "op_Equality"
                          select a;
            if (methods.ToList().Count > 0)
            {
                try
                {
                    var equal = type1.InvokeMember("op_Equality",
                       BindingFlags.InvokeMethod | BindingFlags.NonPublic |
                       BindingFlags.Static | BindingFlags.Public,
                       null, null, new object[] { obj1, obj2 });

                    return (bool)equal;
                }
                catch { }
            }

            // Simple types without an op_Equality use Equals.
            if (type1.IsSimpleType())
                return obj1.Equals(obj2);

            if (ComparedObjects == null)
                ComparedObjects = new Dictionary<object, HashSet<object>>();

            // Records the pair before walking members, so any path that leads back to this pair
            // stops there as equal.
            IsComparedObjects(obj1, obj2, ComparedObjects);

            bool ret = CompareProperties(type1, obj1, obj2, ComparedObjects, level);

            // Elements are compared only after the members match; for ArrayList the members are
            // just Count.
            if (ret && typeof(System.Collections.IEnumerable).IsAssignableFrom(type1))
                ret = CompareEnumerable(obj1, obj2, ComparedObjects, level);

            return ret;
        }

        private static bool CompareEnumerable(object obj1, object obj2, Dictionary<object, HashSet<object>> ComparedObjects, int level)
        {
            IEnumerator en1 = null;
            IEnumerator en2 = null;
            try
            {
                en1 = ((System.Collections.IEnumerable)obj1).GetEnumerator();
                en2 = ((System.Collections.IEnumerable)obj2).GetEnumerator();

                bool moveNext1 = en1.MoveNext();
                bool moveNext2 = en2.MoveNext();

                // Walks both sequences in step and returns false at the first unequal element or
                // when obj2 ends first; after obj1 ends, obj2 still having an element also gives
                // false. For example, [1, 2] against [1, 2, 3] leaves moveNext2 true and returns
                // false, while two empty sequences return true.
                while (moveNext1)
                {
                    if (moveNext1 != moveNext2)
                        return false;
                    object val1 = en1.Current;
                    object val2 = en2.Current;

                    if (!IsComparedObjects(val1, val2, ComparedObjects) &&
                        !Compare(val1, val2, ComparedObjects, level + 1))
                    {
                        return false;
                    }

                    moveNext1 = en1.MoveNext();
                    moveNext2 = en2.MoveNext();

                }
                return !moveNext2;
            }
            finally
            {
                // Enumerators are disposed whether the walk returns early or throws.
                if (en1 is IDisposable)
                    (en1 as IDisposable).Dispose();
                if (en2 is IDisposable)
                    (en2 as IDisposable).Dispose();
            }
        }
    }
}
