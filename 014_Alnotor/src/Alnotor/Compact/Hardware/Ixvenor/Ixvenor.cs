/*
 * Wraps the vendor Java classes android.device.ScanManager and android.device.DeviceManager so C#
 * code can call them through Java reflection, without compile-time bindings. Each wrapper's
 * constructor first runs Initialize to resolve the Java class. It then creates an instance, or
 * adopts an existing one, and keeps it in _object. Every public call ends in InvokeMethod, which
 * reads the calling method's name from the stack trace, derives Java parameter types from the
 * arguments, looks up that Java method and invokes it on _object. Because the Java method name
 * comes from the stack, each wrapper method must be named exactly like its Java counterpart.
 */
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Alnotor.Common;
using Dalvik.SystemInterop;
using Java.IO;
using Java.Lang;
using Java.Lang.Reflect;
using Java.Util;
using System;
using System.Runtime.CompilerServices;
using Environment = Android.OS.Environment;

namespace Alnotor.Compact.Hardware.Ixvenor
{
    /// <summary>
    /// Overloads taking C# values box them and forward to the overload marked NoInlining, and that
    /// overload is the frame InvokeMethod inspects.
    /// </summary>
    public class ScanManager : JavaClassWrapper
    {
		public const int OUTPUT_PARAMETER_BEEP = 1;
		public const int OUTPUT_PARAMETER_VIBRATE = 2;
		public const int OUTPUT_PARAMETER_APPEND_CR = 3;

		/// <summary>
		/// Resolves the Java class and creates an instance through its no-argument constructor; if
		/// that fails, the exception is swallowed and Object stays null.
		/// </summary>
		public ScanManager() : base() { }
		/// <summary>
		/// Adopts an existing Java ScanManager instance instead of creating one.
		/// </summary>
		public ScanManager(Java.Lang.Object obj) : base(obj) { }

		protected override void Initialize()
		{
			// The class is resolved with Class.ForName, not through the DexClassLoader that the
			// base class builds.
			this._class = Java.Lang.Class.ForName("android.device.ScanManager");
		}

