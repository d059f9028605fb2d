// Stand-in for Mono.Android's shared preferences (Android.Content.ISharedPreferences), Android.Content.Res,
// Android.Telephony, Android.Net.Wifi, Android.Manifest, Android.Content.PM's PackageManager, Java.Util.Locale and Java.Lang.Class/Reflect (Xamarin/.NET for Android).
// Preferences live in memory for the process; the device services report nothing here.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content
{
    public interface ISharedPreferences : IJavaObject, IDisposable
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject, IDisposable
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener : IJavaObject
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768,
    }

    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        internal static readonly SharedPreferences Default = new SharedPreferences();

        static readonly Dictionary<string, SharedPreferences> named = new Dictionary<string, SharedPreferences>();

        internal static SharedPreferences Named(string name)
        {
            lock (named)
            {
                if (!named.TryGetValue(name, out var prefs))
                    named[name] = prefs = new SharedPreferences();
                return prefs;
            }
        }

        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public IDictionary<string, object> All => new Dictionary<string, object>(values);
        public bool Contains(string key) => values.ContainsKey(key);
        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) ? (bool)v : defValue;
        public ISharedPreferencesEditor Edit() => new Editor(this);
        public int GetInt(string key, int defValue) => values.TryGetValue(key, out var v) ? (int)v : defValue;
        public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) ? (string)v : defValue;

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> puts = new Dictionary<string, object>();
            readonly List<string> removes = new List<string>();
            bool clear;

            public Editor(SharedPreferences owner) { this.owner = owner; }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) { puts[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { removes.Add(key); return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public void Apply() => Commit();
            public ISharedPreferencesEditor PutInt(string key, int value) { puts[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { puts[key] = value; return this; }

            public bool Commit()
            {
                if (clear)
                    owner.values.Clear();
                foreach (var key in removes)
                    owner.values.Remove(key);
                foreach (var kv in puts)
                    owner.values[kv.Key] = kv.Value;
                return true;
            }
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>Style attributes read for a view (none is set here: each read gives its default).</summary>
    public class TypedArray : Java.Lang.Object
    {
        public int GetColor(int index, int defValue) => defValue;
        public void Recycle() { }
    }

    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration => null;
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        // the dimensions the code asks for: the launcher icon's size (48 px at 160 dpi)
        public int GetDimensionPixelSize(int id) => id == Android.Resource.Dimension.AppIconSize ? 48 : 0;
        /// <summary>The system's resources (the display's metrics).</summary>
        public static Resources System { get; } = new Resources();
        // no resource is named here: none is found (0, as Android answers for an unknown name)
        public int GetIdentifier(string name, string defType, string defPackage) => 0;

        /// <summary>A context's theme: no theme attribute is set here, so none resolves.</summary>
        public class Theme : Java.Lang.Object
        {
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs) => false;
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Android.OS.LocaleList Locales => null;
        public Orientation Orientation { get; set; }
    }

    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }
}

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        // no application is installed here: Android answers so for a package it does not have
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => throw new NameNotFoundException(packageName);
        public virtual Android.Content.Intent GetLaunchIntentForPackage(string packageName) => null;

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string message) : base(message) { }
        }

        /// <summary>No application is installed here, and no activity answers an intent.</summary>
        public virtual IList<ApplicationInfo> GetInstalledApplications(PackageInfoFlags flags) => new List<ApplicationInfo>();
        public virtual ResolveInfo ResolveActivity(Android.Content.Intent intent, PackageInfoFlags flags) => null;
        public virtual IList<PackageInfo> GetInstalledPackages(PackageInfoFlags flags) => new List<PackageInfo>();
        public virtual IList<ResolveInfo> QueryIntentServices(Android.Content.Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public int Icon { get; set; }
        public string LoadLabel(PackageManager pm) => PackageName;

        // The app's data folder: the program's folder.
        public string DataDir { get; set; } = System.AppDomain.CurrentDomain.BaseDirectory;
        public string PackageName { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName => null;
        public System.Collections.Generic.IList<string> RequestedPermissions => null;
        public int VersionCode => 0;
        public string PackageName { get; set; }
        public System.Collections.Generic.IList<ServiceInfo> Services { get; set; }
    }

    public class PackageItemInfo : Java.Lang.Object
    {
        public string Name { get; set; }
    }

    public class ServiceInfo : PackageItemInfo
    {
    }

    [Flags]
    public enum PackageInfoFlags : long
    {
        MetaData = 128,
        Permissions = 4096,
        Activities = 1,
        Services = 4,
        MatchAll = 131072,
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        public string DeviceId => null;
    }
}

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        public WifiInfo ConnectionInfo => null;
    }

    public class WifiInfo : Java.Lang.Object
    {
        public string MacAddress => null;
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        // for 140's GeoLocationService: the device's locale
        public static Locale Default { get; } = new Locale();
    }
}

