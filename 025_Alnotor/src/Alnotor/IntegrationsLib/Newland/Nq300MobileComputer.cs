/*
 * Sets up an NQ300-family price checker. It makes sure an autoRun preference exists, clears a
 * boot-time launch setting on unlisted models, builds an intent scanner with its own type table,
 * and prefers landscape with the left menu hidden. Lock mode combines a system setting with
 * immersive window flags. EnterLockMode saves the previous setting value and the window's current
 * UI flags, hides the bars, and subscribes to visibility changes so that any return of the
 * navigation bar is undone. ExitLockMode restores the saved setting and flags and drops the
 * subscription; window access goes through FormStack.InvokeIfNeeded or the view's handler.
 */
extern alias android;
using System;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Alnotor.Compact.Core;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Newland
{
    using FormStack = android::Alnotor.CompactForms.FormStack;
    public class Nq300MobileComputer : MobileComputer
    {
        private Context context;
        private BluetoothInterface bluetooth;
        private Nq300IntentScanner scanner;

        public const string ImmersiveModeParamName = "nquire_immersive";
        public const string EnableCitOnBootParamName = "nquire_launch_cit_on_boot";

        public Nq300MobileComputer(Context context)
        {
            this.context = context;
            SetAutorunIfAbsent();

            // For any model other than NQ300, NQ350 and NQ1000-II, the boot launch setting is
            // forced to 0 on every construction; the three listed models keep whatever value they
            // have.
            if ((Build.Model != "NQ300") && (Build.Model != "NQ350") && Build.Model != "NQ1000-II")
            {
                Settings.System.PutInt(context.ApplicationContext.ContentResolver, EnableCitOnBootParamName, 0);
            }
        }

        /// <summary>
        /// Writes autoRun = true only when the key is missing, so a value already stored, even
        /// false, is kept.
        /// </summary>
        private void SetAutorunIfAbsent()
        {
            using (var prefs = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(context.ApplicationContext))
            {
                if (prefs != null && !prefs.Contains("autoRun"))
                {
                    // Commit writes synchronously, so the value is stored before the constructor
                    // continues.
                    prefs.Edit().PutBoolean("autoRun", true).Commit();
                }
            }
        }

        ~Nq300MobileComputer()
        {
            context = null;
        }

        public override void Dispose()
        {
            context = null;
            base.Dispose();
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (bluetooth == null)
                {
                    bluetooth = new BluetoothInterface();
                }
                return bluetooth;
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (scanner == null)
                {
                    // Created on first access with this instance's table, so the type of every
                    // scan goes through Convert2Barcode.
                    scanner = new Nq300IntentScanner(this.context, Convert2Barcode);
                }
                return scanner;
            }
        }

        /// <summary>
        /// Same mapping as the other Newland tables: repeated codes share a type (37 and 38 both
        /// give UpcE), and an unknown code, or the -1 for a missing type, becomes
        /// (BarcodeType)(-1).
        /// </summary>
        Barcoding.BarcodeType Convert2Barcode(int value)
        {
            switch (value)
            {
                case 2:
                    return Barcoding.BarcodeType.Codabar;
                case 3:
                    return Barcoding.BarcodeType.Code128;
                case 4:
                    return Barcoding.BarcodeType.Code128;
                case 5:
                    return Barcoding.BarcodeType.Code128;
                case 6:
                    return Barcoding.BarcodeType.Code93;
                case 7:
                    return Barcoding.BarcodeType.Pdf417;
                case 8:
                    return Barcoding.BarcodeType.UpcA;
                case 9:
                    return Barcoding.BarcodeType.Msi;
                case 10:
                    return Barcoding.BarcodeType.InterleavedTwoOfFive;
                case 11:
                    return Barcoding.BarcodeType.UpcA;
                case 12:
                    return Barcoding.BarcodeType.UpcA;
                case 13:
                    return Barcoding.BarcodeType.Ean13;
                case 14:
                    return Barcoding.BarcodeType.Ean8;
                case 16:
                    return Barcoding.BarcodeType.Code39;
                case 22:
                    return Barcoding.BarcodeType.Aztec;
                case 23:
                    return Barcoding.BarcodeType.Gs1_128;
                case 25:
                    return Barcoding.BarcodeType.Gs1DataMatrix;
                case 24:
                    return Barcoding.BarcodeType.QrCode;
                case 27:
                    return Barcoding.BarcodeType.Isbn;
                case 28:
                    return Barcoding.BarcodeType.Rss_14;
                case 30:
                    return Barcoding.BarcodeType.Rss_14Stacked;
                case 31:
                    return Barcoding.BarcodeType.Rss_36;
                case 32:
                    return Barcoding.BarcodeType.Rss_Expanded;
                case 33:
                    return Barcoding.BarcodeType.Rss_ExpandedStacked;
                case 35:
                    return Barcoding.BarcodeType.IataTwoOfFive;
                case 37:
                    return Barcoding.BarcodeType.UpcE;
                case 38:
                    return Barcoding.BarcodeType.UpcE;
                case 39:
                    return Barcoding.BarcodeType.Code11;
                case 43:
                    return Barcoding.BarcodeType.Plessey;
                case 256:
                    return Barcoding.BarcodeType.StandardTwoOfFive;
                case 257:
                    return Barcoding.BarcodeType.MatrixTwoOfFive;
                case 258:
                    return Barcoding.BarcodeType.Itf14;
                case 259:
                    return Barcoding.BarcodeType.Nec25;
                case 260:
                    return Barcoding.BarcodeType.DataMatrix;
                case 261:
                    return Barcoding.BarcodeType.Composite;
                case 262:
                    return Barcoding.BarcodeType.Postnet;
                case 268:
                    return Barcoding.BarcodeType.Pharmacode;
                case 269:
                    return Barcoding.BarcodeType.Pharmacode2TrackLeftToRight;
                case 270:
                    return Barcoding.BarcodeType.Pharmacode3TrackLeftToRight;
                case 512:
                    return Barcoding.BarcodeType.MicroQr;
                case 515:
                    return Barcoding.BarcodeType.MaxiCode;
                case 516:
                    return Barcoding.BarcodeType.MicroPdf417;
                default:
                    return (Barcoding.BarcodeType)(-1);
            }
        }

        public override Android.Content.PM.ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return Android.Content.PM.ScreenOrientation.Landscape;
            }
        }

        public override bool? PreferredLeftMenuLandscapeHidden => true;

        public override bool IsPriceChecker => true;

        /// <summary>
        /// -1 means no flags are saved; otherwise it holds the window's SystemUiVisibility from
        /// before the first hide, for ExitLockMode to put back.
        /// </summary>
        int oldUI = -1;
        public void HideSystemBar()
        {
            // Only the first call after a reset captures the flags, so the repeated calls from the
            // visibility handler never overwrite the original with flags that are already hidden.
            if (oldUI == -1)
                oldUI = (int)FormStack.OwnerForm.Window.DecorView.SystemUiVisibility;
            FormStack.OwnerForm.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.ImmersiveSticky | SystemUiFlags.Fullscreen | SystemUiFlags.LayoutStable | SystemUiFlags.LayoutHideNavigation | SystemUiFlags.LayoutFullscreen | SystemUiFlags.HideNavigation);
        }

        bool locked = false;
        /// <summary>
        /// Setting value read at lock time; -1 means nothing has been saved and is also GetInt's
        /// fallback when the setting does not exist.
        /// </summary>
        int oldImmersive = -1;

        public override void EnterLockMode()
        {
            if (!locked)
            {
                // If the setting is absent, the saved value is -1, so ExitLockMode leaves the
                // written 1 in place.
                oldImmersive = Settings.System.GetInt(context.ApplicationContext.ContentResolver, ImmersiveModeParamName, -1);
                Settings.System.PutInt(context.ApplicationContext.ContentResolver, ImmersiveModeParamName, 1);

                FormStack.InvokeIfNeeded(() =>
                {
                    // Unsubscribing before subscribing keeps exactly one handler attached, even if
                    // one was left attached earlier.
                    FormStack.OwnerForm.Window.DecorView.SystemUiVisibilityChange -= DecorView_SystemUiVisibilityChange;
                    // Resetting oldUI makes HideSystemBar capture the flags current at this lock,
                    // not those from an earlier one.
                    oldUI = -1;
                    HideSystemBar();
                    FormStack.OwnerForm.Window.DecorView.SystemUiVisibilityChange += DecorView_SystemUiVisibilityChange;
                });
                locked = true;
            }
        }

        private void DecorView_SystemUiVisibilityChange(object sender, View.SystemUiVisibilityChangeEventArgs e)
        {
            var flags = (SystemUiFlags)e.Visibility;
            // Acts when either hide-navigation flag has been cleared, for example when the system
            // shows the navigation bar again. Both flags are set again at once and once more 500
            // ms later through the view's handler.
            if (!flags.HasFlag(SystemUiFlags.LayoutHideNavigation) || !flags.HasFlag(SystemUiFlags.HideNavigation))
            {
                HideSystemBar();
                FormStack.OwnerForm.Window.DecorView.Handler.PostDelayed(() =>
                {
                    HideSystemBar();
                }, 500);
            }
        }

        public override void ExitLockMode()
        {
            // Restores the setting only if a value was saved. Unlike EnterLockMode, this method
            // runs whether or not the device is locked.
            if (oldImmersive != -1)
            {
                Android.Provider.Settings.System.PutInt(context.ApplicationContext.ContentResolver, ImmersiveModeParamName, oldImmersive);
            }

            FormStack.InvokeIfNeeded(() =>
            {
                FormStack.OwnerForm.Window.DecorView.SystemUiVisibilityChange -= DecorView_SystemUiVisibilityChange;
                // If no flags were captured, the window is left as it is.
                if (oldUI != -1)
                    FormStack.OwnerForm.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)oldUI;
            });
            locked = false;
        }
    }
}
