/*
 * Describes a CheckWay device that reports itself as a price checker without a hardware scanner.
 * Its scanner and Bluetooth interface are created on first access and released in Dispose. The
 * context given at construction is handed to the scanner.
 */
using Android.Content;
using Alnotor.Compact.Hardware.CheckWay.Scanners;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;

namespace Alnotor.Compact.Hardware.CheckWay.MobileComputers
{
    public class CheckWayID1101MobileComputer : MobileComputer
    {
        private Context context;
        protected CheckWayID1101Scanner scanner;
        private BluetoothInterface bluetooth;

        public CheckWayID1101MobileComputer(Context context)
        {
            this.context = context;
        }

        public override bool IsHardwareScanner { get { return false; } }

        public override bool IsPriceChecker { get { return true; } }

        protected override string GetManufacturer()
        {
            return "CheckWay";
        }

        protected override string GetModelAndCode()
        {
            var name = base.GetModelAndCode();
            // Strips the vendor prefix, so a base name of "CheckWay-ID1101" becomes "ID1101";
            // other names pass through.
            if (name.StartsWith("CheckWay-")) return name.Substring("CheckWay-".Length);
            return name;
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // Created on the first get; because Dispose nulls the field, a later get builds a
                // fresh scanner.
                if (scanner == null) scanner = new CheckWayID1101Scanner(context);
                return scanner;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (bluetooth == null) bluetooth = new BluetoothInterface();
                return bluetooth;
            }
        }

        public override void Dispose()
        {
            // Nulling each field after disposing lets the properties create new instances if they
            // are read again.
            if (scanner != null) { scanner.Dispose(); scanner = null; }
            if (bluetooth != null) { bluetooth.Dispose(); bluetooth = null; }
        }
    }
}
