/*
 * Configures a kiosk price checker that reports a fixed neutral manufacturer name and prefers
 * reverse landscape. The model is taken once from Build.Model at construction. For the IK101AP
 * chip model, the constructor installs a USB hardware scanner, and the model code becomes the
 * neutral model plus that scanner's serial. For other models, the Scanner property lazily creates
 * a camera scanner without a scan button, and the base model code is used. Dispose releases the
 * scanner and the Bluetooth interface before calling the base class.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Alnotor.Compact.Hardware;
using Alnotor.Compact.Hardware.Atol.Kiosk;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;


namespace Alnotor.Compact.Core.Atol
{
    public class AtolKioskMobileComputer : MobileComputer
    {
        #region Device constants
        public const string DEVICE_ALLWINNER = "allwinner";

        public const string MODEL_ALLWINNER_QUAD = "quad-core a64 p3";

        public const string IK101AP_CHIP_MODEL = "rk3566_r";

        /// <summary>
        /// Нейтральная модель для Atol HES-101(A) и IK101AP
        /// </summary>
        private const string NEUTRAL_HES101A_AND_IK101AP_MODEL = "INT11";
        #endregion


        protected BarcodeScanner _scanner;

        /// <summary>
        /// Нейтральное имя для всех kiosk устройств, что бы универсализировать любые особенности сборки.
        /// </summary>
        private const string NEUTRAL_MANUFACTURER = "DVS";

        private BluetoothInterface _bluetooth;
        private string _currentModel;
        private bool _isHardwareScanner;
        private readonly Context _context;

        public AtolKioskMobileComputer(Context context)
        {
            // The model is lowercased once so comparisons with the lowercase constants ignore
            // case; for example, a Build.Model of "RK3566_R" matches IK101AP_CHIP_MODEL.
            _currentModel = Build.Model.ToLowerInvariant();
            _context = context;
            InitializeKioskConfiguration();
        }

        public override bool IsPriceChecker => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.ReverseLandscape;

        public override bool IsHardwareScanner => _isHardwareScanner;

        public override BarcodeScanner Scanner
        {
            get
            {
                // On IK101AP the constructor has already set the USB scanner, so this fallback
                // creates the camera scanner only on other models.
                if (_scanner == null)
                {
                    _scanner = new CameraScannerWithoutButton();
                }
                return _scanner;
            }
        }
        public override Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface Bluetooth => _bluetooth ?? (_bluetooth = new BluetoothInterface());

        public override void Dispose()
        {
            // Each resource is disposed and then set to null, so a second Dispose call skips it.
            if (_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }

            if (_bluetooth != null)
            {
                _bluetooth.Dispose();
                _bluetooth = null;
            }

            base.Dispose();
        }

        protected override string GetManufacturer()
        {
            return NEUTRAL_MANUFACTURER;
        }
        protected override string GetModelAndCode()
        {
            if (_currentModel == IK101AP_CHIP_MODEL)
            {
                // IK101AP Android Q
                while (_scanner.Serial == null)
                {
                    // The caller is blocked, polling every 50 ms, until the USB scanner reports
                    // its serial. The result then joins the neutral model and that serial; for
                    // example, serial "12345" gives "INT11-12345".
                    Thread.Sleep(50);
                }
                return String.Format("{0}-{1}", NEUTRAL_HES101A_AND_IK101AP_MODEL, _scanner.Serial);
            }
            else
            {
                return base.GetModelAndCode();
            }
        }

        /// <summary>
        /// Инициализация уникальных настроек для каждой модели
        /// </summary>
        private void InitializeKioskConfiguration()
        {
            // Only the IK101AP chip model gets the USB scanner with its commutator configuration
            // and counts as a hardware scanner.
            if (_currentModel == IK101AP_CHIP_MODEL)
            {
                _isHardwareScanner = true;
                _scanner = new DefaultUsbScanner(_context, new AtolIK101APUsbCommutatorConfiguration());
            }
            else
            {
                _isHardwareScanner = false;
            }
        }
    }

    /// <summary>
    /// A camera scanner whose ShowScanButton is always false, so no scan button is shown.
    /// </summary>
    class CameraScannerWithoutButton : AndroidCameraScanner
    {
        public override bool ShowScanButton
        {
            get { return false; }
        }
    }
}
