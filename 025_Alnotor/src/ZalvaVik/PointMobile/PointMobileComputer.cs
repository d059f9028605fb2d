/*
 * Describes a Point Mobile handheld to the warehouse layer. It reads the device model and serial
 * once, takes keyboard capabilities from a per-model table, and hands out one lazily created
 * Bluetooth interface and one barcode scanner chosen by model. The constructor must run before the
 * other members are used, because it fills _model, _serial and the keyboard flags that the
 * properties and GetModelAndCode only read. The scanner and Bluetooth objects are cached in
 * fields, so every caller gets the same instance.
 */
using Alnotor.Barcoding.Hardware;
using System;
using System.Collections.Generic;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

using Device.Common;
using Device.Sdk;
using Android.Content;
using Android.OS;
using ZalvaVik.PointMobile.Scanners;
using Android.Util;

namespace ZalvaVik.PointMobile
{
    public class PointMobileComputer : Alnotor.Warehouse.Compact.MobileComputer
    {
        /// <summary>
        /// These model strings are compared with Android.OS.Build.Model by exact ordinal equality,
        /// both in the keyboard table and in the scanner switch, so a model must match character
        /// for character.
        /// </summary>
        public const string MODEL_PM_30 = "PM30";
        public const string MODEL_PM_66 = "PM66";
        public const string MODEL_PM_67 = "PM67";
        public const string MODEL_PM_75 = "PM75";
        public const string MODEL_PM_80 = "PM80";
        public const string MODEL_PM_84 = "PM84";
        public const string MODEL_PM_85 = "PM85";
        public const string MODEL_PM_90 = "PM90";
        public const string MODEL_PM_95 = "PM95";
        public const string MODEL_PM_351 = "PM351";
        public const string MODEL_PM_352 = "PM352";
        public const string MODEL_PM_450 = "PM450";
        public const string MODEL_PM_451 = "PM451";
        public const string MODEL_PM_452 = "PM452";
        public const string MODEL_PM_550 = "PM550";
        public const string MODEL_PM_560 = "PM560";

        private BluetoothInterface _bluetooth;
        private PointMobileScanner _scanner;

        /// <summary>
        /// All three flags stay false for any model absent from _devicesWithKeyboardFields.
        /// </summary>
        private bool _hasArrows = default;
        private bool _hasKeyboard = default;
        private bool _hasNumericKeyboard = default;

        private string _model;
        private string _serial;
        private Context _context;

        /// <summary>
        /// Capability table keyed by model. The three booleans per entry fall into three groups:
        /// all false, the last two true, or all true. TryInitializeKeyboardFields copies the
        /// matching entry into the three flag fields.
        /// </summary>
        private Dictionary<string, KeyboardModel> _devicesWithKeyboardFields = new Dictionary<string, KeyboardModel>
        {
            { MODEL_PM_30, new KeyboardModel(false, false, false) },
            { MODEL_PM_75, new KeyboardModel(false, false, false) },
            { MODEL_PM_80, new KeyboardModel(false, false, false) },
            { MODEL_PM_84, new KeyboardModel(false, false, false) },
            { MODEL_PM_85, new KeyboardModel(false, false, false) },
            { MODEL_PM_90, new KeyboardModel(false, false, false) },
            { MODEL_PM_95, new KeyboardModel(false, false, false) },
            { MODEL_PM_450, new KeyboardModel(false, false, false) },

            { MODEL_PM_66, new KeyboardModel(false, true, true) },
            { MODEL_PM_67, new KeyboardModel(false, true, true) },
            { MODEL_PM_550, new KeyboardModel(false, true, true) },
            { MODEL_PM_560, new KeyboardModel(false, true, true) },

            { MODEL_PM_351, new KeyboardModel(true, true, true) },
            { MODEL_PM_352, new KeyboardModel(true, true, true) },
            { MODEL_PM_451, new KeyboardModel(true, true, true) },
            { MODEL_PM_452, new KeyboardModel(true, true, true) },
        };

        public PointMobileComputer(Context context)
        {
            Log.Info("MS19152_DEPLOY_TEST", "Alnotor.IntegrationsLib: PointMobileComputer constructor");
            Alnotor.Log.Write("MS19152_DEPLOY_TEST: Alnotor.IntegrationsLib PointMobileComputer constructor", Alnotor.Log.LogType.Info);

            _model = Android.OS.Build.Model;
            // This goes through the Serial getter, so if reading the serial throws, the returned
            // "ERRORID" is what gets stored here, and later reads return it without retrying.
            _serial = this.Serial;
            _context = context;

            // Runs last so the flags are set before any capability property is read.
            TryInitializeKeyboardFields();
        }

        public string Serial
        {
            get
            {
                // Only a null cache triggers a query of the device information API. On an
                // exception the error is logged and "ERRORID" is returned, but the getter itself
                // does not cache it.
                if(_serial == null)
                {
                    try
                    {
                        Information information = new Information();
                        _serial = information.SerialNumber;
                    }
                    catch (Exception e)
                    {
                        Alnotor.Log.Write(e);
                        return "ERRORID";
                    }
                }

                return _serial;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Created on first access and reused afterwards.
                return _bluetooth ?? (_bluetooth = _bluetooth = new BluetoothInterface());
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // The first call picks a subclass by model and stores it, and later calls return
                // the stored instance. Because _model never changes, the choice stays the same.
                // Models not named below, such as PM66, PM80 or PM351, get the base
                // PointMobileScanner.
                switch (_model)
                {
                    // These eight models share the PM550 variant, which adjusts symbology
                    // properties on construction.
                    case MODEL_PM_30:
                    case MODEL_PM_75:
                    case MODEL_PM_90:
                    case MODEL_PM_95:
                    case MODEL_PM_450:
                    case MODEL_PM_451:
                    case MODEL_PM_452:
                    case MODEL_PM_550:
                        if (_scanner is null)
                        {
                            _scanner = new PointMobileScanner_PM550(_context);
                        }
                        break;

                    case MODEL_PM_560:
                        if (_scanner is null)
                        {
                            _scanner = new PointMobileScanner_PM560(_context);
                        }
                        break;

                    case MODEL_PM_352:
                        if(_scanner is null)
                        {
                            _scanner = new PointMobileScanner_PM352(_context);
                        }
                        break;

                    case MODEL_PM_84:
                        if(_scanner is null)
                        {
                            _scanner = new PointMobileScanner_PM84(_context);
                        }
                        break;

                    default:
                        if(_scanner is null)
                        {
                            _scanner = new PointMobileScanner(_context);
                        }
                        break;
                }

                return _scanner;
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
            return "POINTMOBILE";
        }

        /// <summary>
        /// Joins model and serial with a hyphen: model "PM85" and serial "S1" give "PM85-S1". The
        /// serial part may be "ERRORID" when it could not be read.
        /// </summary>
        protected override string GetModelAndCode()
        {
            return String.Format("{0}-{1}", _model, _serial);
        }

        private void TryInitializeKeyboardFields()
        {
            // The lookup uses Build.Model directly, which is the same value stored in _model. An
            // unlisted model leaves all three flags false.
            if (_devicesWithKeyboardFields.ContainsKey(Build.Model))
            {
                KeyboardModel model = _devicesWithKeyboardFields[Build.Model];
                _hasArrows = model.HasArrows;
                _hasKeyboard = model.HasKeyboard;
                _hasNumericKeyboard = model.HasNumericKeyboard;
            }
        }
    }
}
