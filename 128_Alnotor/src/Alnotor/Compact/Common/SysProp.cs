/*
 * Reads and writes Android system properties by reflecting on android.os.SystemProperties. The
 * class and its static get and set methods are each looked up once, on first use, through Lazy.
 */
namespace Alnotor.Compact.Common;

using System;
using Java.Lang;
using Java.Lang.Reflect;

public static class SysProp
{
    static Lazy<Class> _class = new Lazy<Class>(
       () => Class.ForName("android.os.SystemProperties"));

    static Lazy<Method> _SetMethod = new Lazy<Method>(
        () => _class.Value.GetDeclaredMethod("set", Class.FromType(typeof(Java.Lang.String)), Class.FromType(typeof(Java.Lang.String))));

    static Lazy<Method> _GetMethod = new Lazy<Method>(
        () => _class.Value.GetDeclaredMethod("get", Class.FromType(typeof(Java.Lang.String))));

    static Method SetMethod => _SetMethod.Value;

    static Method GetMethod => _GetMethod.Value;

    public static string GetProp(string PropertyName)
    {
        // The method is static, so the receiver is null.
        var res = GetMethod.Invoke(null, new Java.Lang.String(PropertyName));
        return res.ToString();
    }

    public static string SetProp(string PropertyName, string PropertyValue)
    {
        var res = SetMethod.Invoke(null, new Java.Lang.String(PropertyName), new Java.Lang.String(PropertyValue));
        // Method.invoke yields null for void methods, hence the null-conditional.
        return res?.ToString();
    }
}
