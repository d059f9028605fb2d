/*
 * Adapts the ATOL T51 to the app as a portrait device without arrows or keyboards. It wires in the
 * T51 barcode scanner and a Bluetooth interface. The constructor asks for the Atol OS SDK setup
 * permission, and the model code is built from the device serial.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Android.Content.PM;

using System;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
    /// <summary>
    /// Compact integration for the ATOL T51 mobile computer.
    /// </summary>
    public sealed class AtolT51MobileComputer : MobileComputer
    {
        private const string Manufacturer = "Atol";
        private const string Model = "T51";
        private const string SdkSetupPermission = "ru.atol.os.settings.permission.SDK_SETUP";
        /// <summary>
        /// This code is passed to RequestPermissions and identifies this request in the permission
        /// result the activity receives.
        /// </summary>
        private const int SdkSetupPermissionRequestCode = 7342;

        private readonly Context _context;
        private readonly BarcodeScanner _barcodeScanner;
        private readonly BluetoothInterface _bluetooth = new BluetoothInterface();

        /// <summary>
        /// Initializes an ATOL T51 integration instance.
        /// </summary>
        public AtolT51MobileComputer(Context context)
        {
            // A null context fails here, before the scanner or permission request can use it.
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _barcodeScanner = new AtolT51BarcodeScanner(_context);
            // Runs after the scanner is created. Any failure is logged inside, so construction
            // still succeeds.
            RequestSdkSetupPermissionIfNeeded();
        }

        /// <inheritdoc />
        public override BarcodeScanner Scanner => _barcodeScanner;

        /// <inheritdoc />
        public override BluetoothInterface Bluetooth => _bluetooth;

        /// <inheritdoc />
        public override bool HasArrows => false;

        /// <inheritdoc />
        public override bool HasKeyboard => false;

        /// <inheritdoc />
        public override bool HasNumericKeyboard => false;

        /// <inheritdoc />
        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

        protected override string GetManufacturer() => Manufacturer;

        /// <summary>
        /// Builds "T51-" plus the trimmed serial, so " 00123 " gives "T51-00123". A null, empty or
        /// whitespace-only serial, or any exception, gives "T51-ERRORID".
        /// </summary>
        protected override string GetModelAndCode()
        {
            try
            {
                string serial = new DeviceInfo(_context).Serial?.Trim();
                return string.IsNullOrEmpty(serial)
                    ? "T51-ERRORID"
                    : $"{Model}-{serial}";
            }
            catch (Exception ex)
            {
                Log.Write("ATOL T51 serial number error", ex);
                return "T51-ERRORID";
            }
        }

        private void RequestSdkSetupPermissionIfNeeded()
        {
            try
            {
                // Runtime permission requests exist only from API level 23 (M). An already granted
                // permission is not requested again, and a context that is not an Activity means
                // nothing is requested.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M
                    && ContextCompat.CheckSelfPermission(_context, SdkSetupPermission) != Permission.Granted
                    && _context is Activity activity)
                {
                    ActivityCompat.RequestPermissions(
                        activity,
                        new[] { SdkSetupPermission },
                        SdkSetupPermissionRequestCode);
                }
            }
            catch (Exception ex)
            {
                Log.Write("ATOL T51 SDK setup permission request error", ex);
            }
        }
    }
}
