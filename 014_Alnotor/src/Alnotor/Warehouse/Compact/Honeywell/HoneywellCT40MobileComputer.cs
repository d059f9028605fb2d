/*
 * Describes a Honeywell device without a keyboard. It uses the CT40 scanner, asks for portrait
 * orientation with the landscape left menu hidden, and sets up Bluetooth and the RFID reader when
 * it is constructed.
 */
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Honeywell.BindingLib;
using MelleVia;
using Alnotor.Warehouse.Compact.Bluetooth;
using Com.Honeywell.Osservice.Sdk;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellCT40MobileComputer : HoneywellDataCollectionMobileComputer
    {
        private readonly BarcodeScanner scanner;

        public HoneywellCT40MobileComputer(Context context) : base(context, false)
        {
            scanner = new HoneywellCT40Scanner(context);
            // Bluetooth must be assigned before CreateRfidReaderObject runs, because the
            // BluetoothRFID getter in the base only creates the IH25 reader while bluetooth is not
            // null. Reversing these two lines leaves the RFID reader null.
            bluetooth = new BluetoothInterface();
            CreateRfidReaderObject();
        }

        public override BarcodeScanner Scanner => scanner;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

        public override bool? PreferredLeftMenuLandscapeHidden => true;
    }
}
