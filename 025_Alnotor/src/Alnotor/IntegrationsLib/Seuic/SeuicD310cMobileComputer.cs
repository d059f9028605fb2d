/*
 * Describes Seuic handhelds according to the Android build model. The lower-cased model picks the
 * scanner class and sets whether the device has a keyboard, numeric keys and arrows. It also maps
 * to a marketing name used in the reported model string. The scanner and Bluetooth objects are
 * created on first access and reused. The manufacturer and model strings come from build
 * properties, with a real serial read only on older Android versions.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Java.Lang;
using Exception = System.Exception;

namespace Alnotor.IntegrationsLib.Seuic {
    public class SeuicD310cMobileComputer : MobileComputer {
        readonly Context _context;
        BarcodeScanner _scanner;
        BluetoothInterface _bluetoothInterface;
        readonly string _currentModel;

        bool _hasNumericKeyboard;
        bool _hasArrows;
        bool _hasKeyboard;

        public const string AutoIDQ7_MODEL = "d310c";
        public const string CRUISE_GE2_MODEL = "cruise ge2";
        public const string AUTOID_3P_MODEL = "autoid 3p";
        const string TPC_MANUFACTURER = "T-PC1";
        const string SEUIC = "SEUIC";

        readonly Dictionary<string, string> _marketingModelName;

        public override BarcodeScanner Scanner {
            get {
                // Only d310c gets the D310c scanner; cruise ge2 and every other model, autoid 3p
                // included, get the Cruise GE2 scanner.
                return _scanner ?? (_scanner = _currentModel switch {
                    CRUISE_GE2_MODEL => new SeuicCruiseGE2Scanner(_context),
                    AutoIDQ7_MODEL => new SeuicD310cScanner(_context),
                    _ => new SeuicCruiseGE2Scanner(_context)
                });
            }
        }

        public override bool HasNumericKeyboard {
            get { return _hasNumericKeyboard; }
        }

        public override bool HasKeyboard {
            get { return _hasKeyboard; }
        }

        public override bool HasArrows {
            get { return _hasArrows; }
        }

        public SeuicD310cMobileComputer(Context context) {
            // Stored lower-case so it matches the lower-case model constants used as dictionary
            // keys.
            _currentModel = Build.Model.ToLower();
            _marketingModelName = new Dictionary<string, string> {
                { AutoIDQ7_MODEL, "AutoIDQ7s" },
                { CRUISE_GE2_MODEL, "CRUISEGE2" }
            };

            _context = context;
			
			// autoid 3p gets the same keys as d310c; any unlisted model is treated as having no
			// keyboard, numeric keys or arrows.
			switch (Build.Model.ToLowerInvariant()) {
				case AutoIDQ7_MODEL:
					_hasNumericKeyboard = true;
					_hasKeyboard = true;
					_hasArrows = true;
					break;
				case CRUISE_GE2_MODEL:
					_hasNumericKeyboard = false;
					_hasKeyboard = false;
					_hasArrows = false;
					break;
				case AUTOID_3P_MODEL:
					_hasNumericKeyboard = true;
					_hasKeyboard = true;
					_hasArrows = true;
					break;
				default:
					_hasNumericKeyboard = false;
					_hasKeyboard = false;
					_hasArrows = false;
					break;
			}
        }

        public override BluetoothInterface Bluetooth {
            get {
                if (_bluetoothInterface == null) {
                    _bluetoothInterface = new BluetoothInterface();
                }
                return _bluetoothInterface;
            }
        }

        protected override string GetManufacturer() {
            var detectedManufacturer = Build.Manufacturer;
            // A build manufacturer of T-PC1 is reported as SEUIC; any other value passes through
            // unchanged.
            return detectedManufacturer == TPC_MANUFACTURER ? SEUIC : detectedManufacturer;
        }

        protected override string GetModelAndCode() {
            var code = "ERRORID";
            // Models without a marketing name, such as autoid 3p, use the lower-cased build model
            // as it is.
            var model = _marketingModelName.ContainsKey(_currentModel) ? _marketingModelName[_currentModel] : _currentModel;
            try {
                // The serial is read only below API level 29; from 29 on, a fixed placeholder is
                // used. If reading throws, code keeps ERRORID, giving for example
                // "CRUISEGE2-ERRORID".
                if ((int)Build.VERSION.SdkInt < 29) {
                    code = Build.GetSerial();
                } else {
                    code = "#DEFAULTSERIALNEEDED#";
                }
            }
            catch (Exception e) {
                Log.Write(e);
            }

            return $"{model}-{code}";
        }
    }
}
