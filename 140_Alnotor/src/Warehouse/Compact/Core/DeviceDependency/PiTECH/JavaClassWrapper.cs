/*
 * Base class for C# wrappers over Java classes loaded at run time from the listed system APKs. The
 * static constructor builds one shared DexClassLoader over StrJars and writes optimised dex to the
 * app's private "dex" directory; a later change to StrJars takes effect only through another Init
 * call. Subclasses set _class in Initialize or wrap an existing object. Their members call
 * GetField, SetField or InvokeMethod, which take the Java member name from the calling C# method's
 * name and strip get_ or set_ for properties.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Dalvik.SystemInterop;
using Java.Lang.Reflect;
using System;
using Java.Lang;
using Java.IO;
using System.Reflection;
using System.Diagnostics;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.PiTECH
{
	public abstract class JavaClassWrapper : Java.Lang.Object
	{
		private static string _strJars = "/system/app/ScanDemo.apk:/system/app/ScanWedge.apk:/system/app/Startup.apk";

		public static string StrJars
		{
			get { return _strJars; }
			set { _strJars = value; }
		}

		static JavaClassWrapper()
		{
			Init();
		}

		public static void Init()
		{
			File dexWriteDir = Alnotor.Common.Context.GetDir("dex", FileCreationMode.Private);
			ClassLoader = new DexClassLoader(StrJars, dexWriteDir.AbsolutePath, null, Alnotor.Common.Context.ClassLoader);
			if (ClassLoader == null)
			{
				Alnotor.Log.Write("ScannerLoader failed");
			}
		}

		public static DexClassLoader ClassLoader;
		public static Java.Lang.Class LoadClass(string strClassName)
		{
			return ClassLoader.LoadClass(strClassName);
		}

		protected Java.Lang.Class _class;
		protected Java.Lang.Object _object;

		public Java.Lang.Object Object
		{
			get
			{
				return _object;
			}
		}

		protected abstract void Initialize();

		/// <summary>
		/// Initialize runs before the derived constructor body. An instance is created only when
		/// Initialize set _class, and a failure to create it leaves _object null without an error.
		/// </summary>
		public JavaClassWrapper()
		{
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
			if (_class == null)
			{
				_class = obj.Class;
			}
			_object = obj;
		}

		protected Java.Lang.Object GetField()
		{
			StackTrace st = new StackTrace();
			string strProperty = st.GetFrame(1).GetMethod().Name;

			if (strProperty.StartsWith("get_"))
				strProperty = strProperty.Substring(4);
			Field f = _class.GetDeclaredField(strProperty);
			f.Accessible = true;
			return f.Get(_object);
		}

		protected void SetField(Java.Lang.Object objValue)
		{
			StackTrace st = new StackTrace();
			string strProperty = st.GetFrame(1).GetMethod().Name;

			if (strProperty.StartsWith("set_"))
				strProperty = strProperty.Substring(4);
			Field f = _class.GetDeclaredField(strProperty);
			f.Accessible = true;
			f.Set(_object, objValue);
		}

		/// <summary>
		/// The Java method name is the name of the caller's frame; for example, barcodeStopDecode()
		/// calling InvokeMethod() looks up a parameterless "barcodeStopDecode". Boolean and Integer
		/// arguments are matched as primitive boolean and int, and other arguments are matched by
		/// their exact class.
		/// </summary>
		protected Java.Lang.Object InvokeMethod(params Java.Lang.Object[] arrParams)
		{
			StackTrace st = new StackTrace();
			string strMethodName = st.GetFrame(1).GetMethod().Name;
			Class[] arrClass = new Class[arrParams.Length];
			for (int nParam = 0; nParam < arrClass.Length; nParam++)
			{
				switch (arrParams[nParam].Class.Name)
				{
					case "java.lang.Boolean":
						arrClass[nParam] = Java.Lang.Boolean.Type;
						break;
					case "java.lang.Integer":
						arrClass[nParam] = Java.Lang.Integer.Type;
						break;
					default:
						arrClass[nParam] = arrParams[nParam].Class;
						break;
				}
			}

			Method method = null;
			try
			{
				method = _class.GetMethod(strMethodName, arrClass);
			}
			catch (System.Exception exError)
			{
				// Fallback takes the first declared method whose name is the caller's name,
				// ignoring parameter types.
				method = FindMethod(strMethodName, arrParams);
				if (method == null)
					throw exError;
			}

			var res = method.Invoke(_object, arrParams);
			return res;
		}

		Method FindMethod(string strName, Java.Lang.Object[] arrParams)
		{
			var methods = _class.GetDeclaredMethods();

			foreach (var method in methods)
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
