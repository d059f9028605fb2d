/*
 * Android preference-change listener that also exposes changes as an event with the preferences
 * and a string.
 */
using Android.Content;
using System;

namespace Alnotor.Warehouse.Compact.Preferences
{
	public interface ISharedPreferenceChangeListener : ISharedPreferencesOnSharedPreferenceChangeListener
	{
		event Action<ISharedPreferences, string> OnChangeSharedPreference;
	}
}
