/*
 * Picks one of two kiosk personalities once, in the constructor, and every override then switches
 * on that stored choice. If an attached USB device matches fixed manufacturer, product and ID
 * values, the object takes the USB-detected type: a USB scanner, landscape orientation, an
 * identifier from a system property and a first-run setup message. Otherwise it takes the fallback
 * type: a NullScanner reported as a hardware scanner, reverse landscape, the model name in the
 * identifier replaced by "P8", and a key remapper on one board.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Usb;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Alnotor.CompactForms;
using Alnotor.IntegrationsLib.Gronet;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;
using Alnotor.Warehouse.Compact.DeviceDependency;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Mertech
{
    public class GronetPTL2WC432_MertechP8_MobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        /// <summary>
        /// Assigned once in the constructor from USB detection and never changed, so each property
        /// below answers for the same type for the whole lifetime of the object.
        /// </summary>
        private readonly MobileComputerType _type;
        private readonly Context _context;
        /// <summary>
        /// Stays null unless the fallback type runs on the matching board; GetActualEvents checks
        /// for null before calling it.
        /// </summary>
        private readonly Func<KeyEvent, System.Collections.Generic.IEnumerable<KeyEvent>> _keyboardProcessor;

        private const string MESSAGE_ABOUT_BEGIN_SETUP = "To set up this kiosk, please scan three barcodes in the setup document of this kiosk, and then restart the Alnotor Platform client.";

        public GronetPTL2WC432_MertechP8_MobileComputer(Context context)
        {
            //start gronet specific code
            _context = context;
            // The ?.Equals(...) == true form makes a device with a null manufacturer or product
            // name count as a non-match instead of throwing. All four values must match on the
            // same device.
            bool isGronetUsbDevicePresent = UsbCommutator.GetDeviceList(_context)
                .Any(d => d.ManufacturerName?.Equals("TMS") == true && d.ProductName?.Equals("HIDPOS") == true
                          && d.ProductId == 0x8803
                          && d.VendorId == 0x26f1);
            if (isGronetUsbDevicePresent)
            {
                _type = MobileComputerType.GronetPTL2WC432;
            }
            //end gronet specific code

            //start mertech specific code
            else
            {
                _type = MobileComputerType.MertechP8;
            }
            //end mertech specific code

            switch (_type)
            {
                case MobileComputerType.GronetPTL2WC432:
                    //Showing a message about setup kiosk
                    ShowMessageAboutSetUpKiosk();
                    break;

                case MobileComputerType.MertechP8:

                    // Both strings are lower-cased invariantly, so the comparisons below are exact
                    // matches against lower-case literals.
                    string manufacturer = Build.Manufacturer.ToLowerInvariant(), phoneModel = Build.Model.ToLowerInvariant();

                    if (manufacturer.Equals("rockchip") && phoneModel.Equals("rk3568_r"))
                    {
                        _keyboardProcessor = RockchipKeyProcessor.KeyEventProcessor_Rockchip;
                    }
                    break;
            }
        }

        private void ShowMessageAboutSetUpKiosk()
        {
            // The flag is cleared right after queuing, before the box even appears, so the message
            // is queued at most once per set flag. The MigA65BarcodeScanner constructor reads and
            // clears the same preference flag, so whichever runs first consumes it.
            if (PreferenceUtils.Instance.IsFirstRun)
            {
                // The message box is shown from a thread-pool work item, so the constructor
                // returns without waiting for the user.
                System.Threading.ThreadPool.QueueUserWorkItem(o =>
                {
                    MessageBox.Show(_context, LR.Get(MESSAGE_ABOUT_BEGIN_SETUP), LR.Get("Initial setup"), MessageBoxButtons.OK);
                });
                PreferenceUtils.Instance.IsFirstRun = false;
            }
        }

        private BluetoothInterface _bluetooth;

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Creates the interface on first access and returns the same instance afterwards.
                return _bluetooth ?? (_bluetooth = _bluetooth = new BluetoothInterface());
            }
        }

        private BarcodeScanner _scanner;

        public override BarcodeScanner Scanner
        {
            get
            {
                // The scanner for the stored type is created on first access and cached. The
                // USB-detected type gets a USB scanner with a device-specific configuration and a
                // null third argument; the fallback type gets a NullScanner.
                switch (_type)
                {
                    case MobileComputerType.GronetPTL2WC432:
                        if (_scanner == null)
                            _scanner = new DefaultUsbScanner(_context, new GronetPTL2UsbCommutatorConfiguration(), null);
                        break;
                    case MobileComputerType.MertechP8:
                        if (_scanner == null)
                            _scanner = new NullScanner();
                        break;
                }
                return _scanner;
            }
        }

        public override bool IsPriceChecker
        {
            get
            {
                switch (_type)
                {
                    case MobileComputerType.GronetPTL2WC432:
                        return true;
                    case MobileComputerType.MertechP8:
                        return true;
                    default: return base.IsPriceChecker;
                }
            }
        }

        public override ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                switch (_type)
                {
                    case MobileComputerType.GronetPTL2WC432:
                        return ScreenOrientation.Landscape;
                    case MobileComputerType.MertechP8:
                        return ScreenOrientation.ReverseLandscape;
                    default: return base.PreferredScreenOrientation;
                }
            }
        }

        /// <summary>
        /// The USB-detected type keeps the base answer; only the fallback type forces true.
        /// </summary>
        public override bool IsHardwareScanner
        {
            get
            {
                switch (_type)
                {
                    case MobileComputerType.GronetPTL2WC432:
                        return base.IsHardwareScanner;
                    case MobileComputerType.MertechP8:
                        return true;
                    default:
                        return base.IsHardwareScanner;
                }
            }
        }

        private enum MobileComputerType
        {
            GronetPTL2WC432,
            MertechP8
        }

        protected override string GetManufacturer()
        {
            switch (_type)
            {
                case MobileComputerType.GronetPTL2WC432:
                    return "GRONET";
                case MobileComputerType.MertechP8:
                    return "Mertech";
                default: return base.GetManufacturer();
            }
        }

        protected override string GetModelAndCode()
        {
            switch (_type)
            {
                case MobileComputerType.GronetPTL2WC432:
                    try
                    {
                        const string modelName = "PTL2WC432";
                        // Example: a property value "ABC123" yields "PTL2WC432-ABC123". Any
                        // exception while reading the property is logged, and the base identifier
                        // is used instead.
                        var serialNumber = SystemProperties.GetProp("ro.serialno");
                        return $"{modelName}-{serialNumber}";
                    }
                    catch (Exception ex)
                    {
                        Log.Write("Get Setial via prop error", ex);
                        return base.GetModelAndCode();
                    }
                case MobileComputerType.MertechP8:
                    string PhoneModel = Build.Model;
                    // Every case-insensitive occurrence of the raw model name in the base
                    // identifier becomes "P8". For model "rk3568_r", a base result of
                    // "RK3568_R-0001" would give "P8-0001".
                    return base.GetModelAndCode().Replace(PhoneModel, "P8", StringComparison.OrdinalIgnoreCase);

                default: return base.GetModelAndCode();
            }
        }

        /// <summary>
        /// Returns remapped events only for the fallback type, and only when both a processor and
        /// an event are present. Every other case returns null.
        /// </summary>
        public System.Collections.Generic.IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            switch (_type)
            {
                case MobileComputerType.GronetPTL2WC432: return null;
                case MobileComputerType.MertechP8:
                    if (inputEvent == null || _keyboardProcessor == null)
                        return null;
                    else return _keyboardProcessor(inputEvent);
                default: return null;
            }
        }
    }
}
