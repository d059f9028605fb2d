using Alnotor.Barcoding;
using Alnotor.Barcoding.Hardware;
using Alnotor.CompactForms;
using Alnotor.CompactForms.ActionBar;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using Google.Android.Material.Navigation;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// The Android client's launcher (in no part: MainActivity says programs inherit from it; written from MainActivity
    /// and its ActionBarManager and NavigationMenuManager): it makes the activity the forms' owner and the active
    /// context, and builds the main layout (a drawer holding the toolbar, the forms' layout and the navigation view).
    /// It starts the scanners of other apps (ExternalScannersController, whose receivers' codes go to the activity's
    /// BarcodeSender, as the hardware keyboard's do) and tells the drivers when it pauses and resumes (MainApp).
    /// It is its own BarcodeSender: the codes are the device's scans, raised by the device's scanner (MobileComputer.Scan,
    /// as a driver raises its own), where the open screens take them (the operation's ActionForm, for the form on top).
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true)]
    public class LauncherActivity : MainActivity, IBarcodeSender
    {
        private ExternalScannersController _externalScanners;
        private bool _resumed;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Alnotor.Common.Context = ApplicationContext;
            Alnotor.Common.ActiveContext = this;
            FormStack.OwnerForm = this;

            var drawer = new DrawerLayout(this);
            var toolbar = new Toolbar(this);
            _layoutMain = new RelativeLayout(this);
            _layout = new RelativeLayout(this);
            _navigationView = new NavigationView(this);
            _layoutMain.AddView(toolbar);
            _layoutMain.AddView(_layout);
            drawer.AddView(_layoutMain);
            drawer.AddView(_navigationView);
            SetContentView(drawer);
            SetSupportActionBar(toolbar);

            _actionBarManager = new ActionBarManager(this);
            _actionBarManager.InitializeActionBarDrawerToggle(drawer, toolbar);
            _navigationMenuManager = new NavigationMenuManager(this, _navigationView, drawer, 0);

            _externalScanners = new ExternalScannersController(this, (barcode, type) => BarcodeSender?.SendBarcode(barcode, barcode, type, true));
            // The user may be asked whether to use the app's scanner, and the question is waited for: off the UI thread.
            System.Threading.Tasks.Task.Run(() =>
            {
                if (CipherLabIntelliWorker_ExternalScannerReceiver.CheckSharedPrefAndAskUser(this))
                    RunOnUiThread(() =>
                    {
                        _externalScanners.Add(typeof(CipherLabIntelliWorker_ExternalScannerReceiver));
                        _externalScanners.RegisterAll();
                        if (_resumed)
                            _externalScanners.ResumeAll();
                    });
            });
        }

        protected override void OnResume()
        {
            base.OnResume();
            _resumed = true;
            _externalScanners?.ResumeAll();
            MainApp.RaiseOnResume();
        }

        protected override void OnPause()
        {
            _resumed = false;
            _externalScanners?.PauseAll();
            MainApp.RaiseOnPause();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            _externalScanners?.UnregisterAll();
            base.OnDestroy();
        }

        public override IBarcodeSender BarcodeSender => this;

        void IBarcodeSender.SendBarcode(string text, string barcodeEx, BarcodeType barcodeType, bool hardware)
        {
            CommonDevice.Current.Scanner?.OnScan(text, barcodeType, true);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.menu = menu;
            _actionBarManager.Apply();
            return true;
        }
    }
}
