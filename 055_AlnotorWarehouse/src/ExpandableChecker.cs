/*
 * Moves values stored as loose expandable fields onto real settable properties of the same name.
 * For each T, a static table of its writable, non-indexed public properties is built once, keyed
 * case-insensitively. Check then walks the item's fields against that table.
 * ExpandableCheckerHelper builds an Action<object> for a Type known only at runtime.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    public class ExpandableChecker<T> where T : Expandable
    {
        static Dictionary<string, PropertyInfo> props;

        static ExpandableChecker()
        {
            props = new Dictionary<string, PropertyInfo>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var item in typeof(T).GetProperties())
            {
                var index = item.GetIndexParameters();
                if (index == null || index.Length == 0)
                {
                    if (item.SetMethod != null)
                    {
                        props[item.Name] = item;
                    }
                }
            }
        }

        public static void Check(T item)
        {
            if (item.Fields != null)
            {
                // The loop walks backwards so RemoveAt(i) does not shift fields still to be
                // visited. A field whose value the property rejects stays in place because the
                // exception is swallowed.
                for (int i = item.Fields.Count - 1; i > -1; i--)
                {
                    var f = item.Fields[i];
                    PropertyInfo prop;
                    if (props.TryGetValue(f.FieldName, out prop))
                    {
                        try
                        {
                            prop.SetValue(item, f.Value, null);
                            item.Fields.RemoveAt(i);
                            Alnotor.Log.Write(string.Format("ExpandableChecker type '{0}' Property '{1}' in Expandable fields", typeof(T), f.FieldName));
                        }
                        catch { }
                    }
                }
            }
        }

        public static void CheckObject(object item)
        {
            var obj = (T)item;
            Check(obj);
        }
    }

    public class ExpandableCheckerHelper
    {
        public static Action<object> GetMethod(Type type)
        {
            var genericType = typeof(ExpandableChecker<>);
            var checkerType = genericType.MakeGenericType(new[] { type });
            var method = checkerType.GetMethod("CheckObject");
            // The delegate calls CheckObject, which casts to T, so passing an object of another
            // type throws InvalidCastException.
            var foist = (Action<object>)method.CreateDelegate(typeof(Action<object>));
            return foist;
        }
    }
}
