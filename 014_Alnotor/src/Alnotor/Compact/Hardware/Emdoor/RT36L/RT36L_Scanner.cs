/*
 * Turns the scan broadcasts of this device model into barcode text and an app barcode type, and
 * opens the vendor's scanner configuration screen. It overrides the base scanner's intent action,
 * result parsing and settings members. The scan payload is read as a text value plus a one-byte
 * symbology id, and the id is mapped to BarcodeType. ShowSettings launches an external activity by
 * explicit class name and falls back to a localized message box and a log entry on failure.
 */
using System;
using System.Linq;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Preferences;
using Java.Lang;

// Библиотека работы со сканером штрих-кодов для моделей устройств Emdoor RT36L.
namespace Alnotor.Compact.Hardware.Emdoor.RT36L
{
    // Работа со сканером штрих-кодов для Emdoor RT36L.
    public class RT36L_Scanner : Emdoor__Saotron_.EmdoorScanner
    {
        private const string ERROR_SHOW_SETTINGS_ALERT_MESSAGE = "To configure the scanner settings, use the 'ScanService' application.";

        private const string ERROR_SHOW_SETTINGS_ALERT_CAPTION = "Barcode reader settings";

        private const string ERROR_SHOW_SETTINGS_LOG = "RT36L setting error";

        protected override string BarcodeIntentFilter => "com.kte.service.scan.broadcast.action";

        private const string INTENT_BARCODE_BUNDLE = "com.kte.service.scan.broadcast.key";

        private const string BARCODE_BUNDLE_DATA = "barcodeData";

        private const string BARCODE_BUNDLE_ID = "codeId";

        private const string CUSTOM_SETTINGS_PACKAGE_NAME = "com.mipha.ScanDemo";

        private const string CUSTOM_SETTINGS_CLASS_NAME = ".ConfigurationSettingsActivity";

        protected override string ChangeSettingsAlert => "To scan correctly, you need to launch the 'ScanService' application, enter the 'Settings' menu, set 'Data Output Mode' to the 'Broadcast Mode' option, set 'Add End Mark' to the 'None' option and set 'Invisible Filter Mode' to the 'Filter Invisible' option. You can launch 'ScanService' from ZalvaVik settings.";

        public RT36L_Scanner(Context context) : base(context)
        {
        }

        protected override (string barcode, BarcodeType type) GetScanResult(Intent intent)
        {
            // The barcode fields are inside a Bundle stored under this key, not directly among the
            // intent's own extras.
            var bundle = intent.GetBundleExtra(INTENT_BARCODE_BUNDLE);

            var barcode = bundle.GetString(BARCODE_BUNDLE_DATA);
            // GetByte returns a signed byte, so ids above 127 would arrive negative; every id
            // listed in ConvertBarcodeType is below 128.
            var barcodeId = bundle.GetByte(BARCODE_BUNDLE_ID);
            var type = ConvertBarcodeType(barcodeId, barcode);
            return (barcode, type);
        }

        protected BarcodeType ConvertBarcodeType(sbyte barcodeId, string barcode)
        {
            // Only id 100 looks at the text. For example, id 119 with "12345670" gives EAN8
            // whatever the length, and an unlisted id such as 50 gives Unknown.
            switch (barcodeId)
            {
                case 68: return BarcodeType.Code39;
                case 73: return BarcodeType.Interleaved2of5;
                // The same id covers plain EAN-13 and EAN-13 with a supplement, so length decides:
                // 13 digits is plain, 15 is 13 plus a 2-digit add-on, 18 is 13 plus a 5-digit
                // add-on (16 and 19 when the engine puts a separator before the add-on). Any other
                // length maps to Unknown.
                case 100:
                    // EAN variative behaviour
                    if (barcode.Length == 13) return BarcodeType.EAN13;
                    else if (barcode.Length == 15 || barcode.Length == 16) return BarcodeType.EAN13_2DIGIT; //2
                    else if (barcode.Length == 18 || barcode.Length == 19) return BarcodeType.EAN13_5DIGIT; //5

                    return BarcodeType.Unknown;
                case 106: return BarcodeType.Matrix2of5;
                case 114: return BarcodeType.QR;
                case 115: return BarcodeType.MicroQR;
                case 119: return BarcodeType.EAN8;
                case 121: return BarcodeType.UPCA;
                case 125: return BarcodeType.Code93;

                default: return BarcodeType.Unknown;
            }
        }

        #region Settings

        /// <summary>
        /// ShowSettings below opens the vendor app, so settings are reported as available.
        /// </summary>
        public override bool IsSettingsAvailable => true;

        public override void ShowSettings()
        {
            try
            {
                Intent intent = new Intent();
                // The class name must be fully qualified, so the package name is prefixed to the
                // relative class name.
                intent.SetClassName(CUSTOM_SETTINGS_PACKAGE_NAME, $"{CUSTOM_SETTINGS_PACKAGE_NAME}{CUSTOM_SETTINGS_CLASS_NAME}");
                // _context need not be an Activity, and starting an activity from a non-activity
                // context requires the NewTask flag.
                intent.SetFlags(ActivityFlags.NewTask);
                _context.StartActivity(intent);
            }
            catch (System.Exception e)
            {
                // Any failure to start the vendor screen, such as the app being absent, ends here:
                // the user is told to use ScanService, and the exception is logged.
                MessageBox.Show(AppPreferencesActivity.TheActivity, LR.Get(ERROR_SHOW_SETTINGS_ALERT_MESSAGE), LR.Get(ERROR_SHOW_SETTINGS_ALERT_CAPTION));
                Log.Write(ERROR_SHOW_SETTINGS_LOG, e);
            }
        }

        #endregion
    }
}
