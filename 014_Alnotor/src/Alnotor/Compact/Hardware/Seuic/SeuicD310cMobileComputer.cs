/*
 * Describes a Seuic handheld whose scanner class is chosen from the lower-cased Android model
 * name. The constructor reads the model once. The Scanner getter then builds and caches the
 * matching scanner, and GetModelAndCode joins a display name for the model with the device serial.
 * The Bluetooth interface is created lazily on first access.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Build = Android.OS.Build;

namespace Alnotor.Compact.Hardware.Seuic
{
    public class SeuicD310cMobileComputer : MobileComputer
    {
        private readonly Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetoothInterface;
        private readonly string _currentModel;
        private readonly bool _hasNumericKeyboard;
        private readonly bool _hasArrows;
        private readonly bool _hasKeyboard;

        public const string AutoIDQ7_MODEL = "d310c";
        public const string CRUISE_GE2_MODEL = "cruise ge2";

        /// <summary>
        /// Keyed by the lower-cased model name. A model not listed here keeps its raw lower-cased
        /// name in GetModelAndCode.
        /// </summary>
        private readonly Dictionary<string, string> _marketingModelName = new Dictionary<string, string>()
        {
            {AutoIDQ7_MODEL, "AutoIDQ7s"}, {CRUISE_GE2_MODEL, "CRUISEGE2"}
        };

        public override BarcodeScanner Scanner
        {
            get
            {
                // Built on first access and reused afterwards. Only "d310c" gets
                // SeuicD310cScanner; "cruise ge2" and every unlisted model get
                // SeuicCruiseGE2Scanner.
                if (_scanner == null)
                {
                    BarcodeScanner scanner;
                    switch (_currentModel)
                    {
                        case CRUISE_GE2_MODEL:
                            scanner = new SeuicCruiseGE2Scanner(this._context);
                            break;
                        case AutoIDQ7_MODEL:
                            scanner = new SeuicD310cScanner(this._context);
                            break;
                        default:
                            scanner = new SeuicCruiseGE2Scanner(this._context);
                            break;
                    }
                    _scanner = scanner;
                }
                return _scanner;
            }
        }

        public override bool HasNumericKeyboard => _hasNumericKeyboard;

        public override bool HasKeyboard => _hasKeyboard;

        public override bool HasArrows => _hasArrows;

        public SeuicD310cMobileComputer(Context context, bool hasNumericKeyboard = false, bool hasKeyboard = false, bool hasArrows = false)
        {
            // Lower-cased so that a model reported as "Cruise GE2" matches CRUISE_GE2_MODEL.
            _currentModel = Build.Model.ToLower();
            
            _context = context;
            _hasNumericKeyboard = hasNumericKeyboard;
            _hasKeyboard = hasKeyboard;
            _hasArrows = hasArrows;
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetoothInterface == null) _bluetoothInterface = new BluetoothInterface();
                return _bluetoothInterface;
            }
        }

        protected override string GetManufacturer()
        {
            return Build.Manufacturer;
        }

        protected override string GetModelAndCode()
        {
            string code = "ERRORID";
            // For example, model "d310c" on SDK 28 gives "AutoIDQ7s-" followed by the serial. On
            // SDK 29 or later it gives "AutoIDQ7s-#DEFAULTSERIALNEEDED#". An unlisted model "x1"
            // gives "x1-" followed by the code.
            string modelName = _marketingModelName.ContainsKey(_currentModel) ? _marketingModelName[_currentModel] : _currentModel;
            try
            {
                // Build.GetSerial is called only below SDK 29. If it throws, the exception is
                // logged and the code stays "ERRORID".
                if ((int)Build.VERSION.SdkInt < 29)
                {
                    code = Build.GetSerial();
                }
                else
                {
                    code = "#DEFAULTSERIALNEEDED#";
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            return modelName + "-" + code;
        }
    }
}
