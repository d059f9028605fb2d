/*
 * Describes a Newland handheld to the shared mobile-computer layer. It reports no hardware scanner
 * but does report a price checker. It hands out an intent-driven scanner built at construction and
 * a Bluetooth interface built on first use, and forms its identity from the device model and the
 * system serial. Dispose releases both parts before the base class.
 */
using System;
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Newland.NLS_NQ1500
{
    public class NQ1500MobileComputer : MobileComputer
    {
        private Context _context;
        private NQ1500Scanner _scanner;
		private BluetoothInterface _bluetooth;
		public NQ1500MobileComputer(Context context)
		{
			Log.LogCat("NQ1500MobileComputer", "integration", Log.LogType.Debug);
			this._context = context;
			this._scanner = new NQ1500Scanner(context);
		}

		public override Boolean IsHardwareScanner
		{
			get
			{
				return false;
			}
		}

		public override Boolean IsPriceChecker
		{
			get
			{
				return true;
			}
		}

		public override BarcodeScanner Scanner
		{
			get
			{
				return _scanner;
			}
		}

		public override BluetoothInterface Bluetooth
		{
			get
			{
				// Created lazily, so the interface exists only once a caller asks for it; Dispose
				// clears it again.
				if (_bluetooth == null)
				{
					_bluetooth = new BluetoothInterface();
				}

				return _bluetooth;
			}
		}

		protected override String GetManufacturer()
		{
			return "Newland";
		}

        protected override String GetModelAndCode()
        {
            // Example: model "ab-c" becomes "AB-C1500", then "ABC1500"; with serial "NQuire1500X9"
            // the prefix is cut and the result is "ABC1500-X9".
            String model = Build.Model.ToUpper();
            model += "1500";
            model = model.Replace("-", "");
            
            String serial = this.GetSerialAsSystemProperty();
            if (serial == null)
                serial = "#DEFAULTSERIALNEEDED#";
            if (serial.StartsWith("NQuire1500"))
                serial = serial.Substring(10);
            Log.LogCat("GetModelAndCode 2" + model + "-" + serial, "integration", Log.LogType.Debug);
            return model + "-" + serial;
        }
        
        public override void Dispose()
        {
            // Each field is nulled after disposal so a repeated Dispose call skips it.
            if(_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }
            
            if(_bluetooth != null)
            {
                _bluetooth.Dispose();
                _bluetooth = null;
            }
            
            base.Dispose();
        }
    }
}
