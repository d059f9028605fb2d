/*
 * Reads and sets Android system properties by name through reflection on the framework's
 * android.os.SystemProperties class. The class and its get and set methods are resolved on first
 * use and cached in static Lazy fields. Because of this, a lookup failure surfaces as an exception
 * at the first GetProp or SetProp call.
 */
using System;
using Java.IO;
using Java.Lang.Reflect;
using Java.Util;

namespace Alnotor.Warehouse.Compact.DeviceDependency
{
	public class SystemProperties
	{
		private static Lazy<Java.Lang.Class> _class = new Lazy<Java.Lang.Class>(() => Java.Lang.Class.ForName("android.os.SystemProperties"));
		private static Lazy<Method> _SetMethod = new Lazy<Method>(() => _class.Value.GetDeclaredMethod("set", new Java.Lang.Class[] { Java.Lang.Class.FromType(typeof(Java.Lang.String)), Java.Lang.Class.FromType(typeof(Java.Lang.String)) }));
		private static Method SetMethod
		{
			get
			{
				return _SetMethod.Value;
			}
		}

		private static Lazy<Method> _GetMethod = new Lazy<Method>(() => _class.Value.GetDeclaredMethod("get", new Java.Lang.Class[] { Java.Lang.Class.FromType(typeof(Java.Lang.String)) }));

		private static Method GetMethod
		{
			get
			{
				return _GetMethod.Value;
			}
		}

		/// <summary>
		/// Gets a property
		/// </summary>
		public static string GetProp(string PropertyName)
		{
			if (GetMethod != null)
			{
				// The null target works because the reflected method is static. The returned Java
				// object is turned into a string.
				return GetMethod.Invoke(null, new Java.Lang.Object[] { new Java.Lang.String(PropertyName) }).ToString();
				
			}
			return null;
		}

		/// <summary>
		/// Sets a property
		/// </summary>
		public static string SetProp(string PropertyName, string PropertyValue)
		{
			if (SetMethod != null)
			{
				// When the reflected call returns no value, Invoke yields null, and the ?.
				// operator passes that null on as the result.
				return SetMethod.Invoke(null, new Java.Lang.Object[] { new Java.Lang.String(PropertyName), new Java.Lang.String(PropertyValue) })?.ToString();
			}
			return null;
		}
	}
}
