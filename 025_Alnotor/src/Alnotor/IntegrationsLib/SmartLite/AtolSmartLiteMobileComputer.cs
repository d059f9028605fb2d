/*
 * Describes a device with a hardware keyboard, arrows and numeric keys, and lazily creates and
 * keeps its scanner and Bluetooth helper. Scanner calls the virtual CreateScannerInternal once, so
 * a subclass can supply a different scanner. The model and manufacturer strings come from the base
 * implementation except for two models, which are matched case-insensitively.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Android.Content.Res;
using Alnotor.Warehouse.Compact.DeviceDependency;
using Alnotor.Warehouse.Compact.Bluetooth;
using Android.Views;

namespace Alnotor.IntegrationsLib.SmartLite
{
	public class AtolSmartLiteMobileComputer : MobileComputer
	{
		private BarcodeScanner _scanner;
		private Context _context;
		private const string ATOL_SMART = "ATOLSMART";
		private BluetoothInterface _bluetooth;

		public AtolSmartLiteMobileComputer(Context context)
		{
			_context = context;
		}

		public override BarcodeScanner Scanner
		{
			get
			{
				if (_scanner == null)
				{
					_scanner = CreateScannerInternal(_context);
				}
				return _scanner;
			}
		}

		protected virtual BarcodeScanner CreateScannerInternal(Context context)
		{
			return new AtolSmartLiteScanner(context);
		}

		public override BluetoothInterface Bluetooth
		{
			get
			{
				if (_bluetooth == null)
				{
					_bluetooth = new BluetoothInterface();
				}
				return _bluetooth;
			}
		}

		public override bool HasKeyboard
		{
			get
			{
				return true;
			}
		}

		public override bool HasArrows
		{
			get
			{
				return true;
			}
		}

		public override bool HasNumericKeyboard
		{
			get { return true; }
		}

		protected override string GetModelAndCode()
		{
			if (Build.Model.ToLower() == "smart.slim plus")
			{
				// Reads the Android system property; if it is empty or missing, the base
				// identifier is used.
				string baseIdProp = SystemProperties.GetProp("ro.product.serial");
				if (string.IsNullOrEmpty(baseIdProp))
				{
					return base.GetModelAndCode();
				}
				// Model "Smart.Slim Plus" is trimmed of spaces and NULs, giving "Smart.SlimPlus"
				// and then "SlimPlus"; with serial "A1" the result is "SlimPlus-A1".
				return Build.Model.Trim().Trim('\0').Replace(" ", "").Replace("Smart.SlimPlus", "SlimPlus") + "-" + baseIdProp;
			}

			return base.GetModelAndCode();
		}

		protected override string GetManufacturer()
		{
			// ToLower lets "F72I" match as well, and ATOL_SMART is returned.
			if (Build.Model.ToLower().Equals("f72i"))
			{
				return ATOL_SMART;
			}
			return base.GetManufacturer();
		}
	}
}
