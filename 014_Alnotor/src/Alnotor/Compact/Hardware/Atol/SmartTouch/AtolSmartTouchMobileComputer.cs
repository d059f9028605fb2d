/*
 * Describes the Atol Smart.Touch terminal: it lazily supplies one AtolSmartTouchBarcodeScanner,
 * lists that model's keyboard entry, and builds a device identifier from the serial property when
 * Build.Model matches.
 */
using Android.Content;
using Alnotor.Barcoding.Hardware;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.DeviceDependency;
using System;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.Atol.SmartTouch
{
    public class AtolSmartTouchMobileComputer : ExtendedMobileComputer
    {
        private BarcodeScanner _scanner;
        private const string ATOL_SMART_TOUCH_MODEL = "Smart.Touch";

        public AtolSmartTouchMobileComputer(Context context) : base(context)
        {
        }
        /// <summary>
        /// Created on first access and cached; every later read returns the same instance.
        /// </summary>
        public override BarcodeScanner Scanner => _scanner ?? (_scanner = new AtolSmartTouchBarcodeScanner(base.context));

        protected override IReadOnlyDictionary<string, KeyboardModel> devicesWithKeyboardFields
        {
            get
            {
                // A new dictionary is built on each read, keyed by the exact Build.Model string.
                return new Dictionary<string, KeyboardModel>
                {
                        { ATOL_SMART_TOUCH_MODEL, new KeyboardModel(false, false, false) },
                };
            }
        }

        protected override string GetModelAndCode()
        {
            try
            {
                // For example, model "Smart.Touch" with ro.serialno "ABC" yields "SMARTTOUCH-ABC";
                // an empty property switches to GetDeviceCode for the suffix.
                if (Android.OS.Build.Model == ATOL_SMART_TOUCH_MODEL)
                {
                    string code = SystemProperties.GetProp("ro.serialno");
                    if (string.IsNullOrEmpty(code))
                    {
                        code = GetDeviceCode();
                    }
                    return "SMARTTOUCH-" + code;
                }
                return base.GetModelAndCode();
            }
            catch (Exception ex)
            {
                // Any failure while reading the model or serial falls back to the base identifier.
                Log.Write(ex, Log.LogType.Error);
                return base.GetModelAndCode();
            }
        }
    }
}
