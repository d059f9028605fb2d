/*
 * Extension methods that translate, in place and through LR.Get, the text of a view tree or a
 * preference tree. Any object whose exact type carries SelfLocalizedAttribute is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Views;
using Android.Widget;

namespace Alnotor.Warehouse.Compact.Localization
{
	/// <summary>
	/// Checked with inherit set to false, so the mark covers only the class it is placed on and not
	/// its subclasses.
	/// </summary>
	public class SelfLocalizedAttribute : Attribute
	{

	}

	public static class LocalizationExtension
	{
		public static void LocalizeView(this View view)
		{
			if (null == view)
				return;

			if (view.GetType().IsDefined(typeof(SelfLocalizedAttribute), false))
				return;

			ViewGroup viewGroup = view as ViewGroup;
			if (viewGroup != null)
			{
				// Only the children are translated, never the view passed in. Nested ViewGroups
				// are handled by recursion, which repeats the attribute check for them. Calling
				// this twice sends already translated text through LR.Get again.
				for (int i = 0; i < viewGroup.ChildCount; i++)
				{
					View innerView = viewGroup.GetChildAt(i);

					TextView textView = innerView as TextView;
					if (textView != null)
					{
						string text = textView.Text;
						if (!string.IsNullOrEmpty(text))
							textView.Text = LR.Get(text);
					}

					ViewGroup innerViewGroup = innerView as ViewGroup;
					if (innerViewGroup != null)
						innerView.LocalizeView();
				}
			}
		}

		public static void LocalizePreferences(this AndroidX.Preference.Preference view)
		{
			if (null == view)
				return;

			if (view.GetType().IsDefined(typeof(SelfLocalizedAttribute), false))
				return;

			view.Title = LR.Get(view.Title);
			view.Summary = LR.Get(view.Summary);

			AndroidX.Preference.TwoStatePreference tsp = view as AndroidX.Preference.TwoStatePreference;
			if (tsp != null)
			{
				tsp.SummaryOff = LR.Get(tsp.SummaryOff);
				tsp.SummaryOn = LR.Get(tsp.SummaryOn);
			}

			AndroidX.Preference.ListPreference lp = view as AndroidX.Preference.ListPreference;
			if (lp != null)
			{
				lp.DialogTitle = LR.Get(lp.DialogTitle);

				// Only the displayed entries are translated; the stored entry values are left as
				// they are, so saved selections still match.
				var entries = lp.GetEntries();

				if (null != entries && entries.Count() > 0)
				{
					List<string> translatedEntries = new List<string>();
					foreach (var entry in entries)
					{
						translatedEntries.Add(LR.Get(entry));
					}

					lp.SetEntries(translatedEntries.ToArray());
				}
			}

			AndroidX.Preference.PreferenceGroup pg = view as AndroidX.Preference.PreferenceGroup;
			if (pg != null)
			{
				if (pg.PreferenceCount > 0)
				{
					// Each child preference is localized recursively, nested groups included.
					for (int i = 0; i < pg.PreferenceCount; i++)
					{
						var child = pg.GetPreference(i);
						if (child != null)
						{
							child.LocalizePreferences();
						}
					}
				}
			}
	    }
	}
}
