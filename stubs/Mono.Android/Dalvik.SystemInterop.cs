// Stand-in for Mono.Android's class loaders (Java.Lang.ClassLoader, Dalvik.SystemInterop.DexClassLoader) and the
// boxed short and hash map the drivers hand to a loaded class: no Java VM and no device jar or APK is here, so no class
// is found.
using System.Collections.Generic;

namespace Java.Lang
{
    public class ClassLoader : Object
    {
        public virtual Class LoadClass(string name) => throw new ClassNotFoundException(name);
    }

    public sealed class Short : Number
    {
        public Short(short value) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { Value = value; }

        internal short Value { get; }
    }
}

namespace Dalvik.SystemInterop
{
    /// <summary>Loads classes from the jars/APKs of a colon-separated path list (none is on this machine).</summary>
    public class DexClassLoader : Java.Lang.ClassLoader
    {
        public DexClassLoader(string dexPath, string optimizedDirectory, string librarySearchPath, Java.Lang.ClassLoader parent) { }
    }
}

namespace Java.Util
{
    public class HashMap : Java.Lang.Object
    {
        readonly Dictionary<Java.Lang.Object, Java.Lang.Object> map = new Dictionary<Java.Lang.Object, Java.Lang.Object>();

        public virtual Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
        {
            map.TryGetValue(key, out var old);
            map[key] = value;
            return old;
        }
    }
}
