/*
 * List preference for the camera picture size. It offers the sizes reported by Device.Current as
 * "WidthxHeight" strings, and at startup turns a stored "Maximum" or "Optimum" into a concrete
 * size. Each value, initial or changed, goes through SetValue, which persists it and shows it as
 * Summary. When CommonDevice.Current reports a hardware scanner, the list stays empty and stored
 * values pass through unchanged.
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
	public class ResolutionPreference : ListPreference, Preference.IOnPreferenceChangeListener
	{
		/// <summary>
		/// Static cache, so the first GetSizes result, even an empty one, serves every instance.
		/// </summary>
		static string[] sizes;

		bool soft = true;

		public ResolutionPreference(Context context, IAttributeSet attrs) : base(context, attrs) {
			Initialize();
		}

		public ResolutionPreference(Context context) : base(context) {
			Initialize();
		}

		void Initialize() {
			Title = LR.Get("Image resolution");
			NegativeButtonText = LR.Get("Cancel");

			if(CommonDevice.Current != null) {
				soft = !CommonDevice.Current.IsHardwareScanner;
			}

			if(soft) {
				SetEntries(GetSizes());
				SetEntryValues(GetSizes());
			}

			OnPreferenceChangeListener = this;
		}

		string[] GetSizes() {
			if (sizes == null) {
				var list = new List<string>();
				if (soft) {
					try {
						// Any failure here is swallowed, and the resulting empty list is cached.
						var list_sizes = Device.Current.GetPictureSizes(true);
						foreach(var e in list_sizes) {
							var resolution = $"{e.Width}x{e.Height}";
							list.Add(resolution);
						}
					} catch { }
				}
				sizes = list.ToArray();
			}
			return sizes;
		}

		public string GetValue() {
			return GetPersistedString(string.Empty);
		}

		public void SetValue(string value) {
			Summary = value;
			PersistString(value);
		}

		/// <summary>
		/// For example, "Maximum" with a best size of 1920 by 1080 becomes "1920x1080". If the
		/// lookup returns null or throws, the word itself is kept, and any other value is returned
		/// unchanged.
		/// </summary>
		string TranslateValue(string value) {
			if(value == "Maximum" && soft) {
				try {
					var size = Device.Current.FindBestSizeValue();
					if(size != null) {
						value = $"{size.Width}x{size.Height}";
					}
				} catch { }
			}
			if(value == "Optimum" && soft){
				try {
					var size = Device.Current.FindOptimumSizeValue();
					if(size != null) {
						value = $"{size.Width}x{size.Height}";
					}
				} catch { }
			}

			return value;
		}

		protected override void OnSetInitialValue(bool restorePersistedValue, Java.Lang.Object defaultValue) {
			string value = restorePersistedValue ? GetValue() : (string)defaultValue;

			value = TranslateValue(value);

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
