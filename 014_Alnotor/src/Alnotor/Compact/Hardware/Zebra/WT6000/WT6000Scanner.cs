/*
 * Drives a Zebra DataWedge scanner by broadcasting configuration intents to one named DataWedge
 * profile and receiving scan results back as broadcasts. Construction registers a receiver, binds
 * the profile to this app, turns intent output on and keystroke output off, and on the first run
 * recorded in shared preferences applies a default decoder table. Turning the scanner on or off
 * resumes or suspends DataWedge's scanner input plugin, and pause and resume save and restore that
 * state. The nested receiver passes every incoming intent to OnIntentBarcode, which maps the label
 * type and raises OnScan, and it also flattens any configuration result into a static settings
 * map.
 */
using System;
using System.Collections.Generic;
using Alnotor.Barcoding;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Warehouse.Compact;
using Android.Content;
using Android.OS;

namespace Alnotor.Compact.Hardware.Zebra.WT6000
{
    public class WT6000Scanner : BarcodeScanner
    {
        /// <summary>
        /// Every configuration broadcast names this same profile, so all of them update one
        /// DataWedge profile and must stay in step if the name changes.
        /// </summary>
        const string ProfileName = "DWDemo";

        /// <summary>
        /// Records the last requested state and is set before the broadcast goes out; nothing
        /// confirms that DataWedge applied it.
        /// </summary>
        bool _isTurnedOn;
        private readonly Context _context;
        private WT6000Receiver _receiver;
        /// <summary>
        /// Holds the on/off state captured in OnPause for OnResume to restore. It starts false, so
        /// a resume with no earlier pause turns the scanner off.
        /// </summary>
        private bool _savedStateTurnedOn;

        /// <summary>
        /// The receiver is registered before any configuration is sent. The context is kept for
        /// every later broadcast and for shared preferences.
        /// </summary>
        public WT6000Scanner(Context context)
        {
            _context = context;

            RegisterReceiver();
            CreateProfile();
        }

        /// <summary>
        /// The field is readonly but the dictionary is not, so entries changed at run time also
        /// change what EnableDefaultBarcodeTypes sends later. The values are strings because
        /// SetDecoders writes each one with PutString.
        /// </summary>
        public static readonly Dictionary<string, string> ZebraDefaultBarcodeSettings = new Dictionary<string, string>
        {
            { "decoder_upca", "true" },
            {"upcean_supplemental2", "true"},
            {"upcean_supplemental5", "true"},
            {"decoder_upce0", "true"},
            {"decoder_ean13", "true"},
            {"decoder_ean8", "true"},
            {"decoder_code128", "true"},
            {"decoder_code39", "true"},
            {"decoder_i2of5", "1"},
            {"decoder_gs1_databar", "true"},
            {"decoder_gs1_databar_lim", "true"},
            {"decoder_gs1_databar_exp", "true"},
            {"decoder_datamatrix", "true"},
            {"decoder_qrcode", "true"},
            {"decoder_pdf417", "true"},
            {"decoder_composite_ab", "false"},
            {"decoder_composite_c", "true"},
            {"decoder_microqr", "true"},
            {"decoder_aztec", "true"},
            {"decoder_maxicode", "true"},
            {"decoder_micropdf", "true"},
            {"decoder_uspostnet", "true"},
            {"decoder_usplanet", "true"},
            {"decoder_uk_postal", "false"},
            {"decoder_japanese_postal", "false"},
            {"decoder_australian_postal", "false"},
            {"decoder_canadian_postal", "false"},
            {"decoder_dutch_postal", "true"},
            {"decoder_codabar", "true"},
            {"decoder_msi", "false"},
            {"decoder_code93", "false"},
            {"decoder_trioptic39", "false"},
            {"decoder_d2of5", "false"},
            {"decoder_chinese_2of5", "false" },
            {"decoder_korean_3of5", "false"},
            {"decoder_code11", "false"},
            {"decoder_tlc39", "false"},
            {"decoder_hanxin", "false"},
            {"decoder_matrix_2of5", "false"},
            {"decoder_upce1", "true"},
            {"upcean_supplemental_mode", "2"},
        };
        /// <summary>
        /// Asks DataWedge for the profile's barcode plugin settings. The answer arrives
        /// asynchronously, and OnReceive reads its RESULT_GET_CONFIG extra. Unlike the other
        /// broadcasts here, SetPackage limits this one to the DataWedge package.
        /// </summary>
        void GetConfig()
        {
            Bundle bMain = new Bundle();
            bMain.PutString("PROFILE_NAME", ProfileName);
            Bundle bPlugin = new Bundle();
            bPlugin.PutString("PLUGIN_NAME", "BARCODE");
            bMain.PutBundle("PLUGIN_CONFIG", bPlugin);
            var configIntent = new Intent("com.symbol.datawedge.api.ACTION")
                .SetPackage("com.symbol.datawedge")
                .PutExtra("com.symbol.datawedge.api.GET_CONFIG", bMain);
            _context.SendBroadcast(configIntent);
        }

