/*
 * Supplies the scanner and Bluetooth objects for a TC8000 device through the MobileComputer base
 * class, creating each one on first property access and returning that same instance on every
 * later access. The scanner receives the Android context that the constructor stored, passed on
 * only when the Scanner property is first read.
 */
using Android.Content;
using Alnotor.Warehouse.Compact.Bluetooth;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;

// ReSharper disable InconsistentNaming

namespace Alnotor.Compact.Core.Zebra
{
    public class TC8000MobileComputer : Alnotor.Warehouse.Compact.MobileComputer
    {
        private Context context;

        private TC8000Scanner _scanner;
        private BluetoothInterface _bluetooth;

        public TC8000MobileComputer(Context context)
        {
            this.context = context; 
        }

        #region Overriden MobileComputer properties

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    _scanner = new TC8000Scanner(context);
                }

                return _scanner;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                {
                    _bluetooth = new BluetoothInterface();
                }

                return _bluetooth;
            }
        }
        #endregion
    }
}
