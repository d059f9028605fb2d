/*
 * List preference whose summary shows the raw stored string, or an empty string when nothing is
 * stored. Before a value is saved, PersistString maps it to the spelling of a matching entry
 * value.
 */
using System;
using System.Linq;

using Android.Content;
using Android.Text;
using AndroidX.Preference;

namespace Alnotor.Warehouse.Compact.Preferences
{
    public class EnumPreference : ListPreference
    {
        public EnumPreference(Context context) : base(context) { UpdateSummary(); }
        public EnumPreference(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { UpdateSummary(); }
        public EnumPreference(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { UpdateSummary(); }
        void UpdateSummary() { Summary = GetPersistedString(""); }
        public override void SetDefaultValue(Java.Lang.Object defaultValue)
        {
            base.SetDefaultValue(defaultValue);
            UpdateSummary();
        }
        string DecryptString(string s)
        {
            // Removes underscores and compares the result with each entry value in upper case. For
            // example, "LOW_POWER" matches the entry "LowPower", so "LowPower" is stored. The
            // input must already be upper case, and with no match it is stored unchanged.
            var ss = s.Replace("_", "");
            var index = (GetEntryValues().Select((sx) => sx.ToUpper())).ToList().IndexOf(ss);
            if (index >= 0)
            {
                s = GetEntryValues()[index];
            }
            return s;
        }
        protected override bool PersistString(string value)
        {
            value = DecryptString(value);
            var result = base.PersistString(value);
            UpdateSummary();
            return result;
        }
    }
}
