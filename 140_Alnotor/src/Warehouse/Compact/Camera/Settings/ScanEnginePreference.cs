/*
 * Switch preference that persists its boolean state both at setup and whenever it is toggled.
 * GetValue falls back to false when nothing is stored yet.
 */
using Java.Interop;
using Java.Lang;
using AndroidX.Preference;
using Android.Util;
using Android.Content;

namespace Alnotor.Warehouse.Compact.Camera.Settings
{
	public class ScanEnginePreference : SwitchPreferenceCompat, Preference.IOnPreferenceChangeListener
	{
		public ScanEnginePreference(Context context) : base(context) {
			Initialize();
		}

		public ScanEnginePreference(Context context, IAttributeSet attrs) : base(context, attrs){
			Initialize();
		}

		void Initialize() {
			OnPreferenceChangeListener = this;
		}

		public bool GetValue() {
			return GetPersistedBoolean(false);
		}

		public void SetValue(bool value) {
			PersistBoolean(value);
		}

		protected override void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue) {
			// A non-restore call needs defaultValue to convert to bool. The base method still
			// receives the original defaultValue object, not the converted value.
			bool value = restorePersistedValue ? GetValue() : (bool)defaultValue;
			SetValue(value);
			base.OnSetInitialValue(restorePersistedValue, defaultValue);
		}

		public bool OnPreferenceChange(Preference preference, Object newValue) {
			
			var value = (bool)newValue;
			SetValue(value);
			return true;
		}
	}
}
