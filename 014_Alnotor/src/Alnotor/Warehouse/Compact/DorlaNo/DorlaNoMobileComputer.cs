using Android.Content;
using Android.Content.PM;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.DorlaNo
{
    /// <summary>
    /// Mobile Computer based on Ralsano DS5/DS8/DS9, scanner autodetected
    /// </summary>
    public class RalsaNoDS5MobileComputer : MobileComputer
    {
        /// <summary>
        /// Set to null after disposal, so Scanner returns null once the device object is disposed.
        /// </summary>
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;

        /// <summary>
        /// Mobile Computer based on Ralsano DS5, scanner autodetected
        /// </summary>
        /// <param name="context">An instance of the Android.Content.Context. Required to register scanner service</param>
        public RalsaNoDS5MobileComputer(Context context)
            : base()
        {
            // The fields are always null at this point in the constructor, so a scanner and a
            // Bluetooth interface are always created.
            if (scanner == null)
                scanner = new RalsanoScanner(context);
            if (bluetooth == null)
                bluetooth = new BluetoothInterface();
        }

        /// <summary>
        /// Device has arrow keys
        /// </summary>
        public override bool HasArrows
        {
            get { return true; }
        }

        /// <summary>
        /// Device has toned keys
        /// </summary>
        public override bool HasNumericKeyboard
        {
            get { return true; }
        }

        /// <summary>
        /// Device has alphabetic keys
        /// </summary>
        public override bool HasKeyboard
        {
            get { return true; }
        }

        /// <summary>
        /// Gets scanner object. Can be null if not defined or scanner driver is not initialized
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get { return scanner; }
        }

        public override BluetoothInterface Bluetooth
        {
            get { return bluetooth; }
        }


        /// <summary>
        /// Disposes scanner instace if it exists
        /// </summary>
        public override void Dispose()
        {
            // Only the scanner is released here; the Bluetooth interface is left to the base
            // Dispose.
            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Returns the prefered locked screen orientation for this hardware type
        /// </summary>
        public override ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return ScreenOrientation.Portrait;
            }
        }
    }

    /// <summary>
    /// Mobile Computer based on DorlaNo, universal scanner with specific keyboard HID interface
    /// </summary>
    public class DorlaNoMobileComputer : MobileComputer
    {
        private BarcodeScanner scanner;
        private BluetoothInterface bluetooth;

        public DorlaNoMobileComputer(Context context)
            : base()
        {
            // Creating the scanner starts binding to the barcode tray service, so the context must
            // stay valid until Dispose unbinds.
            scanner = new RalsanoScanner(context);
            bluetooth = new BluetoothInterface();
        }

        /// <summary>
        /// Lets a DS9 variant without alphabetic keys report HasKeyboard as false; the other
        /// constructor keeps the default of true.
        /// </summary>
        public DorlaNoMobileComputer(Context context, bool hasKeyboard)
            : base()
        {
            _hasKeyboard = hasKeyboard;
            scanner = new RalsanoScanner(context);
            bluetooth = new BluetoothInterface();
        }

        /// <summary>
        /// The initializer gives true to the constructor that does not assign this field.
        /// </summary>
        private readonly bool _hasKeyboard = true;
        /// <summary>
        /// This device has alphabetic keys
        /// </summary>
        public override bool HasKeyboard
        {
            get { return _hasKeyboard; }
        }

        /// <summary>
        /// Gets scanner object. Can be null if not defined or scanner driver is not initialized
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get { return scanner; }
        }

        public override BluetoothInterface Bluetooth
        {
            get { return bluetooth; }
        }


        /// <summary>
        /// Disposes scanner instace if it exists
        /// </summary>
        public override void Dispose()
        {
            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }

            base.Dispose();
        }


        /// <summary>
        /// Returns the prefered locked screen orientation for this hardware type
        /// </summary>
        public override ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return ScreenOrientation.Portrait;
            }
        }
    }
}
