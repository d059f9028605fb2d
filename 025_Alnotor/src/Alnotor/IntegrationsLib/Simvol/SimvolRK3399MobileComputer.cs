/*
 * Describes one handheld model. It returns a fixed manufacturer name and a placeholder model
 * string, reports arrow, full and numeric keys, exposes a scanner that starts as a NullScanner,
 * and creates its Bluetooth interface on first use.
 */
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Simvol
{
    public class SimvolRK3399MobileComputer : MobileComputer
    {
        /// <summary>
        /// Scanner returns whatever is stored here. It stays a NullScanner unless a subclass
        /// assigns another scanner to this protected field.
        /// </summary>
        protected BarcodeScanner scanner = new NullScanner();

        protected override string GetManufacturer()
        {
            return "Simvol";
        }

        protected override string GetModelAndCode()
        {
            return "#DEFAULTSERIALNEEDED#";
        }

        public override BarcodeScanner Scanner
        {
            get { return this.scanner; }
        }

        public override bool HasArrows
        {
            get { return true; }
        }

        public override bool HasKeyboard
        {
            get { return true; }
        }

        public override bool HasNumericKeyboard
        {
            get { return true; }
        }

        BluetoothInterface _bluetooth;

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // The interface is created on the first read and the same instance is returned on
                // every later read.
                if (_bluetooth == null)
                {
                    _bluetooth = new BluetoothInterface();
                }
                return _bluetooth;
            }
        }
    }
}
