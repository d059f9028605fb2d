/*
 * Reads and writes Android system properties by calling the static get and set methods of
 * android.os.SystemProperties through Java reflection. The class object and both method handles
 * are resolved lazily on first use and cached in static fields, so each lookup runs once.
 * Resolving either method forces _class first, and Invoke gets a null target because the methods
 * are static.
 */
using System;
using Class = Java.Lang.Class;
using NoSuchMethodException = Java.Lang.NoSuchMethodException;
using Method = Java.Lang.Reflect.Method;
using Integer = Java.Lang.Integer;
using Object = Java.Lang.Object;

namespace Alnotor.Compact.Hardware.Atol
{
    /// <summary>
    /// Класс-обёртка для android.os.SystemProperties
    /// </summary>
    internal class SystemProperties
    {
        private static System.Lazy<Class> _class = new System.Lazy<Class>(() =>
            Class.ForName("android.os.SystemProperties"));

        /// <summary>
        /// The parameter types must match set(String, String) exactly, or GetDeclaredMethod throws
        /// NoSuchMethodException.
        /// </summary>
        private static System.Lazy<Method> _SetMethod = new System.Lazy<Method>(() =>
            _class.Value.GetDeclaredMethod(
                "set",
                new Class[] { Class.FromType(typeof(Java.Lang.String)), Class.FromType(typeof(Java.Lang.String)) }));

        private static System.Lazy<Method> _GetMethod = new System.Lazy<Method>(() =>
            _class.Value.GetDeclaredMethod(
                "get",
                new Class[] { Class.FromType(typeof(Java.Lang.String)) }));

        private static Method SetMethod => _SetMethod.Value;
        private static Method GetMethod => _GetMethod.Value;

        public static string GetProp(string PropertyName)
        {
            var result = GetMethod.Invoke(null, new Java.Lang.String(PropertyName));
            return result.ToString();

        }

        public static string SetProp(string PropertyName, string PropertyValue)
        {
            var result = SetMethod.Invoke(null, new Java.Lang.String(PropertyName), new Java.Lang.String(PropertyValue));
            // Java's set is void, so reflective Invoke returns null and this normally yields null.
            return result?.ToString();

        }

    }
}
