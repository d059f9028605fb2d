/*
 * Adds EAN-13 options for 2-digit and 5-digit addenda, required addenda, the addenda separator and
 * check-digit transmission on top of the base symbology calls. Initialize sets _class to the
 * EAN-13 class and does not call the base version, so _class holds only this class. Each option
 * has a bool overload that boxes the flag and forwards it to a NoInlining Java.Lang.Boolean
 * overload, which calls InvokeMethod.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
	public class SymbologyConfigCodeEan13 : SymbologyConfigBase
	{
		
		protected override void Initialize() 
		{
			_class = LoadClass("com.honeywell.decodemanager.symbologyconfig.SymbologyConfigCodeEan13");
		}
		
		
		public void enableAddenda2Digit(bool fEnable) 
		{
			// Boxing here keeps the Java call in the Boolean overload. The separator, required and
			// check-transmit pairs below follow the same pattern.
			enableAddenda2Digit(new Java.Lang.Boolean(fEnable));	
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableAddenda2Digit(Java.Lang.Boolean jEnable) 
		{
			InvokeMethod(jEnable);
		}
		
		
		public void enableAddenda5Digit(bool fEnable) 
		{
			enableAddenda5Digit(new Java.Lang.Boolean(fEnable));	
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableAddenda5Digit(Java.Lang.Boolean jEnable) 
		{
			InvokeMethod(jEnable);
		}
		
		
		public void enableAddendaRequired(bool fEnable) 
		{
			enableAddendaRequired(new Java.Lang.Boolean(fEnable));	
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableAddendaRequired(Java.Lang.Boolean jEnable) 
		{
			InvokeMethod(jEnable);
		}
		
		
		public void enableAddendaSeparator(bool fEnable) 
		{
			enableAddendaSeparator(new Java.Lang.Boolean(fEnable));	
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableAddendaSeparator(Java.Lang.Boolean jEnable) 
		{
			InvokeMethod(jEnable);
		}
		
		
		public void enableCheckTransmit(bool fEnable) 
		{
			enableCheckTransmit(new Java.Lang.Boolean(fEnable));	
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void enableCheckTransmit(Java.Lang.Boolean jEnable) 
		{
			InvokeMethod(jEnable);
		}
		

	}
}
