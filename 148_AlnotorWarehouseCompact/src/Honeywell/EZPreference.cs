/*
 * Wraps a Java preference-table object, opened by table name and Context, with typed get and put
 * calls plus commit. Each plain C# overload boxes its arguments into Java objects and passes them
 * to a NoInlining overload of the same name. It does this because InvokeMethod resolves the Java
 * method from the calling frame's name and maps Boolean and Integer arguments to primitive types.
 * The put methods wrap whatever object the Java call returns in a new EZPreference.
 * HoneywellScanner.DisconnectFromDecoder does its puts first and then calls commit.
 */
using Android.Runtime;
using Android.Views;
using Java.Lang;
using Dalvik.SystemInterop;
using Java.IO;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class EZPreference : JavaClassWrapper
    {
        protected override void Initialize()
        {
            _class = GetClass("com.honeywell.ezpreference.EZPreference");
        }

        /// <summary>
        /// The base constructor first tries a no-argument instance and ignores any failure. This
        /// body then replaces it with the instance from the Java constructor that takes a String
        /// and a Context.
        /// </summary>
        public EZPreference(string strTableName, Android.Content.Context context)
        {
            var rt1 = Class.FromType(typeof(String));
            var rt2 = Class.FromType(typeof(Android.Content.Context));
            var construct = _class.GetConstructor(rt1, rt2);
            _object = construct.NewInstance(new String(strTableName), context);
        }

        /// <summary>
        /// Used for the objects that the Java put calls return, so a chain of puts keeps a wrapper
        /// around each returned reference.
        /// </summary>
        public EZPreference(Java.Lang.Object obj)
            : base(obj) 
        {
        }

        public bool getBoolean(string strKey, bool fValue)
        {
            return getBoolean(new String(strKey), new Boolean(fValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getBoolean(String jKey, Boolean jValue)
        {
            // jValue goes through InvokeMethod's Boolean mapping, so the lookup matches a
            // primitive boolean default parameter.
            return InvokeMethod(new Java.Lang.Object[] { jKey, jValue }).JavaCast<Boolean>().BooleanValue();
        }

        public EZPreference putBoolean(string strKey, bool fValue)
        {
            return putBoolean(new String(strKey), new Boolean(fValue));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EZPreference putBoolean(String jKey, Boolean jValue)
        {
            return new EZPreference(InvokeMethod(new Java.Lang.Object[] { jKey, jValue }));
        }
        
        public string getString(string strKey, string strDefaultValue)
        {
            return getString(new String(strKey), new String(strDefaultValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getString(String jKey, String jDefaultValue)
        {
            // A string default is matched as a String parameter class, and the returned
            // java.lang.String is converted to a C# string.
            return InvokeMethod(new Java.Lang.Object[] { jKey, jDefaultValue }).JavaCast<String>().ToString();
        }

        public EZPreference putString(string strKey, string strValue)
        {
            return putString(new String(strKey), new String(strValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EZPreference putString(String jKey, String jValue)
        {
            return new EZPreference(InvokeMethod(new Java.Lang.Object[] { jKey, jValue }));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool commit()
        {
            return InvokeMethod(new Java.Lang.Object[] { }).JavaCast<Boolean>().BooleanValue();
        }
    }
}
