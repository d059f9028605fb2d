using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnotor.Common.API;

namespace Alnotor.Warehouse.Helpers
{
    /// <summary>
    /// Класс для формирования значений по умолчанию в формах настроек
    /// </summary>
    public static class TypeToFieldInfoHelper
    {
        /// <summary>
        /// Формирует структуру значений по параметрам по умолчанию по заданной настройке
        /// </summary>
        /// <param name="type">Тип поколения настройки</param>
        /// <param name="fieldNamePrefix">префикс для названия настройки</param>
        /// <returns></returns>
        public static FieldInfoCollection GetDefaultFields(Type type, string fieldNamePrefix)
        {
            var fields = new FieldInfoCollection();
            var localProps = type.GetProperties().Where(x => x.CanRead);
            foreach (var localProp in localProps)
            {
                ApiNonSerializableAttribute attr = null;
                var attrs = localProp.GetCustomAttributes(typeof(ApiNonSerializableAttribute), true);
                if (attrs != null && attrs.Length > 0)
                {
                    attr = attrs[0] as ApiNonSerializableAttribute;
                }
                // Properties marked Persistent as non-serializable are always left out.
                if (attr != null && attr.NonSerializableType == ApiNonSerializableAttribute.ApiNonSerializableType.Persistent) continue;
                if (localProp.CanWrite)
                {
                    // A property with a non-public setter is left out, because GetSetMethod()
                    // without arguments returns only public setters.
                    if (localProp.GetSetMethod() == null) continue;
                    if (!localProp.GetSetMethod().IsPublic) continue;
                }
                else
                {
                    //Значения без сеттера нас устраивают только если они массивы или IList
                    var propType = localProp.PropertyType;
                    // A read-only property is kept only if it is an array or an IList, since its
                    // contents can still be filled in.
                    if (!propType.IsArray && !(typeof(System.Collections.IList).IsAssignableFrom(propType)))
                        continue;
                }
                try
                {
                    // Non-primitive types give TypeCode.Object. If the FieldInfo constructor
                    // throws, the error is logged and that property is skipped.
                    var tc = Type.GetTypeCode(localProp.PropertyType);
                    var fieldInfo = new FieldInfo(fieldNamePrefix + localProp.Name, tc, true);
                    fields.Add(fieldInfo);
                }
                catch (Exception exc)
                {
                    Log.Write(exc);
                }
            }
            return fields;

        }
    }
}
