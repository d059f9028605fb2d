/*
 * Works out, once at construction, which kiosk hardware it runs on by matching the manufacturer
 * names of the attached USB devices. From that it fixes the device type, whether scanning counts
 * as hardware, the first scanner and, for one board, a key-event processor. The other members
 * branch on the stored type: the Scanner getter creates a fallback scanner when none exists, and
 * GetManufacturer and GetModelAndCode rewrite the identity the base class reports. GetActualEvents
 * passes key events to the processor, and Dispose releases the scanner and Bluetooth objects
 * before the base.
 */
using Android.Content;
using Android.Hardware.Usb;
using Android.OS;
using Alnotor.IntegrationsLib.Atol.Kiosk;
using Alnotor.IntegrationsLib.Mertech;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;
using System.Collections.Generic;

namespace Alnotor.IntegrationsLib.Atol
{
    public class AtolKioskMobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        public const string DEVICE_ALLWINNER = "allwinner";
        public const string MODEL_ALLWINNER_QUAD = "quad-core a64 p3";
        /// <summary>
        /// Lowercase on purpose: it is compared with Build.Model after ToLowerInvariant, both in
        /// GetModelAndCode and in the Rockchip check.
        /// </summary>
        public const string IK101AP_CHIP_MODEL = "rk3566_r";

        /// <summary>
        /// Prefix of the reported model code, e.g. a scanner serial "A1" gives "INT11-A1".
        /// </summary>
        private const string NEUTRAL_HES101A_AND_IK101AP_MODEL = "INT11";
        private const string NEUTRAL_MANUFACTURER = "DVS";
        private string _currentModel;

        /// <summary>
        /// Both names are matched with ==, so the case and spacing must equal the USB
        /// ManufacturerName exactly.
        /// </summary>
        private const string MANUFACTURER_NAME_MERTECH_P8S = "HENEX";
        private const string MANUFACTURER_NAME_ATOL_IK101A = "Newland Auto-ID";

        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetooth;

        /// <summary>
        /// Only assigned for a MERTECH_P8S kiosk on a Rockchip board; otherwise it stays null and
        /// GetActualEvents returns null.
        /// </summary>
        private System.Func<Android.Views.KeyEvent, IEnumerable<Android.Views.KeyEvent>> _keyboardProcessor;

        private bool _isHardwareScanner;
        private Context _context;
        private MobileComputerType _type;
        public AtolKioskMobileComputer(Context context)
        {
            _context = context;
            // Lowercased once here so it can be compared directly with IK101AP_CHIP_MODEL in
            // GetModelAndCode.
            _currentModel = Build.Model.ToLowerInvariant();
            // Must run after _context is set, because it reads the USB device list through that
            // context.
            InitializeKioskConfiguration();
        }

        public override bool IsHardwareScanner => _isHardwareScanner;

        public override Android.Content.PM.ScreenOrientation? PreferredScreenOrientation => Android.Content.PM.ScreenOrientation.ReverseLandscape;

