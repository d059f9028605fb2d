/*
 * Wraps the Java SymbologyConfigs class. addSymbologyConfig passes a config's Object property to
 * Java and returns Java's Boolean result as a C# bool.
 */
using System;
using Android.Runtime;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
	public class SymbologyConfigs : JavaClassWrapper
	{
		


		protected override void Initialize() 
		{
			_class = LoadClass("com.honeywell.decodemanager.SymbologyConfigs");
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool addSymbologyConfig(SymbologyConfigBase scb) 
		{
			return ((Java.Lang.Boolean)InvokeMethod(scb.Object).JavaCast<Java.Lang.Boolean>()).BooleanValue();	
		}
		
		
		

		
	}
}
