/*
 * Describes a landscape price checker with a hardware scanner and a fixed manufacturer name. The
 * intent scanner and the Bluetooth interface are created on first read and released on Dispose.
 * Numeric symbology codes are mapped to BarcodeType.
 */
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.Newland
{
    public class Nq700MobileComputer : MobileComputer
    {
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;
        private Context _context;

        public Nq700MobileComputer(Context context)
        {
            _context = context;
        }

        public override bool IsHardwareScanner
        {
            get { return true; }
        }

        public override ScreenOrientation? PreferredScreenOrientation
        {
            get { return ScreenOrientation.Landscape; }
        }

        public override bool IsPriceChecker
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the same name on every model, without reading the build properties.
        /// </summary>
        protected override string GetManufacturer()
        {
            return "Newland";
        }

        /// <summary>
        /// Passes true as the scanner flag, where Nq300MobileComputer passes false.
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get
            {
                if (scanner == null)
                {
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
                    bluetooth = new BluetoothInterface();
                return bluetooth;
            }
        }

        /// <summary>
        /// Disposes and nulls both objects, so a later read of Scanner or Bluetooth builds new
        /// ones.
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
        /// Same table as Nq300MobileComputer.Convert2Barcode: 3, 4 and 5 give Ean13, 11 and 12 give
        /// Code128, and an unlisted code such as 1 gives Unknown. A change to one copy does not
        /// reach the other.
        /// </summary>
        private BarcodeType Convert2Barcode(int value)
        {
            switch (value)
            {
                case 2: return BarcodeType.Ean8;
                case 3: return BarcodeType.Ean13;
                case 4: return BarcodeType.Ean13;
                case 5: return BarcodeType.Ean13;
                case 6: return BarcodeType.Upc_A;
                case 7: return BarcodeType.QrCode;
                case 8: return BarcodeType.Code128;
                case 9: return BarcodeType.Mse;
                case 10: return BarcodeType.Maxicode;
                case 11: return BarcodeType.Code128;
                case 12: return BarcodeType.Code128;
                case 13: return BarcodeType.Code39;
                case 14: return BarcodeType.Code93;
                case 16: return BarcodeType.Code11;
                case 22: return BarcodeType.Codabar;
                case 23: return BarcodeType.Interleaved25;
                case 25: return BarcodeType.Matrix25;
                case 24: return BarcodeType.Industrial25;
                case 27: return BarcodeType.Code32;
                case 28: return BarcodeType.MsiPlessey;
                case 30: return BarcodeType.Standard25;
                case 31: return BarcodeType.Itf14;
                case 32: return BarcodeType.Itf6;
                case 33: return BarcodeType.Datamatrix;
                case 35: return BarcodeType.Upc_E0;
                case 37: return BarcodeType.UpcA_2Addon;
                case 38: return BarcodeType.UpcA_2Addon;
                case 39: return BarcodeType.Upc_E;
                case 43: return BarcodeType.Codablock;
                case 256: return BarcodeType.Gs1_128;
                case 257: return BarcodeType.Gs1_OmnidirectionalRss;
                case 258: return BarcodeType.AustraliaPost;
                case 259: return BarcodeType.Gs1_Datamatrix;
                case 260: return BarcodeType.Aztec;
                case 261: return BarcodeType.DataBar_Limited;
                case 262: return BarcodeType.ChinaPost;
                case 268: return BarcodeType.Gs1_Stacked;
                case 269: return BarcodeType.Gs1_StackedOmnidirectional;
                case 270: return BarcodeType.Gs1_Expanded;
                case 512: return BarcodeType.TelepenNumeric;
                case 515: return BarcodeType.GridMatrix;
                case 516: return BarcodeType.DutchPost;
                default: return BarcodeType.Unknown;
            }
        }
    }
}
