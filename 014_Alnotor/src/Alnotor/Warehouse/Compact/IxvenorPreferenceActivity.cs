/*
 * Shows a preference screen for the scanner whose single entry opens ScannerSettingsActivity, then
 * covers the content view with a ScannerSettings fragment in OnCreate. Resources from the system
 * settings package are inflated on a best-effort basis. Failures are logged or ignored, so the
 * activity still opens. Finishing always reports Result.Ok with an empty intent.
 */
using Android.App;
using Android.Content;
using Android.OS;

using Android.Preferences;
using Alnotor;
using System;
using Android.Views;

namespace Alnotor.Warehouse.Compact {
    public class IxvenorPreferenceActivity : PreferenceActivity, Preference.IOnPreferenceChangeListener {
        Preference _prefSettings;

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);


            PreferenceScreen = CreatePreferenceHierarchy();

            try {
                    // The layout is fetched by a fixed resource id from the settings package and
                    // inflated into the activity's content view. Any exception here, including a
                    // missing package or id, is logged and setup continues.
                    var parser = PackageManager.GetResourcesForApplication("com.android.settings").GetLayout(2131034146);
                    var view = (ViewGroup)FindViewById(Android.Resource.Id.Content);
                    LayoutInflater.Inflate(parser, view, true);
                    var preferenceScreen = PreferenceScreen;
                    var preferences = (CheckBoxPreference)((PreferenceGroup)preferenceScreen).FindPreference("open_scanner");
             }
            catch (System.Exception e) {
                Log.Write(e);
            }

            var pref = new Alnotor.Compact.Hardware.Ixvenor.ScannerSettings();
            // The fragment gets a Bundle whose "type" argument is 2 before it replaces whatever
            // occupies the content view.
            PreferenceFragment fragment = Android.Runtime.Extensions.JavaCast<PreferenceFragment>(pref.Object);
            fragment.Arguments = new Bundle();
            fragment.Arguments.PutInt("type", 2);

            this.FragmentManager.BeginTransaction().Replace(Android.Resource.Id.Content, fragment).Commit();
        }

        PreferenceScreen CreatePreferenceHierarchy() {	
            // Root
            PreferenceScreen prefScreen = PreferenceManager.CreatePreferenceScreen(this);
			
            // Looked up by name rather than id, so the identifier can be 0 when the resource is
            // absent; the empty catch swallows any resulting error.
            try {
                var resources = this.PackageManager.GetResourcesForApplication("com.android.settings");

                var id = resources.GetIdentifier("scanner_settings", "xml", "com.android.settings");
                var parser = resources.GetLayout(id);
                this.LayoutInflater.Inflate(parser, null, false);
             }
            catch {
            }

            PreferenceCategory category = new PreferenceCategory(this);
            category.Title = "Настройки сканера " + Android.OS.Build.Model;
            prefScreen.AddPreference(category);

            //Particular Preference
            _prefSettings = new Preference(this);
            _prefSettings.Title = "Настройки штрих-кодов";
            category.AddPreference(_prefSettings);

            return (prefScreen);
        }


        [Obsolete("deprecated")]
        public override bool OnPreferenceTreeClick(PreferenceScreen preferenceScreen, Preference preference) {
            // Only the entry created in CreatePreferenceHierarchy is handled, and every other
            // click is reported as unhandled.
            if (preference == _prefSettings) { //For [URW] Private Scanner Settings
                Alnotor.Compact.Hardware.Ixvenor.ScannerSettingsActivity intentScanner = new Alnotor.Compact.Hardware.Ixvenor.ScannerSettingsActivity();
                Intent intent = new Intent(this, intentScanner.Class);
                StartActivity(intent);
                return true;
            }

            return false;
        }

        public override void Finish() {
            Intent intent = new Intent();
            SetResult(Result.Ok, intent);
            base.Finish();
        }

        /// <summary>
        /// Returning false rejects every change, so a preference using this listener keeps its old
        /// value.
        /// </summary>
        public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue) {
            return false;
        }
    }
}
