/*
 * Describes an EDA50 device to the application: the scanner and the Bluetooth interface are each
 * created on first access and then reused, and the keyboard flag is fixed at construction.
 */
using Android.Content;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellEDA50MobileComputer : MobileComputer
    {
        private HoneywellEDA50Scanner scanner;
        private Context context;
        private BluetoothInterface bluetooth;
        private bool _hasKeyboard;

        public HoneywellEDA50MobileComputer(Context context, bool hasKeyboard)
        {
            this.context = context;
            this._hasKeyboard = hasKeyboard;
        }

        public override BarcodeScanner Scanner
        {
            get 
            {
                // The scanner gets the context stored by the constructor, and its constructor
                // starts reader setup, so no reader is prepared until Scanner is first read.
                if (scanner == null)
                    scanner = new HoneywellEDA50Scanner(context);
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

        public override bool HasKeyboard
        {
            get { return _hasKeyboard; }
        }
    }
}
