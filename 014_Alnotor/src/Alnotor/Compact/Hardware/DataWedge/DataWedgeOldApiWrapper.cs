/*
 * Builds DataWedge API intents with the action "com.symbol.datawedge.api.ACTION" and passes each
 * one to DataWedgeIntentHelper.SendIntent. The methods cover four tasks: switching the scanner
 * input plugin on or off, registering or unregistering for scanner status notifications, creating
 * the profile, and sending SET_CONFIG bundles. Those bundles bind the profile to a package, switch
 * intent and keystroke output, and set barcode decoder parameters. Each method sends a single
 * intent and reads nothing back, so callers control the order; the profile should exist before the
 * UPDATE configurations are sent.
 */
using Android.Content;
using Android.OS;
using Alnotor.Compact.Core.Zebra.EmdkX;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.DataWedge
{
    class DataWedgeOldApiWrapper
    {
        /// <summary>
        /// Profile used by CreateProfile, ConfigureProfileDefaults and the two output setters.
        /// SetDecoders writes the literal "ZalvaVik" instead of this field.
        /// </summary>
        private readonly string profileName;
        private readonly DataWedgeIntentHelper intentHelper;

        public DataWedgeOldApiWrapper(string profileName, DataWedgeIntentHelper intentHelper)
        {
            this.profileName = profileName;
            this.intentHelper = intentHelper;
        }

        /// <summary>
        /// This intent carries only the plugin extra and names no profile. EnableScannerInput is
        /// its mirror with "ENABLE_PLUGIN".
        /// </summary>
        public void DisableScannerInput()
        {
            Log.LogCatTrace();
            Intent intent = new Intent("com.symbol.datawedge.api.ACTION");
            intent.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", "DISABLE_PLUGIN");
            intentHelper.SendIntent(intent);
        }

        public void EnableScannerInput()
        {
            Log.LogCatTrace();
            Intent intent = new Intent("com.symbol.datawedge.api.ACTION");
            intent.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", "ENABLE_PLUGIN");
            intentHelper.SendIntent(intent);
        }

        public void UnRegisterScannerStatus(string packageName)
        {
            Log.LogCatTrace();
            // Nothing is sent unless the helper reports that its receiver is running, so calling
            // this before StartReciever does nothing.
            if (intentHelper.IsRecieving)
            {
                // The package name and the SCANNER_STATUS type together identify the subscription.
                // RegisterScannerStatus sends the same pair under REGISTER_FOR_NOTIFICATION.
                var bundle = new Bundle();
                bundle.PutString("com.symbol.datawedge.api.APPLICATION_NAME", packageName);
                bundle.PutString("com.symbol.datawedge.api.NOTIFICATION_TYPE", "SCANNER_STATUS");
                Intent i = new Intent();
                i.SetAction("com.symbol.datawedge.api.ACTION");
                i.PutExtra("com.symbol.datawedge.api.UNREGISTER_FOR_NOTIFICATION", bundle);
                intentHelper.SendIntent(i);
            }
        }

        public void RegisterScannerStatus(string packageName)
        {
            Log.LogCatTrace();
            if (intentHelper.IsRecieving)
            {
                var bundle = new Bundle();
                bundle.PutString("com.symbol.datawedge.api.APPLICATION_NAME", packageName);
                bundle.PutString("com.symbol.datawedge.api.NOTIFICATION_TYPE", "SCANNER_STATUS");
                Intent i = new Intent();
                i.SetAction("com.symbol.datawedge.api.ACTION");
                i.PutExtra("com.symbol.datawedge.api.REGISTER_FOR_NOTIFICATION", bundle);
                intentHelper.SendIntent(i);
            }
        }

        /// <summary>
        /// Sends the name only; whether the profile already existed is not checked.
        /// </summary>
        public void CreateProfile()
        {
            Intent i = new Intent("com.symbol.datawedge.api.ACTION");
            i.PutExtra("com.symbol.datawedge.api.CREATE_PROFILE", profileName);
            intentHelper.SendIntent(i);
        }

        /// <summary>
        /// ACTIVITY_LIST "*" binds every activity of the package. CONFIG_MODE "UPDATE" changes the
        /// existing profile, so CreateProfile must come first. bool.TrueString is "True", and
        /// ToLower makes it "true".
        /// </summary>
        public void ConfigureProfileDefaults(string packageName)
        {
            Bundle activityConfig = new Bundle();
            activityConfig.PutString("PACKAGE_NAME", packageName);
            activityConfig.PutStringArray("ACTIVITY_LIST", new string[] { "*" });
            var profileConfig = new Bundle();
            profileConfig.PutString("PROFILE_NAME", profileName);
            profileConfig.PutString("CONFIG_MODE", "UPDATE");
            profileConfig.PutString("PROFILE_ENABLED", bool.TrueString.ToLower());
            profileConfig.PutParcelableArray("APP_LIST", new Bundle[] { activityConfig });
            Intent i = new Intent("com.symbol.datawedge.api.ACTION").PutExtra("com.symbol.datawedge.api.SET_CONFIG", profileConfig);
            intentHelper.SendIntent(i);
        }

        public void SetIntentOuputEnabled(bool enabled)
        {
            var profileBundle = new Bundle();
            profileBundle.PutString("PROFILE_NAME", profileName);
            profileBundle.PutString("CONFIG_MODE", "UPDATE");
            var pluginConfig = new Bundle();
            pluginConfig.PutString("PLUGIN_NAME", "INTENT");
            // RESET_CONFIG "true" applies the INTENT plugin parameters from a reset state, so only
            // the values in PARAM_LIST are set here.
            pluginConfig.PutString("RESET_CONFIG", bool.TrueString.ToLower());
            var paramsBundle = new Bundle();
            paramsBundle.PutString("intent_output_enabled", enabled ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
            // This action string must match the action the receiving side listens for, or scan
            // results are not delivered to the app.
            paramsBundle.PutString("intent_action", "com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.ACTION");
            paramsBundle.PutString("intent_delivery", "2");
            pluginConfig.PutBundle("PARAM_LIST", paramsBundle);
            profileBundle.PutBundle("PLUGIN_CONFIG", pluginConfig);
            Intent i = new Intent("com.symbol.datawedge.api.ACTION").PutExtra("com.symbol.datawedge.api.SET_CONFIG", profileBundle);
            intentHelper.SendIntent(i);
        }

        public void SetKeystrokeOuputEnabled(bool enabled)
        {
            var profileBundle = new Bundle();
            profileBundle.PutString("PROFILE_NAME", profileName);
            profileBundle.PutString("CONFIG_MODE", "UPDATE");
            var pluginConfig = new Bundle();
            pluginConfig.PutString("PLUGIN_NAME", "KEYSTROKE");
            pluginConfig.PutString("RESET_CONFIG", bool.TrueString.ToLower());
            var paramsBundle = new Bundle();
            // Example: enabled false gives "False".ToLower(), so "false" is sent.
            paramsBundle.PutString("keystroke_output_enabled", enabled ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
            pluginConfig.PutBundle("PARAM_LIST", paramsBundle);
            profileBundle.PutBundle("PLUGIN_CONFIG", pluginConfig);
            Intent i = new Intent("com.symbol.datawedge.api.ACTION").PutExtra("com.symbol.datawedge.api.SET_CONFIG", profileBundle);
            intentHelper.SendIntent(i);
        }

        /// <summary>
        /// RESET_CONFIG "false" keeps decoders not listed at their current values. The pairs are
        /// copied in order after the two fixed entries, so a duplicate key or one named
        /// scanner_selection overwrites the earlier value. An empty list sends only the fixed
        /// entries.
        /// </summary>
        public void SetDecoders(ICollection<KeyValuePair<string, string>> decoderList, string packageName)
        {
            Log.LogCatTrace();
            var bundleConfiguration = new Bundle();
            // Fixed literal, independent of profileName.
            bundleConfiguration.PutString("PROFILE_NAME", "ZalvaVik");
            bundleConfiguration.PutString("PROFILE_ENABLED", bool.TrueString.ToLower());
            bundleConfiguration.PutString("CONFIG_MODE", "UPDATE");

            var pluginConfig = new Bundle();
            pluginConfig.PutString("PLUGIN_NAME", "BARCODE");
            pluginConfig.PutString("RESET_CONFIG", bool.FalseString.ToLower());
            var decoder = new Bundle();
            decoder.PutString("scanner_selection", "auto");
            decoder.PutString("scanner_input_enabled", bool.TrueString.ToLower());

            foreach (var item in decoderList)
            {
                decoder.PutString(item.Key, item.Value);
            }
            pluginConfig.PutBundle("PARAM_LIST", decoder);
            bundleConfiguration.PutBundle("PLUGIN_CONFIG", pluginConfig);

            var activityConfig = new Bundle();
            activityConfig.PutString("PACKAGE_NAME", packageName);
            activityConfig.PutStringArray("ACTIVITY_LIST", new string[] { "*" });
            // The package binding is sent again with every decoder update.
            bundleConfiguration.PutParcelableArray("APP_LIST", new Bundle[] { activityConfig });
            Intent i = new Intent("com.symbol.datawedge.api.ACTION").PutExtra("com.symbol.datawedge.api.SET_CONFIG", bundleConfiguration);
            intentHelper.SendIntent(i);
        }
    }
}
