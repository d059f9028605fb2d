/*
 * Stores this edit-text preference's value as an integer while the base class works in strings.
 * Text from the editor is parsed in PersistString and written with PersistInt, and
 * GetPersistedString turns the stored int back into text for the editor. The summary always shows
 * the stored int, or 0 when none exists. It is refreshed after construction, after initial value
 * restore and after each successful write.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Preference;
using Java.Lang;

namespace Alnotor.Warehouse.Compact.Preferences
{
    public class EditIntPreference : EditTextPreference
    {
        public EditIntPreference(Context context) : base(context) { UpdateSummary(); }
        public EditIntPreference(Context context, IAttributeSet attrs) : base(context, attrs) { UpdateSummary(); }
        public EditIntPreference(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { UpdateSummary(); }

        protected override void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue)
        {
            base.OnSetInitialValue(restorePersistedValue, defaultValue);
            UpdateSummary();
        }
        void UpdateSummary() { Summary = GetPersistedInt(0).ToString(); }

        public override void OnBindViewHolder(PreferenceViewHolder holder)
        {
            base.OnBindViewHolder(holder);
        }

        protected override string GetPersistedString(string defaultReturnValue)
        {
            // Reads the int slot rather than a string one, so the editor is filled from what
            // PersistString wrote.
            return GetPersistedInt(0).ToString();
        }

        public override void SetDefaultValue(Java.Lang.Object defaultValue)
        {
            if (defaultValue != null)
            {
                // Converts the int default to text, since the base class handles only strings.
                string tmp = ((int)defaultValue).ToString();
                // Writes the default only when nothing is stored under Key, so an existing user
                // value is kept.
                if (SharedPreferences == null || !SharedPreferences.Contains(Key))
                    PersistString(tmp);
                base.SetDefaultValue(tmp);
            }
        }

        protected override bool PersistString(string value)
        {
            int val;
            // Input that is not an integer, such as "abc", stores nothing but still returns true.
            try { val = int.Parse(value); } catch { return true; }
            var result = PersistInt(val);
            UpdateSummary();
            return result;
        }
    }
}
