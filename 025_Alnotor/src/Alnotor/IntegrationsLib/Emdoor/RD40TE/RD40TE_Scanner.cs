/*
 * Scanner that takes each barcode from a serial-port broadcast's "DATA" extra, always with an
 * undefined type. It also opens a vendor settings screen when one of the known settings packages
 * is installed. The lookup table maps lowercased package names to the activity to launch.
 * FindSettingsPackageName searches the installed apps against the table's keys. ShowSettings uses
 * the match as both the package and the table key, and falls back to the base settings behaviour
 * when nothing is found.
 */
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.Preferences;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Alnotor.IntegrationsLib.Emdoor__Saotron_;
using Alnotor.CompactForms;

namespace Alnotor.IntegrationsLib.Emdoor.RD40TE
{
    public class RD40TE_Scanner : EmdoorScanner
    {
        private const string INTENT_BARCODE_DATA = "DATA";

        /// <summary>
        /// Keys are lowercase package names and values are the full activity class to start; both
        /// the installed-app search and ShowSettings lowercase a name before looking it up.
        /// </summary>
        private readonly Dictionary<string, string> _packageLaunchIntent;

        private string _settingsPackageName;
        private bool _isSettingsAvailable;

        
        protected override string BarcodeIntentFilter
        {
            get
            {
                return "com.android.serial.BARCODEPORT_RECEIVEDDATA_ACTION";
            }
        }                

        public RD40TE_Scanner(Context context, string settingsAlertMessage) : base(context, settingsAlertMessage)
        {            
            _isSettingsAvailable = true;
            _packageLaunchIntent = new Dictionary<string, string>()
            {
                { "com.bld.settings.scan", "com.bld.settings.scan.ui.MainActivity" },
            };
        }

        public RD40TE_Scanner(Context context) : base(context)
        {
            _isSettingsAvailable = true;
            _packageLaunchIntent = new Dictionary<string, string>()
            {
                { "com.bld.settings.scan", "com.bld.settings.scan.ui.MainActivity" },
            };
            // Runs after the base constructor, which has already read the alert as null and shown
            // nothing, so this variant (used by RT41U and RT42U) never shows a first-run alert.
            ChangeSettingsAlert = "";
        }

        private string SettingsPackageName
        {
            get
            {
                if (_isSettingsAvailable || string.IsNullOrEmpty(_settingsPackageName))
                {
                    _settingsPackageName = FindSettingsPackageName();
                }

                return _settingsPackageName;
            }
        }

        protected override (string barcode, BarcodeType barcodeType) GetScanResult(Intent intent)
        {
            // A broadcast without the extra yields a null barcode.
            return (intent.GetStringExtra(INTENT_BARCODE_DATA), BarcodeType.Undefined);
        }

        #region BarcodeScanner members
        
        public override void ShowSettings()
        {
            if (!string.IsNullOrEmpty(SettingsPackageName))
            { 
                // The activity is looked up by the lowercased name, so an installed package whose
                // name differs only in case still finds its entry.
                InvokeBarcodeSettings(SettingsPackageName, _packageLaunchIntent[SettingsPackageName.ToLowerInvariant()]);
                return;
            }

            base.ShowSettings();
        }

        #endregion

        #region Private members
        private string FindSettingsPackageName()
        {
            try
            {
                // Takes the first installed application whose lowercased package name is a table
                // key and returns its name as installed. If none is found or any exception is
                // thrown, it returns an empty string and clears the availability flag.
                var package =
                    Android.App.Application.Context.PackageManager
                        .GetInstalledApplications(PackageInfoFlags.MetaData).FirstOrDefault(
                            info => _packageLaunchIntent.ContainsKey(info.PackageName.ToLowerInvariant()));
                if (package == null)
                {
                    _isSettingsAvailable = false;
                    return "";
                }

                _isSettingsAvailable = true;
                return package.PackageName;
            }
            catch (System.Exception e)
            {
                Log.Write(e);
                _isSettingsAvailable = false;
                return "";
            }            
        }

        private void InvokeBarcodeSettings(string package, string intentLaunch)
        {
            var intent = new Intent();
            intent.SetClassName(package, intentLaunch);
            // NewTask is needed because the stored context may not be an Activity.
            intent.SetFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
        }
        #endregion
    }
}