		/// <summary>
		/// NoInlining keeps this method as its own stack frame, so InvokeMethod sees "closeScanner"
		/// one frame up and calls the Java method of that name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool closeScanner()
		{
			Java.Lang.Object ret = InvokeMethod();
			// Java reflection returns primitive results boxed, so the boolean comes back as
			// java.lang.Boolean and is unboxed here.
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool doAck()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		/// <summary>
		/// This overload needs no NoInlining: InvokeMethod's caller is the Integer overload, which
		/// has the same name.
		/// </summary>
		public bool doNack(int nParam)
		{
			return doNack(new Java.Lang.Integer(nParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool doNack(Java.Lang.Integer jParam)
		{
			// InvokeMethod maps Integer to primitive int, so the exact lookup is for doNack(int).
			Java.Lang.Object ret = InvokeMethod(jParam);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		public void enableAllSymbologies(bool fEnable)
		{
			enableAllSymbologies(new Java.Lang.Boolean(fEnable));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableAllSymbologies(Java.Lang.Boolean jEnable)
		{
			InvokeMethod(jEnable);
		}
		public void enableSymbology(Symbology symbology, bool fEnable)
		{
			enableSymbology(symbology, new Java.Lang.Boolean(fEnable));
		}
		public void enableSymbology(Symbology symbology, Java.Lang.Boolean jEnable)
		{
			// The Java side receives the Symbology value's underlying number, so the C# enum
			// values must equal the codes the Java method expects.
			Java.Lang.Integer jSymbology = new Java.Lang.Integer((int)symbology);
			enableSymbology(jSymbology, jEnable);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableSymbology(Java.Lang.Integer jSymbology, Java.Lang.Boolean jEnable)
		{
			// The exact lookup for these two arguments uses the parameter types (int, boolean).
			InvokeMethod(jSymbology, jEnable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getOutputMode()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Integer>().IntValue();
		}
		public string getOutputParameter(string strParam1, string strParam2)
		{
			// InvokeMethod passes String through by its own class, so the lookup is for (String,
			// String).
			return getOutputParameter(new Java.Lang.String(strParam1), new Java.Lang.String(strParam2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getOutputParameter(Java.Lang.String jParam1, Java.Lang.String jParam2)
		{
			// 0x0001（beep） 0x0002（vibrate） 0x0003（append CR）
			Java.Lang.Object ret = InvokeMethod(jParam1, jParam2);
			return ret.JavaCast<Java.Lang.String>().ToString();
		}

		public int getOutputParameter(int nParam)
		{
			return getOutputParameter(new Java.Lang.Integer(nParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getOutputParameter(Java.Lang.Integer jParam)
		{
			// 0x0001（beep） 0x0002（vibrate） 0x0003（append CR）
			Java.Lang.Object ret = InvokeMethod(jParam);
			return ret.JavaCast<Java.Lang.Integer>().IntValue();
		}

		public string getPropertyString(int nParam)
		{
			return getPropertyString(new Java.Lang.Integer(nParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getPropertyString(Java.Lang.Integer jParam)
		{
			Java.Lang.Object ret = InvokeMethod(jParam);
			return ret.JavaCast<Java.Lang.String>().ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Java.Util.IMap getScanerList()
		{
			Java.Lang.Object ret = InvokeMethod();
			// The result is only reinterpreted as a Java map; its keys and values stay Java
			// objects.
			return ret.JavaCast<Java.Util.IMap>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool getScannerState()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getScannerType()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Integer>().IntValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool getTriggerLockState()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Triggering getTriggerMode()
		{
			Java.Lang.Object ret = InvokeMethod();
			// The Java method returns an enum, and its ordinal becomes the Triggering value, so
			// Triggering's members must follow the Java enum's declaration order.
			return (Triggering)ret.JavaCast<Java.Lang.Enum>().Ordinal();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool initOutputMode()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		public bool isSymbologyEnabled(Symbology symbology)
		{
			Java.Lang.Integer jSymbology = new Java.Lang.Integer((int)symbology);
			return isSymbologyEnabled(jSymbology);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isSymbologyEnabled(Java.Lang.Integer jSymbology)
		{
			Java.Lang.Object ret = InvokeMethod(jSymbology);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		public bool isSymbologySupported(Symbology symbology)
		{
			Java.Lang.Integer jSymbology = new Java.Lang.Integer((int)symbology);
			return isSymbologySupported(jSymbology);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isSymbologySupported(Java.Lang.Integer jSymbology)
		{
			Java.Lang.Object ret = InvokeMethod(jSymbology);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool lockTriggler()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool openScanner()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool resetScannerParameters()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public bool resetScannerParameters(int nParam)
		{
			return resetScannerParameters(new Java.Lang.Integer(nParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool resetScannerParameters(Java.Lang.Integer jParam)
		{
			Java.Lang.Object ret = InvokeMethod(jParam);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public bool setIndicatorBlue(int nParam)
		{
			return setIndicatorBlue(new Java.Lang.Integer(nParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool setIndicatorBlue(Java.Lang.Integer jParam)
		{
			Java.Lang.Object ret = InvokeMethod(jParam);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public bool setIndicatorRed(int nParam)
		{
			return setIndicatorRed(new Java.Lang.Integer(nParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool setIndicatorRed(Java.Lang.Integer jParam)
		{
			Java.Lang.Object ret = InvokeMethod(jParam);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public bool setOutputParameter(string strParam1, string strParam2)
		{
			return setOutputParameter(new Java.Lang.String(strParam1), new Java.Lang.String(strParam2));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool setOutputParameter(Java.Lang.String jParam1, Java.Lang.String jParam2)
		{
			Java.Lang.Object ret = InvokeMethod(jParam1, jParam2);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public bool setOutputParameter(int nParam1, int nParam2)
		{
			return setOutputParameter(new Java.Lang.Integer(nParam1), new Java.Lang.Integer(nParam2));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool setOutputParameter(Java.Lang.Integer jParam1, Java.Lang.Integer jParam2)
		{
			Java.Lang.Object ret = InvokeMethod(jParam1, jParam2);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public bool setPropertyString(int nParam, string strParam)
		{
			return setPropertyString(new Java.Lang.Integer(nParam), new Java.Lang.String(strParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool setPropertyString(Java.Lang.Integer jParam1, Java.Lang.String jParam2)
		{
			Java.Lang.Object ret = InvokeMethod(jParam1, jParam2);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public void setTriggerMode(Triggering triggering)
		{
			// Sends the Triggering value's number, which the lookup matches against an int
			// parameter.
			int jTriggering = (int)triggering;
			setTriggerMode(new Java.Lang.Integer(jTriggering));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setTriggerMode(Java.Lang.Integer jTriggering)
		{
			InvokeMethod(jTriggering);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool startDecode()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool stopDecode()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public bool switchOutputMode(int nParam)
		{
			return switchOutputMode(new Java.Lang.Integer(nParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool switchOutputMode(Java.Lang.Integer jParam)
		{
			Java.Lang.Object ret = InvokeMethod(jParam);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool unlockTriggler()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
	}

    /// <summary>
    /// Uses the same reflective pattern as ScanManager, for android.device.DeviceManager.
    /// </summary>
    public class DeviceManager : JavaClassWrapper
    {
		public DeviceManager() : base() { }
		public DeviceManager(Java.Lang.Object obj) : base(obj) { }

		protected override void Initialize()
		{
			this._class = Java.Lang.Class.ForName("android.device.DeviceManager");
		}
		public void enableHomeKey(bool fEnable)
		{
			enableHomeKey(new Java.Lang.Boolean(fEnable));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableHomeKey(Java.Lang.Boolean jEnable)
		{
			InvokeMethod(jEnable);
		}

		public void enableStatusBar(bool fEnable)
		{
			enableStatusBar(new Java.Lang.Boolean(fEnable));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableStatusBar(Java.Lang.Boolean jEnable)
		{
			InvokeMethod(jEnable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getDeviceId()
		{
			Java.Lang.Object ret = InvokeMethod();
			return ret.JavaCast<Java.Lang.String>().ToString();
		}
		public bool setCurrentTime(long lParam)
		{
			// Long is not among the types InvokeMethod maps to primitives, so the exact lookup
			// searches for a java.lang.Long parameter; a Java method declared with primitive long
			// is reached only through the by-name fallback.
			return setCurrentTime(new Java.Lang.Long(lParam));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool setCurrentTime(Java.Lang.Long jParam)
		{
			Java.Lang.Object ret = InvokeMethod(jParam);
			return ret.JavaCast<Java.Lang.Boolean>().BooleanValue();
		}
		public void setLedIndicate(int nParam1, int nParam2)
		{
			setLedIndicate(new Java.Lang.Integer(nParam1), new Java.Lang.Integer(nParam2));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setLedIndicate(Java.Lang.Integer jParam1, Java.Lang.Integer jParam2)
		{
			InvokeMethod(jParam1, jParam2);
		}
    }

    /// <summary>
    /// Subclasses set _class in Initialize, and the base constructors create or adopt _object;
    /// GetField, SetField and InvokeMethod then act on _object under the caller's name.
    /// </summary>
    public abstract class JavaClassWrapper
	{
		/// <summary>
		/// A colon-separated path list handed to DexClassLoader, using the separator Java class
		/// paths use on Android.
		/// </summary>
		private const string JARS = "/system/app/Settings.apk" +
									":/system/framework/services.jar";

		/// <summary>
		/// Runs once per process, before the first wrapper is used; optimized dex output goes to
		/// the app-private "dex" directory.
		/// </summary>
		static JavaClassWrapper()
		{
			File dexOutputDir = Alnotor.Common.Context.GetDir("dex", FileCreationMode.Private);
			// The app's own class loader is the parent, so classes it can already load are served
			// from it before the listed paths are searched.
			_classLoader = new DexClassLoader(JARS,
											  dexOutputDir.AbsolutePath,
											  null,
											  Alnotor.Common.Context.ClassLoader);
			if (_classLoader == null)
			{
				Log.Write("ScannerLoader failed");
			}
		}

		/// <summary>
		/// Exposes the shared loader so other code can resolve classes from the listed paths.
		/// </summary>
		public static DexClassLoader ClassLoader
		{
			get { return JavaClassWrapper._classLoader; }
		}

		private static DexClassLoader _classLoader;

		/// <summary>
		/// Loads a class by its fully qualified name through the shared loader; Java throws
		/// ClassNotFoundException when neither the listed paths nor the parent provide it.
		/// </summary>
		public static Java.Lang.Class LoadClass(string strClassName)
		{
			return _classLoader.LoadClass(strClassName);
		}

		/// <summary>
		/// Initialize is a virtual call made before the derived constructor body runs, so overrides
		/// must not rely on fields the subclass sets in its own constructor.
		/// </summary>
		public JavaClassWrapper(params Java.Lang.Object[] arrParams)
		{
			Initialize();
			try
			{
				// An instance is created only when Initialize found a class; any failure below is
				// swallowed and leaves _object null.
				if (_class != null && _object == null)
				{
					if (arrParams.Length == 0)
					{
						_object = _class.NewInstance();
					}
					else
					{
						// Constructor parameter types are each argument's runtime class, without
						// the Boolean/Integer-to-primitive mapping that InvokeMethod uses, so an
						// Integer argument matches only a constructor declared with
						// java.lang.Integer.
						Java.Lang.Class[] arrClasses = new Java.Lang.Class[arrParams.Length];
						for (int i = 0; i < arrClasses.Length; i++)
						{
							arrClasses[i] = arrParams[i].Class;
						}

						Constructor constructor = _class.GetConstructor(arrClasses);
						_object = constructor.NewInstance(arrParams);
					}
				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Uses obj's runtime class only if Initialize left _class null; in that case obj must not
		/// be null.
		/// </summary>
		public JavaClassWrapper(Java.Lang.Object obj)
		{
			Initialize();
			if (_class == null)
			{
				_class = obj.Class;
			}

			_object = obj;
		}

		protected abstract void Initialize();

		/// <summary>
		/// Set by Initialize or by the adopting constructor; every reflective call depends on it.
		/// </summary>
		protected Java.Lang.Class _class;
		/// <summary>
		/// The Java instance that methods and fields are invoked on; it stays null if construction
		/// failed.
		/// </summary>
		protected Java.Lang.Object _object;

		public Java.Lang.Class Class
		{
			get { return _class; }
		}

		public Java.Lang.Object Object
		{
			get { return _object; }
		}

		/// <summary>
		/// Maps a C# property getter to the Java field of the same name, so get_Mode reads field
		/// Mode; GetDeclaredField sees only fields declared on _class itself, and Accessible lets
		/// private fields be read.
		/// </summary>
		protected Java.Lang.Object GetField()
		{
			// Имя поля = вызывающий метод минус приставка get_
			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
			// Frame 0 is this method and frame 1 its caller; if the calling property were inlined,
			// the frame would name a different method.
			string strMethod = stackTrace.GetFrame(1).GetMethod().Name;
			if (strMethod.StartsWith("get_"))
			{
				strMethod = strMethod.Substring(4);
			}

			Field field = _class.GetDeclaredField(strMethod);
			field.Accessible = true;

			return field.Get(_object);
		}

		/// <summary>
		/// Works like GetField but writes: set_Mode stores objValue into field Mode on _object.
		/// </summary>
		protected void SetField(Java.Lang.Object objValue)
		{
			// Имя поля = вызывающий метод минус приставка set_
			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
			string strMethod = stackTrace.GetFrame(1).GetMethod().Name;
			if (strMethod.StartsWith("set_"))
			{
				strMethod = strMethod.Substring(4);
			}

			Field field = _class.GetDeclaredField(strMethod);
			field.Accessible = true;
			field.Set(_object, objValue);
		}

		/// <summary>
		/// Each argument must be non-null, because its Java class is read to build the signature.
		/// </summary>
		protected Java.Lang.Object InvokeMethod(params Java.Lang.Object[] arrParams)
		{
			// Имя метода = вызывающий метод 
			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
			string strMethod = stackTrace.GetFrame(1).GetMethod().Name;

			Java.Lang.Class[] arrClasses = new Java.Lang.Class[arrParams.Length];
			for (int i = 0; i < arrClasses.Length; i++)
			{
				// Boolean and Integer become boolean and int, since a primitive-typed Java method
				// is matched only by primitive types; any other argument, e.g. Long or String, is
				// matched by its own class.
				switch (arrParams[i].Class.Name)
				{
					case "java.lang.Boolean":
						arrClasses[i] = Java.Lang.Boolean.Type;
						break;

					case "java.lang.Integer":
						arrClasses[i] = Java.Lang.Integer.Type;
						break;

					default:
						arrClasses[i] = arrParams[i].Class;
						break;
				}
			}

			Method method = null;
			try
			{
				// getMethod finds only public methods, inherited ones included, whose parameter
				// types are exactly these.
				method = _class.GetMethod(strMethod, arrClasses);
			}
			catch (System.Exception ex)
			{
				// On a failed exact lookup, any declared method whose name is the wanted
				// name is taken, ignoring parameters; with overloads the first found wins.
				method = FindMethod(strMethod, arrParams);
				if (method == null)
				{
					throw ex;
				}
			}

			// A void Java method yields null here, and the wrappers for void methods ignore it.
			return method.Invoke(_object, arrParams);
		}

		/// <summary>
		/// Looks at methods declared on _class itself, public or not, and ignores the argument
		/// list; returns null when no name matches.
		/// </summary>
		private Method FindMethod(string strName, Java.Lang.Object[] arrParams)
		{
			foreach (Method method in this._class.GetDeclaredMethods())
			{
				if (method.Name == strName)
				{
					return method;
				}
			}

			return null;
		}
	}
}
