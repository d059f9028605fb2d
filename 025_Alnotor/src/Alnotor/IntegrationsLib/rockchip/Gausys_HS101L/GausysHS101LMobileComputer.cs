/*
 * Describes the Gausys HS101L price checker. It is landscape-only with the left menu hidden, its
 * scanner input arrives as keyboard input, and its scanner object is a NullScanner. On the first
 * run recorded by RemoteBarcodeScannerBase, the constructor checks for Google's text-to-speech
 * package. If the package is missing, it shows a dialog explaining how to install and select it
 * for price voicing.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Speech.Tts;
using Android.Views;
using AndroidX.AppCompat.App;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Remote;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Java.Lang;

namespace Alnotor.IntegrationsLib.rockchip.Gausys_HS101L
{
    public class GausysHS101LMobileComputer : AndroidMobileComputer
    {
        BarcodeScanner _scanner;

        public GausysHS101LMobileComputer(Context context) {
            if (RemoteBarcodeScannerBase.IsFirstRun(context)) {
                // Only the exact package name counts, so another installed speech engine still
                // leads to the dialog.
                var anyTtsInstalled = context.PackageManager.GetInstalledApplications(PackageInfoFlags.MatchAll)
                        .Any(app => app.PackageName.Equals("com.google.android.tts"));

                if (!anyTtsInstalled) {
                    const string TitleMsg = "Price voicing";
                    const string TtsName = "Speech Services by Google";
                    
                    var title = LR.Get(TitleMsg);
                    // Each sentence is translated separately and joined with CRLF, and the engine
                    // name then fills the {0} placeholder in the first one.
                    var message = string.Format(LR.Get("If you need price voicing, install the application {0}.") + "\r\n" +
                        LR.Get("And select it in the system settings -> \"Accessibility\" -> \"Text-to-speech output\" -> \"Preferred engine\".") +
                        "\r\n" + LR.Get("The version of your configuration should support this feature."), TtsName);
                    var dlgAlert = new AlertDialog.Builder(context);

                    dlgAlert.SetMessage(message);
                    dlgAlert.SetTitle(title);
                    dlgAlert.SetPositiveButton("OK", new AndroidModalDialog());
                    dlgAlert.SetCancelable(true);
                    
                    FormStack.InvokeIfNeeded(() => {
                        dlgAlert.Create().Show();
                    }, false);
                }
                
                // Cleared whether or not the dialog was shown, so the dialog appears at most once
                // even if the engine is never installed.
                RemoteBarcodeScannerBase.SetFirstRunFalse(context);
            }
        }

        public override bool IsPriceChecker => true;
        
        public override bool IsHardwareScanner => true;
        
        //Пишут, что у них только ландшафт
        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;
        
        public override bool? PreferredLeftMenuLandscapeHidden => true;
        
        public override BarcodeScanner Scanner => _scanner ?? (_scanner = new NullScanner());

        protected override string GetManufacturer() {
            return "Gausys";
        }

        protected override string GetModelAndCode() {
            const string Manufacturer = "HS101L";

            return Manufacturer + "-#DEFAULTSERIALNEEDED#";
        }

        public override bool ScannerEmulateKeyboard {
            get { return true; }
        }

        public override string KeyEventToString(KeyEvent keyEvent) {
            if (keyEvent == null)
                return base.KeyEventToString(keyEvent);

            if (keyEvent.KeyCode == Keycode.RightBracket && keyEvent.IsCtrlPressed) {
                // Only Ctrl plus right bracket becomes the character with code 29; without Ctrl,
                // the key goes through the base conversion.
                return ((char)29).ToString();
            }

            return base.KeyEventToString(keyEvent);
        }
    }
}
