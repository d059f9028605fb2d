/*
 * Describes a Mertech/Movfast handheld to the rest of the app. It lazily creates the barcode
 * scanner and the Bluetooth interface, and builds the device identifier that GetModelAndCode
 * returns. The constructor reads the device code once and classifies it with
 * MertechMovfastAxis.AxiHasLicense. The resulting _axiType sits in a protected field that this
 * class and the model subclasses switch on when forming identifiers and manufacturer names. Key
 * events pass through GetActualEvents unchanged.
 */
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Preferences;
using Com.Xcheng.Pandora.Pdaosservice;
using Build = Android.OS.Build;
using Boolean = System.Boolean;
using Console = System.Console;
using MessageBox = Alnotor.CompactForms.MessageBox;

namespace Alnotor.Compact.Hardware.MertechMovfast
{
    public class MertechMovfastMobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        private Context _context;
        private BarcodeScanner _scanner;
        private BluetoothInterface _bluetoothInterface;
        /// <summary>
        /// Set once in the constructor and protected so subclasses can branch on it;
        /// GetModelAndCode below also depends on it.
        /// </summary>
        protected MertechMovfastAxis.AxiType _axiType;

        public MertechMovfastMobileComputer(Context context, MertechMovfastBarcodeScanner scanner = null)
        {
            _context = context;
            _scanner = scanner;
            
            // The classification is computed only here, at construction, so every later switch on
            // _axiType sees this one value.
            _axiType = MertechMovfastAxis.AxiHasLicense(GetDeviceCode());

            Log.LogCat("MertechMobileComputer MertechMobileComputer", "MertechIntegration", Log.LogType.Debug);
        }

        public override BarcodeScanner Scanner
        {
            // Created on first access when the constructor got no scanner, then cached, so later
            // reads return the same instance. The S40 preferences asset name serves as the
            // default.
            get { return _scanner ?? (_scanner = new MertechMovfastBarcodeScanner(_context, "comXchengScannere3PreferencesS40.xml")); }
        }

        public override BluetoothInterface Bluetooth
        {
            get { return _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface()); }
        }

        protected override string GetModelAndCode()
        {
            string overrideSN = GetDeviceCode();
            // For the Old, New and Movfast types the identifier is the Android model plus the
            // device code. Any other value falls through to the SDK serial lookup below.
            switch (_axiType)
            {
                case MertechMovfastAxis.AxiType.Old:
                case MertechMovfastAxis.AxiType.New:
                case MertechMovfastAxis.AxiType.Movfast:
                    return Build.Model + "-" + overrideSN;
                case MertechMovfastAxis.AxiType.Default:
                default:
                    var result = "ERRORID";
                    var isUseBrand = true;
                    try
                    {
                        var index = (short)0;
                        var instance =
                            XCDeviceConfigManager
                                .GetInstance(
                                    _context);
                        // Polls the SDK configuration manager up to five times and sleeps one
                        // second before each check. A missing serial therefore blocks the caller
                        // for about five seconds, and even a serial that is already available
                        // costs one second. The manager instance is fetched once, before the loop.
                        for (; index < 5; index++)
                        {
                            Thread.Sleep(1000);
                            if (instance != null && !string.IsNullOrEmpty(instance.SN))
                            {
                                isUseBrand = false;
                                result = instance.SN;
                                break;
                            }
                        }
                    }
                    catch (System.Exception exception)
                    {
                        // An exception from the SDK leaves result as ERRORID and isUseBrand true,
                        // so the firmware message below is still shown.
                        Log.Write(exception);
                    }

                    // Shown whenever no serial was read, including after an exception; the
                    // identifier then ends in -ERRORID.
                    if (isUseBrand)
                    {
                        var messageFormat = "For correct work of integration, update your device firmware to the latest version." +
                           "<br/>Contact our IT support: <b>support@mertech.ru</b> or <b>@mertech_help_bot</b>" +
                           "<br/>Please provide the model, serial number and current firmware version." +
                           "<br/>More detailed information is available at the <a href=\"{0}\">link</a>.";
                        var title = LR.Get("The device firmware is out of date");
                        var message = string.Format(LR.Get(messageFormat), "https://help.example/firmware-update/");
                        MessageBox.ShowOK(message, title);
                    }

                    Log.LogCat("GetModelAndCode serial = " + result, "MertechMovfastIntegration", Log.LogType.Debug);
                    // Same model-dash-code format as the licensed branch, with the SDK serial or
                    // ERRORID in place of the device code.
                    return Build.Model + "-" + result;
            }
        }

        /// <summary>
        /// Identity mapping: each key event comes back as the only element, so no key is remapped
        /// or dropped.
        /// </summary>
        public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            yield return inputEvent;
        }
    }
}
