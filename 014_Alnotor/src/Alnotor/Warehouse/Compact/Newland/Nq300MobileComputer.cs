/*
 * Describes a landscape price-checker device whose scanner is intent-based and whose numeric
 * symbology codes are mapped to BarcodeType. The constructor makes sure an autorun preference
 * exists and, on models other than the three listed, writes 0 to a system setting. Lock mode
 * writes 1 to the immersive system setting, hides the status and navigation bars, and hides them
 * again whenever they reappear. ExitLockMode restores the saved setting and UI flags and stops
 * listening for visibility changes.
 */
using Android.Content;
using Android.Content.PM;
using AndroidX.Preference;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;

namespace Alnotor.Warehouse.Compact.Newland
{
    public class Nq300MobileComputer : MobileComputer
    {
        Context context;
        BluetoothInterface bluetooth;
        Nq300IntentScanner scanner;

        /// <summary>
        /// Keys of values in Settings.System, read and written through the application content
        /// resolver.
        /// </summary>
        public const string ImmersiveModeParamName = "nquire_immersive";
        public const string EnableCitOnBootParamName = "nquire_launch_cit_on_boot";

        public Nq300MobileComputer(Context context)
        {
            this.context = context;
            SetAutorunIfAbsent();
            // For models other than NQ300, NQ350 and NQ1000-II, the launch-on-boot system setting
            // is set to 0.
            if (Android.OS.Build.Model != "NQ300" && Android.OS.Build.Model != "NQ350" && Android.OS.Build.Model != "NQ1000-II")
                Settings.System.PutInt(context.ApplicationContext.ContentResolver, EnableCitOnBootParamName, 0);
        }

        /// <summary>
        /// Writes true only when the key is absent, so a value already stored is kept. If the
        /// preferences object is null, the comparison is false and nothing is written; Commit
        /// writes synchronously.
        /// </summary>
        private void SetAutorunIfAbsent()
        {
            using (var settings = PreferenceManager.GetDefaultSharedPreferences(context.ApplicationContext))
            {
                if (settings?.Contains("autoRun") == false)
                {
                    settings.Edit().PutBoolean("autoRun", true).Commit();
                }
            }
        }

