/*
 * A device profile that reports keyboard, arrow and numeric keys, a hardware scanner backed by
 * InfoWedgeScanner, a plain BluetoothInterface, and a fixed manufacturer name and identifier.
 */
using Android.Content;
using Android.OS;
using Alnotor.IntegrationsLib.Dorvator.InfoWedge;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Dorvator.MC62
{
    /// <summary>
    /// Device profile for the Dorvator MC62. The scanner and Bluetooth objects are created lazily
    /// on first access and then reused.
    /// </summary>
    public class DorvatorMc62MobileComputer : MobileComputer
    {
        protected readonly Context _context;
        /// <summary>
        /// Protected, so a subclass can assign a different scanner, which the ?? check below then
        /// keeps.
        /// </summary>
        protected BarcodeScanner _scanner;

        private BluetoothInterface _bluetooth;
        public DorvatorMc62MobileComputer(Context context)
        {
            _context = context;
        }

        #region MobileComputer implementation

        public override bool HasKeyboard => true;

        public override bool HasArrows => true;

        public override bool HasNumericKeyboard => true;

        /// <summary>
        /// The first read constructs InfoWedgeScanner, which registers its receiver and sends the
        /// enable broadcast. This happens on first access, not in this constructor.
        /// </summary>
        public override BarcodeScanner Scanner => _scanner ?? (_scanner = new InfoWedgeScanner(_context));

        public override BluetoothInterface Bluetooth => _bluetooth ?? (_bluetooth = new BluetoothInterface());

        public override bool HasScannerObject => true;

        public override bool IsHardwareScanner => true;

        #endregion

        #region MobileComputer overrides

        protected override string GetManufacturer()
        {
            return "DORVATOR";
        }

        protected override string GetModelAndCode()
        {
            // No serial is read, so every device reports the same MC62 identifier.
            string serial = "#DEFAULTSERIALNEEDED#";

            return $"MC62-{serial}";
        }

        #endregion
    }
}
