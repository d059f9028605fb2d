/*
 * Describes a Meferi handheld to the rest of the app. The constructor uppercases the build model
 * and looks it up in a table of known models to set the arrow, keyboard and numeric-keyboard
 * flags. It then creates the SDK device manager and a Meferi barcode scanner. GetModelAndCode
 * builds the device identifier in one of two ways, depending on whether MeferiAxis reports a
 * licence for the device code. Only the ME74 gets a keyboard processor, and it passes each key
 * event through unchanged.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Com.Meferi.Sdk;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Compact.Hardware.Meferi
{
    public class DefaultMeferiMobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        private readonly Context _context;

        protected BluetoothInterface _bluetoothInterface;
        protected DeviceManager _deviceManager;
        protected BarcodeScanner _scanner;

        private bool _hasArrows;
        private bool _hasKeyboard;
        private bool _hasNumericKeyboard;

        private readonly string _currentModel;
        private readonly Func<KeyEvent, IEnumerable<KeyEvent>> _keyboardProcessor;

        protected const string ME30K = "ME30K";
        protected const string ME40K = "ME40K";
        protected const string ME74 = "ME74";

        protected const string ME61 = "ME61";
        protected const string ME65 = "ME65";

        /// <summary>
        /// The lookup ignores case. A model missing from the table leaves all three flags at their
        /// default of false. ME61 and ME65 give the same flags as an unknown model, but their
        /// entries still supply the DeviceName used in GetModelAndCode.
        /// </summary>
        protected Dictionary<string, MeferiDeviceParameters> _meferiUnifiedConstantsKit = new Dictionary<string, MeferiDeviceParameters>
        (StringComparer.OrdinalIgnoreCase)
        {
            { ME30K, new MeferiDeviceParameters(ME30K, true, true, true) },
            { ME40K, new MeferiDeviceParameters(ME40K, true, true, true) },
            { ME74, new MeferiDeviceParameters(ME74, true, true, true) },
            { ME61, new MeferiDeviceParameters(ME61, false, false, false) },
            { ME65, new MeferiDeviceParameters(ME65, false, false, false) }
        };

        /// <summary>
        /// Set once in the constructor. When true, GetModelAndCode keeps the model-plus-device-code
        /// format instead of the table name plus the device manager id.
        /// </summary>
        protected bool keepOldAxi;

        public DefaultMeferiMobileComputer(Context context)
        {
            // The table lookup ignores case anyway, so the uppercasing matters mainly for the
            // exact == ME74 comparison further down.
            _currentModel = Build.Model.ToUpperInvariant();
            // This can run before _context is assigned because it reads only _currentModel and the
            // table, and field initializers fill the table before the constructor body runs.
            SetModelParameters();

            _context = context;
            keepOldAxi = MeferiAxis.AxiHasLicense(GetDeviceCode());

            _deviceManager = new DeviceManager();

            if (_scanner == null)
            {
                _scanner = new MeferiBarcodeScanner(_context);
            }

            if (_currentModel == ME74)
            {
                // Repeat(inputEvent, 1) yields a one-item sequence holding the same event. No
                // other model assigns the processor.
                _keyboardProcessor = inputEvent => Enumerable.Repeat(inputEvent, 1);
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Created on first access and then reused for every later call.
                return _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface());
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // If no scanner was set, a NullScanner is created and kept, so callers never get
                // null.
                return _scanner ?? (_scanner = new NullScanner());
            }
        }

        public override bool HasArrows
        {
            get
            {
                return _hasArrows;
            }
        }

        public override bool HasKeyboard
        {
            get
            {
                return _hasKeyboard;
            }
        }

        public override bool HasNumericKeyboard
        {
            get
            {
                return _hasNumericKeyboard;
            }
        }

        protected override string GetManufacturer()
        {
            return "Meferi";
        }

        /// <summary>
        /// With keepOldAxi false, a model reported as "me40k" becomes "ME40K", matches the table,
        /// and yields "ME40K-" followed by DeviceId. An unknown model yields its uppercased name
        /// instead. If anything throws, the raw model plus "-ERRORID" is returned.
        /// </summary>
        protected override string GetModelAndCode()
        {
            try
            {
                var code = GetDeviceCode();
                if (keepOldAxi)
                {
                    return Build.Model + "-" + code;
                }
                var deviceName = _currentModel;
                if (_meferiUnifiedConstantsKit.ContainsKey(_currentModel))
                {
                    deviceName = _meferiUnifiedConstantsKit[_currentModel].DeviceName;
                }

                return deviceName + "-" + _deviceManager.DeviceId;
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex);
                return Build.Model + "-" + "ERRORID";
            }
        }

        private void SetModelParameters()
        {
            try
            {
                if (_meferiUnifiedConstantsKit.ContainsKey(_currentModel))
                {
                    var parameters = _meferiUnifiedConstantsKit[_currentModel];
                    _hasArrows = parameters.HasArrows;
                    _hasKeyboard = parameters.HasKeyboard;
                    _hasNumericKeyboard = parameters.HasNumericKeyboard;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Returns null for every model except the ME74, so callers must handle a null sequence.
        /// </summary>
        IEnumerable<KeyEvent> IHasKeyboardProcessingStrategy.GetActualEvents(KeyEvent inputEvent)
        {
            return _keyboardProcessor?.Invoke(inputEvent);
        }
    }
}
