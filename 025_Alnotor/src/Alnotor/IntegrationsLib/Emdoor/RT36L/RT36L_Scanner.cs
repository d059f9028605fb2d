/*
 * Scanner that reads each barcode from a scan-service broadcast. The data arrives inside a bundle
 * extra that holds the text and a signed byte code id, and ConvertBarcodeType maps that id to a
 * BarcodeType. The first-run alert and the settings launcher are fixed constants. ShowSettings
 * opens a configuration activity in another package, and if the start fails it shows an
 * explanatory message box and writes a log entry.
 */
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.Preferences;
using Android.Content;
using Alnotor.IntegrationsLib.Emdoor__Saotron_;
using Android.OS;
using Alnotor.CompactForms;
using Android.Runtime;

namespace Alnotor.IntegrationsLib.Emdoor.RT36L
{
    public class RT36L_Scanner : EmdoorScanner
    {
        /// <summary>
        /// These three strings are used only when ShowSettings fails to start the activity.
        /// </summary>
        private const string ERROR_SHOW_SETTINGS_ALERT_MESSAGE = "To configure the scanner settings, use the 'ScanService' application.";
        private const string ERROR_SHOW_SETTINGS_ALERT_CAPTION = "Barcode reader settings";
        private const string ERROR_SHOW_SETTINGS_LOG = "RT36L setting error";

        private const string INTENT_BARCODE_BUNDLE = "com.kte.service.scan.broadcast.key";
        private const string BARCODE_BUNDLE_DATA = "barcodeData";
        private const string BARCODE_BUNDLE_ID = "codeId";
        
        private const string CUSTOM_SETTINGS_PACKAGE_NAME = "com.mipha.ScanDemo";
        /// <summary>
        /// Appended to the package name to form the fully qualified activity class.
        /// </summary>
        private const string CUSTOM_SETTINGS_CLASS_NAME = ".ConfigurationSettingsActivity";

        protected override string BarcodeIntentFilter => "com.kte.service.scan.broadcast.action";
        
        /// <summary>
        /// This getter returns a constant, so the base constructor's virtual read during
        /// construction already gets this text and shows it on first run. The value the base
        /// constructor stores through the setter is never returned.
        /// </summary>
        protected override string ChangeSettingsAlert => 
            "To scan correctly, you need to launch the 'ScanService' application, enter the 'Settings' menu, set 'Data Output Mode' to the 'Broadcast Mode' option, set 'Add End Mark' to the 'None' option and set 'Invisible Filter Mode' to the 'Filter Invisible' option. You can launch 'ScanService' from Alnotor Platform settings.";

        public RT36L_Scanner(Context context) : base(context) { }

        protected override (string barcode, BarcodeType barcodeType) GetScanResult(Intent intent)
        {
            // Expects the bundle to be present, since both the data string and the code id are
            // read from it.
            Bundle bundle = intent.GetBundleExtra(INTENT_BARCODE_BUNDLE);
            string barcode = bundle.GetString(BARCODE_BUNDLE_DATA);
            sbyte barcodeTypeId = bundle.GetByte(BARCODE_BUNDLE_ID);                
            
            BarcodeType barcodeType = ConvertBarcodeType(barcodeTypeId, barcode);

            return (barcode, barcodeType);
        }

        /// <summary>
        /// Ids not listed, including negative values of the signed byte, give Undefined. For
        /// example, id 119 gives DataMatrix, and id 100 with a 13-character barcode gives EAN13.
        /// </summary>
        protected BarcodeType ConvertBarcodeType(sbyte barcodeId, string barcode)
        {
            switch (barcodeId)
            {
                case 68: return BarcodeType.EAN8;
                case 73: return BarcodeType.GS1_128;               
                // Id 100 covers EAN-13 and its add-ons, told apart only by length: 13 digits for
                // plain, 15 (16 with a separator) for +2 and 18 (19) for +5. Other lengths give
                // Undefined, and a null barcode throws.
                case 100:
                    {
                        if (barcode.Length == 13) return BarcodeType.EAN13;
                        if (barcode.Length == 15 || barcode.Length == 16) return BarcodeType.EAN13_2;
                        if (barcode.Length == 18 || barcode.Length == 19) return BarcodeType.EAN13_5;
                        return BarcodeType.Undefined;
                    }                
                case 106: return BarcodeType.Code128;
                case 114: return BarcodeType.PDF417;
                case 115: return BarcodeType.QRCode;
                case 119: return BarcodeType.DataMatrix;
                case 121: return BarcodeType.GS1_DataMatrix;
                case 125: return BarcodeType.GS1DataBarExpanded;
                default: return BarcodeType.Undefined;
            }
        }

        #region BarcodeScanner members

        /// <summary>
        /// Always reports settings as available, whether or not the settings package is installed.
        /// </summary>
        public override bool IsSettingsAvailable => true;        

        public override void ShowSettings()
        {             
            try
            {
                var intent = new Intent();
                // The intent is addressed by explicit package and class, and NewTask lets it start
                // from a non-Activity context.
                intent.SetClassName(CUSTOM_SETTINGS_PACKAGE_NAME, $"{CUSTOM_SETTINGS_PACKAGE_NAME}{CUSTOM_SETTINGS_CLASS_NAME}");
                intent.SetFlags(ActivityFlags.NewTask);
                _context.StartActivity(intent);
            }            
            catch (System.Exception e)
            {                
                // The box is shown over AppPreferencesActivity.TheActivity, and then the exception
                // is logged under a fixed tag.
                MessageBox.Show(AppPreferencesActivity.TheActivity,LR.Get(ERROR_SHOW_SETTINGS_ALERT_MESSAGE),LR.Get(ERROR_SHOW_SETTINGS_ALERT_CAPTION));
                Log.Write(ERROR_SHOW_SETTINGS_LOG, e);
            }
        }
        #endregion
    }
}
