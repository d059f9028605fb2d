/*
 * Tristate preference that shows the selected state's label as its Title instead of building a
 * Summary line.
 */
using Android.Content;
using Android.Runtime;
using AndroidX.Preference;
using System;

namespace Alnotor.Warehouse.Compact.Preferences
{
    /// <summary>
    /// Кастомная реализация TriStatePreference для более точного визуального отображения своих параметров
    /// </summary>
    public class TristateCustomPreference : TristatePreference
    {
        public TristateCustomPreference(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TristateCustomPreference(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TristateCustomPreference(Context context) : base(context)
        {
        }

        public TristateCustomPreference(Context context, string leftValue, string middleValue, string rightValue) : base(context, leftValue, middleValue, rightValue)
        {
        }

        /// <summary>
        /// Replaces the base summary update, which SetStringValues and SaveValue call; the base
        /// shows state 0 as "label ( extra label )" from AdditionalValue, while this version shows
        /// only the label for val, and an index outside 0..2 leaves Title unchanged.
        /// </summary>
        protected override void SetSummaryValue(int val)
        {
            try
            {
                string transVal = TranslateValue(val);
                Title = transVal;
            }
            catch (Exception)
            {

            }
        }
    }
}
