/*
 * Adapts a keyless Android handheld to the app's MobileComputer layer. All three key properties
 * report false. The scanner and Bluetooth objects are created on first read and cached until
 * Dispose releases and clears them. The model string is computed once, with the vendor word
 * removed from the base value.
 */
using System;
using System.Text.RegularExpressions;

using Android.Content;
using Android.OS;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

using Console = Alnotor.Warehouse.Compact.MyLogger;

using Alnotor.Compact.Hardware.iData.T1;

namespace Alnotor.Compact.Hardware.iData
{
	public class iDataT1MobileComputer : MobileComputer
	{
		private readonly Context context;
		private BarcodeScanner scanner;
		private BluetoothInterface bluetooth;
		private string modelAndCode;

		public iDataT1MobileComputer(Context context)
		{
			this.context = context;
		}

		public override void Dispose()
		{
			if (scanner != null)
			{
				scanner.Dispose();
				scanner = null;
			}
			if (bluetooth != null)
			{
				bluetooth.Dispose();
				bluetooth = null;
			}
		}

		public override bool HasKeyboard { get { return false; } }

		public override bool HasArrows { get { return false; } }
		public override bool HasNumericKeyboard { get { return false; } }

		public override BarcodeScanner Scanner
		{
			get
			{
				// The scanner gets the context stored by the constructor, and repeated reads share
				// one instance.
				return scanner ?? (scanner = new iDataT1MobileScanner(context));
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
			// The result is cached on the first call. The replace removes every match regardless
			// of case, so a space next to the removed word can remain.
			if (modelAndCode == null)
				modelAndCode = Regex.Replace(base.GetModelAndCode(), "iData", "", RegexOptions.IgnoreCase);

			return modelAndCode;
		}
	}
}
