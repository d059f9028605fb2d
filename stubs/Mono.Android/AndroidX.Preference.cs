// Stand-in for the AndroidX.Preference, AndroidX.Fragment and AndroidX.AppCompat.Widget bindings
// (Xamarin.AndroidX.* packages, which build only for Android) and for Android.Preferences of Mono.Android.
// Preferences keep the values set on them; no screen is drawn and no fragment is shown here.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public Android.App.Activity Activity => null;
        public Bundle Arguments { get; set; }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : Android.Views.ViewGroup
    {
    }
}

namespace AndroidX.Preference
{
    public class Preference : Java.Lang.Object
    {
        public Preference(Context context) { }

        public string Key { get; set; }
        public string Title { get; set; }
        public bool Visible { get; set; }

        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;

        public interface IOnPreferenceChangeListener : Android.Runtime.IJavaObject
        {
            bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue);
        }

        public class PreferenceChangeEventArgs : EventArgs
        {
            public Preference Preference { get; }
            public Java.Lang.Object NewValue { get; }
        }
    }

    public class PreferenceGroup : Preference
    {
        readonly List<Preference> preferences = new List<Preference>();

        public PreferenceGroup(Context context) : base(context) { }

        public bool AddPreference(Preference preference)
        {
            preferences.Add(preference);
            return true;
        }
    }

    public sealed class PreferenceScreen : PreferenceGroup
    {
        internal PreferenceScreen(Context context) : base(context) { }
    }

    public class TwoStatePreference : Preference
    {
        public TwoStatePreference(Context context) : base(context) { }

        public bool Checked { get; set; }
    }

    public class SwitchPreferenceCompat : TwoStatePreference
    {
        public SwitchPreferenceCompat(Context context) : base(context) { }
    }

    public class ListPreference : Preference
    {
        public ListPreference(Context context) : base(context) { }

        public string DialogTitle { get; set; }
        public string Value { get; set; }
        public void SetEntries(string[] entries) { }
        public void SetEntryValues(string[] entryValues) { }
    }

    public class PreferenceManager : Java.Lang.Object
    {
        public PreferenceScreen CreatePreferenceScreen(Context context) => new PreferenceScreen(context);

        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(context);
    }

    public abstract class PreferenceFragmentCompat : AndroidX.Fragment.App.Fragment
    {
        public PreferenceManager PreferenceManager { get; } = new PreferenceManager();
        public PreferenceScreen PreferenceScreen { get; set; }

        public abstract void OnCreatePreferences(Bundle savedInstanceState, string rootKey);

        public interface IOnPreferenceStartScreenCallback : Android.Runtime.IJavaObject
        {
            bool OnPreferenceStartScreen(PreferenceFragmentCompat caller, PreferenceScreen pref);
        }
    }
}

namespace Android.Preferences
{
    public class PreferenceManager : Java.Lang.Object
    {
        /// <summary>The default preferences of the process: one store, kept in memory.</summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Android.Content.SharedPreferences.Default;
    }
}

namespace AndroidX.Preference
{
    public abstract class PreferenceDialogFragmentCompat : AndroidX.Fragment.App.Fragment
    {
        protected virtual View OnCreateDialogView(Context context) => null;
        protected virtual void OnBindDialogView(View view) { }
    }

    public class EditTextPreferenceDialogFragmentCompat : PreferenceDialogFragmentCompat
    {
    }
}
