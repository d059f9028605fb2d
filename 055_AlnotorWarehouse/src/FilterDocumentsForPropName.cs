/*
 * Filters document and product collections by comparing one named property of each item with a
 * given value. FilterDocumentsForProp and FilterProductsForProp ask GetFunc for a predicate.
 * GetFunc gets a compiled property getter from FindFuncForProp, which builds it from an expression
 * tree and caches it by property name in a static dictionary, one per item type. How the predicate
 * compares depends on the property's type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Alnotor.Warehouse
{
    public static class FilterDocumentsForPropName
    {
        /// <summary>
        /// Values are boxed Func&lt;T, TProp&gt; getters keyed by property name: this one for
        /// Document, the next for Product.
        /// </summary>
        static Dictionary<string, Object> compilerdProps = new Dictionary<string, object>();
        static Dictionary<string, Object> compilerdProductProps = new Dictionary<string, object>();
        public static Func<T, TResult> CreatePropertyOrFieldReaderDelegate<T, TResult>(string field)
        {
            var objArg = Expression.Parameter(typeof(T), "o");
            var expr = Expression.PropertyOrField(objArg, field);
            var lambda = Expression.Lambda<Func<T, TResult>>(expr, objArg);
            return lambda.Compile();
        }

        /// <summary>
        /// Lookup and store are locked separately, so two threads may both compile the same getter;
        /// the later store overwrites the earlier one.
        /// </summary>
        static object FindFuncForProp<T>(Dictionary<string, object> dict, string propName)
        {
            lock (dict)
            {
                if (dict.ContainsKey(propName))
                    return dict[propName];
            }

            var type = typeof(T);
            // If no public property has exactly this name, prop is null and the next lines throw.
            var prop = type.GetProperty(propName); // case sensitive

            // The property type is only known at runtime, so the generic builder is closed and
            // invoked by reflection.
            var createFieldReaderMethod = typeof(FilterDocumentsForPropName).GetMethod("CreatePropertyOrFieldReaderDelegate");
            var genericMethod = createFieldReaderMethod.MakeGenericMethod(type, prop.PropertyType);
            var resultMethod = genericMethod.Invoke(null, new[] { propName });

            lock (dict)
            {
                dict[propName] = resultMethod;
            }
            return resultMethod;
        }

        public static Func<T, bool> GetFunc<T>(Dictionary<string, object> dict, string propName, object value)
        {
            var getVal = FindFuncForProp<T>(dict, propName);

            // Each branch matches the getter's exact delegate type, and value must unbox to that
            // same type or an InvalidCastException is thrown. Strings match by
            // ContainsCurrentCultureIgnoreCase, not equality.
            var getValString = getVal as Func<T, string>;
            if (getValString != null)
            {
                var str = (string)value;
                return (T item) => getValString(item).ContainsCurrentCultureIgnoreCase(str);
            }
            var getValInt = getVal as Func<T, int>;
            if (getValInt != null)
            {
                var i = (int)value;
                return (T item) => getValInt(item) == i;
            }
            var getValDouble = getVal as Func<T, double>;
            if (getValDouble != null)
            {
                // A double property accepts a decimal or a double value, so 2.5m becomes 2.5; a
                // boxed int would fail to unbox.
                var d = 0.0;
                if (value is decimal)
                {
                    var dm = (decimal)value;
                    d = decimal.ToDouble(dm);
                }
                else
                {
                    d = (double)value;
                }
                return (T item) => getValDouble(item) == d;
            }
            var getValDecimal = getVal as Func<T, decimal>;
            if (getValDecimal != null)
            {
                var dm = (decimal)value;
                return (T item) => getValDecimal(item) == dm;
            }
            var getValBool = getVal as Func<T, bool>;
            if (getValBool != null)
            {
                var b = (bool)value;
                return (T item) => getValBool(item) == b;
            }
            var getValDateTime = getVal as Func<T, DateTime>;
            if (getValDateTime != null)
            {
                var date = (DateTime)value;
                // Only the item's date part is compared, while value is used as given, so a value
                // carrying a time of day never matches.
                return (T item) => DateTime.Equals(getValDateTime(item).Date, date);
            }

            // Other property types, such as long or nullable ones, yield null, and the filter
            // methods then throw when they call the predicate.
            return null;
        }

        public static Alnotor.Warehouse.DocumentCollection FilterDocumentsForProp(this Alnotor.Warehouse.DocumentCollection items, string propName, object value)
        {
            var predicate = FilterDocumentsForPropName.GetFunc<Alnotor.Warehouse.Document>(compilerdProps, propName, value);
            // The source collection is left unchanged; matches are copied in their original order.
            var newColl = new DocumentCollection();
            foreach (var item in items)
            {
                if (predicate(item))
                    newColl.Add(item);
            }
            return newColl;
        }

        public static Alnotor.Warehouse.ProductCollection FilterProductsForProp(this Alnotor.Warehouse.ProductCollection items, string propName, object value)
        {
            var predicate = FilterDocumentsForPropName.GetFunc<Alnotor.Warehouse.Product>(compilerdProductProps, propName, value);
            var newColl = new ProductCollection();
            foreach (var item in items)
            {
                if (predicate(item))
                    newColl.Add(item);
            }
            return newColl;
        }
    }

}
