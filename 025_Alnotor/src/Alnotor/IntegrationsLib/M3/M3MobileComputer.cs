/*
 * Describes one handheld family to the rest of the app: a fixed manufacturer string, an identifier
 * built from Android build data, keyboard capabilities picked by substrings of the raw model name,
 * and portrait orientation. The scanner and the Bluetooth interface are each created on first
 * access and then reused. The scanner is built from the context passed to the constructor, so that
 * context must stay usable for as long as the scanner is.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Alnotor.Warehouse.Compact;
using Alnotor.Compact.Core.Android;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.DeviceDependency;

namespace Alnotor.IntegrationsLib.M3
{
    public class M3MobileComputer : MobileComputer
    {
        private M3Scanner _scanner = null;
        private Context _context = null;
        private BluetoothInterface _bluetooth;

        public M3MobileComputer(Context context) : base()
        {
            _context = context;
        }

        /// <summary>
        /// Reading Scanner only forces the lazy scanner into existence; the returned value is
        /// discarded.
        /// </summary>
        private void OnActivityResume(object sender, EventArgs e)
        {
            var s = Scanner;
        }

        /// <summary>
        /// Same lazy-creation touch as the resume handler.
        /// </summary>
        private void OnActivityPause(object sender, EventArgs e)
        {
            var s = Scanner;
        }

        protected override string GetManufacturer()
        {
            return "M3MOBILE";
        }

        /// <summary>
        /// Gives subclasses the base identifier, bypassing the override below.
        /// </summary>
        protected string GetModelAndCodeBase()
        {
            return base.GetModelAndCode();
        }

        /// <summary>
        /// Drops a leading "M3" and every hyphen from the trimmed model, then appends a cleaned
        /// serial. Example: model "M3AB-12" with serial "ab-12 34" gives "AB12-AB1234".
        /// </summary>
        protected override string GetModelAndCode()
        {
            var Model = Android.OS.Build.Model.Trim();
            if (Model.StartsWith("M3"))
                Model = Model.Substring(2);
            if (Model.Contains("-"))
                Model = Model.Replace("-", "");

            var Serial = "unknown";
            try
            {
                Serial = Android.OS.Build.Serial;
            }
            catch { }
            // Only the literal "unknown" triggers the second API call. If both reads fail,
            // "unknown" survives and becomes "UNKNOWN" below. A null from the first read skips the
            // retry and ends up as "ERRORID".
            if (Serial == "unknown")
            {
                try
                {
                    Serial = Android.OS.Build.GetSerial();
                }
                catch { }
            }
            if (Serial == null)
                Serial = string.Empty;

            // Strips surrounding whitespace and NUL characters, removes inner hyphens and spaces,
            // then upper-cases, so differently formatted serials yield one identifier.
            Serial = Serial.Trim().Trim('\0');
            Serial = Serial.Replace("-", "").Replace(" ", "").ToUpper();

            if (String.IsNullOrEmpty(Serial))
                Serial = "ERRORID";
            return Model + '-' + Serial;
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                    _scanner = new M3Scanner(_context);
                return _scanner;
            }
        }

        /// <summary>
        /// These checks use the untrimmed model, including any "M3" prefix, and use Contains, so a
        /// model name holding the substring anywhere matches.
        /// </summary>
        public override bool HasArrows
        {
            get
            {
                if (Android.OS.Build.Model.Contains("UL20")) return true;
                if (Android.OS.Build.Model.Contains("M3US20W")) return true;
                if (Android.OS.Build.Model.Contains("M3US20X")) return true;
                return false;
            }
        }

        public override bool HasNumericKeyboard
        {
            get
            {
                if (Android.OS.Build.Model.Contains("UL20")) return true;
                if (Android.OS.Build.Model.Contains("10K-")) return true;
                if (Android.OS.Build.Model.Contains("M3US20W")) return true;
                if (Android.OS.Build.Model.Contains("M3US20X")) return true;
                return false;
            }
        }

        public override bool HasKeyboard
        {
            get
            {
                if (Android.OS.Build.Model.Contains("UL20")) return true;
                if (Android.OS.Build.Model.Contains("M3US20W")) return true;
                if (Android.OS.Build.Model.Contains("M3US20X")) return true;
                return false;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                    _bluetooth = new BluetoothInterface();
                return _bluetooth;
            }
        }

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
