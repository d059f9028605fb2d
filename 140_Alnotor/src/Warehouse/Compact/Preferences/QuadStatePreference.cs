/*
 * Stores a four-state choice as an integer from 0 to 3 and shows a matching text label as the
 * preference summary. Each time the row is bound, its QuadSwitch is loaded from the persisted
 * integer and this object becomes its only observer. A click on the row toggles the switch, and
 * the switch reports the new state to OnCheckStateChange. That method calls CallChangeListener,
 * and because this object is also its own change listener, OnPreferenceChange persists the integer
 * and refreshes the summary. The labels come from a four-entry list indexed by state, which Init
 * fills with defaults and SetStringValues replaces.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V7.Preferences;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnotor.Controls;
using Java.Lang;
using Preference = Android.Support.V7.Preferences.Preference;

namespace Alnotor.Warehouse.Compact.Preferences
{
    public class QuadStatePreference : Preference, Preference.IOnPreferenceChangeListener, IJavaObject, System.IDisposable, Preference.IOnPreferenceClickListener, IQuadSwitchObserver
    {
        private QuadSwitch triswitch;
        public int AdditionalValue { get; set; }

        public QuadStatePreference(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }
        public QuadStatePreference(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }
        public QuadStatePreference(Context context) : base(context)
        {
            Init();
        }
        public QuadStatePreference(Context context, string leftValue, string middle1Value, string middle2Value, string rightValue) : this(context)
        {
            SetStringValues(leftValue, middle1Value, middle2Value, rightValue);
        }

        /// <summary>
        /// Index i holds the label for state i; a state or AdditionalValue outside 0 to 3 makes the
        /// list indexer throw.
        /// </summary>
        List<string> values = new List<string>();

        void Init()
        {
            WidgetLayoutResource = Resource.Layout.pref4_layout;
            OnPreferenceClickListener = this;
            OnPreferenceChangeListener = this;

            //default values
            values.Add("Left");
            values.Add("Middle1");
            values.Add("Middle2");
            values.Add("Right");
        }

        public override void OnBindViewHolder(PreferenceViewHolder holder)
        {
            base.OnBindViewHolder(holder);
            triswitch = (QuadSwitch)holder.ItemView.FindViewById(Resource.Id.quadstate1);
            // Clearing observers first stops a rebound row from collecting this preference twice
            // or keeping observers from an earlier binding.
            triswitch.RemoveSwitchObservers();
            triswitch.AddSwitchObserver(this);
            triswitch.SetSwitchDesign(TriStateDesign.Android);
            // With nothing stored yet, the switch starts in state 0.
            triswitch.QuadState = (QuadState)GetPersistedInt(0);
        }

        public void SetStringValues(string leftValue, string middle1Value, string middle2Value, string rightValue)
        {
            values.Clear();

            values.Add(leftValue);
            values.Add(middle1Value);
            values.Add(middle2Value);
            values.Add(rightValue);

            // The summary is rebuilt from the persisted state so that the new labels show at once.
            var persisted = GetPersistedInt(0);
            SetSummaryValue(persisted);
        }

        void SetSummaryValue(int val)
        {
            string valueDescr = string.Empty;
            // State 0 appends the label of AdditionalValue in parentheses; with the default labels
            // and AdditionalValue 2 the summary reads "Left ( Middle2 )".
            if (val == 0)
            {
                valueDescr = TranslateValue(0) + " ( " + TranslateValue(AdditionalValue) + " )";
            }
            else
            {
                valueDescr = TranslateValue(val);
            }

            Summary = valueDescr;
        }

        string TranslateValue(int value)
        {
            return values[value];
        }

        void SaveValue(int value, bool initial = false)
        {
            // Passing initial as true only refreshes the summary without writing to storage.
            if (!initial)
            {
                PersistInt(value);
            }
            SetSummaryValue(value);
        }

        protected override void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue)
        {
            // When the value is not restored, defaultValue must unbox to an int for the cast to
            // succeed.
            int value = restorePersistedValue ? GetPersistedInt(0) : (int)defaultValue;
            SaveValue(value, false);
            base.OnSetInitialValue(restorePersistedValue, value);
        }

        public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
        {
            SaveValue((int)newValue);
            // Returning true accepts every new state.
            return true;
        }

        public bool OnPreferenceClick(Preference preference)
        {
            triswitch.Toggle();
            return true;
        }

        public void OnCheckStateChange(QuadSwitch switchView, QuadState state)
        {
            // CallChangeListener routes the state through OnPreferenceChange, which saves it and
            // updates the summary.
            CallChangeListener((int)state);
        }
    }
}
