/*
 * Sets up a Meferi ME10 as a touch-only landscape device with no keys and no built-in scanner.
 * Barcodes come from an MS300R ring scanner created in the constructor. Scanner and Bluetooth fall
 * back to lazily created objects when their fields are null. The identifier joins the raw model
 * with either the licensed device code or the device manager id.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Alnotor.Compact.Hardware.Meferi.MS300R;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Com.Meferi.Sdk;
using System;

namespace Alnotor.Compact.Hardware.Meferi.ME10
{
    public class MeferiME10MobileComputer : MobileComputer
    {
        private readonly Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetooth;

        private DeviceManager _deviceManager;

        public MeferiME10MobileComputer(Context context)
        {
            _context = context;
            _deviceManager = new DeviceManager();
            // Created eagerly. Its constructor registers the broadcast receiver and immediately
            // shows the ring connection dialogs.
            _scanner = new MeferiMS300RScanner(_context);
        }

        public override bool HasArrows => false;
        public override bool HasKeyboard => false;
        public override bool HasNumericKeyboard => false;
        public override bool IsHardwareScanner => false;
        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;
        /// <summary>
        /// Asks for the left menu to be hidden in landscape, which fits the fixed landscape
        /// orientation above.
        /// </summary>
        public override bool? PreferredLeftMenuLandscapeHidden => true;

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    // A NullScanner replaces a missing scanner and is kept for later calls.
                    _scanner = new NullScanner();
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

        protected override string GetManufacturer()
        {
            return "Meferi";
        }

        /// <summary>
        /// Unlike DefaultMeferiMobileComputer, this checks the licence on every call instead of
        /// caching it. It also uses Build.Model as reported, without uppercasing or a table lookup.
        /// </summary>
        protected override string GetModelAndCode()
        {
            try
            {
                var model = Build.Model;
                var code = GetDeviceCode();
                if (MeferiAxis.AxiHasLicense(code))
                {
                    return model + "-" + code;
                }
                return model + "-" + _deviceManager.DeviceId;
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
                return Build.Model + "-" + "ERRORID";
            }
        }
    }
}
