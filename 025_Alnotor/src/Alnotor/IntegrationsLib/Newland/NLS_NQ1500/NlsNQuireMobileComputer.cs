/*
 * Describes a Newland price-checker device. It owns a non-hardware scanner and creates its
 * Bluetooth interface only when first requested. Its device code is the model name plus a number
 * taken from the system serial.
 */
namespace Alnotor.IntegrationsLib.Newland.NLS_NQ1500
{
    using Alnotor.Warehouse.Compact;
    using Alnotor.Warehouse.Compact.Bluetooth;

    using Android.Content;
    using Android.OS;

    using System.Text.RegularExpressions;

    public class NlsNQuireMobileComputer : MobileComputer
    {
        private Context _context;
        private NlsNQuireScanner _scanner;
        private BluetoothInterface _bluetooth;

        public NlsNQuireMobileComputer(Context context)
        {
            Log.LogCat("NQ1500MobileComputer", "integration", Log.LogType.Warn);
            _context = context;
            _scanner = new NlsNQuireScanner(context);
        }

        public override bool IsHardwareScanner
        {
            get
            {
                // This device reports itself as a price checker, not as a hardware-scanner device.
                return false;
            }
        }

        public override bool IsPriceChecker { get { return true; } }

        public override BarcodeScanner Scanner { get { return _scanner; } }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Created on first access and reused until Dispose.
                if (_bluetooth == null)
                {
                    _bluetooth = new BluetoothInterface();
                }

               return _bluetooth;
            }
        }

        protected override string GetManufacturer()
        {
            return "Newland";
        }

        protected override string GetModelAndCode()
        {
            // Example: with model "AB-C" and serial "NQuire1500PT293", the model becomes
            // "ABC1500", the "NQuire1500" prefix is removed from the serial, and the result is
            // "ABC1500-PT293".
            var model = Build.Model.ToUpper();
            model = model.Replace("-", "");
            var serial = base.GetSerialAsSystemProperty();

            if (serial == null)
            {
                // A null serial becomes a placeholder. It does not match the regex, so no number
                // is appended and the serial is not trimmed.
                serial = "#DEFAULTSERIALNEEDED#";
            }

            var modelNumber = GetModelNumberFromSerial(serial);

            model += modelNumber;

            var nQuireModelNumber = "NQuire" + modelNumber;

            if (serial.StartsWith(nQuireModelNumber))
            {
                serial = serial.Substring(nQuireModelNumber.Length);
            }

            Log.LogCat("GetModelAndCode 2" + model + "-" + serial, "integration", Log.LogType.Warn);
            
            return model + "-" + serial;
        }

        private string GetModelNumberFromSerial(string serial)
        {
            // Needs at least one non-digit after the digits, so a serial that ends right after the
            // number, such as "NQuire1500", yields "".
            var regexStr = @"NQuire(\d+)\D";//NQuire1500PT293-->1500
            var regex = new Regex(regexStr);
            var match = regex.Match(serial);

            if (match.Success)
            {
                return match.Groups[1].Value;
            }

            return "";

        }

        public override void Dispose()
        {
            // The scanner and Bluetooth interface are released and cleared before the base dispose
            // runs.
            if (_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }

            if (_bluetooth != null)
            {
                _bluetooth.Dispose();
                _bluetooth = null;
            }
            
            base.Dispose();
        }

    }
}
