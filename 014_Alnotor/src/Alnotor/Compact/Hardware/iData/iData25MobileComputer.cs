/*
 * Adapts an Android handheld to the app's MobileComputer layer. A constructor flag sets whether
 * keyboard, arrow and numeric keys are reported. The scanner and Bluetooth objects are created on
 * the first read of their properties and cached, and Dispose releases and clears them.
 * Manufacturer and model strings come from Android's Build values and are rewritten for the models
 * it recognises.
 */
using System;
using System.Text.RegularExpressions;

using Android.Content;
using Android.OS;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;


namespace Alnotor.Compact.Hardware.iData
{
	public class iData25MobileComputer : MobileComputer
	{
		private bool _hasKeys;
		private readonly Context context;
		private BarcodeScanner scanner;
		private BluetoothInterface bluetooth;

		public iData25MobileComputer(Context context, bool hasKeys = true)
		{
			this.context = context;
			// The same flag answers all three key properties, so a keyless variant is created with
			// false.
			this._hasKeys = hasKeys;
		}

		public override void Dispose()
		{
			if (scanner != null)
			{
				scanner.Dispose();
				// Clearing the field makes a later Scanner read build a new scanner instead of
				// returning a disposed one.
				scanner = null;
			}
			if (bluetooth != null)
			{
				bluetooth.Dispose();
				bluetooth = null;
			}
		}

		public override bool HasKeyboard { get { return _hasKeys; } }

		public override bool HasArrows { get { return _hasKeys; } }
		public override bool HasNumericKeyboard { get { return _hasKeys; } }

		public override BarcodeScanner Scanner
		{
			get
			{
				return scanner ?? (scanner = new iData25Scanner(context));
			}
		}

		public override BluetoothInterface Bluetooth
		{
			get
			{
				return bluetooth ?? (bluetooth = new BluetoothInterface());
			}
		}

		protected override string GetManufacturer()
		{
			// Build.Manufacturer is compared in lower case, so the generic value is replaced
			// whatever its casing.
			if (Build.Manufacturer.ToLower() == "android")
				return "iData";
			return base.GetManufacturer();
		}

		protected override string GetModelAndCode()
		{
			switch (Build.Model.ToLower())
			{
			case "a25":
				// Only leading dashes are dropped, so a device code of "-7A" gives "25-7A".
				return "25-" + GetDeviceCode().TrimStart('-');
			case "idata i3":
				// Every match is removed regardless of case, and any space next to it stays.
				return Regex.Replace(base.GetModelAndCode(), "idata", "", RegexOptions.IgnoreCase);
			case "t3-2":
				return "T3Pro-" + GetDeviceCode().Trim('-');
			default:
				return base.GetModelAndCode();
			}
		}
	}
}
