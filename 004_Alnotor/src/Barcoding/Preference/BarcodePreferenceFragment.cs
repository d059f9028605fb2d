/*
 * Shows barcode scanner settings as Android preferences and sends edits back out as a broadcast.
 * The fragment reads a settings collection serialized as XML from its arguments and turns each
 * switch or combo-box setting into a matching preference. It copies every change into that
 * in-memory collection and broadcasts the whole collection, re-serialized, when it stops.
 * SettingsService keeps one static collection shared by all its instances and broadcasts it the
 * same way. It also builds switch preferences, either straight from setting values or after
 * reconciling them with the app's default shared preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Java.IO;
using AndroidX.Preference;
using Android.Content;
using Android.App;
using Android.Util;
using Alnotor.DataCollection.Xml;
using Java.Util;
using Log = Alnotor.Log;
using XmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;

namespace Alnotor.Barcoding.Preference
{
    public class BarcodePreferenceFragment : PreferenceFragmentCompat, AndroidX.Preference.Preference.IOnPreferenceChangeListener
    {
        /// <summary>
        /// Deserialized in OnCreatePreferences. Preference edits change its items in place and
        /// OnStop serializes it, so it must be set before either of those runs.
        /// </summary>
        ScannerSettings _settings;
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            // A screen is created only when none exists yet, so preferences are appended to any
            // screen already attached.
            if (PreferenceScreen == null)
            {
                PreferenceScreen = PreferenceManager.CreatePreferenceScreen(this.Activity);
            }

            // The arguments must carry the XML under the key "xml"; a missing or empty value
            // yields an empty collection and so an empty screen.
            _settings = GetSettingsCollection("xml");
            DrawSettings(_settings);
        }
        /// <summary>
        /// Iterates the field _settings and adds one preference per setting, in collection order.
        /// Settings of any type other than switch or combo box get no preference.
        /// </summary>
        private void DrawSettings(ScannerSettings settings)
        {
            foreach (var iSetting in _settings)
            {
                AndroidX.Preference.Preference prefItem = null;
                if (iSetting is SwitchTypeScannerSetting)
                {
                    prefItem = CreateSwitch(this.Activity, iSetting as SwitchTypeScannerSetting);
                }
                else if (iSetting is ComboBoxTypeScannerSetting)
                {
                    prefItem = CreateComboBox(this.Activity, iSetting as ComboBoxTypeScannerSetting);
                }

                if (prefItem != null)
                {
                    // Each added preference reports its changes to OnPreferenceChanged, which
                    // keeps _settings in step with what the user sees.
                    prefItem.PreferenceChange += OnPreferenceChanged;
                    PreferenceScreen.AddPreference(prefItem);
                }
            }
        }
        /// <summary>
        /// Matches settings to the changed preference by key and stores the new value, converted to
        /// bool for switches and to string for lists. Every setting with that key is updated,
        /// because the loop does not stop at the first match.
        /// </summary>
        private void OnPreferenceChanged(object sender, AndroidX.Preference.Preference.PreferenceChangeEventArgs e)
        {
            string key = e.Preference.Key;
            Java.Lang.Object newValue = e.NewValue;
            foreach (var iSetting in _settings)
            {
                if (iSetting is SwitchTypeScannerSetting && ((SwitchTypeScannerSetting)iSetting).Key == key)
                {
                    ((SwitchTypeScannerSetting)iSetting).Value = (bool)newValue;
                }
                if (iSetting is ComboBoxTypeScannerSetting && ((ComboBoxTypeScannerSetting)iSetting).Key == key)
                {
                    ((ComboBoxTypeScannerSetting)iSetting).Value = (string)newValue;
                }
            }
        }
        /// <summary>
        /// The key ties the switch back to its setting in OnPreferenceChanged; the alias is only
        /// the visible title.
        /// </summary>
        static AndroidX.Preference.Preference CreateSwitch(Context context, SwitchTypeScannerSetting setting)
        {
            SwitchPreferenceCompat switchPreference = new SwitchPreferenceCompat(context);
            switchPreference.Key = setting.Key;
            switchPreference.Title = setting.Alias;
            switchPreference.Checked = setting.Value;
            return switchPreference;
        }
        /// <summary>
        /// Builds a list preference whose displayed names and stored values come from the entries
        /// at the same index. For example, entries {Name "Fast", Value "1"} and {Name "Slow", Value
        /// "2"} give names ["Fast","Slow"] and values ["1","2"], and choosing "Slow" later stores
        /// "2" into the setting.
        /// </summary>
        static AndroidX.Preference.Preference CreateComboBox(Context context, ComboBoxTypeScannerSetting setting)
        {
            ListPreference listPreference = new ListPreference(context);
            listPreference.Key = setting.Key;
            listPreference.Title = setting.Alias;
            listPreference.DialogTitle = setting.Alias;

            string[] values = new string[setting.Entries.Count];
            string[] names = new string[setting.Entries.Count];
            int j = 0;
            foreach (var entry in setting.Entries)
            {
                names[j] = entry.Name;
                values[j] = entry.Value;
                j++;
            }
            listPreference.SetEntries(names);
            listPreference.SetEntryValues(values);

            // The current value selects an item only if it equals one of the entry values.
            listPreference.Value = setting.Value;
            return listPreference;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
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
        /// <summary>
        /// Broadcasts the full settings collection every time the fragment stops, whether or not
        /// anything changed.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            this.SendSettings(_settings);
        }
        /// <summary>
        /// Reads the XML string stored under tag in the fragment arguments. The four type aliases
        /// registered here name the XML elements, so they must match those in
        /// ScannerSettingsSerializer and SendSettings.
        /// </summary>
        private ScannerSettings GetSettingsCollection(string tag)
        {
            var xml = this.Arguments.GetString(tag);
            XmlSerializer serializer = new XmlSerializer();
            serializer.TypeProvider.Add(typeof(SwitchTypeScannerSetting), "SwitchSetting");
            serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSetting), "ComboBoxSetting");
            serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSettingEntry), "ComboBoxSettingEntry");
            serializer.TypeProvider.Add(typeof(ScannerSettings), "Settings");
            var res = new ScannerSettings();

            if (!string.IsNullOrEmpty(xml))
            {
                res = (ScannerSettings)serializer.Deserialize(xml);
            }
            return res;
        }

        /// <summary>
        /// Accepts every proposed change by returning true.
        /// </summary>
        public bool OnPreferenceChange(AndroidX.Preference.Preference preference, Java.Lang.Object newValue)
        {
            return true;
        }

        /// <summary>
        /// Serializes with its own serializer carrying the same aliases as
        /// ScannerSettingsSerializer, so receivers can read it just like broadcasts from
        /// SettingsService. The payload travels in the "xml" extra.
        /// </summary>
        private void SendSettings(ScannerSettings settings)
        {
            var intent = new Intent("com.alnotor.SCANNER_SET_SETTINGS");
            XmlSerializer serializer = new XmlSerializer();
            serializer.TypeProvider.Add(typeof(SwitchTypeScannerSetting), "SwitchSetting");
            serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSetting), "ComboBoxSetting");
            serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSettingEntry), "ComboBoxSettingEntry");
            serializer.TypeProvider.Add(typeof(ScannerSettings), "Settings");

            intent.PutExtra("xml", serializer.Serialize(settings));

            this.Activity.SendBroadcast(intent);
        }
    }

    /// <summary>
    /// Instance methods work on a static collection, so every SettingsService instance sees and
    /// replaces the same settings.
    /// </summary>
    public class SettingsService
    {
        static ScannerSettings _settings = new ScannerSettings();

        /// <summary>
        /// Stays null below Android N; from N on it holds the first locale of the context's
        /// configuration.
        /// </summary>
        public Java.Util.Locale CurrentLanguage;

        internal SettingsService(Context context)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                CurrentLanguage = context.Resources.Configuration.Locales.Get(0);
        }

        /// <summary>
        /// Replaces the shared collection for all instances; later calls to SendSettingsCorrent and
        /// AddBarcodeSwitchesXml use it.
        /// </summary>
        internal void SetXmlSettings(ScannerSettings settings)
        {
            SettingsService._settings = settings;
        }

        internal ScannerSettings GetXmlSettings(ScannerSettings settings)
        {
            return SettingsService._settings;
        }

        internal void SendSettingsCorrent(Context context)
        {
            SendSettings(_settings, context);
        }

        /// <summary>
        /// A null collection sends nothing. Serialization or broadcast errors are logged and
        /// swallowed, so the caller gets no signal of failure.
        /// </summary>
        internal void SendSettings(ScannerSettings settings, Context context)
        {
            if (settings != null)
            {
                try
                {
                    var intent = new Intent("com.alnotor.SCANNER_SET_SETTINGS");
                    var xml = ScannerSettingsSerializer.Serialize(settings);
                    intent.PutExtra("xml", xml);
                    context.SendBroadcast(intent);
                }
                catch (Exception ex)
                {
                    Log.LogCat($"SendSettings fail error {ex.Message}", "BarcodePreference", Log.LogType.ERROR);
                }
            }
        }

        /// <summary>
        /// Rebuilds switch settings from the default shared preferences, keeping only entries whose
        /// key parses as a BarcodeType. Each kept value is cast to bool, so a non-boolean value
        /// under such a key throws.
        /// </summary>
        internal ScannerSettings GetShearedSettingsCollection(Context context)
        {
            var settings = new ScannerSettings();
            foreach (var item in PreferenceManager.GetDefaultSharedPreferences(context).All)
            {
                if (Enum.TryParse(item.Key, out BarcodeType type))
                {
                    // The key comes from type.ToString(), not the stored key. Enum.TryParse also
                    // accepts numeric strings, so a stored key "3" comes back as the enum's name
                    // for 3 if one is defined.
                    settings.Add(new SwitchTypeScannerSetting(type.ToString(), (bool)item.Value));
                }
            }
            return settings;
        }

        /// <summary>
        /// Adds switches for the shared static collection; when it is null or empty, the screen is
        /// returned unchanged.
        /// </summary>
        internal PreferenceScreen AddBarcodeSwitchesXml(PreferenceScreen screen, Context context)
        {
            if (SettingsService._settings != null && SettingsService._settings.Count > 0)
            {
                return this.AddBarcodeSwitches(screen, SettingsService._settings, context);
            }
            return screen;
        }

        /// <summary>
        /// Null or empty settings leave the screen unchanged. Each switch setting becomes a switch
        /// whose state prefers the value already stored in shared preferences.
        /// </summary>
        internal PreferenceScreen AddBarcodeSwitches(PreferenceScreen screen, ScannerSettings settings, Context context)
        {
            if (settings != null && settings.Count > 0)
            {
                foreach (var setting in settings)
                {
                    // Each setting is cast with "as"; a non-switch setting becomes null and is
                    // skipped.
                    if (!(setting is SwitchTypeScannerSetting))
                        continue;
                    SwitchPreferenceCompat sw = AddButtonAfterSharedPreferencesCheck(setting as SwitchTypeScannerSetting, context);
                    screen.AddPreference(sw);
                }
            }
            return screen;
        }

        /// <summary>
        /// Swaps every underscore for a hyphen, e.g. "A_B_C" becomes "A-B-C"; a null text throws.
        /// </summary>
        internal string Textmiddleware(string text)
        {
            return text.Replace("_", "-");
        }

        /// <summary>
        /// Uses each switch setting's own value and never reads shared preferences, unlike
        /// AddBarcodeSwitches. The settings must not be null, because this method does not check.
        /// </summary>
        internal PreferenceScreen MakeScreenFromSharedPreferences(PreferenceScreen screen, ScannerSettings settings, Context context)
        {
            foreach (var setting in settings)
            {
                if (!(setting is SwitchTypeScannerSetting))
                    continue;
                SwitchPreferenceCompat sw = this.AddButton(setting as SwitchTypeScannerSetting, context);
                screen.AddPreference(sw);
            }
            return screen;
        }

        /// <summary>
        /// The key doubles as the title, so the switch shows the raw key.
        /// </summary>
        internal SwitchPreferenceCompat AddButton(string key, bool value, Context context)
        {
            SwitchPreferenceCompat pref = new SwitchPreferenceCompat(context);
            pref.Key = key;
            pref.Title = key;
            pref.Visible = true;
            pref.Checked = value;

            return pref;
        }

        /// <summary>
        /// Shared preferences win over the setting: if the key is stored, its boolean sets the
        /// switch. Otherwise the setting's value is written with a synchronous Commit, so later
        /// calls find it. For example, a setting of true with a stored false shows off, while a
        /// setting of true with no stored key shows on and stores true.
        /// </summary>
        internal SwitchPreferenceCompat AddButtonAfterSharedPreferencesCheck(SwitchTypeScannerSetting setting, Context context)
        {
            var key = setting.Key;
            var alias = setting.Alias;
            var value = setting.Value;

            SwitchPreferenceCompat pref = new SwitchPreferenceCompat(context);
            pref.Key = key;
            pref.Title = alias;
            pref.Visible = true;
            pref.Checked = value;

            var sp = PreferenceManager.GetDefaultSharedPreferences(context);
            using (var editor = sp.Edit())
            {
                if (sp.Contains(key))
                {
                    var val = sp.GetBoolean(key, false);
                    pref.Checked = val;
                }
                else
                {
                    editor.PutBoolean(key, value).Commit();
                }
                return pref;
            }
        }

        internal SwitchPreferenceCompat AddButton(KeyValuePair<string, bool> setting, Context context)
        {
            SwitchPreferenceCompat pref = new SwitchPreferenceCompat(context);
            pref.Key = setting.Key;
            pref.Title = setting.Key;
            pref.Visible = true;
            pref.Checked = setting.Value;

            return pref;
        }

        /// <summary>
        /// The value is read through ToString and bool.Parse. Boxed booleans and the strings "true"
        /// or "false" in any letter case work, while any other text throws FormatException and a
        /// null value throws.
        /// </summary>
        internal SwitchPreferenceCompat AddButton(KeyValuePair<string, object> setting, Context context)
        {
            SwitchPreferenceCompat pref = new SwitchPreferenceCompat(context);
            pref.Key = setting.Key;
            pref.Title = setting.Key;
            pref.Visible = true;
            pref.Checked = bool.Parse(setting.Value.ToString());

            return pref;
        }

        /// <summary>
        /// The title comes from the alias rather than the key.
        /// </summary>
        internal SwitchPreferenceCompat AddButton(SwitchTypeScannerSetting setting, Context context)
        {
            SwitchPreferenceCompat pref = new SwitchPreferenceCompat(context);
            pref.Key = setting.Key;
            pref.Title = setting.Alias;
            pref.Visible = true;
            pref.Checked = bool.Parse(setting.Value.ToString());

            return pref;
        }
    }

}
