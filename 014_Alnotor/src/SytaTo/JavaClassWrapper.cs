/*
 * Base for wrappers that drive Java classes loaded from a separate APK through reflection. The
 * static constructor first looks for an installed package whose source path ends in RSCore.apk,
 * keeping a fixed system path otherwise, and then builds one shared DexClassLoader over it. Each
 * instance constructor first calls the subclass's Initialize, which may set _class or _object, and
 * then creates or adopts the Java instance. Subclass members call GetField, SetField or
 * InvokeMethod without a name: the name is taken from the calling C# member through the stack
 * trace, so C# and Java names must match.
 */
using Android.Content.PM;
using Alnotor.Common;
using Dalvik.SystemInterop;
using Java.IO;
using Java.Lang;
using Java.Lang.Reflect;
using Object = Java.Lang.Object;
using AndroidException = Java.Lang.Exception;
using System.Reflection;
using System.Diagnostics;

namespace SytaTo
{
    /// <summary>
    /// Getting method/field by reflection
    /// </summary>
    internal abstract class JavaClassWrapper
    {
        /// <summary>
        /// Default APK path, replaced by TryFindApk when an installed package matches.
        /// </summary>
        private static string JARS = "/system/app/RSCore.apk";

        private static DexClassLoader _classLoader;
        protected Class _class = null;
        protected Object _object = null;

        /// <summary>
        /// Method for specific initialization for class
        /// </summary>
        protected abstract void Initialize();

        public static DexClassLoader ClassLoader
        {
            get { return _classLoader; }
        }

        public Class Class
        {
            get { return _class; }
        }

        public Object Object
        {
            get { return _object; }
        }

        static JavaClassWrapper()
        {
            TryFindApk();

            // Optimized dex files go into the app's private "dex" directory, since mode 0 is
            // private.
            Java.IO.File dexOutputDir = Context.GetDir("dex", 0);
            // The app's own class loader is the parent, so classes not found in the APK resolve
            // through it. No native library path is given.
            _classLoader = new DexClassLoader(JARS, dexOutputDir.AbsolutePath, null, Context.ClassLoader);
            if (_classLoader == null)
                Alnotor.Log.Write("ScannerLoader failed");
        }

        private static void TryFindApk()
        {
            var apps = Context.PackageManager.GetInstalledApplications(PackageInfoFlags.MatchAll);
            if (apps != null)
            foreach (var ai in apps)
            {
                // The first matching package wins, and a null list leaves the default path in
                // place.
                if (ai.SourceDir.EndsWith("RSCore.apk"))
                {
                    JARS = ai.SourceDir;
                    break;
                }
            }
        }

        public static Class LoadClass(string strClassName)
        {
            return ClassLoader.LoadClass(strClassName);
        }

        public JavaClassWrapper(params Object[] arrParams)
        {
            Initialize();
            try
            {
                // An instance is created only when Initialize supplied a class but no object.
                if (_class != null && _object == null)
                {
                    if (arrParams.Length == 0)
                    {
                        _object = _class.NewInstance();
                    }
                    else
                    {
                        // The constructor is looked up by the exact runtime classes of the
                        // arguments, with no primitive mapping as in InvokeMethod. Any failure is
                        // swallowed and leaves _object null.
                        Class[] arrClasses = new Class[arrParams.Length];
                        for (int i = 0; i < arrClasses.Length; i++)
                            arrClasses[i] = arrParams[i].Class;

                        Constructor newCtor = _class.GetConstructor(arrClasses);
                        _object = newCtor.NewInstance(arrParams);
                    }
                }
            }
            catch
            {
            }
        }

        public JavaClassWrapper(Object obj)
        {
            Initialize();
            // The object's own class is used only when Initialize left _class unset.
            if (_class == null)
                _class = obj.Class;

            _object = obj;
        }
        protected Object GetField()
        {
            // Frame 1 is the calling member; for a property Foo its getter is named get_Foo, so
            // the Java field looked up is Foo. Non-public fields are made accessible first.
            var methodInfo = new StackTrace().GetFrame(1).GetMethod();

            string strName = methodInfo.Name;
            if (strName.StartsWith("get_"))
                strName = strName.Substring(4);

            Java.Lang.Reflect.Field field = _class.GetDeclaredField(strName);
            field.Accessible = true;

            return field.Get(_object);
        }

        protected void SetField(Object objValue)
        {
            var methodInfo = new StackTrace().GetFrame(1).GetMethod();

            string strName = methodInfo.Name;
            if (strName.StartsWith("set_"))
                strName = strName.Substring(4);

            Field field = _class.GetDeclaredField(strName);
            field.Accessible = true;
            field.Set(_object, objValue);
        }

        protected Object InvokeMethod(params Object[] arrParams)
        {
            string strName = new StackTrace().GetFrame(1).GetMethod().Name;

            //KS: Android rename it Method+"-xxx"
            Class[] arrClases = new Class[arrParams.Length];
            // Boxed Boolean and Integer arguments are matched as primitive boolean and int, so
            // passing Integer 5 finds foo(int). Every other argument is matched by its exact
            // runtime class.
            for (int i = 0; i < arrClases.Length; i++)
                switch (arrParams[i].Class.Name)
                {
                    case "java.lang.Boolean":
                        arrClases[i] = Boolean.Type;
                        break;
                    case "java.lang.Integer":
                        arrClases[i] = Integer.Type;
                        break;
                    default:
                        arrClases[i] = arrParams[i].Class;
                        break;
                }

            Method method = null;

            try
            {
                // GetMethod sees only public methods, including inherited ones.
                method = _class.GetMethod(strName, arrClases);
            }
            catch (System.Exception e)
            {
                // Falls back to the first declared method whose name is the caller's name,
                // ignoring parameter types; the original lookup error is rethrown if none matches.
                method = FindMethod(strName, arrParams);
                // GetDeclaredMethods lists only this class's own methods, and the first one with
                // the right name is taken whatever its overload.
                if (method == null)
                    throw e;
            }
            return method.Invoke(_object, arrParams);
        }

        private Method FindMethod(string strName, Object[] arrParams)
        {
            var list = _class.GetDeclaredMethods();
            foreach (var method in list)
            {
                if (method.Name == strName)
                    return method;
            }
            return null;
        }
    }
}
