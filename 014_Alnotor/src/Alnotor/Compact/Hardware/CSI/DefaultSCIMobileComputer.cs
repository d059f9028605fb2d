/*
 * Represents a CSI handheld computer and configures itself from the device model: the constructor
 * lowercases Build.Model once and uses it to fill three keyboard flags from a fixed table. The
 * same model value chooses the barcode scanner class and rewrites the model part of the string
 * returned by the base GetModelAndCode. The scanner and Bluetooth objects are created the first
 * time they are read and reused afterward. A model missing from the table gets all three keyboard
 * flags false and the default scanner.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Alnotor.Barcoding.Hardware;
using Alnotor.Compact.Hardware.CSI.Scanner;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.CSI
{
    public class DefaultSCIMobileComputer : Warehouse.Compact.MobileComputer
    {
        protected Context _context;
        private bool _hasArrows;
        private bool _hasKeyboard;
        private bool _hasNumericKeyboard;

        protected BarcodeScanner _scanner;

        protected const string MOBY_ONE_BASE_MODEL = "moby_one_base";
        protected const string PDA_MODEL = "pda";
        protected const string A25_MODEL = "a25";
        protected const string MOBY_ONE_MODEL = "moby_one";
        protected const string MOBY_ONE_PRO_MODEL = "moby_one_pro";
        protected const string MOBY_TOUCH_PRO_MODEL = "moby_touch_pro";
        protected const string CSI_MANUFACTURER = "CSI";
        /// <summary>
        /// Holds the lowercased Build.Model, which is the key for the keyboard table, the scanner
        /// switch and the model-code rewrite. All the model constants are lowercase, so every
        /// lookup is an exact, case-sensitive match.
        /// </summary>
        protected readonly string _currentModel;

        /// <summary>
        /// These device IDs replace the model name in GetModelAndCode and keep the mixed case they
        /// are written with here.
        /// </summary>
        private const string DEVICE_ID_MOBYE_ONE_MODEL = "MOBYONE";
        private const string DEVICE_ID_MOBY_ONE_BASE_MODEL = "MOBYONEBASE";
        private const string DEVICE_ID_MOBYE_ONE_PRO_MODEL = "mobyonepro";
        private const string DEVICE_ID_MOBILE_MINI_MODEL = "mobilemini";
        private const string DEVICE_ID_MOBY_TOUCH_PRO_MODEL = "mobytouchpro";

        private BarcodeScanner _barcodeScanner;
        private BluetoothInterface _bluetoothInterface;

        /// <summary>
        /// Gives the arrows, keyboard and numeric-keyboard flags for each known model. For example,
        /// "a25" has no arrows but does have a keyboard, and "moby_touch_pro" has none of the
        /// three.
        /// </summary>
        private readonly Dictionary<string, KeyboardModel> _devicesWithKeyboardFields = new Dictionary<string, KeyboardModel>
        {
            { PDA_MODEL, new KeyboardModel(true, true, true) },
            { MOBY_ONE_BASE_MODEL, new KeyboardModel(true, true, true) },
            { MOBY_ONE_MODEL, new KeyboardModel(true, true, true) },
            { MOBY_ONE_PRO_MODEL, new KeyboardModel(true, true, true) },
            { MOBY_TOUCH_PRO_MODEL, new KeyboardModel(hasArrows: false, hasKeyboard: false, hasNumericKeyboard: false) },
            { A25_MODEL, new KeyboardModel(hasArrows: false, hasKeyboard: true, hasNumericKeyboard: true) },
        };

        public DefaultSCIMobileComputer(Context context)
        {
            _context = context;
            // Lowercasing means a device that reports "A25" still matches A25_MODEL.
            _currentModel = Build.Model.ToLowerInvariant();
            // This call depends on _currentModel, so it has to stay after the assignment above.
            TryInitializeKeyboardFields();
        }
        

        public override bool HasArrows => _hasArrows;

        public override bool HasKeyboard => _hasKeyboard;

        public override bool HasNumericKeyboard => _hasNumericKeyboard;

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // The interface is built on first access, and later reads return the same
                // instance.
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
                if (_barcodeScanner == null)
                {
                    // Only "a25" and the four keyboard models listed below get special scanners.
                    // Any other model, including "moby_touch_pro", falls through to
                    // DefaultCSIBarcodeScanner.
                    switch (_currentModel)
                    {
                        case A25_MODEL:
                            _barcodeScanner = new A25Scanner(_context);
                            break;
                        case PDA_MODEL:
                        case MOBY_ONE_BASE_MODEL:
                        case MOBY_ONE_MODEL:
                        case MOBY_ONE_PRO_MODEL:
                            _barcodeScanner = new CSIMobileOneScanner(_context);
                            break;
                        default:
                            _barcodeScanner = new DefaultCSIBarcodeScanner(_context);
                            break;
                    }
                }
                return _barcodeScanner;
            }
        }

        protected override string GetManufacturer()
        {
            return CSI_MANUFACTURER;
        }

        /// <summary>
        /// Заменяет модель устройства в строке модели на идентификатор устройства.
        /// </summary>
        protected override string GetModelAndCode()
        {
            // The replacement ignores case, so if the base string contains "A25" and the model is
            // a25, that text becomes "mobilemini". If the base string does not contain the model
            // name, it comes back unchanged.
            string defaultModelAndCode = base.GetModelAndCode();
            switch (_currentModel)
            {
                case A25_MODEL:
                    return defaultModelAndCode.Replace(A25_MODEL, DEVICE_ID_MOBILE_MINI_MODEL, StringComparison.OrdinalIgnoreCase);
                case MOBY_ONE_MODEL:
                    return defaultModelAndCode.Replace(MOBY_ONE_MODEL, DEVICE_ID_MOBYE_ONE_MODEL, StringComparison.OrdinalIgnoreCase);
                case MOBY_ONE_BASE_MODEL:
                    return defaultModelAndCode.Replace(MOBY_ONE_BASE_MODEL, DEVICE_ID_MOBY_ONE_BASE_MODEL, StringComparison.OrdinalIgnoreCase);
                case MOBY_ONE_PRO_MODEL:
                    return defaultModelAndCode.Replace(MOBY_ONE_PRO_MODEL, DEVICE_ID_MOBYE_ONE_PRO_MODEL, StringComparison.OrdinalIgnoreCase);
                case MOBY_TOUCH_PRO_MODEL:
                    return defaultModelAndCode.Replace(MOBY_TOUCH_PRO_MODEL, DEVICE_ID_MOBY_TOUCH_PRO_MODEL, StringComparison.OrdinalIgnoreCase);
                // "pda" and any unlisted model have no device ID, so the base string is returned
                // as it is.
                default:
                    return defaultModelAndCode;
            }
        }

        private void TryInitializeKeyboardFields()
        {
            // For an unknown model the method returns early, and the three flags keep their
            // default value of false.
            if (!_devicesWithKeyboardFields.ContainsKey(_currentModel)) return ;
            var keyboardModel = _devicesWithKeyboardFields[_currentModel];
            _hasArrows = keyboardModel.HasArrows;
            _hasKeyboard = keyboardModel.HasKeyboard;
            _hasNumericKeyboard = keyboardModel.HasNumericKeyboard;
        }
    }
}
