/*
 * Provides this handset's device services: it reports a hardware keyboard, creates the barcode
 * scanner and the Bluetooth interface on first access, and releases both in Dispose.
 */
using System;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Alps;
using Alnotor.Warehouse.Compact.Bluetooth;
using Android.Content;

namespace Alnotor.Warehouse.Compact.Alps
{
    public class AlpsMobileComputer : MobileComputer
    {
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;
        private Context context;
        private ZkcScanner _zkcScanner;

        public AlpsMobileComputer()
        {
        }

        public override bool HasKeyboard
        {
            get
            {
                return true;
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // The scanner is created once and the same instance is returned until Dispose
                // clears the field.
                if (scanner == null)
                    scanner = new ZkcScanner();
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
        public override void Dispose()
        {
            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }
            // Errors from disposing the Bluetooth interface are ignored, so Dispose does not throw
            // for them.
            try
            {
                if (bluetooth != null && bluetooth != null)
                    ((IDisposable)bluetooth).Dispose();
            }
            catch
            { }
        }
    }
}
