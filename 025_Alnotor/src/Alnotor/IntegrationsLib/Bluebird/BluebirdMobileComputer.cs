/*
 * Describes a handheld with no keyboard, arrows or numeric keys, and creates one scanner and one
 * Bluetooth helper lazily. Its identifier joins Build.Model and a serial read through JNI from a
 * vendor system service, and falls back to "ERRORID" when the serial can't be read.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using SymID = Alnotor.IntegrationsLib.Newland.NewlandApi.SymID;

using Object = Java.Lang.Object;

namespace Alnotor.IntegrationsLib.Bluebird
{
	public class BluebirdMobileComputer : Alnotor.Warehouse.Compact.MobileComputer
	{
		private Context _context;
		private BarcodeScanner _barcodeScanner;
		private BluetoothInterface _bluetoothInterface;

		public BluebirdMobileComputer(Context context)
		{
			_context = context;
		}

		public override bool HasNumericKeyboard
		{
			get { return false; }
		}

		public override bool HasArrows
		{
			get { return false; }
		}

		public override bool HasKeyboard
		{
			get { return false; }
		}

		public override BarcodeScanner Scanner
		{
			// The first read constructs BluebirdScanner, whose constructor registers its receiver
			// and opens the scanner API.
			get { return _barcodeScanner ?? (_barcodeScanner = new BluebirdScanner(_context)); }
		}

		public override BluetoothInterface Bluetooth
		{
			get
			{
				return _bluetoothInterface
					?? (_bluetoothInterface = new BluetoothInterface());
			}
		}

		protected override string GetManufacturer()
		{
			return "Bluebird";
		}

		protected override string GetModelAndCode()
		{
			string serial = "ERRORID";
			try
			{
				// A thrown exception, such as ClassNotFoundException from ForName, or a null
				// result keeps "ERRORID"; model "M1" with serial "S9" gives "M1-S9".
				serial = (GetBluebirdSerial() ?? serial);
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			return Build.Model +  "-" + serial;
		}

		private string GetBluebirdSerial()
		{
			var serviceClass = Java.Lang.Class.ForName("com.bluebird.system.SettingManager");
			var service = _context.GetSystemService(serviceClass);

			if (service != null)
			{
				// Looks up getDeviceSerial, which takes no arguments and returns a String, on the
				// service's runtime class; TransferLocalRef lets GetString free the returned local
				// reference.
				var methodHandle = JNIEnv.GetMethodID(JNIEnv.GetObjectClass(service.Handle), "getDeviceSerial", "()Ljava/lang/String;");
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(service.Handle, methodHandle), JniHandleOwnership.TransferLocalRef);
			}
			else
			{
				Log.Write("SettingManager service not available, couldn't get the serial");
				return null;
			}
		}
	}
}
