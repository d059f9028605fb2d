/*
 * Describes a Poscenter handheld with no keyboard, numeric keys or arrows. It creates its scanner
 * and Bluetooth objects on first access and reuses them. The manufacturer and model strings it
 * reports depend on whether the serial, read once in the constructor, is in PoscenterAxis's lists.
 */
using System;
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Exception = Java.Lang.Exception;

namespace Alnotor.IntegrationsLib.Poscenter {
	public class PoscenterMobileComputer : MobileComputer {
		readonly string _serial;
		
		Context _context;
		BarcodeScanner _barcodeScanner;
		BluetoothInterface _bluetoothInterface;
		
		public PoscenterMobileComputer(Context context) {
			_context = context;
			_serial = GetDeviceCode();
		}

		public override bool HasNumericKeyboard => false;
		
		public override bool HasArrows => false;
		
		public override bool HasKeyboard => false;
		
		public override BarcodeScanner Scanner => _barcodeScanner ?? (_barcodeScanner = new PoscenterScanner(_context));

		public override BluetoothInterface Bluetooth => _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface());

		protected override string GetManufacturer() {
			// Only the first list decides the manufacturer, while GetModelAndCode below also
			// accepts the second list when choosing the SMARTPDA prefix.
			return PoscenterAxis.IsSerialLicenseActive(_serial) ? "SMARTPDA" : "POSCENTER";
		}

		protected override string GetModelAndCode() {
			if (PoscenterAxis.IsSerialLicenseActive(_serial) || PoscenterAxis.IsUnhandledSerialLicenseActive(_serial))
				return "SMARTPDA" + "-" + _serial;

			return Build.Model + "-" + _serial;
		}
	}
}
