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
        /// <summary>Whether the fragment is kept across a configuration change (nothing is recreated here).</summary>
        public bool RetainInstance { get; set; }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        /// <summary>The context of the activity that shows the fragment (none is shown here).</summary>
        public Context Context => Activity;
    }
}

namespace AndroidX.Preference
{
    public class Preference : Java.Lang.Object
    {
        public Preference(Context context) { }
        public Preference(Context context, Android.Util.IAttributeSet attrs) { }
        public Preference(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) { }

        public string Key { get; set; }
        public string Title { get; set; }
        public bool Visible { get; set; }
        public string Summary { get; set; }
        public IOnPreferenceChangeListener OnPreferenceChangeListener { get; set; }

        protected virtual void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue) { }
        public virtual void SetDefaultValue(Java.Lang.Object defaultValue) { }
        public virtual void OnBindViewHolder(PreferenceViewHolder holder) { }

        // Values persist under the preference's key in the default shared preferences.
        ISharedPreferences Store => PreferenceManager.GetDefaultSharedPreferences(null);
        public ISharedPreferences SharedPreferences => Store;
        protected virtual string GetPersistedString(string defaultReturnValue) => Key == null ? defaultReturnValue : Store.GetString(Key, defaultReturnValue);
        protected virtual bool PersistString(string value) => Key != null && Store.Edit().PutString(Key, value).Commit();
        protected int GetPersistedInt(int defaultReturnValue) => Key == null ? defaultReturnValue : Store.GetInt(Key, defaultReturnValue);
        protected bool PersistInt(int value) => Key != null && Store.Edit().PutInt(Key, value).Commit();
        protected bool GetPersistedBoolean(bool defaultReturnValue) => Key == null ? defaultReturnValue : Store.GetBoolean(Key, defaultReturnValue);
        protected bool PersistBoolean(bool value) => Key != null && Store.Edit().PutBoolean(Key, value).Commit();

        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;

        // for 154's switch preferences: the widget's layout, the click listener, and a change the
        // preference asks its listener (or the PreferenceChange handlers) to take
        public int WidgetLayoutResource { get; set; }
        public IOnPreferenceClickListener OnPreferenceClickListener { get; set; }
        public interface IOnPreferenceClickListener : Android.Runtime.IJavaObject
        {
            bool OnPreferenceClick(Preference preference);
        }
        public bool CallChangeListener(Java.Lang.Object newValue)
        {
            if (OnPreferenceChangeListener != null)
                return OnPreferenceChangeListener.OnPreferenceChange(this, newValue);
            var e = new PreferenceChangeEventArgs(true, this, newValue);
            PreferenceChange?.Invoke(this, e);
            return e.Handled;
        }

        /// <summary>Whether the value is kept under the key (a screen keeps none), the place among its siblings and a
        /// title wrapped or cut at one line: kept as set, nothing is drawn.</summary>
        public bool Persistent { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public int Order { get; set; }
        public bool SingleLineTitle { get; set; }
        /// <summary>The manager that made the preference's screen (one for the process).</summary>
        public PreferenceManager PreferenceManager => PreferenceManager.Instance;

        public interface IOnPreferenceChangeListener : Android.Runtime.IJavaObject
        {
            bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue);
        }

        public class PreferenceChangeEventArgs : EventArgs
        {
            public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue) { Handled = handled; Preference = preference; NewValue = newValue; }
            public bool Handled { get; set; }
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

        /// <summary>The preference of the key in this group or a group inside it, null where none has it.</summary>
        public Preference FindPreference(string key)
        {
            foreach (Preference preference in preferences)
            {
                if (preference.Key == key)
                    return preference;
                Preference found = (preference as PreferenceGroup)?.FindPreference(key);
                if (found != null)
                    return found;
            }
            return null;
        }
        public int PreferenceCount => preferences.Count;
        public Preference GetPreference(int index) => preferences[index];
    }

    public sealed class PreferenceScreen : PreferenceGroup
    {
        internal PreferenceScreen(Context context) : base(context) { }
    }

    public class TwoStatePreference : Preference
    {
        public TwoStatePreference(Context context) : base(context) { }

        public bool Checked { get; set; }
        public string SummaryOff { get; set; }
        public string SummaryOn { get; set; }
    }

    public class CheckBoxPreference : TwoStatePreference
    {
        public CheckBoxPreference(Context context) : base(context) { }
    }

    public class SwitchPreferenceCompat : TwoStatePreference
    {
        public SwitchPreferenceCompat(Context context) : base(context) { }
        public SwitchPreferenceCompat(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }

    public abstract class DialogPreference : Preference
    {
        protected DialogPreference(Context context) : base(context) { }
        protected DialogPreference(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        protected DialogPreference(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public class ListPreference : DialogPreference
    {
        string[] entryValues;

        public ListPreference(Context context) : base(context) { }
        public ListPreference(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public ListPreference(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public string DialogTitle { get; set; }
        public string Value { get; set; }
        public void SetEntries(string[] entries) { this.entries = entries; }
        public void SetEntryValues(string[] entryValues) { this.entryValues = entryValues; }
        public string[] GetEntryValues() => entryValues;
        string[] entries;
        public string[] GetEntries() => entries;
    }

    public class EditTextPreference : DialogPreference
    {
        public EditTextPreference(Context context) : base(context) { }
        public EditTextPreference(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public EditTextPreference(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public class PreferenceViewHolder : Java.Lang.Object
    {
        public View ItemView { get; set; }
    }

    public class PreferenceManager : Java.Lang.Object
    {
        public PreferenceScreen CreatePreferenceScreen(Context context) => new PreferenceScreen(context);

        internal static readonly PreferenceManager Instance = new PreferenceManager();

        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(context);
    }

    public abstract class PreferenceFragmentCompat : AndroidX.Fragment.App.Fragment
    {
        public PreferenceManager PreferenceManager { get; } = PreferenceManager.Instance;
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
    /// <summary>The framework's dialog preference, as a bound peer (the EMDK's seek bar preference is one).</summary>
    public class DialogPreference : Java.Lang.Object
    {
        protected DialogPreference(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class PreferenceManager : Java.Lang.Object
    {
        /// <summary>The default preferences of the process: one store, kept in memory.</summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Android.Content.SharedPreferences.Default;
    }
}

namespace Android.Support.V7.Preferences
{
    /// <summary>The support library's preference manager (the drivers written before AndroidX): the same store.</summary>
    public class PreferenceManager : Java.Lang.Object
    {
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
