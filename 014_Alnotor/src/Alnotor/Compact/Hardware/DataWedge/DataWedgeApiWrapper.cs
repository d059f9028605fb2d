/*
 * Wraps DataWedge intent calls for one profile: each method builds a request intent with action
 * com.symbol.datawedge.api.ACTION, sends it through the shared helper and, in most methods, awaits
 * a reply intent. The scanner input methods read the reply's RESULT extra and turn unexpected
 * replies into exceptions, while the profile and plugin methods build nested Bundles (profile,
 * then plugin, then PARAM_LIST) and mostly ignore the reply. Notification registration is sent
 * without waiting for a reply. The only state is the two readonly fields set at construction.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Alnotor.Compact.Hardware.DataWedge
{
	/// <summary>
	/// Helper of communicating with DataWedge API
	/// </summary>
	class DataWedgeApiWrapper
	{
		/// <summary>
		/// Fixed at construction and sent as the PROFILE_NAME or CREATE_PROFILE value by every
		/// method that names a profile, except SetDecoders, which writes its own literal.
		/// </summary>
		private readonly string profileName;
		/// <summary>
		/// Every request goes through this helper, either as a send-and-await pair or as a one-way
		/// SendIntent.
		/// </summary>
		private readonly DataWedgeIntentHelper intentHelper;

		public DataWedgeApiWrapper(string profileName, DataWedgeIntentHelper intentHelper)
		{
			this.profileName = profileName;
			this.intentHelper = intentHelper;
		}

		/// <summary>
		/// Returns normally only when the reply's RESULT is "SUCCESS"; every other reply ends in an
		/// exception, so callers must catch to tell "already disabled" apart from other failures.
		/// </summary>
		internal async Task DisableScannerInput()
		{
			Log.LogCatTrace("MS-DataWedge", nameof(DisableScannerInput));

			Intent request = new Intent("com.symbol.datawedge.api.ACTION");
			request.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", "DISABLE_PLUGIN");

			Intent result = await intentHelper.SendAndRecieveAsync(request);
			string errResult = result.GetStringExtra("RESULT");
			if (errResult != null && errResult == "SUCCESS")
				return; //success

			// RESULT_INFO may be absent; the null-conditional call yields null then, and control
			// falls through to the generic exception below.
			string errCode = result.GetBundleExtra("RESULT_INFO")?.GetString("RESULT_CODE");
			if (errCode != null && errCode == "SCANNER_ALREADY_DISABLED")
			{
				// Guid.Parse throws its own exception if COMMAND_IDENTIFIER is missing or not a
				// GUID, so that exception replaces the InvalidOperationException.
				Guid guid = Guid.Parse(result.GetStringExtra("COMMAND_IDENTIFIER"));
				throw new InvalidOperationException($"Scanner already disabled (command {guid}).");
			}

			// The message includes the reply's extras, so any unrecognised reply can be read in
			// the log.
			throw new Exception($"Invalid result structure: {result.Extras}");
		}

		internal async Task EnableScannerInput()
		{
			Log.LogCatTrace("MS-DataWedge", nameof(EnableScannerInput));

			Intent request = new Intent("com.symbol.datawedge.api.ACTION");
			request.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", "ENABLE_PLUGIN");

			Intent result = await intentHelper.SendAndRecieveAsync(request);
			string errResult = result.GetStringExtra("RESULT");
			// A missing RESULT throws. "SUCCESS" returns and "FAILURE" throws. Any other non-null
			// RESULT value leaves both inner checks and returns without an error.
			if (errResult != null)
			{
				if (errResult == "SUCCESS")
					return; // success

				if (errResult == "FAILURE")
				{
					Guid guid = Guid.Parse(result.GetStringExtra("COMMAND_IDENTIFIER"));
					throw new InvalidOperationException($"Scanner was in invalid state (command {guid}).");
				}
			}
			else
				throw new Exception($"Invalid result structure: {result.Extras}");
		}

		internal async Task SuspendScannerInput()
		{
			Log.LogCatTrace("MS-DataWedge", nameof(SuspendScannerInput));

			Intent request = new Intent("com.symbol.datawedge.api.ACTION");
			request.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", "SUSPEND_PLUGIN");

			Intent result = await intentHelper.SendAndRecieveAsync(request);
			string errResult = result.GetStringExtra("RESULT");
			// Any reply without RESULT "SUCCESS" is reported to the caller as an exception.
			if (errResult != null && errResult == "SUCCESS")
				return; //success

			throw new InvalidOperationException($"Scanner suspend failed: {result.Extras}");
		}

		internal async Task ResumeScannerInput()
		{
			Log.LogCatTrace("MS-DataWedge", nameof(ResumeScannerInput));

			Intent request = new Intent("com.symbol.datawedge.api.ACTION");
			request.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", "RESUME_PLUGIN");

			Intent result = await intentHelper.SendAndRecieveAsync(request);
			string errResult = result.GetStringExtra("RESULT");
			// Same rule as suspend: any reply other than RESULT "SUCCESS" becomes an
			// InvalidOperationException that carries the reply's extras.
			if (errResult != null && errResult == "SUCCESS")
				return; //success

			throw new InvalidOperationException($"Scanner resume failed: {result.Extras}");
		}

		internal void UnRegisterScannerStatus(string packageName)
		{
			Log.LogCatTrace("MS-DataWedge", nameof(UnRegisterScannerStatus));

			// When the helper is not receiving, the method does nothing and reports nothing. When
			// it is, the request is sent with SendIntent and no reply is awaited.
			if (intentHelper.IsRecieving)
			{
				Bundle cfg = new Bundle();
				cfg.PutString("com.symbol.datawedge.api.APPLICATION_NAME", packageName);
				cfg.PutString("com.symbol.datawedge.api.NOTIFICATION_TYPE", "SCANNER_STATUS");

				Intent request = new Intent();
				request.SetAction("com.symbol.datawedge.api.ACTION");
				request.PutExtra("com.symbol.datawedge.api.UNREGISTER_FOR_NOTIFICATION", cfg);

				intentHelper.SendIntent(request);
			}
		}

		internal void RegisterScannerStatus(string packageName)
		{
			Log.LogCatTrace("MS-DataWedge", nameof(RegisterScannerStatus));

			// Builds the same Bundle as UnRegisterScannerStatus; only the extra key differs,
			// REGISTER_FOR_NOTIFICATION instead of UNREGISTER_FOR_NOTIFICATION.
			if (intentHelper.IsRecieving)
			{
				Bundle cfg = new Bundle();
				cfg.PutString("com.symbol.datawedge.api.APPLICATION_NAME", packageName);
				cfg.PutString("com.symbol.datawedge.api.NOTIFICATION_TYPE", "SCANNER_STATUS");

				Intent request = new Intent();
				request.SetAction("com.symbol.datawedge.api.ACTION");
				request.PutExtra("com.symbol.datawedge.api.REGISTER_FOR_NOTIFICATION", cfg);

				intentHelper.SendIntent(request);
			}
		}

		internal async Task<bool> TryCreateProfile()
		{
			Intent setProfile = new Intent("com.symbol.datawedge.api.ACTION");
			setProfile.PutExtra("com.symbol.datawedge.api.CREATE_PROFILE", profileName);

			Intent result = await intentHelper.SendAndRecieveAsync(setProfile);
			string resultCode = result.GetStringExtra("RESULT");
			// Gives false instead of throwing for a missing RESULT or any value other than
			// "SUCCESS", so the caller cannot tell why creation did not succeed.
			return resultCode != null && resultCode == "SUCCESS";
		}

		/// <summary>
		/// Sends a SET_CONFIG update that enables the profile and links it to the given package.
		/// The reply is awaited, but its content is not checked, so a rejected update goes
		/// unnoticed here.
		/// </summary>
		internal async Task AttachProfileAndEnable(string packageName)
		{
			Bundle profileWidePluginCfg = new Bundle();
			profileWidePluginCfg.PutString("PACKAGE_NAME", packageName);
			// The app list holds exactly one entry, this package with a single "*" activity.
			profileWidePluginCfg.PutStringArray("ACTIVITY_LIST", new[] { "*" });

			Bundle profile = new Bundle();
			profile.PutString("PROFILE_NAME", profileName);
			profile.PutString("CONFIG_MODE", "UPDATE");
			profile.PutString("PROFILE_ENABLED", "true");
			profile.PutParcelableArray("APP_LIST", new[] { profileWidePluginCfg });

			Intent setProfile = new Intent("com.symbol.datawedge.api.ACTION");
			setProfile.PutExtra("com.symbol.datawedge.api.SET_CONFIG", profile);

			await intentHelper.SendAndRecieveAsync(setProfile);
		}

		/// <summary>
		/// Updates the profile's INTENT output plugin. The flag is sent as the string "true" or
		/// "false" along with a fixed action name, and the reply is awaited but not inspected.
		/// </summary>
		internal async Task SetIntentOuputEnabled(bool enabled)
		{
			Bundle applyPlugin = new Bundle();
			applyPlugin.PutString("PROFILE_NAME", profileName);
			applyPlugin.PutString("CONFIG_MODE", "UPDATE");

			Bundle intentOutPlugin = new Bundle();
			intentOutPlugin.PutString("PLUGIN_NAME", "INTENT");
			intentOutPlugin.PutString("RESET_CONFIG", "true");

			Bundle intentOutParams = new Bundle();
			intentOutParams.PutString("intent_output_enabled", enabled ? "true" : "false");
			intentOutParams.PutString("intent_action", "com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.ACTION");
			intentOutParams.PutString("intent_delivery", "2");

			intentOutPlugin.PutBundle("PARAM_LIST", intentOutParams);
			applyPlugin.PutBundle("PLUGIN_CONFIG", intentOutPlugin);

			Intent setConfig = new Intent("com.symbol.datawedge.api.ACTION");
			setConfig.PutExtra("com.symbol.datawedge.api.SET_CONFIG", applyPlugin);

			await intentHelper.SendAndRecieveAsync(setConfig);
		}

		/// <summary>
		/// Same structure as SetIntentOuputEnabled, but for the KEYSTROKE plugin, with a single
		/// keystroke_output_enabled parameter.
		/// </summary>
		internal async Task SetKeystrokeOuputEnabled(bool enabled)
		{
			Bundle applyPlugin = new Bundle();
			applyPlugin.PutString("PROFILE_NAME", profileName);
			applyPlugin.PutString("CONFIG_MODE", "UPDATE");

			Bundle keyStrokeOutPlugin = new Bundle();
			keyStrokeOutPlugin.PutString("PLUGIN_NAME", "KEYSTROKE");
			keyStrokeOutPlugin.PutString("RESET_CONFIG", "true");

			Bundle keyStrokeOutParams = new Bundle();
			keyStrokeOutParams.PutString("keystroke_output_enabled", enabled ? "true" : "false");

			keyStrokeOutPlugin.PutBundle("PARAM_LIST", keyStrokeOutParams);
			applyPlugin.PutBundle("PLUGIN_CONFIG", keyStrokeOutPlugin);

			Intent setConfig = new Intent("com.symbol.datawedge.api.ACTION");
			setConfig.PutExtra("com.symbol.datawedge.api.SET_CONFIG", applyPlugin);

			await intentHelper.SendAndRecieveAsync(setConfig);
		}

		/// <summary>
		/// Sends one SET_CONFIG update that combines BARCODE plugin parameters with the package
		/// link. Unlike the output methods, it sends RESET_CONFIG as "false".
		/// </summary>
		internal async Task SetDecoders(ICollection<KeyValuePair<string, string>> decoderList, string packageName)
		{
			Log.LogCatTrace("MS-DataWedge", nameof(SetDecoders));

			//Configuration with plugins
			Bundle applyPlugin = new Bundle();
			applyPlugin.PutString("PROFILE_NAME", "ZalvaVik");
			applyPlugin.PutString("PROFILE_ENABLED", "true");
			applyPlugin.PutString("CONFIG_MODE", "UPDATE");

			//Configuration with dataWedge for scanner
			Bundle barcodePlugin = new Bundle();
			barcodePlugin.PutString("PLUGIN_NAME", "BARCODE");
			barcodePlugin.PutString("RESET_CONFIG", "false");

			//Configuration with scanner parameters
			Bundle barcodeParamList = new Bundle();
			barcodeParamList.PutString("scanner_selection", "auto");
			barcodeParamList.PutString("scanner_input_enabled", "true");
			// The pairs are written after the two defaults, and Bundle.PutString replaces an
			// existing key. So a pair ("scanner_selection", "x") overrides "auto", and when a key
			// appears twice in the collection, the later pair wins.
			foreach (KeyValuePair<string, string> item in decoderList)
			{
				barcodeParamList.PutString(item.Key, item.Value);
			}
			barcodePlugin.PutBundle("PARAM_LIST", barcodeParamList);
			applyPlugin.PutBundle("PLUGIN_CONFIG", barcodePlugin);

			//Configuration for package
			Bundle pluginConfigCheckApp = new Bundle();
			pluginConfigCheckApp.PutString("PACKAGE_NAME", packageName);
			pluginConfigCheckApp.PutStringArray("ACTIVITY_LIST", new string[] { "*" });
			applyPlugin.PutParcelableArray("APP_LIST", new Bundle[] { pluginConfigCheckApp });

			Intent setConfig = new Intent("com.symbol.datawedge.api.ACTION");
			setConfig.PutExtra("com.symbol.datawedge.api.SET_CONFIG", applyPlugin);

			await intentHelper.SendAndRecieveAsync(setConfig);
		}

		/// <summary>
		/// Requests the BARCODE plugin configuration of the profile and flattens each PARAM_LIST it
		/// finds into one string dictionary.
		/// </summary>
		internal async Task<Dictionary<string, string>> GetBarcodeSettings()
		{
			Bundle profileQueryBundle = new Bundle();
			profileQueryBundle.PutString("PROFILE_NAME", profileName);

			Bundle pluginQueryBundle = new Bundle();
			pluginQueryBundle.PutString("PLUGIN_NAME", "BARCODE");

			profileQueryBundle.PutBundle("PLUGIN_CONFIG", pluginQueryBundle);

			//Getting profiles for scanner
			Intent getListOfProfiles = new Intent("com.symbol.datawedge.api.ACTION")
				.SetPackage("com.symbol.datawedge")
				.PutExtra("com.symbol.datawedge.api.GET_CONFIG", profileQueryBundle);

			// The second argument is passed through to the helper with the request.
			Intent answerGetProfile = await intentHelper.SendAndRecieveAsync(getListOfProfiles, DataWedgeConst.EXTRA_GET_CONFIG_GUID);

			// 300 is only the starting capacity; the dictionary grows as needed.
			Dictionary<string, string> settings = new Dictionary<string, string>(300);
			// If the reply has a different action or lacks RESULT_GET_CONFIG, the method returns
			// the empty dictionary rather than throwing.
			if (answerGetProfile.Action.Equals("com.symbol.datawedge.api.RESULT_ACTION") && answerGetProfile.HasExtra("com.symbol.datawedge.api.RESULT_GET_CONFIG"))
			{
				// Parsing of result
				Bundle resultConfigBundle = answerGetProfile.GetBundleExtra("com.symbol.datawedge.api.RESULT_GET_CONFIG");

				foreach (string key in resultConfigBundle.KeySet())
				{
					if (key.Equals("PLUGIN_CONFIG", StringComparison.OrdinalIgnoreCase))
					{
						foreach (Bundle pluginsCfg in resultConfigBundle.GetParcelableArrayList("PLUGIN_CONFIG"))
						{
							foreach (string keyPlugins in pluginsCfg.KeySet())
							{
								if (keyPlugins.Equals("PARAM_LIST", StringComparison.OrdinalIgnoreCase))
								{
									Bundle paramsPlugin = pluginsCfg.GetBundle("PARAM_LIST");
									if (paramsPlugin != null)
									{
										foreach (string paramKey in paramsPlugin.KeySet())
										{
											// Values are converted with ToString, so a non-string
											// parameter is stored as its text form. Because all
											// plugins share one dictionary, a key seen in a later
											// PARAM_LIST overwrites the earlier value, for example
											// "auto" then "internal" leaves "internal".
											settings[paramKey] = paramsPlugin.Get(paramKey).ToString();
										}
									}
								}
							}
						}
					}
				}
			}
			return settings;
		}
	}
}
