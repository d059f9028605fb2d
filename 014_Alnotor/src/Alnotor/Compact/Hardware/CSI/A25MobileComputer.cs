/*
 * Describes a CSI handheld to the rest of the app as a MobileComputer. It reports fixed keyboard
 * capabilities and the manufacturer name. It builds its barcode scanner and Bluetooth interface
 * lazily, each on the first read of its property, and keeps the constructor's context for the
 * scanner.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.CSI
{
    public class A25MobileComputer : MobileComputer
    {
        private Context context;
        private BarcodeScanner _scanner;
        private BluetoothInterface bluetooth;

        public A25MobileComputer(Context context)
        {
            this.context = context;
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // The scanner is created on the first read and reused afterwards, so every caller
                // shares one scanner bound to the constructor's context.
                if (_scanner == null) {
                    _scanner = new A25Scanner(context);
                }
                return _scanner;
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

        public override bool HasArrows
        {
            get { return false;  }
        }

        public override bool HasKeyboard
        {
            get { return true;  }
        }

        public override bool HasNumericKeyboard
        {
            get { return true;  }
        }

        protected override string GetManufacturer()
        {
            return "CSI";
        }

        protected override string GetModelAndCode()
        {
            // Every occurrence of "A25" in the base result is replaced, so a base value such as
            // "A25-7" comes back as "mobilemini-7".
            return base.GetModelAndCode().Replace("A25", "mobilemini");
        }
    }
}
