/*
 * Base class for C# wrappers around Java classes that are loaded at run time from device jar and
 * apk files. The static constructor builds two DexClassLoaders, and GetClass tries them in order,
 * caching each Class it finds by name. Subclasses set _class in Initialize; the constructors then
 * create or adopt the Java instance in _object. GetField, SetField and InvokeMethod work by
 * reflection and take the field or method name from the calling C# member on the stack, so wrapper
 * members need matching names and must not be inlined.
 */
extern alias android;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Java.Lang;
using Dalvik.SystemInterop;
using Java.IO;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    using Common = android::Alnotor.Common;
    public abstract class JavaClassWrapper
    {
        static JavaClassWrapper()
        {
            // The cache is created before the loaders, because GetClass locks on it.
            _loadedClasses = new Dictionary<string, Java.Lang.Class>();
            InitClassLoaders();
        }

        /// <summary>
        /// A colon-separated list of paths for the first loader. The second loader gets one further
        /// apk path.
        /// </summary>
        private const string _strJars1 = "/system/framework/honeywell.jar:/system/app/DecoderService.apk:/data/app/ScanWedge.apk";
        private const string _strJars2 = "/system/app/ScanWedge.apk";

        static DexClassLoader[] _classLoaders;
        static Dictionary<string, Java.Lang.Class> _loadedClasses;

        protected Java.Lang.Class _class;
        protected Java.Lang.Object _object;

        protected abstract void Initialize();

        static void InitClassLoaders()
        {
            // Keeps the loaders from being rebuilt if this is called again.
            if (_classLoaders != null)
                return;

            _classLoaders = new DexClassLoader[2];
            _classLoaders[0] = CreateClassLoader(_strJars1);
            _classLoaders[1] = CreateClassLoader(_strJars2);
        }

        static DexClassLoader CreateClassLoader(string path)
        {
            // The private "dex" directory receives the optimized dex output. The app's own class
            // loader is the parent, so classes it already knows are resolved through it.
            var file = Common.Context.GetDir("dex", FileCreationMode.Private);
            var loader = new DexClassLoader(path, file.AbsolutePath, null, Common.Context.ClassLoader);
            if (loader == null)
                Alnotor.Log.Write("Failed to create loader: '" + loader + "'");
            return loader;
        }

        public static Java.Lang.Class GetClass(string strClassName)
        {
            Java.Lang.Class c = null;

            // Found classes are cached under the lock. A name that is not found is not cached, so
            // the next call searches for it again.
            lock (_loadedClasses)
            {
                if (_loadedClasses.ContainsKey(strClassName))
                    return _loadedClasses[strClassName];

                foreach (var classLoader in _classLoaders)
                {
                    try
                    {
                        // A loader that throws or returns null is skipped, and the next loader is
                        // tried.
                        c = classLoader.LoadClass(strClassName);
                        if (c != null)
                            break;
                    }
                    catch
                    {
                    }
                }

                if (c == null)
                {
                    throw new InvalidOperationException("Java class  '" + strClassName + "' class not found");
                }

                _loadedClasses[strClassName] = c;
                return c;
            }
        }

        // the name the wrappers of the decoder's configuration classes (ConfigDoc, Decoder, SymbologyConfig*) call it by
        protected static Java.Lang.Class LoadClass(string strClassName)
        {
            return GetClass(strClassName);
        }

        public Java.Lang.Object Object
        {
            get { return _object; }
        }

        public JavaClassWrapper()
        {
            // Called before the subclass constructor body runs, so an override can rely only on
            // static state.
            Initialize();

            try
            {
                // Only a no-argument constructor is tried. Any failure leaves _object null for the
                // subclass constructor to fill.
                if (_class != null && _object == null)
                {
                    _object = _class.NewInstance();
                }
            }
            catch { }
        }

        public JavaClassWrapper(Java.Lang.Object obj)
        {
            // When Initialize leaves _class null, the wrapped object's own runtime class is used
            // for reflection.
            Initialize();
            if (_class == null)
            {
                _class = obj.Class;
            }
            _object = obj;
        }

        protected Java.Lang.Object GetField()
        {
            // Frame 1 is the calling property accessor, e.g. get_Flags. Stripping "get_" leaves
            // the Java field name Flags.
            string strName = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
            if (strName.StartsWith("get_"))
                strName = strName.Substring(4);
            var field = _class.GetDeclaredField(strName);
            // Made accessible so that non-public Java fields can still be read.
            field.Accessible = true;
            return field.Get(_object);
        }

        protected void SetField(Java.Lang.Object objValue)
        {
            string strName = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
            if(strName.StartsWith("set_"))
                strName = strName.Substring(4);
            var field = _class.GetDeclaredField(strName);
            field.Accessible = true;
            field.Set(_object, objValue);
        }

        protected Java.Lang.Object InvokeMethod(params Java.Lang.Object[] arrParams)
        {
            // Frame 1 is the wrapper method, whose C# name must equal the Java method name.
            string strName = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;

            Class[] jClasses = new Class[arrParams.Length];

            for (int i = 0; i < jClasses.Length; i++)
            {
                // Boxed Boolean and Integer arguments are matched as primitive boolean and int
                // parameters. Every other argument uses its runtime class, so GetMethod finds a
                // match only when that class is exactly the declared parameter type.
                switch (arrParams[i].Class.Name)
                {
                    case "java.lang.Boolean":
                        jClasses[i] = Java.Lang.Boolean.Type;
                        break;
                    case "java.lang.Integer":
                        jClasses[i] = Integer.Type;
                        break;
                    default:
                        jClasses[i] = (Class)arrParams[i].Class;
                        break;
                }
            }
            
            Java.Lang.Reflect.Method method = null;

            try
            {
                method = _class.GetMethod(strName, jClasses);
            }
            catch (System.Exception ex)
            {
                // When the exact match fails, the first declared method named strName is used,
                // ignoring parameters, so an overloaded name can pick the wrong method.
                method = FindMethod(strName, arrParams);
                if(method == null)
                {
                    throw ex;
                }
            }

            // The boxed arguments are passed as given, and Java reflection unboxes them for
            // primitive parameters.
            return method.Invoke(_object, arrParams);
        }

        private Java.Lang.Reflect.Method FindMethod(string strName, Java.Lang.Object[] arrParams)
        {
            // Only methods declared on _class itself are searched, not inherited ones.
            var arrMethods = this._class.GetDeclaredMethods();
            foreach(var m in arrMethods)
            {
                if (m.Name == strName)
                    return m;
            }
            
            return null;
        }
    }
}