namespace Java.Lang
{
    public sealed class String : Object
    {
        readonly string value;

        public String(string value) { this.value = value; }

        public override string ToString() => value;
    }

    public sealed class Class : Object
    {
        /// <summary>Of the device's classes only android.os.SystemProperties is here, with no property set.</summary>
        public static Class ForName(string className) => className == "android.os.SystemProperties" ? new Class() : throw new ClassNotFoundException(className);
        public static Class FromType(Type type) => new Class();
        public Java.Lang.Reflect.Method GetDeclaredMethod(string name, params Class[] parameterTypes) => throw new NoSuchMethodException(name);
        public Java.Lang.Reflect.Method GetMethod(string name, params Class[] parameterTypes) => new Java.Lang.Reflect.Method(name);
        public string Name => null;
        public Object NewInstance() => new Object();
        public Java.Lang.Reflect.Method[] GetMethods() => new Java.Lang.Reflect.Method[0];
        // for 140's PiTECH wrappers: SystemProperties declares none of the fields and constructors they look up
        public Java.Lang.Reflect.Field GetDeclaredField(string name) => throw new NoSuchFieldException(name);
        public Java.Lang.Reflect.Constructor GetDeclaredConstructor(params Class[] parameterTypes) => throw new NoSuchMethodException(Name);
        public Java.Lang.Reflect.Method[] GetDeclaredMethods() => GetMethods();
        public Java.Lang.Reflect.Constructor GetConstructor(params Class[] parameterTypes) => throw new NoSuchMethodException(Name);
    }

    public class NoSuchFieldException : Exception
    {
        public NoSuchFieldException(string message) : base(message) { }
    }

    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }

    public class NoSuchMethodException : Exception
    {
        public NoSuchMethodException(string message) : base(message) { }
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Method : Java.Lang.Object
    {
        readonly string name;

        internal Method(string name) { this.name = name; }

        public bool Accessible { get; set; }

        /// <summary>SystemProperties' get(key, def), getInt(key, def), ...: no property is set, so the default.</summary>
        public Java.Lang.Object Invoke(Java.Lang.Object obj, params Java.Lang.Object[] args) => name != null && name.StartsWith("get") && args.Length > 1 ? args[1] : null;
        public string Name => name;
        public Java.Lang.Class[] GetParameterTypes() => new Java.Lang.Class[0];
    }

    /// <summary>The handler of a dynamic proxy's calls.</summary>
    public interface IInvocationHandler : Android.Runtime.IJavaObject
    {
        Java.Lang.Object Invoke(Java.Lang.Object proxy, Method method, Java.Lang.Object[] args);
    }

    // A class's field and constructor (Class.GetDeclaredField/GetDeclaredConstructor find none here) and a dynamic proxy
    // of interfaces: no Java VM runs here, so nothing calls the proxy's handler.
    public sealed class Field : Java.Lang.Object
    {
        Field() { }
        public bool Accessible { get; set; }
        public Java.Lang.Object Get(Java.Lang.Object obj) => null;
        public void Set(Java.Lang.Object obj, Java.Lang.Object value) { }
    }

    public sealed class Constructor : Java.Lang.Object
    {
        Constructor() { }
        public Java.Lang.Object NewInstance(params Java.Lang.Object[] initargs) => null;
    }

    public class Proxy : Java.Lang.Object
    {
        public static Java.Lang.Object NewProxyInstance(Java.Lang.ClassLoader loader, Java.Lang.Class[] interfaces, IInvocationHandler h) => new Proxy();
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
        }
    }
}
