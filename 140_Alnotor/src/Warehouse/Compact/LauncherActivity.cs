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
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true)]
    public class LauncherActivity : MainActivity
    {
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
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.menu = menu;
            _actionBarManager.Apply();
            return true;
        }
    }
}
