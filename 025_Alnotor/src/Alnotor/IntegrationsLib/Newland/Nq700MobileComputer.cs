/*
 * Describes a Newland device with a hardware scanner that prefers landscape. Scanner and Bluetooth
 * are built on first access and then reused. The scanner is an Nq300IntentScanner created with
 * noConfig set, so its broadcasts change only the power state and never the device's other scan
 * settings. Dispose releases and clears both objects before the base cleanup; disposing the
 * scanner unregisters its result receiver and sends a final power-on broadcast.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Newland
{
    public class Nq700MobileComputer : MobileComputer
    {
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;
        /// <summary>
        /// Kept so the scanner can be created on first access; Dispose does not clear it.
        /// </summary>
        private Context _context;

        public Nq700MobileComputer(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Reports a hardware scanner, unlike the NQ1000 class, and is still flagged as a price
        /// checker.
        /// </summary>
        public override bool IsHardwareScanner => true;

        public override Android.Content.PM.ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return Android.Content.PM.ScreenOrientation.Landscape;
            }
        }

        public override bool IsPriceChecker => true;

        protected override string GetManufacturer()
        {
            return "Newland";
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (scanner == null)
                {
                    // With noConfig set to true, power toggles are the only configuration sent,
                    // and Convert2Barcode maps the type extra of each result.
                    scanner = new Nq300IntentScanner(_context, Convert2Barcode, true);
                }
                return scanner;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (bluetooth == null)
                {
                    bluetooth = new BluetoothInterface();
                }
                return bluetooth;
            }
        }

        /// <summary>
        /// Clearing the fields after disposal means a later Scanner or Bluetooth access builds new
        /// objects instead of returning disposed ones.
        /// </summary>
        public override void Dispose()
        {
            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }
            if (bluetooth != null)
            {
                bluetooth.Dispose();
                bluetooth = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Maps the result's numeric type to a BarcodeType, and several codes share one type: 3, 4
        /// and 5 give Code128; 8, 11 and 12 give UpcA; 37 and 38 give UpcE. Codes above 255 are
        /// also listed, for example 260 gives DataMatrix and 516 gives MicroPdf417.
        /// </summary>
        Barcoding.BarcodeType Convert2Barcode(int value)
        {
            switch (value)
            {
                case 2:
                    return Barcoding.BarcodeType.Codabar;
                case 3:
                    return Barcoding.BarcodeType.Code128;
                case 4:
                    return Barcoding.BarcodeType.Code128;
                case 5:
                    return Barcoding.BarcodeType.Code128;
                case 6:
                    return Barcoding.BarcodeType.Code93;
                case 7:
                    return Barcoding.BarcodeType.Pdf417;
                case 8:
                    return Barcoding.BarcodeType.UpcA;
                case 9:
                    return Barcoding.BarcodeType.Msi;
                case 10:
                    return Barcoding.BarcodeType.InterleavedTwoOfFive;
                case 11:
                    return Barcoding.BarcodeType.UpcA;
                case 12:
                    return Barcoding.BarcodeType.UpcA;
                case 13:
                    return Barcoding.BarcodeType.Ean13;
                case 14:
                    return Barcoding.BarcodeType.Ean8;
                case 16:
                    return Barcoding.BarcodeType.Code39;
                case 22:
                    return Barcoding.BarcodeType.Aztec;
                case 23:
                    return Barcoding.BarcodeType.Gs1_128;
                case 25:
                    return Barcoding.BarcodeType.Gs1DataMatrix;
                case 24:
                    return Barcoding.BarcodeType.QrCode;
                case 27:
                    return Barcoding.BarcodeType.Isbn;
                case 28:
                    return Barcoding.BarcodeType.Rss_14;
                case 30:
                    return Barcoding.BarcodeType.Rss_14Stacked;
                case 31:
                    return Barcoding.BarcodeType.Rss_36;
                case 32:
                    return Barcoding.BarcodeType.Rss_Expanded;
                case 33:
                    return Barcoding.BarcodeType.Rss_ExpandedStacked;
                case 35:
                    return Barcoding.BarcodeType.IataTwoOfFive;
                case 37:
                    return Barcoding.BarcodeType.UpcE;
                case 38:
                    return Barcoding.BarcodeType.UpcE;
                case 39:
                    return Barcoding.BarcodeType.Code11;
                case 43:
                    return Barcoding.BarcodeType.Plessey;
                case 256:
                    return Barcoding.BarcodeType.StandardTwoOfFive;
                case 257:
                    return Barcoding.BarcodeType.MatrixTwoOfFive;
                case 258:
                    return Barcoding.BarcodeType.Itf14;
                case 259:
                    return Barcoding.BarcodeType.Nec25;
                case 260:
                    return Barcoding.BarcodeType.DataMatrix;
                case 261:
                    return Barcoding.BarcodeType.Composite;
                case 262:
                    return Barcoding.BarcodeType.Postnet;
                case 268:
                    return Barcoding.BarcodeType.Pharmacode;
                case 269:
                    return Barcoding.BarcodeType.Pharmacode2TrackLeftToRight;
                case 270:
                    return Barcoding.BarcodeType.Pharmacode3TrackLeftToRight;
                case 512:
                    return Barcoding.BarcodeType.MicroQr;
                case 515:
                    return Barcoding.BarcodeType.MaxiCode;
                case 516:
                    return Barcoding.BarcodeType.MicroPdf417;
                default:
                    // Anything unlisted, including the -1 sent when the result has no type, is
                    // cast instead of rejected, so callers always get a BarcodeType value back.
                    return (Barcoding.BarcodeType)(-1);
            }
        }
    }
}
