/*
 * Describes a Honeywell device without a keyboard that asks for portrait orientation.
 */
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellCT30MobileComputer : HoneywellDataCollectionMobileComputer
    {
        private readonly BarcodeScanner scanner;

        public HoneywellCT30MobileComputer(Context context) : base(context, false)
        {
            // Reuses the CT40 scanner class, so this device gets the same pause and resume
            // handling. The scanner is built once here and returned by the Scanner property.
            scanner = new HoneywellCT40Scanner(context);
        }

        public override BarcodeScanner Scanner => scanner;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;
    }
}
