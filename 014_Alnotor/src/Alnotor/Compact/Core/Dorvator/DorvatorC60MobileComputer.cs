/*
 * Models Dorvator C60-family devices. The caller passes in the keyboard capabilities, and the
 * reported manufacturer and model identifier depend on Build.Model, read once and upper-cased in
 * the constructor. Two tables map model strings to marketing manufacturer and model names.
 * GetModelAndCode tries, in order: a marketing name plus device code, the base identifier on
 * Android below Q, then a per-model serial source. The scanner is created eagerly, while Bluetooth
 * and the RFID availability result are produced on first use and cached.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Alnotor.Compact.Hardware.DorvaTor;
using Alnotor.Compact.Hardware.DorvaTor.ScannerImpl;
using MelleVia;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Dorvator
{
    public class DorvatorC60MobileComputer : MobileComputer
    {
        private readonly Context _context;
        private BarcodeDecoderImpl _dorvatorC60Scanner;
        private readonly bool _hasKeyboard;
        private readonly bool _hasArrows;
        private readonly bool _hasNumericKeyboard;
        private BluetoothInterface _bluetooth;
        private bool? _rfidSupported;
        private readonly string _model;
        /// <summary>
        /// Keys must be upper case because the lookup uses the upper-cased _model with the default
        /// case-sensitive comparer; for example a device reporting p80 becomes P80 and maps to
        /// BITA.
        /// </summary>
        private readonly Dictionary<string, string> _marketingManufacturerNames = new Dictionary<string, string>
        {
            { "HC21", "BITA" },
            { "TP80", "BITA" },
            { "P80", "BITA" },
            { "C60_QHD_4INCH", "Dorvator" }
        };
        /// <summary>
        /// Only P80 is renamed; other models, including TP80 and HC21, fall through to the
        /// SDK-level and serial rules in GetModelAndCode.
        /// </summary>
        private readonly Dictionary<string, string> _marketingModelNames = new Dictionary<string, string>
        {
            { "P80", "TP80" }

        };

        protected override string GetManufacturer()
        {
            // Models absent from the table keep the manufacturer the base class reports.
            if (!_marketingManufacturerNames.ContainsKey(_model))
                return base.GetManufacturer();
            return _marketingManufacturerNames[_model];
        }

        public DorvatorC60MobileComputer(Context context, bool hasKeyboard = false, bool hasArrows = false, bool hasNumericKeyboard = false)
        {
            _context = context;
            _dorvatorC60Scanner = new BarcodeDecoderImpl(context);
            _hasKeyboard = hasKeyboard;
            _hasArrows = hasArrows;
            _hasNumericKeyboard = hasNumericKeyboard;
            // Upper-casing here is what lets the dictionary lookups match the upper-case keys
            // above.
            _model = Build.Model.ToUpper();
        }

        public override BarcodeScanner Scanner
        {
            get { return _dorvatorC60Scanner; }
        }

        public override bool HasKeyboard
        {
            get { return _hasKeyboard; }
        }

        public override bool HasArrows
        {
            get { return _hasArrows; }
        }

        public override bool HasNumericKeyboard
        {
            get { return _hasNumericKeyboard; }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                {
                    _bluetooth = new BluetoothInterface();
                }

                return _bluetooth;
            }
        }

        public override bool IsRfidSupported
        {
            get
            {
                // The UART probe runs at most once per instance; its outcome, success or failure,
                // is kept in the nullable field.
                if (_rfidSupported.HasValue)
                    return _rfidSupported.Value;
                try
                {
                    // The probe reader is disposed right after TryInit; CreateRfidReaderObject
                    // builds a separate instance for real use.
                    using (var reader = new DorvatorRfidReaderUART())
                    {
                        _rfidSupported = reader.TryInit();
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during the probe is logged as a warning and recorded as
                    // unsupported, so later reads return false without probing again.
                    _rfidSupported = false;
                    Log.Write(LR.GetLog("Error checking rfid reader"), ex, Log.LogType.Warning);
                }

                return _rfidSupported.Value;
            }
        }

        public string GetSerialNumber(string properties)
        {
            try
            {
                // Reads an Android system property through reflection on
                // android.os.SystemProperties.get(String); the static method is invoked with a
                // null target and the key passed as its single argument.
                var sn = (string)Java.Lang.Class
                        .ForName("android.os.SystemProperties")
                        .GetDeclaredMethod("get", new[] { Java.Lang.Class.FromType(typeof(Java.Lang.String)) })
                        .Invoke(null, new Java.Lang.Object[] { properties });
                return sn;
            }
            catch (Exception ex)
            {
                Log.Write("Dorvator serial number error", ex, Log.LogType.Error);
                // Any failure is logged and yields the literal Error ID instead of throwing, so
                // callers always get a string.
                return "Error ID";
            }
        }

        protected override string GetModelAndCode()
        {
            // Use device specific identifiers
            if (_marketingModelNames.ContainsKey(_model))
            {
                // Example: Build.Model p80 gives _model P80, so the result is TP80- followed by
                // the device code, on any Android version.
                return _marketingModelNames[_model] + "-" + GetDeviceCode();
            }
            else if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Q)
            {
                // Below Android Q, every model not renamed above uses the base identifier, so the
                // per-model rules below apply only from Q on.
                return base.GetModelAndCode();
            }

            var serialNumber = string.Empty;
            if (string.Equals(_model, "C66", StringComparison.OrdinalIgnoreCase))
            {
                // For C66 the serial comes from the persist.quectel.sn system property; if reading
                // it fails, the result is C66-Error ID.
                serialNumber = GetSerialNumber("persist.quectel.sn");
            }
            else if (string.Equals(_model, "c60_qhd_4inch", StringComparison.OrdinalIgnoreCase))
            {
                // This model returns a fixed string and skips the _model prefix entirely.
                return "C60-#DEFAULTSERIALNEEDED#";
            }
            else
            {
                serialNumber = GetDeviceCode();
            }
            // Other models, for example HC21 on Q or later, give HC21- plus GetDeviceCode().
            return _model + "-" + serialNumber;
        }

        protected override RfidReader CreateRfidReaderObject()
        {
            return new DorvatorRfidReaderUART();
        }
    }
}
