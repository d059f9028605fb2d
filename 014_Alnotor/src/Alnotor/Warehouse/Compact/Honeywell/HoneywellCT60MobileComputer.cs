/*
 * Describes a Honeywell device without a keyboard whose scanner is built on first use. Bluetooth
 * and the RFID reader are set up at construction.
 */
using Android.Content;
using Android.Widget;
using Alnotor.Barcoding;
using MelleVia;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellCT60MobileComputer : HoneywellDataCollectionMobileComputer
    {
        private readonly Lazy<BarcodeScanner> scanner;

        public HoneywellCT60MobileComputer(Context context) : base (context, false)
        {
            // The Lazy wrapper defers building the CT60 scanner until Scanner is first read. Its
            // default thread-safe mode builds only one instance even if several threads read the
            // property at once.
            scanner = new Lazy<BarcodeScanner>(() => new HoneywellCT60Scanner(context));
            // Assigned before CreateRfidReaderObject, because the base creates the RFID reader
            // only while bluetooth is not null.
            bluetooth = new BluetoothInterface();
            CreateRfidReaderObject();
        }

        public override BarcodeScanner Scanner
        {
            get { return scanner.Value; }
        }
    }
}
