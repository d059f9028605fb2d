/*
 * Exposes a Java barcode decoder through calls to connect, disconnect, wait for a decode, read the
 * barcode text and code id, cancel, and apply a symbology configuration. Integer results come back
 * as Java.Lang.Integer and are unwrapped through Number.IntValue. The timeout is boxed the same
 * way before it is passed.
 */
using System;
using Android.Runtime;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact.Honeywell
{
	public class Decoder : JavaClassWrapper
	{
		public Decoder() : base() {}
		
		protected override void Initialize() 
		{
			_class = LoadClass("com.honeywell.decodemanager.barcode.Decoder");
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int connectToDecoder() 
		{
			return ((Java.Lang.Number)InvokeMethod().JavaCast<Java.Lang.Integer>()).IntValue();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int disconnectFromDecoder() 
		{
			return ((Java.Lang.Number)InvokeMethod().JavaCast<Java.Lang.Integer>()).IntValue();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int waitForDecode(int nTimeout) 
		{
			// Boxes the timeout into a Java.Lang.Integer before the call. The int returned is
			// whatever the Java method reports.
			return ((Java.Lang.Number)InvokeMethod(new Java.Lang.Integer(nTimeout)).JavaCast<Java.Lang.Integer>()).IntValue();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getBarcodeData() 
		{
			return ((Java.Lang.String)InvokeMethod().JavaCast<Java.Lang.String>()).ToString();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte getBarcodeCodeID() 
		{
			// Java bytes are signed, so the cast to a C# byte shifts negative values up by 256.
			// For example, a returned -1 becomes 255.
			return (byte)((Java.Lang.Number)((Java.Lang.Byte)InvokeMethod().JavaCast<Java.Lang.Byte>())).ByteValue();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void cancelDecode() 
		{
			InvokeMethod();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int setSymbologyConfig(SymbologyConfig symbologyConfig) 
		{
			// Passes the config's Object property, not the wrapper itself. A null symbologyConfig
			// throws NullReferenceException before any Java call is made.
			return ((Java.Lang.Number)InvokeMethod(symbologyConfig.Object).JavaCast<Java.Lang.Integer>()).IntValue();
		}
		


	}
}
