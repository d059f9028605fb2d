/*
 * Opened by an intent carrying an XML string in the "xml" extra, the activity passes that string
 * unchanged to BarcodePreferenceFragment in its Arguments. The fragment deserializes it into a
 * ScannerSettings collection and builds a switch or list preference for each supported item. User
 * edits are written back into that same in-memory collection, and when the fragment stops it
 * serializes the collection and broadcasts it under the SCANNER_SET_SETTINGS action. The activity
 * also registers a receiver that answers requests through the static SettingsService, and the Back
 * key, the Escape key and the Up button each finish it.
 */
using System;
using System.Text;

using AndroidX.AppCompat.App;
using AndroidX.Preference;
using AndroidX.Fragment.App;
using Android.Content;
using Android.App;
using Android.Views;
using Android.OS;
using Android.Content.Res;
using Android.Runtime;

using Alnotor.Barcoding.Preference;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Barcoding.Perference
{
    public class BarcodePreferenceActivity
    {
        [Activity(Label = "SettingsActivity", MainLauncher = false, Exported = true)]
        [IntentFilter(new[] { "com.alnotor.SCANNER_SHOW_PREFERENCE_FORM" })]
        public class SettingsActivity : AppCompatActivity, PreferenceFragmentCompat.IOnPreferenceStartScreenCallback
        {
            // Returning true reports the request as handled, so the library does not open a nested
            // preference screen itself.
            public bool OnPreferenceStartScreen(PreferenceFragmentCompat caller, PreferenceScreen pref)
            {
                return true;
            }

            // The field is static because the nested SettingsReceiver has no reference to the
            // activity and reaches the service only through it; each OnCreate replaces it.
            static SettingsService set;

            #region NAV PANEL
            // Only a null item yields false; any other item is reported as handled without any
            // action.
            bool OnNavigationItemSelected(IMenuItem item)
            {
                if (item is null)
                    return false;

                return true;
            }
            #endregion

            #region KEY HANDLE

            // Only key-down events are checked, and Back and Escape both finish the activity.
            // Returning true consumes the event so the base class does not handle it again; key-up
            // events and all other keys go to the base class.
            public override bool DispatchKeyEvent(KeyEvent e)
            {

                if (e.Action == KeyEventActions.Down)
                {
                    if (e.KeyCode == Keycode.Back)
                    {
                        Finish();
                        return true;
                    }
                    else if (e.KeyCode == Keycode.Escape)
                    {
                        Finish();
                        return true;
                    }
                }
                return base.DispatchKeyEvent(e);
            }

            #endregion


            #region CORE

            protected override void OnCreate(Bundle savedInstanceState)
            {

                base.OnCreate(savedInstanceState);

                set = new SettingsService(this);
                LR.InitializeAssets();
                SupportActionBar.Title = LR.Get("Scanner settings");
                
                // These calls show the Up arrow, whose press arrives in OnOptionsItemSelected as
                // Android.Resource.Id.Home.
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowHomeEnabled(true);



                // получение настроек
                SettingsReceiver bCastReceiver = new SettingsReceiver();
                // The receiver is registered on every creation and answers through the static
                // field set above, so it sends whatever collection the service currently holds.
                RegisterReceiver(bCastReceiver, new IntentFilter("com.alnotor.SCANNER_GET_SETTINGS_FROMFORM"));

                //отрисовка настроек
                PreferenceFragmentCompat fragment = new BarcodePreferenceFragment();
                fragment.Arguments = new Bundle();
                // A missing extra gives null, which GetSettingsCollection turns into an empty
                // collection, so no preferences are drawn.
                string xml = Intent.GetStringExtra("xml");
                fragment.Arguments.PutString("xml", xml);
                FragmentTransaction ft = SupportFragmentManager.BeginTransaction();

                ft.SetReorderingAllowed(false);
                // The fragment is placed in Android.Resource.Id.Content, the activity's root
                // content view, so no layout file is needed.
                ft.Replace(Android.Resource.Id.Content, fragment, "AppPreferencesFragment");
                ft.AddToBackStack("AppPreferencesFragment");
                ft.Commit();
            }

            // On each matching broadcast it re-sends the service's stored settings, which depends
            // on OnCreate having assigned the static field first.
            public class SettingsReceiver : BroadcastReceiver
            {
                public override void OnReceive(Context context, Intent intent)
                {
                    set.SendSettingsCorrent(context);
                }


            }

            public override bool OnOptionsItemSelected(IMenuItem item)
            {
                // Finish is requested for Up, but the item is still passed to the base class,
                // whose result is returned.
                if(item.ItemId == global::Android.Resource.Id.Home)
                {
                    Finish();
                }
                return base.OnOptionsItemSelected(item);
            }

            protected override void OnResume()
            {
                base.OnResume();
            }

            protected override void OnPause()
            {
                base.OnPause();
            }

            protected override void OnSaveInstanceState(Bundle outState)
            {
                base.OnSaveInstanceState(outState);
            }
            #endregion
        }
    }

    /// <summary>
    /// The fragment owns one ScannerSettings for its lifetime: it reads the collection from
    /// Arguments, edits it in place as preferences change, and broadcasts it on every stop.
    /// </summary>
    public class BarcodePreferenceFragment : PreferenceFragmentCompat
    {
        /// <summary>
        /// Filled in OnCreatePreferences, changed by OnPreferenceChanged, and serialized in OnStop.
        /// </summary>
        private ScannerSettings _settings;
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            // No preference XML resource is loaded, so an empty root screen is created here and
            // every preference is added in code.
            if (PreferenceScreen == null)
                PreferenceScreen = PreferenceManager.CreatePreferenceScreen(Activity);

            _settings = GetSettingsCollection("xml");

            DrawSettings(_settings);
        }

        private void DrawSettings(ScannerSettings settings)
        {

            // This loop reads the field assigned in OnCreatePreferences. Items that are neither
            // switch nor list settings leave the preference null and are skipped.
            foreach (object o in _settings)
            {
                AndroidX.Preference.Preference preference = null;
                if (o is SwitchTypeScannerSetting)
                {
                    preference = CreateSwitch(Activity, o as SwitchTypeScannerSetting);
                }
                else if (o is ComboBoxTypeScannerSetting)
                {
                    preference = CreateComboBox(Activity, o as ComboBoxTypeScannerSetting);
                }

                if (preference != null)
                {
                    // The change handler is attached before the preference is added, so every
                    // change made on screen reaches OnPreferenceChanged.
                    preference.PreferenceChange += OnPreferenceChanged;
                    PreferenceScreen.AddPreference(preference);
                }
            }
        }

        private void OnPreferenceChanged(object sender, AndroidX.Preference.Preference.PreferenceChangeEventArgs e)
        {
            var key = e.Preference.Key;
            var value = e.NewValue;

            // Every item whose key matches is updated, so duplicate keys all take the new value. A
            // switch delivers a bool and a list delivers the selected entry value as a string,
            // which is why each branch casts differently.
            foreach (object o in _settings)
            {
                if (o is SwitchTypeScannerSetting
                    && (o as SwitchTypeScannerSetting).Key == key)
                {
                    (o as SwitchTypeScannerSetting).Value = (bool)value;
                }

                if (o is ComboBoxTypeScannerSetting
                    && (o as ComboBoxTypeScannerSetting).Key == key)
                {
                    (o as ComboBoxTypeScannerSetting).Value = (string)value;
                }
            }
        }

        /// <summary>
        /// The switch starts in the setting's stored state, and the alias is used as its visible
        /// title.
        /// </summary>
        static AndroidX.Preference.Preference CreateSwitch(Context context, SwitchTypeScannerSetting setting)
        {
            var preference = new SwitchPreferenceCompat(context)
            {
                Key = setting.Key,
                Title = setting.Alias,
                Checked = setting.Value,
            };

            return preference;
        }

        /// <summary>
        /// The two arrays stay parallel by index: entries hold the display names and entryValues
        /// hold the stored values. For example, two entries named "A" and "B" with values "a" and
        /// "b" give ["A","B"] and ["a","b"]. Setting Value to "b" selects "B"; a value matching no
        /// entry leaves nothing selected.
        /// </summary>
        static AndroidX.Preference.Preference CreateComboBox(Context context, ComboBoxTypeScannerSetting setting)
        {
            var preference = new ListPreference(context)
            {
                Key = setting.Key,
                Title = setting.Alias,
                DialogTitle = setting.Alias
            };

            var entries = new string[setting.Entries.Count];
            var entryValues = new string[setting.Entries.Count];

            int i = 0;
            foreach (ComboBoxTypeScannerSettingEntry entry in setting.Entries)
            {
                entries[i] = entry.Name;
                entryValues[i] = entry.Value;
                i++;
            }

            preference.SetEntries(entries);
            preference.SetEntryValues(entryValues);
            preference.Value = setting.Value;

            return preference;
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
            // OnStop runs on every stop, including when the app goes to the background, so the
            // current collection can be broadcast more than once.
            SendSettings(_settings);
        }

        // --------------------- Методы отправки и приема настроек сканера

        private ScannerSettings GetSettingsCollection(string tag)
        {
            // The tag is the Arguments key under which the activity stored the XML string.
            string xml = Arguments.GetString(tag);
            XmlSerializer serializer = new XmlSerializer();
            // These four aliases must match the names the sender used in its XML;
            // ScannerSettingsSerializer registers the same four.
            serializer.TypeProvider.Add(typeof(SwitchTypeScannerSetting), "SwitchSetting");
            serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSetting), "ComboBoxSetting");
            serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSettingEntry), "ComboBoxSettingEntry");
            serializer.TypeProvider.Add(typeof(ScannerSettings), "Settings");

            ScannerSettings settings = new ScannerSettings();
            // A null or empty string keeps the new, empty collection.
            if (!string.IsNullOrEmpty(xml))
            {
                settings = (ScannerSettings)serializer.Deserialize(xml);
            }
            return settings;
        }

        private void SendSettings(ScannerSettings settings)
        {
            // The receiving side reads the serialized collection from the "xml" extra added below.
            Intent intentSetSettings = new Intent("com.alnotor.SCANNER_SET_SETTINGS");
            XmlSerializer serializer = new XmlSerializer();
            serializer.TypeProvider.Add(typeof(SwitchTypeScannerSetting), "SwitchSetting");
            serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSetting), "ComboBoxSetting");
            serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSettingEntry), "ComboBoxSettingEntry");
            serializer.TypeProvider.Add(typeof(ScannerSettings), "Settings");

            string xmlSendSettings = serializer.Serialize(settings);
            intentSetSettings.PutExtra("xml", xmlSendSettings);
            Activity.SendBroadcast(intentSetSettings);
        }
    }

}
