/*
 * Describes a handheld model that has a keyboard, arrow keys and a numeric keypad, and hands out a
 * scanner and a Bluetooth interface. Each is created the first time it is asked for, then reused,
 * and Dispose releases and clears it.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.CheckWay.MobileComputers
{
    public class CheckWayDT92_6603MobileComputer : MobileComputer
    {
        private readonly Context context;
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;

        public CheckWayDT92_6603MobileComputer(Context context)
        {
            this.context = context;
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
                ((Java.Lang.Object)bluetooth).Dispose();
                bluetooth = null;
            }
        }

        public override bool HasKeyboard => true;
        public override bool HasArrows => true;
        public override bool HasNumericKeyboard => true;
        /// <summary>
        /// The same scanner instance is returned until Dispose sets the field to null; reading the
        /// property after that builds and registers a new one.
        /// </summary>
        public override BarcodeScanner Scanner => scanner ?? (scanner = new Scanners.CheckWayDT92_6603Scanner(context));
        public override BluetoothInterface Bluetooth => bluetooth ?? (bluetooth = new BluetoothInterface());
    }
}
