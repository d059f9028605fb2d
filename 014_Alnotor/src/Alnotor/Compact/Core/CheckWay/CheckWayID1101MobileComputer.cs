/*
 * Describes a CheckWay device to the shared MobileComputer layer. It reports itself as a price
 * checker whose IsHardwareScanner is false, names the manufacturer, and trims a vendor prefix from
 * the base model string. The scanner and Bluetooth objects are created lazily on first property
 * access. Dispose releases both and nulls them, so a later access builds fresh instances.
 */
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Barcoding;
using Android.Content;

namespace Alnotor.Compact.Core.CheckWay
{
    public class CheckWayID1101MobileComputer : MobileComputer
    {
        private Context context;

        /// <summary>
        /// Protected so subclasses can reach the lazily built scanner.
        /// </summary>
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
            string model = base.GetModelAndCode();
            const string Prefix = "CheckWay-";
            // Example: a base model of "CheckWay-ID1101" yields "ID1101". Any string without the
            // exact prefix, case included, comes back unchanged.
            if (model.StartsWith(Prefix))
                return model.Substring(Prefix.Length);
            else
                return model;
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (this.scanner == null)
                    this.scanner = new CheckWayID1101Scanner(this.context);
                return this.scanner;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (this.bluetooth == null)
                    this.bluetooth = new BluetoothInterface();
                return this.bluetooth;
            }
        }


        public override void Dispose()
        {
            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }

            if (this.bluetooth != null)
            {
                this.bluetooth.Dispose();
                this.bluetooth = null;
            }
        }
    }
}
