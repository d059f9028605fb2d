/*
 * Device profile for a family of handhelds told apart by Build.Model. The constructor looks up
 * keyboard capabilities once in a model table, and models without an entry report no arrows or
 * keyboards. The scanner is created on first access: RalsaNoScannerWithBarcodeTypeUsage for models
 * listed in _deviceWichSupportWorkWithBarcodeType, RalsaNoScanner otherwise. Dispose releases the
 * scanner. Manufacturer and model strings are normalised: the DSIC_MANUFACTURER value maps to
 * MOBILE_BASE_MANUFACTURER, and the DS5A_MODEL model reports as DS5_MODEL.
 */
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Text;

using Alnotor.Hardware;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

using Alnotor.Barcoding.Hardware;

using System.Collections.Generic;


namespace Alnotor.Compact.Hardware.Ralsano
{
    public class CommonRalsaNoMobileComputer : MobileComputer
    {
        /// <summary>
        /// Stay false unless TryInitializeKeyboardFields finds the model in
        /// devicesWithKeyboardFields.
        /// </summary>
        private bool _hasArrows;
        private bool _hasKeyboard;
        private bool _hasNumericKeyboard;

        private Context _context;

        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetoothInterface;

        //Platform
        const string MOBILE_BASE_MANUFACTURER = "RALSANO";
        const string DSIC_MANUFACTURER = "dsic";
        const string DS5_MODEL = "ds5";
        const string DS5A_MODEL = "ds5a";
        const string DS70_MODEL = "ds70";
        const string DS9_MODEL = "ds9";
        const string DS2_MODEL = "ds2";
        const string DS4A_MODEL = "ds4a";

        /// <summary>
        /// Models that get the scanner class with barcode-type support. All other models use
        /// RalsaNoScanner.
        /// </summary>
        List<string> _deviceWichSupportWorkWithBarcodeType = new List<string>() {
            DS5A_MODEL,
            DS4A_MODEL,
            DS70_MODEL
        };


        public CommonRalsaNoMobileComputer(Context context)
        {
            _context = context;
            TryInitializeKeyboardFields();
        }

        public override bool HasArrows { get { return _hasArrows; } }
        public override bool HasKeyboard { get { return _hasKeyboard; } }
        public override bool HasNumericKeyboard { get { return _hasNumericKeyboard; } }


        public override BluetoothInterface Bluetooth { get { return _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface()); } }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    // Matching is case-insensitive because the model is lower-cased and the list
                    // holds lower-case names.
                    if (_deviceWichSupportWorkWithBarcodeType.Contains(Build.Model.ToLowerInvariant()))
                        _scanner = new RalsaNoScannerWithBarcodeTypeUsage(_context);
                    else
                        _scanner = new RalsaNoScanner(_context);
                }

                // After Dispose the field is null again, so the next access builds a fresh
                // scanner.
                return _scanner;
            }
        }

        public override ScreenOrientation? PreferredScreenOrientation { get { return ScreenOrientation.Portrait; } }

        /// <summary>
        /// Builds a new dictionary on every get; keys are lower-case model names, each mapped to
        /// that model's KeyboardModel.
        /// </summary>
        protected IReadOnlyDictionary<string, KeyboardModel> devicesWithKeyboardFields
        {
            get
            {
                var dict = new Dictionary<string, KeyboardModel>();
                dict.Add(DS5A_MODEL, new KeyboardModel(true, true, true));
                dict.Add(DS5_MODEL, new KeyboardModel(true, true, true));
                dict.Add(DS70_MODEL, new KeyboardModel(false, false, false));
                dict.Add(DS9_MODEL, new KeyboardModel(false, true, false));
                dict.Add(DS2_MODEL, new KeyboardModel(false, false, false));
                dict.Add(DS4A_MODEL, new KeyboardModel(true, true, true));

                return dict;
            }
        }


        /// <summary>
        /// The field is cleared after disposing, so a second Dispose does not dispose the scanner
        /// again.
        /// </summary>
        public override void Dispose()
        {
            if(_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }

            base.Dispose();
        }

        protected override string GetManufacturer()
        {
            // Devices reporting "dsic" are reported as RALSANO; all others use the base value.
            if (Build.Manufacturer.ToLowerInvariant().Equals(DSIC_MANUFACTURER))
            {
                return MOBILE_BASE_MANUFACTURER;
            }

            return base.GetManufacturer();
        }

        protected override string GetHardwareModel()
        {
            // Example: a model of "DS5A" lower-cases to DS5A_MODEL and is reported as "DS5", so
            // both variants share one hardware model name.
            if (Build.Model.ToLowerInvariant().Equals(DS5A_MODEL))
            {
                return DS5_MODEL.ToUpperInvariant();
            }

            return base.GetHardwareModel();
        }

        private void TryInitializeKeyboardFields()
        {
            // Looks up the lower-cased model: "DS9" matches the ds9 entry, while an unknown model
            // leaves all three fields false.
            if (devicesWithKeyboardFields.ContainsKey(Build.Model.ToLowerInvariant()))
            {
                var deviceKeyboardDescription = devicesWithKeyboardFields[Build.Model.ToLowerInvariant()];
                _hasArrows = deviceKeyboardDescription.HasArrows;
                _hasKeyboard = deviceKeyboardDescription.HasKeyboard;
                _hasNumericKeyboard = deviceKeyboardDescription.HasNumericKeyboard;
            }
        }
    }
}
