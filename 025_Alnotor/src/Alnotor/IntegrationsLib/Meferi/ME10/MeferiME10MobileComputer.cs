/*
 * Describes the ME10 terminal, whose scanning comes from an MS300R ring scanner created in the
 * constructor. It reports no arrows, keyboard, numeric keypad or integrated scanner. It prefers
 * landscape with the left menu hidden and creates its Bluetooth interface on first access. The
 * Scanner property falls back to a NullScanner when the field is null.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.IntegrationsLib.Meferi.MS300R;

namespace Alnotor.IntegrationsLib.Meferi.ME10
{
    /// <summary>
    /// Meferi integration
    /// </summary>
    public class MeferiME10MobileComputer : MobileComputer
    {
        private readonly Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetooth;

        /// <summary>
        /// Initializes a new instance of the MeferiME10MobileComputer class.
        /// </summary>
        /// <param name="context">System service context.</param>
        public MeferiME10MobileComputer(Context context)
        {
            _context = context;
            // Creating the ring scanner immediately registers its broadcast receiver and shows its
            // connection dialogs. Constructing this class therefore has UI side effects.
            _scanner = new MeferiMS300RScanner(context);
        }

        /// <summary>
        /// Indicates whether device has arrow keys.<br />
        /// Gets device keyboard information.
        /// </summary>
        /// <value>True if device has arrow keys; otherwise, returns False.</value>
        public override bool HasArrows
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether device has an integrated keyboard.<br />
        /// Gets device keyboard information.
        /// </summary>
        /// <value>True if device has an integrated keyboard; otherwise, returns False.</value>
        public override bool HasKeyboard
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether device has an integrated numeric keyboard.<br />
        /// Gets device keyboard information.
        /// </summary>
        /// <value>True if device has an integrated numeric keyboard; otherwise, returns False.</value>
        public override bool HasNumericKeyboard
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates whether device has integrated (hardware) barcode scanner.
        /// </summary>
        /// <value>True if device has integrated barcode scanner; otherwise, returns False.</value>
        public override bool IsHardwareScanner
        {
            // Returns false even though Scanner yields a working ring scanner. Callers that use
            // this flag treat the device as having no integrated scanner.
            get { return false; }
        }

        /// <summary>
        /// Preferred screan orientation
        /// </summary>
        public override ScreenOrientation? PreferredScreenOrientation
        {
            get { return ScreenOrientation.Landscape; }
        }

        /// <summary>
        /// Preferred state for left menu in horizontal mode
        /// </summary>
        public override bool? PreferredLeftMenuLandscapeHidden
        {
            get
            {
                // Returning true rather than null states an explicit preference for a hidden left
                // menu in landscape.
                return true;
            }
        }

        /// <summary>
        /// Gets an instance of the device's scanner.
        /// </summary>
        /// <value>
        /// An instance of the device's scanner.
        /// </value>
        public override BarcodeScanner Scanner
        {
            // The NullScanner is created once, stored in _scanner and reused on later reads.
            get { return _scanner ?? (_scanner = new NullScanner()); }
        }

        /// <summary>
        /// Gets and instance of the device's bluetooth adapter.
        /// </summary>
        /// <value>An instance of device's bluetooth adapter.</value>
        public override BluetoothInterface Bluetooth
        {
            // Created lazily on the first read and cached in _bluetooth.
            get { return _bluetooth ?? (_bluetooth = new BluetoothInterface()); }
        }

        /// <summary>
        /// Gets name of the manufacturer.
        /// </summary>
        /// <returns>Manufacturer name.</returns>
        protected override string GetManufacturer()
        {
            return "Meferi";
        }

        /// <summary>
        /// Gets unique device code.
        /// </summary>
        /// <returns>Unique device code or string.Empty, if error occured or that is imposible.</returns>
        protected override string GetModelAndCode()
        {
            // For a model string M the result is "M-#DEFAULTSERIALNEEDED#". It always contains
            // both the model and the constant suffix, joined by a bare hyphen, unlike the MC45
            // format " - ".
            var deviceCode = "#DEFAULTSERIALNEEDED#";

            return Build.Model + "-" + deviceCode;
        }
    }
}
