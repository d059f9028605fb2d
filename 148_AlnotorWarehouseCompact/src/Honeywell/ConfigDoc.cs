/*
 * Exposes the Java class loaded in Initialize so C# callers can list symbology ids and ask about
 * one symbology's properties. Each int-taking method boxes its argument into a Java.Lang.Integer
 * and forwards it to a matching overload. That overload calls InvokeMethod and converts the Java
 * result back with JavaCast.
 */
using System;
using Android.Runtime;
using Java.Util;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
	public class ConfigDoc : JavaClassWrapper
	{
		

		public ConfigDoc()
				: base() {}
		
		
		protected override void Initialize() 
		{
			_class = LoadClass("com.honeywell.decodeconfigcommon.ConfigDoc");
		}
		

		
		public ArrayList getOneSymbologyProerty(int nSymbologyId) 
		{
			// Boxes the int so that the call reaches the Java.Lang.Integer overload, which is the
			// one that calls InvokeMethod.
			return getOneSymbologyProerty(new Java.Lang.Integer(nSymbologyId));
		}
		
		
		/// <summary>
		/// InvokeMethod is given only the argument and no method name. NoInlining keeps this method
		/// as its own frame instead of merging it into the int overload that calls it. The result
		/// is cast to a Java ArrayList, so its elements stay Java objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArrayList getOneSymbologyProerty(Java.Lang.Integer jSymbologyId) 
		{
			return (ArrayList)InvokeMethod(jSymbologyId).JavaCast<ArrayList>();
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArrayList getAllCommonSymbologyId() 
		{
			return (ArrayList)InvokeMethod().JavaCast<ArrayList>();
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArrayList getAllSymbologyId() 
		{
			return (ArrayList)InvokeMethod().JavaCast<ArrayList>();
		}
		
		
		public bool HasMinMaxProperty(int nSymbologyId) 
		{
			return HasMinMaxProperty(new Java.Lang.Integer(nSymbologyId));
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HasMinMaxProperty(Java.Lang.Integer jSymbologyId) 
		{
			// Casts the result to Java.Lang.Boolean and unwraps it into a C# bool.
			return ((Java.Lang.Boolean)InvokeMethod(jSymbologyId).JavaCast<Java.Lang.Boolean>()).BooleanValue();
		}
		
		
		
	}
}
