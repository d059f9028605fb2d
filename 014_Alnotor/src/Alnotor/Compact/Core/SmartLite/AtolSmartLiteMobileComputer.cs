/*
 * Describes the Atol SMART.Lite handheld: it creates the scanner through an overridable factory
 * and the Bluetooth interface lazily on first access, reports keyboard, arrows and numeric keys as
 * present, and builds a serial-based device ID for one model.
 */
using System;
using Android.OS;
using Android.Content;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.DeviceDependency;

namespace Alnotor.Compact.Core.SmartLite
{
	/// <summary>
	/// Атол SMART.Lite
	/// </summary>
	public class AtolSmartLiteMobileComputer : MobileComputer
	{
		private BarcodeScanner _scanner;
		private Context _context;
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
					_scanner = CreateScannerInternal(_context);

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
			get { return true; }
		}

		public override bool HasArrows
		{
			get { return true; }
		}

		public override bool HasNumericKeyboard
		{
			get { return true; }
		}

		protected override string GetModelAndCode()
		{
			// Example: model "Smart.Slim Plus" with serial "X1" loses its spaces, then
			// "Smart.SlimPlus" is replaced, giving "SlimPlus-X1"; the replace is case-sensitive,
			// and an empty serial falls back to the base ID.
			if (global::Android.OS.Build.Model.ToLower() == "smart.slim plus")
			{
				string serial = SystemProperties.GetProp("ro.product.serial");
				if (string.IsNullOrEmpty(serial))
					return base.GetModelAndCode();
				else
					return global::Android.OS.Build.Model.Trim().Trim('\x0').Replace(" ", "").Replace("Smart.SlimPlus", "SlimPlus") + "-" + serial;
			}

			return base.GetModelAndCode();
		}
	}
}
