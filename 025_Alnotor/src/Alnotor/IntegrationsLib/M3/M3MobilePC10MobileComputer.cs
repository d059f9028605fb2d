/*
 * Describes an M3 Mobile PC10 device to the app: fixed hardware and layout traits, an
 * M3MobilePC10IntentScanner as its scanner, and a device code built from the model name and the
 * scanner's serial. The scanner is created in the constructor and again on demand by the Scanner
 * getter if that creation failed.
 */
namespace Alnotor.IntegrationsLib.M3
{
    using System;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Alnotor.Warehouse.Compact;

    internal class M3MobilePC10MobileComputer : MobileComputer, IDisposable
    {
        private M3MobilePC10IntentScanner _scanner;

        private Context _context;

        public M3MobilePC10MobileComputer(Context context)
        {
            try
            {
                _context = context;
                _scanner = new M3MobilePC10IntentScanner(_context);
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Unknown);
            }
        }

        ~M3MobilePC10MobileComputer()
        {
            _context = null;
        }

        public override void Dispose()
        {
            _context = null;
            base.Dispose();
        }

        public override bool IsPriceChecker => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        public override bool? PreferredActionBarHidden => true;

        public override bool HasArrows => false;

        public override bool HasKeyboard => false;

        public override bool IsHardwareScanner => true;

        public override bool? PreferredLeftMenuLandscapeHidden => true;

        public override float[] PreferredFontSizes => base.PreferredFontSizes;

        public override bool IsAndroid => true;

        public override BarcodeScanner Scanner
        {
            get
            {
                // Null only if creation in the constructor threw; each read then retries until one
                // succeeds.
                if (_scanner == null)
                {
                    _scanner = new M3MobilePC10IntentScanner(_context);
                }

                return _scanner;
            }
        }

        protected override string GetManufacturer() => "M3MOBILE";

        protected override string GetModelAndCode()
        {
            // Example: a model "M3AB-1" loses its "M3" prefix and its hyphen to give "AB1".
            var model = Build.Model.Trim();

            if (model.StartsWith("M3"))
            {
                model = model.Substring(2);
            }

            if (model.Contains("-"))
            {
                model = model.Replace("-", string.Empty);
            }

            try
            {
                var serial = _scanner.Serial;
                // The serial can still be null shortly after start-up because the scanner's answer
                // arrives by broadcast; then the base code is used, as for serials containing
                // "unknown".
                if (string.IsNullOrEmpty(serial) || serial.Contains("unknown"))
                {
                    serial = base.GetModelAndCode();
                    return serial;
                }

                // Example: a serial of a space, "ab-12 34" and a trailing NUL becomes "AB1234",
                // giving "AB1-AB1234" for the model above.
                var fixedSerial = serial.Trim().Trim('\0').Replace("-", string.Empty).Replace(" ", string.Empty).ToUpper();
                // A serial made only of NUL characters trims to empty and is replaced by
                // "IDERROR".
                if (string.IsNullOrEmpty(fixedSerial))
                {
                    fixedSerial = "IDERROR";
                }

                return model + "-" + fixedSerial;
            }
            catch (Exception e)
            {
                // On any exception, including a null _scanner, the model is returned with the "ID
                // error" suffix.
                Log.Write(e, Log.LogType.Unknown);
                return model + "-" + "ID error";
            }
        }
    }
}