        /// <summary>
        /// The finalizer and Dispose both drop the context reference; any later call that uses the
        /// context then fails.
        /// </summary>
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
                    bluetooth = new BluetoothInterface();
                return bluetooth;
            }
        }

        /// <summary>
        /// Built once on first read, with the conversion method below and the flag false (Nq700
        /// passes true).
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get
            {
                if (scanner == null)
                {
                    scanner = new Nq300IntentScanner(this.context, Convert2Barcode, false);
                }
                return scanner;
            }
        }

        /// <summary>
        /// Maps scanner type codes to BarcodeType. Several codes share a result: 3, 4 and 5 give
        /// Ean13; 8, 11 and 12 give Code128; 37 and 38 give UpcA_2Addon. Any code not listed, such
        /// as 15, gives Unknown.
        /// </summary>
        private BarcodeType Convert2Barcode(int value)
        {
            switch (value)
            {
                case 2: return BarcodeType.Ean8;
                case 3: return BarcodeType.Ean13;
                case 4: return BarcodeType.Ean13;
                case 5: return BarcodeType.Ean13;
                case 6: return BarcodeType.Upc_A;
                case 7: return BarcodeType.QrCode;
                case 8: return BarcodeType.Code128;
                case 9: return BarcodeType.Mse;
                case 10: return BarcodeType.Maxicode;
                case 11: return BarcodeType.Code128;
                case 12: return BarcodeType.Code128;
                case 13: return BarcodeType.Code39;
                case 14: return BarcodeType.Code93;
                case 16: return BarcodeType.Code11;
                case 22: return BarcodeType.Codabar;
                case 23: return BarcodeType.Interleaved25;
                case 25: return BarcodeType.Matrix25;
                case 24: return BarcodeType.Industrial25;
                case 27: return BarcodeType.Code32;
                case 28: return BarcodeType.MsiPlessey;
                case 30: return BarcodeType.Standard25;
                case 31: return BarcodeType.Itf14;
                case 32: return BarcodeType.Itf6;
                case 33: return BarcodeType.Datamatrix;
                case 35: return BarcodeType.Upc_E0;
                case 37: return BarcodeType.UpcA_2Addon;
                case 38: return BarcodeType.UpcA_2Addon;
                case 39: return BarcodeType.Upc_E;
                case 43: return BarcodeType.Codablock;
                case 256: return BarcodeType.Gs1_128;
                case 257: return BarcodeType.Gs1_OmnidirectionalRss;
                case 258: return BarcodeType.AustraliaPost;
                case 259: return BarcodeType.Gs1_Datamatrix;
                case 260: return BarcodeType.Aztec;
                case 261: return BarcodeType.DataBar_Limited;
                case 262: return BarcodeType.ChinaPost;
                case 268: return BarcodeType.Gs1_Stacked;
                case 269: return BarcodeType.Gs1_StackedOmnidirectional;
                case 270: return BarcodeType.Gs1_Expanded;
                case 512: return BarcodeType.TelepenNumeric;
                case 515: return BarcodeType.GridMatrix;
                case 516: return BarcodeType.DutchPost;
                default: return BarcodeType.Unknown;
            }
        }

        public override ScreenOrientation? PreferredScreenOrientation
        {
            get { return ScreenOrientation.Landscape; }
        }

        public override bool? PreferredLeftMenuLandscapeHidden
        {
            get { return true; }
        }

        public override bool IsPriceChecker
        {
            get { return true; }
        }

        /// <summary>
        /// Saves the current flags in oldUI before replacing them, so ExitLockMode can restore
        /// them. A later call keeps the flags already saved until ExitLockMode restores them.
        /// </summary>
        public void HideSystemBar()
        {
            if (oldUI == -1)
                oldUI = (int)FormStack.OwnerForm.Window.DecorView.SystemUiVisibility;
            // ImmersiveSticky lets the bars show briefly on a swipe and hide again without
            // clearing the fullscreen and hide-navigation flags.
            FormStack.OwnerForm.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.LayoutStable | SystemUiFlags.LayoutHideNavigation | SystemUiFlags.LayoutFullscreen | SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.ImmersiveSticky);
        }
        /// <summary>
        /// -1 means no UI flags are saved; HideSystemBar saves the current flags only then.
        /// </summary>
        private int oldUI = -1;
        /// <summary>
        /// -1 means no previous immersive value was read. It is also the default used when the
        /// setting is absent.
        /// </summary>
        private int oldImmersive = -1;
        /// <summary>
        /// Makes repeated EnterLockMode calls no-ops until ExitLockMode clears it.
        /// </summary>
        bool locked = false;

        /// <summary>
        /// Saves the previous immersive value before forcing it to 1. The window work runs on the
        /// UI thread. The handler is removed before it is added, so it is attached at most once.
        /// </summary>
        public override void EnterLockMode()
        {
            if (!locked)
            {
                oldImmersive = Settings.System.GetInt(context.ApplicationContext.ContentResolver, ImmersiveModeParamName, -1);
                Settings.System.PutInt(context.ApplicationContext.ContentResolver, ImmersiveModeParamName, 1);
                FormStack.InvokeIfNeeded(() =>
                {
                    FormStack.OwnerForm.Window.DecorView.SystemUiVisibilityChange -= DecorView_SystemUiVisibilityChange;
                    HideSystemBar();
                    FormStack.OwnerForm.Window.DecorView.SystemUiVisibilityChange += DecorView_SystemUiVisibilityChange;
                });
                locked = true;
            }
        }
        /// <summary>
        /// Runs only when the fullscreen or hide-navigation flag has been cleared. The bars are
        /// then hidden at once and again after 500 ms.
        /// </summary>
        private void DecorView_SystemUiVisibilityChange(object sender, View.SystemUiVisibilityChangeEventArgs e)
        {
            var flags = (SystemUiFlags)e.Visibility;
            if (!flags.HasFlag(SystemUiFlags.Fullscreen) || !flags.HasFlag(SystemUiFlags.HideNavigation))
            {
                HideSystemBar();
                //Здесь происходит ложноположительная детекция видимости меню. Даем ей исчезнуть (на русском - запоздать оповещение об исчезновении), и снова скрываем меню.

                FormStack.OwnerForm.Window.DecorView.Handler.PostDelayed(
                        () =>
                        {
                            HideSystemBar();
                        }, 500);
            }
        }

        /// <summary>
        /// Runs whether or not the device is locked. The immersive value is restored only if one
        /// was read, so a setting that was absent stays 1. Resetting oldUI lets the next
        /// HideSystemBar save fresh flags.
        /// </summary>
        public override void ExitLockMode()
        {
            if (oldImmersive != -1)
                Settings.System.PutInt(context.ApplicationContext.ContentResolver, ImmersiveModeParamName, oldImmersive);
            FormStack.InvokeIfNeeded(() =>
            {
                FormStack.OwnerForm.Window.DecorView.SystemUiVisibilityChange -= DecorView_SystemUiVisibilityChange;
                if (oldUI != -1)
                    FormStack.OwnerForm.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)oldUI;
                oldUI = -1;
            });
            locked = false;
        }

    }
}
