/*
 * Opens the device's built-in barcode scanner through Java reflection and exposes its methods as
 * C# calls. open1 reads a static WhichScanner field from a system service class and, for the
 * SE4500 value, loads native libraries chosen by API level. It then picks the matching Java reader
 * class and wraps the object returned by that class's static open1(Context). Each public method
 * forwards to the Java method of the same name through InvokeMethod, which takes the name from the
 * stack trace, hence NoInlining. Callbacks are registered as Java dynamic proxies whose calls land
 * in Invoke.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System;
using Java.Lang;
using Java.Lang.Reflect;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.PiTECH
{
	public class BarCodeReader : JavaClassWrapper, Java.Lang.Reflect.IInvocationHandler
	{
		/// <summary>
		/// Returns null for any WhichScanner value not listed below. For example, a value of 2
		/// selects the SE955 reader class and loads no native libraries.
		/// </summary>
		public static BarCodeReader open1(Context context)
		{
			var classSdLgPanel = LoadClass("com.oem.startup.SDLguiService");
			Field field = classSdLgPanel.GetDeclaredField("WhichScanner");
			field.Accessible = true;
			int nScanner = field.Get(null).JavaCast<Java.Lang.Integer>().IntValue();
			Alnotor.Log.Write("WhichScanner:" + nScanner);

			Class clazz = null;
			switch (nScanner)
			{
				case SCANNER_SE4500:
					Alnotor.Log.Write("Loading IAL");
					JavaSystem.LoadLibrary("IAL");
					Alnotor.Log.Write("Loading SDL");
					JavaSystem.LoadLibrary("SDL");

					if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
					{
						Alnotor.Log.Write("Loading libbarcodereader44.so");
						JavaSystem.Load("/system/lib/libbarcodereader44.so");
					}
					else if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr2)
					{
						Alnotor.Log.Write("Loading barcodereader43");
						JavaSystem.LoadLibrary("barcodereader43");
					}
					else
					{
						Alnotor.Log.Write("Loading barcodereader");
						JavaSystem.LoadLibrary("barcodereader");
					}
					clazz = LoadClass("com.zebra.adc.decoder.BarCodeReader");
					break;

				case SCANNER_SE955:
					clazz = LoadClass("com.terminal.barcodese955.BarCodeReader");
					break;

				case SCANNER_N431X:
					clazz = LoadClass("com.terminal.barcodeN431X.BarCodeReader");
					break;

				case SCANNER_SE655:
					clazz = LoadClass("com.terminal.barcodese655.BarCodeReader");
					break;
				default:
					return null;
			}

			Alnotor.Log.Write("Call open1");
			var contextClass = Class.FromType(typeof(Context));
			// The Java open1 is looked up by its Context parameter type and invoked statically
			// (null target) with Alnotor.Common.Context.
			return new BarCodeReader(clazz.GetMethod("open1", contextClass)
				.Invoke(null, Alnotor.Common.Context));
		}

		/// <summary>
		/// Compared against the WhichScanner value in open1.
		/// </summary>
		private const int SCANNER_SE4500 = 1;
		private const int SCANNER_SE955 = 2;
		private const int SCANNER_N431X = 3;
		private const int SCANNER_SE655 = -1;

		/// <summary>
		/// Instances come only from open1. Initialize sets nothing, so the base constructor takes
		/// _class from the wrapped object's class.
		/// </summary>
		private BarCodeReader(Java.Lang.Object obj) : base(obj)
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

		/// <summary>
		/// Boxes the values because InvokeMethod needs Java objects; it maps Integer arguments to
		/// primitive int when it looks up the Java method.
		/// </summary>
		public int setParameter(int nParam1, int nParam2)
		{
			return setParameter(new Java.Lang.Integer(nParam1), new Java.Lang.Integer(nParam2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int setParameter(Java.Lang.Integer jParam1, Java.Lang.Integer jParam2)
		{
			int nRes = InvokeMethod(jParam1, jParam2).JavaCast<Java.Lang.Integer>().IntValue();
			return nRes;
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

		private DecodeCallback _onDecode;
		private ErrorCallback _onError;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setDecodeCallback(DecodeCallback onDecode)
		{
			_onDecode = onDecode;
			var classDecodeCallback = LoadClass("com.terminal.barcodeCommon.BarCodeReaderCommon$DecodeCallback");
			// The proxy implements the Java callback interface, and every call made on it is
			// routed to Invoke below. Registering again replaces the stored C# callback.
			var proxy = Proxy.NewProxyInstance(ClassLoader, new Class[] { classDecodeCallback }, this);
			InvokeMethod(proxy);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setErrorCallback(ErrorCallback onError)
		{
			_onError = onError;
			var classErrorCallback = LoadClass("com.terminal.barcodeCommon.BarCodeReaderCommon$ErrorCallback");
			var proxy = Proxy.NewProxyInstance(ClassLoader, new Class[] { classErrorCallback }, this);
			InvokeMethod(proxy);
		}

		/// <summary>
		/// Dispatches on the Java method name. A call with an unexpected argument count is skipped
		/// and returns null. Any other method, such as an Object method called on the proxy, is
		/// invoked on this object itself.
		/// </summary>
		public Java.Lang.Object Invoke(Java.Lang.Object proxy, Method method, Java.Lang.Object[] args)
		{
			switch (method.Name)
			{
				case "onDecodeComplete":
					if (args.Length != 3)
						break;
					{
						int symbology = args[0].JavaCast<Java.Lang.Integer>().IntValue();
						int length = args[1].JavaCast<Java.Lang.Integer>().IntValue();
						// The third argument is a Java byte array; length from the second
						// argument is passed on as given.
						var bytes = (byte[])JNIEnv.GetArray(args[2].Handle, JniHandleOwnership.DoNotTransfer, typeof(byte));

						if (_onDecode != null)
						{
							_onDecode.onDecodeComplete(symbology, length, bytes);
						}
					}
					break;
				case "onEvent":
					if (args.Length != 3)
						break;
					{
						// Events are delivered to the decode callback, not the error callback.
						int event_type = args[0].JavaCast<Java.Lang.Integer>().IntValue();
						int data = args[1].JavaCast<Java.Lang.Integer>().IntValue();
						var arg = (byte[])JNIEnv.GetArray(args[2].Handle, JniHandleOwnership.DoNotTransfer, typeof(byte));

						if (_onDecode != null)
						{
							_onDecode.onEvent(event_type, data, arg);
						}
					}
					break;
				case "onError":
					if (args.Length != 2)
						break;
					{
						int error = args[0].JavaCast<Java.Lang.Integer>().IntValue();
						if (_onError != null)
						{
							// The second argument is passed on as the raw Java object.
							_onError.onError(error, args[1]);
						}
					}
					break;
				default:
					return method.Invoke(this, args);
			}

			return null;
		}
	}
}
