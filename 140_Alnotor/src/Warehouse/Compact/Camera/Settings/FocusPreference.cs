/*
 * List preference for the camera focus mode. Unless CommonDevice.Current reports a hardware
 * scanner, it offers the focus modes reported by Device.Current and replaces an empty or "Default"
 * stored value with the device's best mode. Every value, whether set at startup or on each change,
 * goes through SetValue, which persists it and shows it as Summary.
 */
using System.Collections.Generic;
using Java.Interop;
using Java.Lang;
using AndroidX.Preference;
using Android.Util;
using Android.Content;
using Alnotor;

namespace Alnotor.Warehouse.Compact.Camera.Settings
{
	public class FocusPreference : ListPreference, Preference.IOnPreferenceChangeListener
	{
		/// <summary>
		/// Static, so the array built by the first GetSizes call, even an empty one, is reused by
		/// every later instance.
		/// </summary>
		static string[] focuses;

		bool soft = true;

		public FocusPreference(Context context, IAttributeSet attrs) : base(context, attrs) {
			Initialize();
		}

		public FocusPreference(Context context) : base(context) {
			Initialize();
		}

		void Initialize() {
			Title = LR.Get("Focus");
			NegativeButtonText = LR.Get("Cancel");

			if(CommonDevice.Current != null) {
				soft = !CommonDevice.Current.IsHardwareScanner;
			}

			// soft has to be set before GetSizes runs, because GetSizes reads it. With a hardware
			// scanner, the list gets no entries.
			if(soft) {
				SetEntries(GetSizes());
				SetEntryValues(GetSizes());
			}

			OnPreferenceChangeListener = this;
		}

		string[] GetSizes() {
			if (focuses == null) {
				var list = new List<string>();
				// An exception or a null mode list is logged or skipped, and the empty result is
				// still cached.
				if (soft) {
					try {
						if(Device.Current != null) {
							var modes = Device.Current.GetFocusModes();
							if(modes != null) {
								list.AddRange(modes);
							}
						}
					} catch (System.Exception exception) {
						Log.Write("Error get focus mode sizes", exception);
					}
				}

				focuses = list.ToArray();
			}
			return focuses;
		}

		public string GetValue() {
			return GetPersistedString(string.Empty);
		}

		public void SetValue(string value) {
			Summary = value;
			PersistString(value);
		}

		protected override void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue) {
			string value = restorePersistedValue ? GetValue() : (string)defaultValue;
			var isDefault = string.IsNullOrEmpty(value) || value == "Default";

			// A failure from GetBestFocusMode is swallowed, and the empty or "Default" value is
			// then persisted as it is.
			if (isDefault) {
				if (soft) {
					try {
						value = Device.Current.GetBestFocusMode();
					} catch { }
				}
			}
			SetValue(value);
			base.OnSetInitialValue(restorePersistedValue, value);
		}

		public bool OnPreferenceChange(Preference preference, Object newValue) {
			var value = (string)newValue;
			SetValue(value);
			return true;
		}
	}
}
