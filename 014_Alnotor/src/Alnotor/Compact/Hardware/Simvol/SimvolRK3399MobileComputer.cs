/*
 * A device profile with a fixed manufacturer name and a fixed model string. It reports arrow keys
 * and both keyboards, uses a NullScanner, and creates its Bluetooth interface lazily.
 */
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.Simvol
{
    public class SimvolRK3399MobileComputer : MobileComputer
    {
        private BluetoothInterface _bluetooth;
        protected override string GetManufacturer()
        {
            return "Simvol";
        }

        protected override string GetModelAndCode()
        {
            return "#DEFAULTSERIALNEEDED#";
        }

        public override BarcodeScanner Scanner => scanner;
        public override bool HasArrows => true;
        public override bool HasKeyboard => true;
        public override bool HasNumericKeyboard => true;
        public override BluetoothInterface Bluetooth => _bluetooth ?? (_bluetooth = new BluetoothInterface());


        /// <summary>
        /// Protected and assigned at construction, so a subclass can replace it; the Scanner
        /// property returns whatever this field holds.
        /// </summary>
        protected BarcodeScanner scanner = new NullScanner();
    }
}
