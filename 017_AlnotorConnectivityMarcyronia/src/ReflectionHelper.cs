/*
 * Reads invoke metadata from types and properties through reflection. It recognises invoke classes
 * by their base type and reads method names, redirection flags and timeouts from the InvokeMethod
 * attribute. It reads names, required flags and descriptions from the InvokeProperty attribute,
 * using a default whenever an attribute is missing. GetRowFromProperty ties these together: it
 * copies every readable result property of an object into a Row under its invoke name.
 */
using Alnotor.Connectivity.Marcyronia.Invoke;
using Alnotor.Warehouse;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Alnotor.Connectivity.Marcyronia
{
    internal static class ReflectionHelper
    {
        /// <summary>
        /// Only a direct subclass of InvokeCommon, or a subclass one level below, counts. Types
        /// derived more deeply, and InvokeCommon itself, return false.
        /// </summary>
        internal static bool IsInvokeMethod(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            if (type.BaseType == null)
                return false;

            if (type.BaseType == typeof(InvokeCommon))
                return true;

            if (type.BaseType.BaseType != null && type.BaseType.BaseType == typeof(InvokeCommon))
                return true;

            return false;
        }

        /// <summary>
        /// Uses the attribute's Name when it is set and not empty. Otherwise it uses the type's own
        /// short name.
        /// </summary>
        internal static string GetMethodName(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            var invokeMethod = type.GetCustomAttribute(typeof(InvokeMethod)) as InvokeMethod;
            if (invokeMethod != null && !string.IsNullOrEmpty(invokeMethod.Name))
                return invokeMethod.Name;

            return type.Name;
        }

        internal static bool IsRederectionMethod(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            var invokeMethod = type.GetCustomAttribute(typeof(InvokeMethod)) as InvokeMethod;
            if (invokeMethod != null)
                return invokeMethod.IsRederection;

            return false;
        }

        /// <summary>
        /// With no InvokeMethod attribute the result is 30000. With an attribute, its Timeout is
        /// returned even when that value is zero.
        /// </summary>
        internal static int RederectionMethodTimeout(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            var invokeMethod = type.GetCustomAttribute(typeof(InvokeMethod)) as InvokeMethod;
            if (invokeMethod != null)
                return invokeMethod.Timeout;

            return 30000;
        }

        internal static string GetPropertyName(PropertyInfo property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            var invokeProperty = property.GetCustomAttribute(typeof(InvokeProperty)) as InvokeProperty;
            if (invokeProperty != null && !string.IsNullOrEmpty(invokeProperty.Name))
                return invokeProperty.Name;

            return property.Name;
        }

        /// <summary>
        /// A property with no InvokeProperty attribute is treated as optional.
        /// </summary>
        internal static bool IsPropertyRequired(PropertyInfo property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            var invokeProperty = property.GetCustomAttribute(typeof(InvokeProperty)) as InvokeProperty;
            if (invokeProperty != null)
                return invokeProperty.Required;

            return false;
        }

        internal static string GetPropertyDiscription(PropertyInfo property)
        {
            if (property == null)
                throw new ArgumentNullException("property");

            var invokeProperty = property.GetCustomAttribute(typeof(InvokeProperty)) as InvokeProperty;
            if (invokeProperty != null && !string.IsNullOrEmpty(invokeProperty.Discription))
                return invokeProperty.Discription;

            return "";
        }

        /// <summary>
        /// Produces a Russian "Version = x.y.z.w" label from the assembly's version. A null
        /// assembly throws on GetName.
        /// </summary>
        internal static string GetAssemblyVersion(Assembly assembly)
        {
            var str = $"Версия = {assembly.GetName().Version}";
            return str;
        }

        /// <summary>
        /// Type.GetProperties() returns only public properties. Of these, only those whose
        /// InvokeProperty.PropertyType equals the requested kind are kept, and a property with no
        /// attribute is always left out. The result is an empty list, not null, when nothing
        /// matches.
        /// </summary>
        internal static List<PropertyInfo> GetProperties(Type type, InvokePropertyType propertyType)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            var result = new List<PropertyInfo>();

            var properties = type.GetProperties();
            if (properties != null && properties.Count() > 0)
            {
                foreach (var property in properties)
                {
                    var invokeProperty = property.GetCustomAttribute(typeof(InvokeProperty)) as InvokeProperty;
                    if (invokeProperty != null)
                    {
                        if (invokeProperty.PropertyType == propertyType)
                            result.Add(property);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// data must not be null, because GetType is called on it first. Write-only properties are
        /// skipped even if marked required. A readable required property whose value is null throws
        /// an ArgumentException that names the missing parameter. Otherwise each value, including a
        /// null on an optional property, is stored under the name from GetPropertyName.
        /// </summary>
        internal static Row GetRowFromProperty(object data)
        {
            Row result = new Row();

            foreach (var property in GetProperties(data.GetType(), InvokePropertyType.Result))
            {
                if (property.CanRead)
                {
                    string propertyName = GetPropertyName(property);
                    object propertyValue = property.GetValue(data);

                    if (propertyValue == null && IsPropertyRequired(property))
                        throw new ArgumentException("При формирование результата ответа не получен обязательный параметр - " + propertyName);

                    result.SetField(propertyName, propertyValue);
                }
            }

            return result;
        }
    }
}
