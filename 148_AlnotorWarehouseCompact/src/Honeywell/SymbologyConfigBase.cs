/*
 * Wraps a Java symbology configuration. Callers can switch the symbology on or off and read back
 * its flags, mask, minimum and maximum length, and id as C# ints. Subclasses override Initialize
 * to load a more specific Java class and inherit these calls.
 */
using System;
using Android.Runtime;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
	public class SymbologyConfigBase : JavaClassWrapper
	{
		
		protected override void Initialize() 
		{
			_class = LoadClass("com.honeywell.decodemanager.SymbologyConfigBase");
		}
		

		public void enableSymbology(bool fEnable) 
		{
			// Boxes the bool so that the Java.Lang.Boolean overload, which makes the Java call, is
			// used.
			enableSymbology(new Java.Lang.Boolean(fEnable));	
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableSymbology(Java.Lang.Boolean jEnable) 
		{
			InvokeMethod(jEnable);
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getFlags() 
		{
			// Every getter here casts the result to Java.Lang.Integer and unwraps it through
			// Number.IntValue, so values keep Java's 32-bit signed range.
			return ((Java.Lang.Number)((Java.Lang.Integer)InvokeMethod().JavaCast<Java.Lang.Integer>())).IntValue();
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getMask() 
		{
			return ((Java.Lang.Number)((Java.Lang.Integer)InvokeMethod().JavaCast<Java.Lang.Integer>())).IntValue();
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getMaxLength() 
		{
			return ((Java.Lang.Number)((Java.Lang.Integer)InvokeMethod().JavaCast<Java.Lang.Integer>())).IntValue();
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getMinLength() 
		{
			return ((Java.Lang.Number)((Java.Lang.Integer)InvokeMethod().JavaCast<Java.Lang.Integer>())).IntValue();
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getSymID() 
		{
			return ((Java.Lang.Number)((Java.Lang.Integer)InvokeMethod().JavaCast<Java.Lang.Integer>())).IntValue();
		}
		

		
	}
}
