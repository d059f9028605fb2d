/*
 * Describes a Newland device with no scanner of its own. Scanner hands out a NullScanner and
 * Bluetooth a plain BluetoothInterface, both built on first access and then reused. Dispose
 * releases whichever of them was created and clears its field, so a later access builds a fresh
 * one, and then runs the base cleanup.
 */
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Newland
{
    public class NQ1000MobileComputer : MobileComputer
    {
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;

        /// <summary>
        /// Reports no hardware scanner while still flagging the device as a price checker.
        /// </summary>
        public override bool IsHardwareScanner => false;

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
                    scanner = new NullScanner();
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
    }
}
