/*
 * Reaches vendor Java classes that are loaded at run time from system APKs through one shared
 * DexClassLoader, and calls their members by reflection. JavaClassWrapper holds a Java Class and
 * an instance. Subclasses pick the class in Initialize or wrap an existing object, and each
 * wrapper method calls InvokeMethod, which takes the Java method name from the calling C# method's
 * name. That is why those methods carry NoInlining. BarCodeReader.open1 picks and opens the reader
 * class for the device's scanner kind. A BarCodeReader also acts as a Java dynamic proxy that
 * routes decode, event and error callbacks to C# DecodeCallback and ErrorCallback objects.
 */
using System.Linq;
using Java.Lang.Reflect;
using Java.IO;
using Android.Content;
using Android.OS;
using AndroidX.Preference;
using Dalvik.SystemInterop;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.PiTECH
{
	public class SerialPort : JavaClassWrapper
	{
		/// <summary>
		/// The base constructor runs first, while _class is still null, so it creates nothing. This
		/// body then builds the instance directly.
		/// </summary>
		public SerialPort(string strFileName, int nBaudrate)
		{
			_class = LoadClass("android.serialport.SerialPort");

			Java.Lang.Class classType1 = Java.Lang.Class.FromType(typeof(File));
			// Integer.Type is the primitive int class, so the lookup matches a (File, int)
			// constructor.
			Java.Lang.Class classType2 = Java.Lang.Integer.Type;

			Constructor constructor = _class.GetDeclaredConstructor(classType1, classType2);

			File file = new File(strFileName);
			Java.Lang.Integer varBaudRate = new Java.Lang.Integer(nBaudrate);

			_object = constructor.NewInstance(file, varBaudRate);
		}

		protected override void Initialize()
		{
		}

		/// <summary>
		/// Keeps this frame on the stack so InvokeMethod reads the name "close" and calls the Java
		/// close().
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void close()
		{
			InvokeMethod();
		}
	}

	public class ScanWedge : JavaClassWrapper
	{
		public ScanWedge()
		{
		}

		protected override void Initialize()
		{
			// Once this runs, the base constructor creates an instance with the no-argument
			// constructor. Any failure there is swallowed and leaves Object null.
			_class = LoadClass("com.hht.scanwedge.Control");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DisableScanner()
		{
			InvokeMethod();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EnableScanner()
		{
			InvokeMethod();
		}
	}

	public class BarCodeReader : JavaClassWrapper, Java.Lang.Reflect.IInvocationHandler
	{
		/// <summary>
		/// Compared against the static WhichScanner field read in open1. Any other value makes
		/// open1 return null.
		/// </summary>
		const int SCANNER_SE4500 = 1;
		const int SCANNER_SE955 = 2;
		const int SCANNER_N431X = 3;
		const int SCANNER_SE655 = -1;

		public static BarCodeReader open1(Context context)
		{
			// Reads a non-public static field, so Accessible is set and Get is called with a null
			// instance.
			Java.Lang.Reflect.Field whichScanner = LoadClass("com.oem.startup.SDLguiService").GetDeclaredField("WhichScanner");
			whichScanner.Accessible = true;

			int scanner = (Android.Runtime.Extensions.JavaCast<Java.Lang.Integer>(whichScanner.Get(null))).IntValue();
			Alnotor.Log.Write($"WhichScanner:{scanner}");

			Java.Lang.Class ownerClass = null;
			switch (scanner)
			{
				case SCANNER_SE4500:
					//IAL.so SDL.so barcodereader4413.so - android 4.3
					Alnotor.Log.Write("Loading IAL");
					Java.Lang.JavaSystem.LoadLibrary("IAL");
					Alnotor.Log.Write("Loading SDL");
					Java.Lang.JavaSystem.LoadLibrary("SDL");
					// Only the SE4500 kind loads native libraries first. The decoder library
					// depends on the SDK level: an absolute path on KitKat and later, then by name
					// on Jelly Bean MR2, then a third name for older versions.
					if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
					{
						Alnotor.Log.Write("Loading libbarcodereader44.so");
						Java.Lang.JavaSystem.Load("/system/lib/libbarcodereader44.so");
					}
					else if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr2)
					{
						Alnotor.Log.Write("Loading barcodereader43");
						Java.Lang.JavaSystem.LoadLibrary("barcodereader43");
					}
					else
					{
						Alnotor.Log.Write("Loading barcodereader");
						Java.Lang.JavaSystem.LoadLibrary("barcodereader");
					}
					ownerClass = LoadClass("com.zebra.adc.decoder.BarCodeReader");
					break;
				case SCANNER_SE955:
					ownerClass = LoadClass("com.terminal.barcodese955.BarCodeReader");
					break;
				case SCANNER_N431X:
					ownerClass = LoadClass("com.terminal.barcodeN431X.BarCodeReader");
					break;
				case SCANNER_SE655:
					ownerClass = LoadClass("com.terminal.barcodese655.BarCodeReader");
					break;
				default:
					return null;
			}

			Java.Lang.Class ctx = Java.Lang.Class.FromType(typeof(Context));

			Alnotor.Log.Write($"Call open1");
			// Calls the static open1(Context) of the chosen class with the application context and
			// wraps the returned Java object.
			return new BarCodeReader(ownerClass.GetMethod("open1", ctx).Invoke(null, Alnotor.Common.Context));
		}

		/// <summary>
		/// The base constructor takes _class from obj's runtime class, because Initialize here sets
		/// nothing.
		/// </summary>
		private BarCodeReader(Java.Lang.Object obj)
			: base(obj)
		{
		}

		protected override void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void release()
		{
			InvokeMethod();
		}

		public int setParameter(int nParam1, int nParam2)
		{
			// Boxes the ints and calls the overload below; InvokeMethod maps Integer to the
			// primitive int, so Java setParameter(int, int) is matched.
			return setParameter(new Java.Lang.Integer(nParam1), new Java.Lang.Integer(nParam2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int setParameter(Java.Lang.Integer jParam1, Java.Lang.Integer jParam2)
		{
			return (Android.Runtime.Extensions.JavaCast<Java.Lang.Integer>(InvokeMethod(jParam1, jParam2))).IntValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void barcodeStartDecode()
		{
			InvokeMethod();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void barcodeStopDecode()
		{
			InvokeMethod();
		}

		DecodeCallback _onDecode;
		ErrorCallback _onError;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setDecodeCallback(DecodeCallback onDecode)
		{
			// Stored before the proxy is handed to Java, so Invoke can route a callback that
			// arrives at once.
			_onDecode = onDecode;

			Java.Lang.Class DecodeCallback = LoadClass("com.terminal.barcodeCommon.BarCodeReaderCommon$DecodeCallback");

			// Builds a Java object that implements the vendor callback interface, with this
			// wrapper as its handler, so Java calls arrive in Invoke.
			Java.Lang.Object callbackDecode = Java.Lang.Reflect.Proxy.NewProxyInstance(
				ClassLoader,
				new Java.Lang.Class[] { DecodeCallback },
				this);

			InvokeMethod(callbackDecode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setErrorCallback(ErrorCallback onError)
		{
			_onError = onError;

			Java.Lang.Class ErrorCallback = LoadClass("com.terminal.barcodeCommon.BarCodeReaderCommon$ErrorCallback");

			Java.Lang.Object callbackError = Java.Lang.Reflect.Proxy.NewProxyInstance(
				ClassLoader,
				new Java.Lang.Class[] { ErrorCallback },
				this);

			InvokeMethod(callbackError);

		}

		public Java.Lang.Object Invoke(Java.Lang.Object proxy, Java.Lang.Reflect.Method method, Java.Lang.Object[] args)
		{
			// Dispatches on the Java method name. A known name with the wrong argument count
			// returns null without calling anything.
			string name = method.Name;

			switch (name)
			{
				case "onDecodeComplete":
					if (args.Length != 3)
						return null;

					int nBarcodeType = (Android.Runtime.Extensions.JavaCast<Java.Lang.Integer>(args[0])).IntValue();
					int nBarcodeLength = (Android.Runtime.Extensions.JavaCast<Java.Lang.Integer>(args[1])).IntValue();
					// args[2] is a Java byte array, copied into a managed array.
					byte[] arrBarcode = Android.Runtime.JNIEnv.GetArray<byte>(args[2].Handle);

					if (_onDecode != null)
						_onDecode.onDecodeComplete(nBarcodeType, nBarcodeLength, arrBarcode);

					return null;
				case "onEvent":
					if (args.Length != 3)
						return null;

					int nParam1 = (Android.Runtime.Extensions.JavaCast<Java.Lang.Integer>(args[0])).IntValue();
					int nParam2 = (Android.Runtime.Extensions.JavaCast<Java.Lang.Integer>(args[1])).IntValue();
					byte[] arrData = Android.Runtime.JNIEnv.GetArray<byte>(args[2].Handle);

					// Events go to the DecodeCallback object, because DecodeCallback declares
					// onEvent.
					if (_onDecode != null)
						_onDecode.onEvent(nParam1, nParam2, arrData);

					return null;
				case "onError":
					if (args.Length != 2)
						return null;
					int paramInt = (Android.Runtime.Extensions.JavaCast<Java.Lang.Integer>(args[0])).IntValue();

					if (_onError != null)
						_onError.onError(paramInt, args[1]);

					return null;
			}

			// Any other method name on the proxy is invoked reflectively on this wrapper.
			return method.Invoke(this, args);
		}
	}

	public abstract class JavaClassWrapper : Java.Lang.Object
	{
		/// <summary>
		/// Colon-separated list of APK paths that the class loader searches.
		/// </summary>
		const string _strJars = @"/system/app/ScanDemo.apk:/system/app/ScanWedge.apk:/system/app/Startup.apk";

		public static DexClassLoader ClassLoader;
		static JavaClassWrapper()
		{
			// The optimized dex output goes to the app's private "dex" directory, and the app's
			// own loader is the parent, so framework classes still resolve.
			File file =  Alnotor.Common.Context.GetDir("dex", 0);
			ClassLoader = new DexClassLoader(_strJars, file.AbsolutePath, null, Alnotor.Common.Context.ClassLoader);

			if (ClassLoader == null)
				Alnotor.Log.Write("ScannerLoader failed");
		}

		public static Java.Lang.Class LoadClass(string strClassName)
		{
			return ClassLoader.LoadClass(strClassName);
		}

		protected Java.Lang.Class _class;
		protected Java.Lang.Object _object;

		protected abstract void Initialize();

		public JavaClassWrapper()
		{
			// Initialize runs inside the base constructor, before any derived constructor body, so
			// it cannot rely on fields that the derived constructor sets.
			Initialize();

			try
			{
				if (_class != null && _object == null)
					_object = _class.NewInstance();
			}
			catch
			{

			}
		}

		public JavaClassWrapper(Java.Lang.Object obj)
		{
			Initialize();

			// Keeps a class that Initialize may have set; otherwise uses the object's runtime
			// class.
			if (_class == null)
				_class = obj.Class;

			_object = obj;
		}

		public Java.Lang.Object Object { get { return _object; } }

		protected Java.Lang.Object GetField()
		{
			// Takes the field name from the caller, removing "get_": a property getter get_Mode
			// reads the Java field "Mode". The caller must not be inlined.
			string strName = (new System.Diagnostics.StackTrace()).GetFrame(1).GetMethod().Name;
			if (strName.StartsWith("get_"))
				strName = strName.Substring(4);

			Field field = _class.GetDeclaredField(strName);
			field.Accessible = true;

			return field.Get(_object);
		}

		protected void SetField(Java.Lang.Object objValue)
		{
			// The field name comes from the calling setter, with "set_" removed, the same way as
			// in GetField.
			string strName = (new System.Diagnostics.StackTrace()).GetFrame(1).GetMethod().Name;
			if (strName.StartsWith("set_"))
				strName = strName.Substring(4);

			Field field = _class.GetDeclaredField(strName);
			field.Accessible = true;
			field.Set(_object, objValue);
		}

		protected Java.Lang.Object InvokeMethod(params Java.Lang.Object[] arrParams)
		{
			string strName = (new System.Diagnostics.StackTrace()).GetFrame(1).GetMethod().Name;
			Java.Lang.Class[] arrParamTypes = new Java.Lang.Class[arrParams.Length];

			for (int i = 0; i < arrParamTypes.Length; i++)
			{
				// Maps boxed Boolean and Integer to primitive types, so (Integer, Integer)
				// arguments look up a method taking (int, int). Other arguments use their runtime
				// class.
				switch (arrParams[i].Class.Name)
				{
					case "java.lang.Boolean":
						arrParamTypes[i] = Java.Lang.Boolean.Type;
						break;
					case "java.lang.Integer":
						arrParamTypes[i] = Java.Lang.Integer.Type;
						break;
					default:
						arrParamTypes[i] = arrParams[i].Class;
						break;
				}
			}

			Method method = null;
			try
			{
				// GetMethod finds public methods only, including inherited ones, and needs an
				// exact match of parameter types.
				method = _class.GetMethod(strName, arrParamTypes);
			}
			catch (System.Exception ex)
			{
				// Fallback: the first declared method whose name is strName, regardless of
				// its parameters; the original exception is rethrown if none matches.
				method = FindMethod(strName, arrParams);

				if (method == null)
					throw ex;
			}

			return method.Invoke(_object, arrParams);
		}

		Method FindMethod(string strName, Java.Lang.Object[] arrParams)
		{
			// Searches methods declared on this class of any visibility and returns the first name
			// match, ignoring parameters.
			Method[] methods = _class.GetDeclaredMethods();
			foreach (Method method in methods)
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
