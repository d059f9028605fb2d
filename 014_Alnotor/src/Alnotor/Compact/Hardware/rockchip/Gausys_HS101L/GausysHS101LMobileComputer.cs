/*
 * Describes a landscape price-checker device with a NullScanner, keyboard-emulated scanning and
 * one special key mapping. On the first run, as reported by RemoteBarcodeScannerBase, construction
 * looks for the com.google.android.tts package. If the package is absent, it shows a localized
 * dialog about installing a speech engine. The first-run flag is then cleared either way, so later
 * constructions skip the check.
 */
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Alnotor.Warehouse.Compact.WarehouseCore;

namespace Alnotor.Compact.Hardware.rockchip.Gausys_HS101L
{
    public class GausysHS101LMobileComputer : AndroidMobileComputer
    {
        private BarcodeScanner _scanner;

        public GausysHS101LMobileComputer(Context context)
        {
            if (RemoteBarcodeScannerBase.IsFirstRun(context))
            {
                // Scans every installed application for an exact package-name match.
                bool isTtsInstalled = context.PackageManager.GetInstalledApplications(PackageInfoFlags.MatchAll).Any(app => app.PackageName.Equals("com.google.android.tts"));
                if (!isTtsInstalled)
                {
                    var voice = LR.Get("Price voicing");
                    var ttsProgram = "Speech Services by Google";
                    // The program name goes into the first localized line through {0}, and the
                    // three lines are joined with CRLF.
                    var messageTTS = string.Format(LR.Get("If you need price voicing, install the application {0}.") + "\r\n" +
                                     LR.Get("And select it in the system settings -> \"Accessibility\" -> \"Text-to-speech output\" -> \"Preferred engine\".") + "\r\n" +
                                     LR.Get("The version of your configuration should support this feature."), ttsProgram);
                    var dlgAlert = new AndroidX.AppCompat.App.AlertDialog.Builder(context);
                    dlgAlert.SetMessage(messageTTS);
                    dlgAlert.SetTitle(voice);
                    dlgAlert.SetPositiveButton("OK", new AndroidModalDialog());
                    dlgAlert.SetCancelable(true);
                    // The dialog is built here, but it is created and shown through
                    // FormStack.InvokeIfNeeded.
                    FormStack.InvokeIfNeeded(() => dlgAlert.Create().Show(), false);
                }

                // Runs whether or not the TTS package was found, so the check happens only on the
                // first run.
                RemoteBarcodeScannerBase.SetFirstRunFalse(context);
            }
        }

        public override bool IsPriceChecker => true;

        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        public override bool? PreferredLeftMenuLandscapeHidden => true;

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    _scanner = new NullScanner();
                }
                return _scanner;
            }
        }

        protected override string GetManufacturer() => "Gausys";

        protected override string GetModelAndCode() => "HS101L" + "-#DEFAULTSERIALNEEDED#";

        public override bool ScannerEmulateKeyboard => true;

        public override string KeyEventToString(KeyEvent keyEvent)
        {
            if (keyEvent is null)
            {
                return base.KeyEventToString(keyEvent);
            }

            // Ctrl+] becomes character 29, the ASCII group separator, instead of the base mapping.
            // Every other key, and a null event, go to the base class.
            if (keyEvent.KeyCode == Keycode.RightBracket && keyEvent.IsCtrlPressed)
            {
                return ((char)29).ToString();
            }

            return base.KeyEventToString(keyEvent);
        }
    }
}
