/*
 * Describes the whole family of Ralsano/DSIC handheld devices in one class, choosing behaviour
 * from the lower-cased Android build model. The constructor looks the model up in a table of
 * keyboard capabilities and copies the three flags into fields; unknown models keep all three
 * false. The Scanner property creates one of two scanner classes on first use: models on the
 * barcode-type list get the subclass that can switch symbologies. The Bluetooth interface is also
 * created on first use. Dispose releases the scanner before the base cleanup. The manufacturer and
 * model strings reported to the rest of the app are rewritten for DSIC hardware and for the DS5A
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Content.PM;
using Android.OS;

using Alnotor.Barcoding.Hardware;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Ralsano
{
    public class CommonRalsaNoMobileComputer : MobileComputer
    {
        private const string DS5_MODEL = "ds5";
        private const string DS5A_MODEL = "ds5a";
        private const string DS70_MODEL = "ds70";
        private const string DS9_MODEL = "ds9";
        private const string DS2_MODEL = "ds2";
        private const string DS4A_MODEL = "ds4a";

        private bool _hasArrows = false;
        private bool _hasKeyboard = false;
        private bool _hasNumericKeyboard = false;
        
        private Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetoothInterface;

        private const string MOBILE_BASE_MANUFACTURER = "RALSANO";
        private const string DSIC_MANUFACTURER = "dsic";

        /// <summary>
        /// Lower-cased build models that get RalsaNoScannerWithBarcodeTypeUsage. Any other model,
        /// including DS5, DS9 and DS2, gets the plain RalsaNoScanner.
        /// </summary>
        private List<string> _deviceWichSupportWorkWithBarcodeType = new List<string> { DS5A_MODEL, DS4A_MODEL, DS70_MODEL };

        public CommonRalsaNoMobileComputer(Context context)
        {
            _context = context;
            // The flags are set once, here. They depend only on Build.Model, which does not change
            // while the process runs.
            TryInitializeKeyboardFields();
        }

        public override bool HasArrows
        {
            get { return _hasArrows; }
        }

        public override bool HasKeyboard
        {
            get { return _hasKeyboard; }
        }

        public override bool HasNumericKeyboard
        {
            get { return _hasNumericKeyboard; }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // The interface is created on first request and the same instance is returned
                // afterwards.
                if (_bluetoothInterface == null)
                {
                    _bluetoothInterface = new BluetoothInterface();
                }

                return _bluetoothInterface;
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    //DS5A - need to use specific work with Skaner
                    if (_deviceWichSupportWorkWithBarcodeType.Contains(Build.Model.ToLowerInvariant()))
                    {
                        // Build.Model is lower-cased before the lookup, so a device reporting
                        // "DS5A" matches "ds5a" and gets this scanner.
                        _scanner = new RalsaNoScannerWithBarcodeTypeUsage(_context);
                    }
                    else
                    {
                        _scanner = new RalsaNoScanner(_context);
                    }
                }

                return _scanner;
            }
        }

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

        /// <summary>
        /// A new dictionary is built on every read of this property. The keys are the lower-case
        /// model constants, so callers must lower-case the model before looking it up.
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
        /// The scanner is disposed and the field cleared. A later read of Scanner after this would
        /// create a new scanner.
        /// </summary>
        public override void Dispose()
        {
            if (_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// The manufacturer string is lower-cased before the comparison, so "DSIC" and "dsic" both
        /// match.
        /// </summary>
        protected override string GetManufacturer()
        {
            // Devices that report "dsic" as manufacturer are presented under the RALSANO name.
            if (Build.Manufacturer.ToLowerInvariant().Equals(DSIC_MANUFACTURER))
            {
                return MOBILE_BASE_MANUFACTURER;
            }

            return base.GetManufacturer();
        }

        protected override string GetHardwareModel()
        {
            // DS5A hardware is reported with the model name "DS5". Every other model uses the base
            // result.
            if (Build.Model.ToLowerInvariant().Equals(DS5A_MODEL))
            {
                return "DS5";
            }

            return base.GetHardwareModel();
        }

        private void TryInitializeKeyboardFields()
        {
            // Two dictionaries are built here, one for ContainsKey and one for the indexer. A
            // model missing from the table leaves _hasArrows, _hasKeyboard and _hasNumericKeyboard
            // at their false defaults.
            if (devicesWithKeyboardFields.ContainsKey(Build.Model.ToLowerInvariant()))
            {
                var model = devicesWithKeyboardFields[Build.Model.ToLowerInvariant()];
                _hasArrows = model.HasArrows;
                _hasKeyboard = model.HasKeyboard;
                _hasNumericKeyboard = model.HasNumericKeyboard;
            }
        }
    }
}
