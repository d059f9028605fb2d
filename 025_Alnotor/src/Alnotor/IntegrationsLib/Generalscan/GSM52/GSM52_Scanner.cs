/*
 * Scanner that reads a barcode and a type name from a decode-wedge broadcast's extras and maps the
 * type name to a BarcodeType. It overrides its GeneralscanScanner base's action name and settings
 * alert text with constants.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.IntegrationsLib.Emdoor.RD40TE;
using Alnotor.Warehouse;

namespace Alnotor.IntegrationsLib.Generalscan.GSM52
{
    public class GSM52_Scanner : GeneralscanScanner
    {
        private const string EXTRAS_BARCODE_NAME = "com.android.decode.intentwedge.barcode_string";
        private const string EXTRAS_BARCODETYPE_NAME = "com.android.decode.intentwedge.barcode_type";

        /// <summary>
        /// Returns a constant string, so its value does not depend on any constructor having run.
        /// </summary>
        protected override string ChangeSettingsAlert
        {
            get
            {
                return "To work the scanner, you need launch the \"ScanSettings\" application: In category \"Barcode Send Mode\" - \"Barcode Send Mode\" - \"Broadcast\", in category \"Formatting\" - \"Invisible Filter Mode\" - \"Skip\" and check the box \"Invisible Characters Sending I..\". After these steps, the scanner will be configured.";
            }
        }

        protected override string BarcodeIntentFilter
        {
            get
            {
                return "com.android.decodewedge.decode_action";
            }
        }
        
        public GSM52_Scanner(Context context) : base(context)
        {

        }
        
        protected override (string barcode, BarcodeType barcodeType) GetScanResult(Intent intent)
        {
            // Both values are read from the intent's extras bundle, which must be present.
            string barcode = intent.Extras.GetString(EXTRAS_BARCODE_NAME);
            string barcodeTypeFromIntent = intent.Extras.GetString(EXTRAS_BARCODETYPE_NAME);
            BarcodeType barcodeType = ConvertToBarcodeType(barcodeTypeFromIntent);
           
            return (barcode, barcodeType);
        }

        /// <summary>
        /// Matches exact, case-sensitive names: "EAN-13 + 5 Ext" gives EAN13_5, while a null name
        /// or any other spelling, such as "EAN-13+5", falls through to Undefined.
        /// </summary>
        protected BarcodeType ConvertToBarcodeType(string barcodeTypeFromIntent)
        {
            switch (barcodeTypeFromIntent)
            {
                case "EAN-8":
                    return BarcodeType.EAN8;
                case "EAN-13":
                    return BarcodeType.EAN13;
                case "EAN-13 + 2 Ext":
                    return BarcodeType.EAN13_2;
                case "EAN-13 + 5 Ext":
                    return BarcodeType.EAN13_5;
                case "Code 128":
                    return BarcodeType.Code128;
                case "GS1-128":
                    return BarcodeType.GS1_128;                
                case "PDF417":
                    return BarcodeType.PDF417;
                case "Data Matrix":
                    return BarcodeType.DataMatrix;
                case "QR Code":
                    return BarcodeType.QRCode;
                case "GS1 DataBar Expanded":
                    return BarcodeType.GS1DataBarExpanded;
                default:
                    return BarcodeType.Undefined;
            }
        }
    }
}