        public override bool IsPriceChecker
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
                // Keeps a scanner already created during initialization and only fills a null
                // field. After Dispose, the next read creates a scanner by type: NullScanner for
                // MERTECH_P8S, and a camera scanner without a scan button for every other type,
                // ATOL_IK101A included.
                switch (_type)
                {
                    case MobileComputerType.MERTECH_P8S:
                        if (_scanner == null)
                        {
                            _scanner = new NullScanner();
                        }
                        break;

                    case MobileComputerType.ATOL_IK101A:
                        if (_scanner == null)
                        {
                            _scanner = new CameraScannerWithoutButton();
                        }
                        break;

                    default:
                        if (_scanner == null)
                        {
                            _scanner = new CameraScannerWithoutButton();
                        }
                        break;
                }
                return _scanner;
            }
        }
        public override BluetoothInterface Bluetooth
        {
            get
            {
                // While the field is null, each call builds a new BluetoothInterface and does not
                // keep it.
                return _bluetooth ?? new BluetoothInterface();
            }
        }

        /// <summary>
        /// Fields are nulled after disposal so a second Dispose skips them, and the base is
        /// disposed last.
        /// </summary>
        public override void Dispose()
        {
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
            if(_type == AtolKioskMobileComputer.MobileComputerType.MERTECH_P8S)
            {
                return "Mertech";
            }
            else
            {
                return NEUTRAL_MANUFACTURER;
            }
        }

        protected override string GetModelAndCode()
        {
            if(_type == AtolKioskMobileComputer.MobileComputerType.MERTECH_P8S)
            {
                var model = Build.Model;
                // Replaces the raw Build.Model text inside the base string with "P8S", ignoring
                // case. For example, a model "RK3566_R" appearing as "rk3566_r" in the base result
                // becomes "P8S".
                return base.GetModelAndCode().Replace(model,"P8S", System.StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                // The serial-based code is used only on the rk3566_r board when the scanner is the
                // USB scanner, which InitializeKioskConfiguration creates only for ATOL_IK101A.
                // Any other combination keeps the base result.
                if (_currentModel != IK101AP_CHIP_MODEL || !(_scanner is DefaultUsbScanner))
                {
                    return base.GetModelAndCode();
                }

                //Следующий код актуален для ModelNeutralIK101AP
                while (_scanner.Serial == null)
                {
                    // Blocks the calling thread, polling every 50 ms, until the USB scanner
                    // reports its serial.
                    System.Threading.Thread.Sleep(50);
                }
                return string.Format("{0}-{1}", NEUTRAL_HES101A_AND_IK101AP_MODEL, _scanner.Serial);
            }
        }

        /// <summary>
        /// Returns the processor's events only for MERTECH_P8S with a non-null event and a
        /// processor. Every other case yields null.
        /// </summary>
        public IEnumerable<Android.Views.KeyEvent> GetActualEvents(Android.Views.KeyEvent inputEvent)
        {
            switch (_type)
            {
                case MobileComputerType.MERTECH_P8S:
                    if (inputEvent == null || _keyboardProcessor == null)
                    {
                        return null;
                    }

                    return _keyboardProcessor(inputEvent);
            }

            return null;
        }

        private void InitializeKioskConfiguration()
        {
            // The first device with a known manufacturer decides the type and ends the method.
            // Unknown devices set DEFAULT and the loop goes on. With no devices, the fields keep
            // their defaults: DEFAULT (the enum's zero value) and no hardware scanner.
            var devices = UsbCommutator.GetDeviceList(_context);
            foreach (var device in devices) //Обработка производителей
            {
                if (device.ManufacturerName == MANUFACTURER_NAME_ATOL_IK101A)
                {
                    _type = MobileComputerType.ATOL_IK101A;
                    _isHardwareScanner = true;
                    // The IK101A kiosk scans through a USB scanner built with its own commutator
                    // configuration.
                    _scanner = new Alnotor.Warehouse.Compact.Core.DeviceDependency.USB.DefaultUsbScanner(_context, new AtolIK101APUsbCommutatorConfiguration(), null);
                    return;
                }
                else if (device.ManufacturerName == MANUFACTURER_NAME_MERTECH_P8S)
                {
                    _type = MobileComputerType.MERTECH_P8S;
                    _isHardwareScanner = true;
                    _scanner = new NullScanner();

                    string manufacturer = Build.Manufacturer.ToLowerInvariant();
                    string android_model = Build.Model.ToLowerInvariant();

                    // The Rockchip key processor is attached only when both the lowercased
                    // manufacturer and the model match.
                    if (manufacturer.Equals("rockchip") && android_model.Equals(IK101AP_CHIP_MODEL))
                    {
                        _keyboardProcessor = RockchipKeyProcessor.KeyEventProcessor_Rockchip;
                    }
                    return;
                }
                else
                {
                    _isHardwareScanner = false;
                    _type = MobileComputerType.DEFAULT;
                }
            }
        }

        /// <summary>
        /// DEFAULT is declared first, so it is the value _type holds before any device matches.
        /// </summary>
        enum MobileComputerType
        {
            DEFAULT,
            MERTECH_P8S,
            ATOL_IK101A
        }
    }

    /// <summary>
    /// An ordinary camera scanner that reports ShowScanButton as false.
    /// </summary>
    class CameraScannerWithoutButton : AndroidCameraScanner
    {
        public override bool ShowScanButton { get { return false; } }
    }
}
