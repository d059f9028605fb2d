/*
 * SettingsService keeps one static ScannerSettings collection, shared by every instance.
 * SetXmlSettings replaces it, and SendSettingsCorrent or SendSettings broadcasts it as XML under
 * the SCANNER_SET_SETTINGS action. The remaining methods build SwitchPreferenceCompat items for a
 * PreferenceScreen from a settings collection, from default shared preferences, or from key/value
 * pairs. AddBarcodeSwitches and AddBarcodeSwitchesXml prefer a value already saved in shared
 * preferences and save the setting's value when none is stored yet.
 */
using Android.Content;
using Android.Content.Res;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Runtime;

using AndroidX.Preference;

using System;
using System.Linq;
using System.Collections.Generic;

using Alnotor.Barcoding.Preference;

using System.Resources;
using Java.Util;
using Java.Interop;

namespace Alnotor.Barcoding.Perference
{
    public class SettingsService
    {
        /// <summary>
        /// The collection is static, so the activity's receiver sends the last collection passed to
        /// SetXmlSettings through any instance; until then it is empty.
        /// </summary>
        static ScannerSettings _settings = new ScannerSettings();
        public Locale CORRENT_LENGUAGE;
        internal SettingsService(Context context)
        {
            // The first locale of the context's configuration is captured once, at construction.
            CORRENT_LENGUAGE = context.Resources.Configuration.Locales.Get(0);
        }

        internal void SetXmlSettings(ScannerSettings settings)
        {
            _settings = settings;
        }

        internal ScannerSettings GetXmlSettings(ScannerSettings settings)
        {
            return _settings;
        }

        internal void SendSettingsCorrent(Context context)
        {
            SendSettings(_settings, context);
        }

        /// <summary>
        /// A null collection sends nothing. Any exception during serialization or broadcast is
        /// logged under the "BarcodePreference" tag and not rethrown.
        /// </summary>
        internal void SendSettings(ScannerSettings settings, Context context)
        {
            if (settings != null)
            {
                try
                {
                    Intent intentSetSettings = new Intent("com.alnotor.SCANNER_SET_SETTINGS");
                    string xmlSendSettings = ScannerSettingsSerializer.Serialize(settings);
                    intentSetSettings.PutExtra("xml", xmlSendSettings);
                    context.SendBroadcast(intentSetSettings);
                }
                catch (Exception e)
                {
                    Log.LogCat("SendSettings fail error " + e.Message, "BarcodePreference");
                }
            }
        }

        /// <summary>
        /// Only stored keys that parse as a BarcodeType become switch settings, keyed by the enum's
        /// ToString form. A matching key whose stored value is not a boolean makes the cast throw
        /// InvalidCastException.
        /// </summary>
        internal ScannerSettings GetShearedSettingsCollection(Context context)
        {
            ScannerSettings sharedSettingsCollection = new ScannerSettings();

            foreach (KeyValuePair<string, object> kv in PreferenceManager.GetDefaultSharedPreferences(context).All)
            {
                if (Enum.TryParse(kv.Key, out BarcodeType code))
                {
                    sharedSettingsCollection.Add(new SwitchTypeScannerSetting(code.ToString(), (bool)kv.Value));
                }
            }
            return sharedSettingsCollection;
        }
        internal PreferenceScreen AddBarcodeSwitchesXml(PreferenceScreen screen, Context context)
        {
            // A null or empty stored collection returns the screen unchanged.
            if (_settings != null && _settings.Count > 0)
            {
                return AddBarcodeSwitches(screen, _settings, context);
            }
            return screen;
        }
        internal PreferenceScreen AddBarcodeSwitches(PreferenceScreen screen, ScannerSettings settings, Context context)
        {
            if (settings != null && settings.Count > 0)
            {
                // Only switch settings are added; items of any other type are skipped.
                foreach (object o in settings)
                {
                    if (!(o is SwitchTypeScannerSetting switchSetting))
                    {
                        continue;
                    }
                    SwitchPreferenceCompat switchPreferenceCompat = AddButtonAfterSharedPreferencesCheck(switchSetting, context);
                    screen.AddPreference(switchPreferenceCompat);
                }
            }

            return screen;
        }

        /// <summary>
        /// Each underscore becomes a hyphen, for example "A_B_C" becomes "A-B-C".
        /// </summary>
        internal string Textmiddleware(string text)
        {
            string string_temp = text;

            return string_temp.Replace("_", "-");
        }

        /// <summary>
        /// Switches are built from the settings' own values without consulting shared preferences,
        /// and non-switch items are skipped.
        /// </summary>
        internal PreferenceScreen MakeScreenFromSharedPreferences(PreferenceScreen screen, ScannerSettings settings, Context context)
        {
            foreach (object o in settings)
            {
                if (!(o is SwitchTypeScannerSetting switchSetting))
                {
                    continue;
                }
                SwitchPreferenceCompat switchPreferenceCompat = AddButton(switchSetting, context);
                screen.AddPreference(switchPreferenceCompat);
            }
            return screen;
        }

        /// <summary>
        /// The key also serves as the title, so the raw key is what the user sees.
        /// </summary>
        internal SwitchPreferenceCompat AddButton(string key, bool value, Context context)
        {
            SwitchPreferenceCompat sw = new SwitchPreferenceCompat(context)
            {
                Key = key,
                Title = key,
                Visible = true,
                Checked = value
            };
            return sw;
        }

        /// <summary>
        /// A value already stored under the key wins over the setting's own value. For example, a
        /// stored false with a setting of true shows the switch off. When the key is absent, the
        /// setting's value is saved with a synchronous Commit, so later calls find it.
        /// </summary>
        internal SwitchPreferenceCompat AddButtonAfterSharedPreferencesCheck(SwitchTypeScannerSetting setting, Context context)
        {
            var key = setting.Key;
            var value = setting.Value;
            var alias = setting.Alias;

            SwitchPreferenceCompat sw = new SwitchPreferenceCompat(context)
            {
                Key = key,
                Title = alias,
                Visible = true,
                Checked = value
            };

            ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(context);
            ISharedPreferencesEditor edit = pref.Edit();

            if (pref.Contains(key))
            {
                bool status = pref.GetBoolean(key, false);
                sw.Checked = status;
            }
            else
            {
                edit.PutBoolean(key, value).Commit();
            }

            return sw;
        }

        internal SwitchPreferenceCompat AddButton(KeyValuePair<string, bool> setting, Context context)
        {
            SwitchPreferenceCompat sw = new SwitchPreferenceCompat(context)
            {
                Key = setting.Key,
                Title = setting.Key,
                Visible = true,
                Checked = setting.Value
            };
            return sw;
        }

        /// <summary>
        /// The value's text must parse as a boolean: "true" or "True" works, and any other text
        /// throws FormatException.
        /// </summary>
        internal SwitchPreferenceCompat AddButton(KeyValuePair<string, object> setting, Context context)
        {
            SwitchPreferenceCompat sw = new SwitchPreferenceCompat(context)
            {
                Key = setting.Key,
                Title = setting.Key,
                Visible = true,
                Checked = bool.Parse((setting.Value).ToString())
            };
            return sw;
        }

        /// <summary>
        /// Value is already a bool, whose text "True" or "False" parses back to the same value.
        /// </summary>
        internal SwitchPreferenceCompat AddButton(SwitchTypeScannerSetting setting, Context context)
        {
            SwitchPreferenceCompat sw = new SwitchPreferenceCompat(context)
            {
                Key = setting.Key,
                Title = setting.Alias,
                Visible = true,
                Checked = bool.Parse((setting.Value).ToString())
            };
            return sw;
        }
    }
}
