/*
 * Wraps a Java barcode reader class, loaded at runtime from system packages, behind C# methods
 * that forward each call through reflection. JavaClassWrapper's static constructor builds one
 * shared DexClassLoader. Each wrapper loads its Java class in Initialize and holds a target
 * instance. Wrapper methods call InvokeMethod, which takes the Java method name from the calling
 * C# method's name, maps boxed arguments to parameter types and falls back to a match by name
 * alone. Decode and event callbacks from Java arrive through a proxy whose invocation handler is
 * the reader itself, which passes them on to the stored DecodeCallback.
 */
using System;
using System.Diagnostics;
using System.Linq;

using Android.OS;
using Android.Views;
using Android.Content;
using Android.Hardware;
using Android.Runtime;
using Dalvik.SystemInterop;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Util;
using Java.Lang;
using Java.Lang.Reflect;
using Java.IO;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Ixvenor
{
    /// <summary>
    /// Implements IInvocationHandler so that it can serve as the handler of the callback proxy
    /// built in setDecodeCallback.
    /// </summary>
    public class BarCodeReader : JavaClassWrapper, Java.Lang.Reflect.IInvocationHandler
    {
        /// <summary>
        /// Set by setDecodeCallback and read in Invoke; while it is null, incoming callbacks are
        /// ignored.
        /// </summary>
        private DecodeCallback _onDecode;

        #region Class methods
        /// <summary>
        /// Opens an instance of barcode reader.
        /// </summary>
        /// <param name="context">Android context for obtaining internal resources. It can be null.</param>
        public static BarCodeReader open(Context context)
        {
            // The native libraries are loaded before the Java class is used through reflection, so
            // that its native methods can be linked when they are called.
            JavaSystem.LoadLibrary("IAL");
            JavaSystem.LoadLibrary("SDL");
            JavaSystem.LoadLibrary("barcodereader");
            // The context argument is not passed through; the static open(Context) always receives
            // Alnotor.Common.Context.
            return new BarCodeReader(
                LoadClass("com.zebra.adc.decoder.BarCodeReader").
                GetMethod(
                    "open",
                    Java.Lang.Class.FromType(typeof(Context))
                ).
                Invoke(
                    null,
                    Alnotor.Common.Context
                )
            );
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing Java object, such as the one returned by the static Java open method.
        /// </summary>
        public BarCodeReader(Java.Lang.Object obj) : base(obj) { }
        public BarCodeReader(int nScannerIndex)
        {
            // The base constructor runs first and calls Initialize, so _class is already loaded
            // here; any instance the base created is replaced by this one.
            Constructor constructor = _class.GetConstructor(Java.Lang.Integer.Type);
            _object = constructor.NewInstance(new Java.Lang.Integer(nScannerIndex));
        }
        public BarCodeReader(int nScannerIndex, Context context)
        {
            Constructor constructor = _class.GetConstructor(Java.Lang.Integer.Type, Java.Lang.Class.FromType(typeof(Context)));
            _object = constructor.NewInstance(new Java.Lang.Integer(nScannerIndex), context);
        }
        #endregion

        /// <summary>
        /// Called from the base constructors, before any constructor body of this class runs.
        /// </summary>
        protected override void Initialize()
        {
            _class = LoadClass("com.zebra.adc.decoder.BarCodeReader");
        }

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, because InvokeMethod reads the
        /// caller's name from the stack to pick the Java method; an inlined wrapper would report a
        /// different name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void release()
        {
            InvokeMethod();
        }
        public int setParameter(int nParam1, int nParam2)
        {
            // Boxes both values so that the overload below can pass Java objects to reflection,
            // where InvokeMethod maps them back to the int parameter type.
            return setParameter(new Java.Lang.Integer(nParam1), new Java.Lang.Integer(nParam2));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int setParameter(Java.Lang.Integer jParam1, Java.Lang.Integer jParam2)
        {
            return InvokeMethod(jParam1, jParam2).JavaCast<Java.Lang.Integer>().IntValue();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void startDecode()
        {
            InvokeMethod();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void stopDecode()
        {
            InvokeMethod();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setDecodeCallback(DecodeCallback onDecode)
        {
            // Stored before the proxy is registered, so a callback that arrives right after
            // registration already finds the handler.
            _onDecode = onDecode;
            Java.Lang.Class lcDecodeCallback = LoadClass("com.zebra.adc.decoder.BarCodeReader$DecodeCallback");
            // The proxy implements the Java callback interface, and every call made on it is
            // routed to this object's Invoke.
            var handler = Java.Lang.Reflect.Proxy.NewProxyInstance(
                    ClassLoader,
                    new Class[] { lcDecodeCallback },
                    this
                );
            // The proxy's runtime class is a generated class, not the callback interface, so the
            // exact signature lookup can fail; the name-only fallback in InvokeMethod then finds
            // setDecodeCallback.
            InvokeMethod(handler);
        }

        #region InvocationHandler implementation
        /// <summary>
        /// Method for work around invalid datatype mapping between Android and a direct Xamarin binding.
        /// </summary>
        public Java.Lang.Object Invoke(Java.Lang.Object proxy, Java.Lang.Reflect.Method method, Java.Lang.Object[] args)
        {
            // Calls are dispatched by the Java method name; the two callback methods unpack their
            // three arguments and return null, since both are void.
            switch (method.Name)
            {
                //[Argument]: arg0: <Integer>int,
                //[Argument]: arg1: <Integer>int,
                //[Argument]: arg2: <ArrayList>java.util.ArrayList)<Void>void
                case "onDecodeComplete":
                    // A call with a different argument count is dropped without reaching the
                    // callback.
                    if (args.Length != 3) return null;
                    int nResultType = args[0].JavaCast<Java.Lang.Integer>().IntValue();
                    int nIndex = args[1].JavaCast<Java.Lang.Integer>().IntValue();
                    ArrayList detailList = args[2].JavaCast<ArrayList>();
                    if (_onDecode != null) _onDecode.onDecodeComplete(nResultType, nIndex, null);
                    return null;
                case "onEvent":
                    if (args.Length != 3) return null;
                    int nEventType = args[0].JavaCast<Java.Lang.Integer>().IntValue();
                    int nEvent = args[1].JavaCast<Java.Lang.Integer>().IntValue();
                    ArrayList list_1 = args[2].JavaCast<ArrayList>();
                    if (_onDecode != null) _onDecode.onEvent(nEventType, nEvent, null);
                    return null;
            }
            return method.Invoke(this, args);
        }
        #endregion
    }

    /// <summary>
    /// Base class for wrappers over JNI libraries
    /// </summary>
    public abstract class JavaClassWrapper : Java.Lang.Object
    {
        /// <summary>
        /// Full list of jars required for work of JNI libraries
        /// </summary>
        private const string _strJars = "/system/framework/ScanDemo.apk:/system/app/ScanWedge.apk:/system/app/Startup.apk";

        /// <summary>
        /// Class loader for the system scanner packages
        /// </summary>
        public static DexClassLoader ClassLoader;

        protected Java.Lang.Class _class;
        protected Java.Lang.Object _object;

        /// <summary>
        /// Initializes java classes for each inheritor
        /// </summary>
        protected abstract void Initialize();
        public Java.Lang.Object Object { get { return _object; } }

        /// <summary>
        /// Runs once, before the first use of any wrapper, so every subclass shares the same loader
        /// for the packages listed in _strJars.
        /// </summary>
        static JavaClassWrapper()
        {
            File file = Alnotor.Common.Context.GetDir("dex", 0);
            // The app's private "dex" directory (mode 0) receives the optimized output, and the
            // app's class loader is the parent, so platform classes still resolve.
            ClassLoader = new DexClassLoader(_strJars, file.AbsolutePath, null, Alnotor.Common.Context.ClassLoader);
            if (ClassLoader == null)
            {
                Alnotor.Log.Write("ScannerLoader failed");
            }
        }
        public static Java.Lang.Class LoadClass(string strClassName)
        {
            return ClassLoader.LoadClass(strClassName);
        }

        public JavaClassWrapper()
        {
            Initialize();
            //Look5 makes wrongging creating class item
            try
            {
                if (_class != null && _object == null) _object = _class.NewInstance();
            }
            //from ixvenor
            catch { }
        }
        public JavaClassWrapper(Java.Lang.Object obj)
        {
            Initialize();
            // When Initialize leaves _class null, the wrapped object's own class is used for later
            // lookups.
            if (_class == null) _class = obj.Class;
            _object = obj;
        }

        #region Wrappers for JNI calls
        protected Java.Lang.Object GetField()
        {
            // Frame 1 is the wrapper property that called this; a getter named "get_Speed", for
            // example, is turned into the field name "Speed".
            string strMethodName = new StackTrace().GetFrame(1).GetMethod().Name;
            if (strMethodName.StartsWith("get_")) strMethodName = strMethodName.Substring(4);
            Field field = _class.GetDeclaredField(strMethodName);
            // Making the field accessible allows private Java fields to be read as well.
            field.Accessible = true;
            return field.Get(_object);
        }
        protected void SetField(Java.Lang.Object objValue)
        {
            string strMethodName = new StackTrace().GetFrame(1).GetMethod().Name;
            if (strMethodName.StartsWith("set_")) strMethodName = strMethodName.Substring(4);
            Field field = _class.GetDeclaredField(strMethodName);
            field.Accessible = true;
            field.Set(_object, objValue);
        }
        protected Java.Lang.Object InvokeMethod(params Java.Lang.Object[] arrParams)
        {
            // The Java method must have the same name as the calling C# method, such as
            // startDecode, which is why the callers are marked NoInlining.
            string strMethodName = new StackTrace().GetFrame(1).GetMethod().Name;
            Java.Lang.Class[] arrLcParams = new Java.Lang.Class[arrParams.Length];
            for (int i = 0; i < arrLcParams.Length; i++)
            {
                // Boxed Integer and Boolean arguments are looked up as the primitive types, so
                // setParameter(Integer 5, Integer 1) searches for setParameter(int, int); any
                // other argument uses its own runtime class.
                switch (arrParams[i].Class.Name)
                {
                    case "java.lang.Boolean":
                        arrLcParams[i] = Java.Lang.Boolean.Type;
                        break;
                    case "java.lang.Integer":
                        arrLcParams[i] = Java.Lang.Integer.Type;
                        break;
                    default:
                        arrLcParams[i] = arrParams[i].Class;
                        break;
                }
            }
            Java.Lang.Reflect.Method method;
            try
            {
                method = _class.GetMethod(strMethodName, arrLcParams);
            }
            catch (System.Exception ex)
            {
                // When the exact signature is not found, the first declared method
                // named as the caller is used. The original lookup exception is rethrown
                // only if nothing matches.
                method = FindMethod(strMethodName, arrParams);
                if (method == null)
                    throw ex;
            }
            // Invoke unboxes the Integer and Boolean arguments for primitive parameters; for a
            // void method the result is null.
            return method.Invoke(_object, arrParams);
        }
        private Method FindMethod(string strName, Java.Lang.Object[] arrParams)
        {
            // Only methods declared by this class are searched, and the first one with a matching
            // name is returned, whatever its parameters are.
            Java.Lang.Reflect.Method[] arrMethods = _class.GetDeclaredMethods();
            foreach (Java.Lang.Reflect.Method method in arrMethods)
                if (method.Name == strName)
                    return method;
            return null;
        }
        #endregion
    }
}