        // {"key", "value"}
        void SetDecoders(Dictionary<string, string> decoderList, string packageName)
        {
            // Builds one SET_CONFIG request: the profile with its app binding, plus a barcode
            // plugin whose parameter list holds the fixed scanner selection and input entries
            // followed by every pair from decoderList. This overload takes a Dictionary, so calls
            // passing ZebraDefaultBarcodeSettings bind here by exact type. List arguments bind to
            // the ICollection overload below, which sends the same content.
            Log.LogCatTrace("MS-DataWedge", "SetDecoders");
            Bundle bMain = new Bundle();
            bMain.PutString("PROFILE_NAME", ProfileName);
            bMain.PutString("PROFILE_ENABLED", "true");
            bMain.PutString("CONFIG_MODE", "UPDATE");
            Bundle bPlugin = new Bundle();
            bPlugin.PutString("PLUGIN_NAME", "BARCODE");
            // With RESET_CONFIG false, keys missing from the list keep their current values, so a
            // one-key list changes one decoder alone.
            bPlugin.PutString("RESET_CONFIG", "false");
            Bundle bBarcodeParams = new Bundle();
            bBarcodeParams.PutString("scanner_selection", "auto");
            bBarcodeParams.PutString("scanner_input_enabled", "true");
            // A decoderList key equal to scanner_selection or scanner_input_enabled would replace
            // the fixed value set above, because a later PutString on the same key overwrites the
            // earlier one.
            foreach (KeyValuePair<string, string> current in decoderList)
            {
                bBarcodeParams.PutString(current.Key, current.Value);
            }
            bPlugin.PutBundle("PARAM_LIST", bBarcodeParams);
            bMain.PutBundle("PLUGIN_CONFIG", bPlugin);
            Bundle profileBundle = new Bundle();
            profileBundle.PutString("PACKAGE_NAME", packageName);
            profileBundle.PutStringArray("ACTIVITY_LIST", new string[]
            {
                "*"
            });
            bMain.PutParcelableArray("APP_LIST", new Bundle[]
            {
                profileBundle
            });
            Intent intent = new Intent("com.symbol.datawedge.api.ACTION").PutExtra("com.symbol.datawedge.api.SET_CONFIG", bMain);
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// The three profile steps run on every construction; only the decoder table is gated by
        /// the first-run flag.
        /// </summary>
        void CreateProfile()
        {
            ConfigureProfileDefaults(_context.PackageName); // PackageName is package of this app
            SetIntentOutputEnabled(true);
            SetKeystrokeOutputEnabled(false);
            if (IsFirstRun())
            {
                // The flag is written before the decoders are sent, so the default table goes out
                // once per preferences store. Restoring the defaults later needs
                // EnableDefaultBarcodeTypes.
                SetFirstRun();
                this.SetDecoders(ZebraDefaultBarcodeSettings, this._context.PackageName);
            }
        }

        bool IsFirstRun()
        {
            var prefs = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(_context);
            // A missing key reads as the default "true", so a fresh install counts as a first run.
            // The flag is stored as a string, not a boolean.
            return prefs.GetString("firstrun", "true") == "true";
        }

        void SetFirstRun()
        {
            var prefs = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(_context);
            var edit = prefs.Edit();
            edit.PutString("firstrun", "false");
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so a following IsFirstRun already sees "false".
            edit.Apply();
        }

        /// <summary>
        /// Creates or updates the profile and binds it to the given package for all activities,
        /// without touching any plugin settings.
        /// </summary>
        void ConfigureProfileDefaults(string packageName)
        {
            Bundle mainBundle = new Bundle();
            mainBundle.PutString("PACKAGE_NAME", packageName);   //Scanning from this package
            mainBundle.PutStringArray("ACTIVITY_LIST", new[] { "*" }); //all activities

            Bundle bConfig = new Bundle();
            bConfig.PutString("PROFILE_NAME", ProfileName);
            bConfig.PutString("CONFIG_MODE", "UPDATE");
            bConfig.PutString("PROFILE_ENABLED", "true");
            bConfig.PutParcelableArray("APP_LIST", new[] { mainBundle });

            var profileConfigurationIntent = new Intent("com.symbol.datawedge.api.ACTION") { };
            profileConfigurationIntent.PutExtra("com.symbol.datawedge.api.SET_CONFIG", bConfig);
            _context.SendBroadcast(profileConfigurationIntent);
        }

        private void SetIntentOutputEnabled(bool enabled)
        {
            Bundle bMain = new Bundle();
            bMain.PutString("PROFILE_NAME", ProfileName);
            bMain.PutString("CONFIG_MODE", "UPDATE");

            Bundle bIntentPlugin = new Bundle();
            bIntentPlugin.PutString("PLUGIN_NAME", "INTENT");
            // RESET_CONFIG true clears the intent plugin's other settings before these three are
            // applied, unlike the barcode plugin updates.
            bIntentPlugin.PutString("RESET_CONFIG", "true");

            Bundle bIntentParams = new Bundle();
            bIntentParams.PutString("intent_output_enabled", enabled ? "true" : "false");
            // Scan results are broadcast with this action. The receiver's filter from
            // DataWedgeIntentHelper has to match it for OnIntentBarcode to be reached.
            bIntentParams.PutString("intent_action", "com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.ACTION");
            bIntentParams.PutString("intent_delivery", "2");

            bIntentPlugin.PutBundle("PARAM_LIST", bIntentParams);
            bMain.PutBundle("PLUGIN_CONFIG", bIntentPlugin);

            var profileConfigurationIntent = new Intent("com.symbol.datawedge.api.ACTION").PutExtra("com.symbol.datawedge.api.SET_CONFIG", bMain);
            _context.SendBroadcast(profileConfigurationIntent);
        }

        /// <summary>
        /// CreateProfile calls this with false, so scans arrive by intent and are not also typed as
        /// key presses.
        /// </summary>
        private void SetKeystrokeOutputEnabled(bool enabled)
        {
            Bundle bMain = new Bundle();
            bMain.PutString("PROFILE_NAME", ProfileName);
            bMain.PutString("CONFIG_MODE", "UPDATE");

            Bundle bPlugin = new Bundle();
            bPlugin.PutString("PLUGIN_NAME", "KEYSTROKE");
            bPlugin.PutString("RESET_CONFIG", "true");

            Bundle bKeystrokePlugin = new Bundle();
            bKeystrokePlugin.PutString("keystroke_output_enabled", enabled ? "true" : "false");

            bPlugin.PutBundle("PARAM_LIST", bKeystrokePlugin);
            bMain.PutBundle("PLUGIN_CONFIG", bPlugin);

            var profileConfigurationIntent = new Intent("com.symbol.datawedge.api.ACTION").PutExtra("com.symbol.datawedge.api.SET_CONFIG", bMain);
            _context.SendBroadcast(profileConfigurationIntent);
        }

        private void RegisterReceiver()
        {
            _receiver = new WT6000Receiver(this);
            // The filter decides which broadcasts reach OnReceive; this covers both configuration
            // results and scans.
            _context.RegisterReceiver(_receiver, DataWedgeIntentHelper.intentFilter.Value);
        }

        private void OnIntentBarcode(Intent intent)
        {
            string value = intent.GetStringExtra("com.symbol.datawedge.data_string");
            string labelType = intent.GetStringExtra("com.symbol.datawedge.label_type");

            // A label type with no entry in the map is reported as BarcodeType -1 and still raises
            // OnScan.
            BarcodeType scannerBarcodeType = unchecked((BarcodeType)(-1));
            if (DataWedgeConst.ZebraScannerReceivedBarcodeTypes.TryGetValue(labelType, out BarcodeType barcodeType))
            {
                scannerBarcodeType = barcodeType;
            }
            OnScan(value, scannerBarcodeType);
        }

        void ToggleScan(bool enable)
        {
            var i = new Intent("com.symbol.datawedge.api.ACTION");
			// Only the scanner input plugin is resumed or suspended; the profile and its decoder
			// settings stay as configured.
			i.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", enable ? "RESUME_PLUGIN" : "SUSPEND_PLUGIN");
			_context.SendBroadcast(i);
        }

        string BarcodeTypeToInternalType(BarcodeType barcodeType)
        {
            // A linear search over the decoder-key map that returns the first key whose value is
            // the type. If several keys map to one type, only that first key is ever returned.
            foreach (var pair in DataWedgeConst.ZebraDecoderBarcodeTypes)
            {
                if (pair.Value == barcodeType)
                {
                    return pair.Key;
                }
            }
            // With no match the result is an empty string, and callers send it on unchanged as a
            // decoder key.
            return "";
        }
        /// <summary>
        /// Sends the same request as the Dictionary overload, for callers that build a List of
        /// pairs. The trailing return has no effect.
        /// </summary>
        void SetDecoders(ICollection<KeyValuePair<string, string>> decoderList, string packageName)
        {
            Log.LogCatTrace("MS-DataWedge", "SetDecoders");

            Bundle bMain = new Bundle();
            bMain.PutString("PROFILE_NAME", ProfileName);
            bMain.PutString("PROFILE_ENABLED", "true");
            bMain.PutString("CONFIG_MODE", "UPDATE");

            Bundle bPlugin = new Bundle();
            bPlugin.PutString("PLUGIN_NAME", "BARCODE");
            bPlugin.PutString("RESET_CONFIG", "false");

            Bundle bBarcodeParams = new Bundle();
            bBarcodeParams.PutString("scanner_selection", "auto");
            bBarcodeParams.PutString("scanner_input_enabled", "true");
            foreach (var decoderItem in decoderList)
            {
                bBarcodeParams.PutString(decoderItem.Key, decoderItem.Value);
            }

            bPlugin.PutBundle("PARAM_LIST", bBarcodeParams);
            bMain.PutBundle("PLUGIN_CONFIG", bPlugin);

            Bundle profileBundle = new Bundle();
            profileBundle.PutString("PACKAGE_NAME", packageName);   //Scanning from this package
            profileBundle.PutStringArray("ACTIVITY_LIST", new[] { "*" });   //all activities
            bMain.PutParcelableArray("APP_LIST", new[] { profileBundle });

            var setBarcodesIntent = new Intent("com.symbol.datawedge.api.ACTION").PutExtra("com.symbol.datawedge.api.SET_CONFIG", bMain);
            _context.SendBroadcast(setBarcodesIntent);
            return;
        }

        #region Receiver

        class WT6000Receiver : BroadcastReceiver
        {
            /// <summary>
            /// The scanner is held weakly so this registration does not keep it alive. Once the
            /// scanner is collected, incoming scans are ignored.
            /// </summary>
            private readonly WeakReference<WT6000Scanner> _scanner;

            public WT6000Receiver(WT6000Scanner scanner)
            {
                _scanner = new WeakReference<WT6000Scanner>(scanner);
            }

            public override void OnReceive(Context context, Intent intent)
            {
                
                // The capacity of 300 only presizes the map; a result with more parameters still
                // fits, because the Dictionary grows.
                Dictionary<string, string> scannerSettings = new Dictionary<string, string>(300);
                if (intent.HasExtra("com.symbol.datawedge.api.RESULT_GET_CONFIG"))
                {
                    Bundle bundle = intent.GetBundleExtra("com.symbol.datawedge.api.RESULT_GET_CONFIG");
                    foreach (var key in bundle.KeySet())
                    {
                        if (!key.Equals("PLUGIN_CONFIG", StringComparison.OrdinalIgnoreCase))
                        {
                            // Entries from every plugin's PARAM_LIST go into one flat map. The
                            // indexer overwrites, so a key present in two plugins keeps the later
                            // value. Each value is stored through ToString.
                            foreach (Bundle plugin in bundle.GetParcelableArrayList("PLUGIN_CONFIG"))
                            {
                                foreach (var key2 in plugin.KeySet())
                                {
                                    if (key2.Equals("PARAM_LIST", StringComparison.OrdinalIgnoreCase))
                                    {
                                        var barcodeParams = plugin.GetBundle("PARAM_LIST");
                                        if(barcodeParams != null)
                                        {
                                            foreach (var key3 in barcodeParams.KeySet())
                                            {
                                                scannerSettings[key3] = barcodeParams.Get(key3).ToString();
                                            }

                                        }

                                    }
                                }
                            }
                        }
                    }

                    // Replaces the shared static map as a whole, so the map reflects the latest
                    // configuration result for every instance.
                    WT6000Scanner._scannerSettings = scannerSettings;
                }

                if (_scanner != null && _scanner.TryGetTarget(out var scanner))
                {
                    try
                    {
                        // Every intent is passed on, including configuration results. Any
                        // exception is logged and swallowed so it does not escape OnReceive.
                        scanner.OnIntentBarcode(intent);
                    }
                    catch (Exception e)
                    {
                        Log.Write("Error getting barcode", e);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Static, so settings read by one instance are shared by all. It stays empty until the
        /// first configuration result arrives.
        /// </summary>
        private static Dictionary<string, string> _scannerSettings = new Dictionary<string, string>();

        public override bool IsTurnedOn => _isTurnedOn;
        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;

            ToggleScan(false);
        }

        protected override void TurnOnInternal()
        {
            _isTurnedOn = true;
            ToggleScan(true);
        }

        /// <summary>
        /// GetConfig refreshes the settings map asynchronously, while the saved state is applied
        /// right away. Example: if the scanner was on when paused, _savedStateTurnedOn is true and
        /// TurnOnInternal resumes the plugin.
        /// </summary>
        protected override void OnResume()
        {
            GetConfig();
            if (_savedStateTurnedOn)
                TurnOnInternal();
            else
                TurnOffInternal();
        }

        protected override void OnPause()
        {
            // The state is saved before turning off because TurnOffInternal clears _isTurnedOn.
            _savedStateTurnedOn = _isTurnedOn;
            TurnOffInternal();
        }

        public override void EnableDefaultBarcodeTypes()
        {
            // Reapplies the default decoder table, restoring types disabled by earlier calls.
            this.SetDecoders(ZebraDefaultBarcodeSettings, this._context.PackageName);
        }

        /// <summary>
        /// Sends only this one key, set to false; the other decoders are left as configured.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            var decoderList = new List<KeyValuePair<string, string>>();
            var internalType = BarcodeTypeToInternalType(type);
            decoderList.Add(new KeyValuePair<string, string>(internalType, "false"));
            this.SetDecoders(decoderList, this._context.PackageName);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            var decoderList = new List<KeyValuePair<string, string>>();
            if (enableOnlyThis)
            {
                // disable all other types
                foreach (var pair in DataWedgeConst.ZebraDecoderBarcodeTypes)
                {
                    // Every key that maps to the type is set true, not just the first. Example:
                    // for a map of three keys where only the second maps to the type, the list
                    // becomes false, true, false.
                    if (pair.Value == type)
                    {
                        decoderList.Add(new KeyValuePair<string, string>(pair.Key, "true"));
                    }
                    else
                    {
                        decoderList.Add(new KeyValuePair<string, string>(pair.Key, "false"));
                    }
                }
            }
            else
            {
                // Only the first key mapped to the type is enabled here, and no other decoder is
                // turned off.
                var internalType = BarcodeTypeToInternalType(type);
                decoderList.Add(new KeyValuePair<string, string>(internalType, "true"));
            }
            this.SetDecoders(decoderList, this._context.PackageName);
        }
    }
}
