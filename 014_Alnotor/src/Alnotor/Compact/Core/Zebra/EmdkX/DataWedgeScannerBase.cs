/*
 * Drives a barcode scanner through DataWedge by broadcasting Android intents and receiving scans
 * back as broadcasts. The constructor creates and binds a named profile, registers a receiver and
 * leaves scanner input disabled. Turning on or off sends plugin enable or disable commands and
 * records the state in _isTrunedOn. Decoder changes are built as key/value lists using the keys in
 * two static tables, and SetDecoders sends each list as one profile update. Scans reach
 * DataWedgeBroadcastReceiver, which hands them to OnInternalScan for mapping and delivery to
 * OnScan.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Util;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Zebra.EmdkX
{
    public class DataWedgeScannerBase : BarcodeScanner
    {
        /// <summary>
        /// Used to send every command broadcast and to register the receiver. It also supplies the
        /// package name that binds the profile to this app.
        /// </summary>
        private Context _context;
        /// <summary>
        /// Records whether the scanner input plugin was last enabled. It is left unchanged by
        /// DisconnectFromDecoder, so ConnectToDecoder can restore it.
        /// </summary>
        private bool _isTrunedOn;
        /// <summary>
        /// Created lazily by RegisterReceiver and set to null by UnRegisterScannerStatus, so null
        /// means no receiver is registered.
        /// </summary>
        private DataWedgeBroadcastReceiver _receiver;
        /// <summary>
        /// Starts false, so ConnectToDecoder does nothing until DisconnectFromDecoder has run once.
        /// </summary>
        private bool _disconnected;
        /// <summary>
        /// Default on/off value for each decoder key, sent unchanged by EnableDefaultBarcodeTypes.
        /// </summary>
        static Dictionary<string, string> _barcodeDefaults;
        /// <summary>
        /// Maps decoder keys to BarcodeType in both directions: by key when reading a scan, and by
        /// a linear search on value when enabling or disabling a type.
        /// </summary>
        static Dictionary<string, BarcodeType> _barcodeTypeTransTable;
        private List<KeyValuePair<string, string>> _backupSymbolofy = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Both tables ignore case in their keys and hold the same 38 decoder keys. The default
        /// values are the strings "true" and "false" because they go straight into the profile
        /// bundle.
        /// </summary>
        static DataWedgeScannerBase()
        {
            var defaults = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            defaults.Add("decoder_upca", "true");
            defaults.Add("decoder_upce0", "true");
            defaults.Add("decoder_ean13", "true");
            defaults.Add("decoder_ean8", "true");
            defaults.Add("decoder_code128", "true");
            defaults.Add("decoder_code39", "true");
            defaults.Add("decoder_i2of5", "true");
            defaults.Add("decoder_gs1_databar", "true");
            defaults.Add("decoder_gs1_databar_lim", "true");
            defaults.Add("decoder_gs1_databar_exp", "true");
            defaults.Add("decoder_datamatrix", "true");
            defaults.Add("decoder_qrcode", "true");
            defaults.Add("decoder_pdf417", "true");
            defaults.Add("decoder_composite_ab", "true");
            defaults.Add("decoder_composite_c", "true");
            defaults.Add("decoder_microqr", "true");
            defaults.Add("decoder_aztec", "true");
            defaults.Add("decoder_maxicode", "true");
            defaults.Add("decoder_micropdf", "true");
            defaults.Add("decoder_uspostnet", "true");
            defaults.Add("decoder_usplanet", "true");
            defaults.Add("decoder_uk_postal", "false");
            defaults.Add("decoder_japanese_postal", "false");
            defaults.Add("decoder_australian_postal", "false");
            defaults.Add("decoder_canadian_postal", "false");
            defaults.Add("decoder_dutch_postal", "true");
            defaults.Add("decoder_codabar", "true");
            defaults.Add("decoder_msi", "false");
            defaults.Add("decoder_code93", "false");
            defaults.Add("decoder_trioptic39", "false");
            defaults.Add("decoder_d2of5", "false");
            defaults.Add("decoder_chinese_2of5", "false");
            defaults.Add("decoder_korean_3of5", "false");
            defaults.Add("decoder_code11", "false");
            defaults.Add("decoder_tlc39", "false");
            defaults.Add("decoder_hanxin", "false");
            defaults.Add("decoder_matrix_2of5", "false");
            defaults.Add("decoder_upce1", "true");
            _barcodeDefaults = defaults;

            // Each BarcodeType appears here once, so the first match found by
            // BarcodeTypeToInternalType is the only one.
            var transTable = new Dictionary<string, BarcodeType>(StringComparer.InvariantCultureIgnoreCase);
            transTable.Add("decoder_upca", BarcodeType.BarcodeTypeUpcA);
            transTable.Add("decoder_upce0", BarcodeType.BarcodeTypeUpcE0);
            transTable.Add("decoder_ean13", BarcodeType.BarcodeTypeEan13);
            transTable.Add("decoder_ean8", BarcodeType.BarcodeTypeEan8);
            transTable.Add("decoder_code128", BarcodeType.BarcodeTypeCode128);
            transTable.Add("decoder_code39", BarcodeType.BarcodeTypeCode39);
            transTable.Add("decoder_i2of5", BarcodeType.BarcodeTypeInterleaved2of5);
            transTable.Add("decoder_gs1_databar", BarcodeType.BarcodeTypeGS1Databar);
            transTable.Add("decoder_gs1_databar_lim", BarcodeType.BarcodeTypeGS1DatabarLim);
            transTable.Add("decoder_gs1_databar_exp", BarcodeType.BarcodeTypeGS1DatabarExpanded);
            transTable.Add("decoder_datamatrix", BarcodeType.BarcodeTypeDataMatrix);
            transTable.Add("decoder_qrcode", BarcodeType.BarcodeTypeQrCode);
            transTable.Add("decoder_pdf417", BarcodeType.BarcodeTypePdf417);
            transTable.Add("decoder_composite_ab", BarcodeType.BarcodeTypeCompositeAB);
            transTable.Add("decoder_composite_c", BarcodeType.BarcodeTypeCompositeC);
            transTable.Add("decoder_microqr", BarcodeType.BarcodeTypeMicroQr);
            transTable.Add("decoder_aztec", BarcodeType.BarcodeTypeAztec);
            transTable.Add("decoder_maxicode", BarcodeType.BarcodeTypeMaxiCode);
            transTable.Add("decoder_micropdf", BarcodeType.BarcodeTypeMicroPdf);
            transTable.Add("decoder_uspostnet", BarcodeType.BarcodeTypePostnet);
            transTable.Add("decoder_usplanet", BarcodeType.BarcodeTypePlanet);
            transTable.Add("decoder_uk_postal", BarcodeType.BarcodeTypeUkPostal);
            transTable.Add("decoder_japanese_postal", BarcodeType.BarcodeTypeJapanesePostal);
            transTable.Add("decoder_australian_postal", BarcodeType.BarcodeTypeAustralianPostal);
            transTable.Add("decoder_canadian_postal", BarcodeType.BarcodeTypeCanadianPostal);
            transTable.Add("decoder_dutch_postal", BarcodeType.BarcodeTypeDutchPostal);
            transTable.Add("decoder_codabar", BarcodeType.BarcodeTypeCodabar);
            transTable.Add("decoder_msi", BarcodeType.BarcodeTypeMsi);
            transTable.Add("decoder_code93", BarcodeType.BarcodeTypeCode93);
            transTable.Add("decoder_trioptic39", BarcodeType.BarcodeTypeTriOptic39);
            transTable.Add("decoder_d2of5", BarcodeType.BarcodeTypeD2of5);
            transTable.Add("decoder_chinese_2of5", BarcodeType.BarcodeTypeChinese2of5);
            transTable.Add("decoder_korean_3of5", BarcodeType.BarcodeTypeKorean3of5);
            transTable.Add("decoder_code11", BarcodeType.BarcodeTypeCode11);
            transTable.Add("decoder_tlc39", BarcodeType.BarcodeTypeTlc39);
            transTable.Add("decoder_hanxin", BarcodeType.BarcodeTypeHanXin);
            transTable.Add("decoder_matrix_2of5", BarcodeType.BarcodeTypeMatrix2of5);
            transTable.Add("decoder_upce1", BarcodeType.BarcodeTypeUpcE1);
            _barcodeTypeTransTable = transTable;
        }

        /// <summary>
        /// The steps run in order. The profile must exist before scans can be delivered, and the
        /// receiver must be listening for them. The plugin is then disabled so the device matches
        /// _isTrunedOn, which starts false.
        /// </summary>
        public DataWedgeScannerBase(Context ctx)
        {
            _context = ctx;
            CreateProfile();
            RegisterReceiver();
            DisableScannerPlugin();
        }
        public override bool IsTurnedOn
        {
            get
            {
                return _isTrunedOn;
            }
        }
        /// <summary>
        /// Returns early when already off, so repeated calls send no extra broadcast. The flag is
        /// cleared only after the disable command and a short pause.
        /// </summary>
        protected override void TurnOffInternal()
        {
            if (!_isTrunedOn)
            {
                return;
            }
            DisableScannerPlugin();
            Thread.Sleep(10);
            _isTrunedOn = false;
        }
        /// <summary>
        /// Mirror of TurnOffInternal: does nothing when already on, otherwise enables the plugin,
        /// waits briefly and then sets the flag.
        /// </summary>
        protected override void TurnOnInternal()
        {
            if (_isTrunedOn)
            {
                return;
            }
            EnableScannerPlugin();
            Thread.Sleep(10);
            _isTrunedOn = true;
        }
        /// <summary>
        /// Scans that arrive while the flag is off are dropped. The data and label type are read
        /// from the extras on the scan intent. An unknown label type maps to (BarcodeType)(-1) and
        /// is passed on as that value.
        /// </summary>
        public void OnInternalScan(Intent intent)
        {
          if (!_isTrunedOn)
          {
            return;
          }

          // Called before OnScan, so whatever it does takes effect before listeners see the scan.
          TurnOffAfterSuccessScan();
          var data = intent.GetStringExtra(DataWedgeConst.DATAWEDGE_INTENT_KEY_KEY_DATA);
          var sType = intent.GetStringExtra(DataWedgeConst.DATAWEDGE_INTENT_KEY_LABEL_TYPE);
          var type = InternalTypeToBarcodeType(sType);

          if (type == BarcodeType.BarcodeTypeGS1Databar || type == BarcodeType.BarcodeTypeGS1DatabarExpanded || type == BarcodeType.BarcodeTypeGS1DatabarLim)
          {
            type = BarcodeType.BarcodeTypeGs1;  // вместо GS1DATABAR* всегда отдаём просто GS1
          }

          OnScan(data, type, true);
        }
        /// <summary>
        /// Re-registers the receiver and disables the plugin, then turns the scanner back on if it
        /// was on before the disconnect. Returns true in every path.
        /// </summary>
        public override bool ConnectToDecoder()
        {
            if (!_disconnected)
                return true;
            RegisterReceiver();
            DisableScannerPlugin();
            Thread.Sleep(10);
            if (_isTrunedOn)
            {
                _isTrunedOn = false;
                Thread.Sleep(100);
                TurnOn();
            }
            _disconnected = false;
            return true;

        }
        /// <summary>
        /// Only unregisters the receiver; _isTrunedOn is left as it is so ConnectToDecoder knows
        /// whether to turn the scanner back on. A second call returns at once.
        /// </summary>
        public override bool DisconnectFromDecoder()
        {
            if (_disconnected)
                return true;
            UnRegisterScannerStatus();
            _disconnected = true;
            return true;
        }
        /// <summary>
        /// Pause and resume pair with disconnect and connect, so the receiver is dropped on pause
        /// and registered again on resume.
        /// </summary>
        protected override void OnResume()
        {
            ConnectToDecoder();
        }
        protected override void OnPause()
        {
            DisconnectFromDecoder();
        }
        /// <summary>
        /// Copies all 38 default entries into one list, so a single profile update sets every
        /// decoder key.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            List<KeyValuePair<string, string>> decoderList = new List<KeyValuePair<string, string>>();
            foreach (var item in _barcodeDefaults)
            {
                decoderList.Add(new KeyValuePair<string, string>(item.Key, item.Value));
            }
            SetDecoders(decoderList);
        }
        /// <summary>
        /// Sends a single entry setting the type's decoder key to "false". Other decoders keep
        /// their current profile values because SetDecoders updates the profile rather than
        /// resetting it.
        /// </summary>
        public override void DisableBarcodeType(BarcodeType type)
        {
            List<KeyValuePair<string, string>> decoderList = new List<KeyValuePair<string, string>>();
            string itemAsStr = BarcodeTypeToInternalType(type);
            decoderList.Add(new KeyValuePair<string, string>(itemAsStr, "false"));
            SetDecoders(decoderList);
        }
        /// <summary>
        /// With enableOnlyThis, every key in the table gets an entry, so only the requested type
        /// stays on among them. For example, Code128 yields decoder_code128 true and the other 37
        /// keys false. Otherwise only the one key is set to true.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            List<KeyValuePair<string, string>> decoderList = new List<KeyValuePair<string, string>>();
            if (enableOnlyThis)
            {
                foreach (var item in _barcodeTypeTransTable)
                {
                    if (item.Value == type)
                    {
                        decoderList.Add(new KeyValuePair<string, string>(item.Key, "true"));
                    }
                    else
                    {
                        decoderList.Add(new KeyValuePair<string, string>(item.Key, "false"));
                    }
                }
            }
            else
            {
                string itemAsStr = BarcodeTypeToInternalType(type);
                decoderList.Add(new KeyValuePair<string, string>(itemAsStr, "true"));
            }

            SetDecoders(decoderList);
        }
        /// <summary>
        /// Looks up the label type string from a scan, ignoring case. Any string not in the table
        /// gives (BarcodeType)(-1).
        /// </summary>
        private BarcodeType InternalTypeToBarcodeType(string internalType)
        {
            if (_barcodeTypeTransTable.ContainsKey(internalType))
                return _barcodeTypeTransTable[internalType];
            return (BarcodeType)(-1);
        }
        /// <summary>
        /// Reverse lookup that scans the table for the first key whose value equals barcodeType.
        /// </summary>
        private String BarcodeTypeToInternalType(BarcodeType barcodeType)
        {
            foreach (var item in _barcodeTypeTransTable)
            {
                if (item.Value == barcodeType)
                    return item.Key;
            }
            return "";
        }
        /// <summary>
        /// Asks DataWedge to enable the scanner input plugin and to report a result under the given
        /// command identifier. Result broadcasts reach the receiver, but OnReceive acts only on
        /// scan intents.
        /// </summary>
        private void EnableScannerPlugin()
        {
            Intent i = new Intent();
            i.SetAction(DataWedgeConst.ACTION_DATAWEDGE);
            i.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", "ENABLE_PLUGIN");
            i.PutExtra("SEND_RESULT", "true");
            i.PutExtra("COMMAND_IDENTIFIER", "MY_ENABLE_SCANNER");
            _context.SendBroadcast(i);
        }
        /// <summary>
        /// Same command as EnableScannerPlugin but with DISABLE_PLUGIN. It is used at construction,
        /// on reconnect, when turning off, and after decoder updates while off.
        /// </summary>
        private void DisableScannerPlugin()
        {
            Intent i = new Intent();
            i.SetAction(DataWedgeConst.ACTION_DATAWEDGE);
            i.PutExtra("com.symbol.datawedge.api.SCANNER_INPUT_PLUGIN", "DISABLE_PLUGIN");
            i.PutExtra("SEND_RESULT", "true");
            i.PutExtra("COMMAND_IDENTIFIER", "MY_DISABLE_SCANNER");
            _context.SendBroadcast(i);
        }

        //set on or off DataWedge input plugin
        private void SetBarcodeInputStatus(bool status)
        {
            //  Set Profile
            var profileConfig = new Bundle();
            profileConfig.PutString("PROFILE_NAME", DataWedgeConst.EXTRA_PROFILENAME);
            profileConfig.PutString("PROFILE_ENABLED", "true");
            profileConfig.PutString("CONFIG_MODE", "UPDATE");
            //  Set up the plugin configuration
            var pluginConfig = new Bundle();
            pluginConfig.PutString("PLUGIN_NAME", "BARCODE");
            pluginConfig.PutString("RESET_CONFIG", "false");
            var pluginParams = new Bundle();
            pluginParams.PutString("scanner_input_enabled", status.ToString().ToLower());
            pluginConfig.PutBundle("PARAM_LIST", pluginParams);
            profileConfig.PutBundle("PLUGIN_CONFIG", pluginConfig);
            //  Only set for the current app context
            var appConfigBundle = new Bundle();
            appConfigBundle.PutString("PACKAGE_NAME", _context.PackageName);
            appConfigBundle.PutStringArray("ACTIVITY_LIST", new[] { "*" });
            profileConfig.PutParcelableArray("APP_LIST", new[] { appConfigBundle });
            SendDataWedgeIntentWithExtra(DataWedgeConst.ACTION_DATAWEDGE, DataWedgeConst.EXTRA_SET_CONFIG, profileConfig);
            Thread.Sleep(5);

        }
        //Give the list like
        //Pair string, string in format {key, true/false}
        //example :  decoder_code128 - false   (will disable code128)
        private void SetDecoders(List<KeyValuePair<string, string>> decoderList)
        {
            //  Set Profile
            var profileConfig = new Bundle();
            // Every decoder change is a SET_CONFIG update to the same profile with the BARCODE
            // plugin and RESET_CONFIG false, so keys not in the list keep their earlier values.
            profileConfig.PutString("PROFILE_NAME", DataWedgeConst.EXTRA_PROFILENAME);
            profileConfig.PutString("PROFILE_ENABLED", "true");
            profileConfig.PutString("CONFIG_MODE", "UPDATE");
            //  Set up the plugin configuration
            var pluginConfig = new Bundle();
            pluginConfig.PutString("PLUGIN_NAME", "BARCODE");
            pluginConfig.PutString("RESET_CONFIG", "false");
            var pluginParams = new Bundle();
            // These two keys are always sent. Entries from decoderList are written afterwards, so
            // a list entry with the same key replaces them.
            pluginParams.PutString("scanner_selection", "auto");
            pluginParams.PutString("scanner_input_enabled", "true");
            foreach (var param in decoderList)
            {
                pluginParams.PutString(param.Key, param.Value);
            }
            pluginConfig.PutBundle("PARAM_LIST", pluginParams);
            profileConfig.PutBundle("PLUGIN_CONFIG", pluginConfig);
            //  Only set for the current app context
            var appConfigBundle = new Bundle();
            // Binds the profile to this package for all of its activities, repeating the
            // association made in CreateProfile.
            appConfigBundle.PutString("PACKAGE_NAME", _context.PackageName);
            appConfigBundle.PutStringArray("ACTIVITY_LIST", new[] { "*" });
            profileConfig.PutParcelableArray("APP_LIST", new[] { appConfigBundle });
            SendDataWedgeIntentWithExtra(DataWedgeConst.ACTION_DATAWEDGE, DataWedgeConst.EXTRA_SET_CONFIG, profileConfig);
            // The update above sets scanner_input_enabled to true. The plugin is therefore
            // disabled again when the scanner is meant to be off, keeping the device in line with
            // _isTrunedOn.
            Thread.Sleep(20);
            if (!IsTurnedOn) // for the decoders processed else we use SetDecoders to turn on/off
                DisableScannerPlugin();

            Thread.Sleep(5);
        }



        /// <summary>
        /// Builds the profile in four broadcasts sent in order: create by name, associate the app,
        /// set intent output, and turn off keystroke output. It then applies one decoder setting.
        /// The same profileConfig bundle is reused, with PLUGIN_CONFIG replaced before each send,
        /// so each SET_CONFIG carries exactly one plugin.
        /// </summary>
        private void CreateProfile()
        {
            var profileName = DataWedgeConst.EXTRA_PROFILENAME;
            SendDataWedgeIntentWithExtra(DataWedgeConst.ACTION_DATAWEDGE, DataWedgeConst.EXTRA_CREATE_PROFILE, profileName);
            // Needed for APIs >= 4.2
            var profileConfig = new Bundle();
            profileConfig.PutString("PROFILE_NAME", DataWedgeConst.EXTRA_PROFILENAME);
            profileConfig.PutString("PROFILE_ENABLED", "true");
            profileConfig.PutString("CONFIG_MODE", "CREATE_IF_NOT_EXIST");

            //  Set up the plugin configuration
            var pluginConfig = new Bundle();
            pluginConfig.PutString("PLUGIN_NAME", "BARCODE");
            pluginConfig.PutString("RESET_CONFIG", "true");
            var pluginParams = new Bundle();
            pluginConfig.PutBundle("PARAM_LIST", pluginParams);
            profileConfig.PutBundle("PLUGIN_CONFIG", pluginConfig);
            //  Only set for the current app context
            var appConfigBundle = new Bundle();
            appConfigBundle.PutString("PACKAGE_NAME", _context.PackageName);
            appConfigBundle.PutStringArray("ACTIVITY_LIST", new[] { "*" });
            profileConfig.PutParcelableArray("APP_LIST", new[] { appConfigBundle });
            // PLUGIN_CONFIG is removed before this first SET_CONFIG, so it only creates the
            // profile if absent and associates the app.
            profileConfig.Remove("PLUGIN_CONFIG");
            SendDataWedgeIntentWithExtra(DataWedgeConst.ACTION_DATAWEDGE, DataWedgeConst.EXTRA_SET_CONFIG, profileConfig);
            //  Configure intent output for captured data to be sent to this app

            var intentConfig = new Bundle();
            intentConfig.PutString("PLUGIN_NAME", "INTENT");
            intentConfig.PutString("RESET_CONFIG", "true");
            var intentProps = new Bundle();
            intentProps.PutString("intent_output_enabled", "true");
            // Scan output is broadcast with this action, which is the one RegisterReceiver filters
            // on and OnReceive checks for.
            intentProps.PutString("intent_action", DataWedgeConst.INTENT_FILTER);
            intentProps.PutString("intent_delivery", "2");
            intentConfig.PutBundle("PARAM_LIST", intentProps);
            profileConfig.PutBundle("PLUGIN_CONFIG", intentConfig);
            SendDataWedgeIntentWithExtra(DataWedgeConst.ACTION_DATAWEDGE, DataWedgeConst.EXTRA_SET_CONFIG, profileConfig);

            var kbConfig = new Bundle();
            kbConfig.PutString("PLUGIN_NAME", "KEYSTROKE");
            kbConfig.PutString("RESET_CONFIG", "true");
            intentProps = new Bundle();
            // With keystroke output off, scans reach the app only through the intent output
            // configured above.
            intentProps.PutString("keystroke_output_enabled", "false");
            kbConfig.PutBundle("PARAM_LIST", intentProps);
            profileConfig.PutBundle("PLUGIN_CONFIG", kbConfig);
            SendDataWedgeIntentWithExtra(DataWedgeConst.ACTION_DATAWEDGE, DataWedgeConst.EXTRA_SET_CONFIG, profileConfig);

            // The pause gives DataWedge time to apply the preceding commands before the decoder
            // update. SetDecoders then also disables the plugin, because the scanner is not yet
            // turned on.
            Thread.Sleep(100);
            var decoderList = new List<KeyValuePair<string, string>>();
            decoderList.Add(new KeyValuePair<string, string>("upcean_supplemental_mode", "2"));
            SetDecoders(decoderList);
            Thread.Sleep(10);

        }

        /// <summary>
        /// Both overloads send one broadcast with a single extra and add SEND_RESULT only when
        /// sendResult is true. They differ only in whether that extra is a Bundle or a string.
        /// </summary>
        private void SendDataWedgeIntentWithExtra(string action, string extraKey, Bundle extras, bool sendResult = false)
        {
            Intent dwIntent = new Intent();
            dwIntent.SetAction(action);
            dwIntent.PutExtra(extraKey, extras);
            if (sendResult)
            {
                dwIntent.PutExtra(DataWedgeConst.EXTRA_SEND_RESULT, "true");
            }
            _context.SendBroadcast(dwIntent);
        }

        private void SendDataWedgeIntentWithExtra(string action, string extraKey, string extraValue, bool sendResult = false)
        {
            Intent dwIntent = new Intent();
            dwIntent.SetAction(action);
            dwIntent.PutExtra(extraKey, extraValue);
            if (sendResult)
            {
                dwIntent.PutExtra(DataWedgeConst.EXTRA_SEND_RESULT, "true");
            }
            _context.SendBroadcast(dwIntent);
        }

        /// <summary>
        /// The receiver object is reused while it exists. The filter covers scan output plus the
        /// DataWedge result and notification actions.
        /// </summary>
        private void RegisterReceiver()
        {
            if (null == _receiver)
            {
                this._receiver = new DataWedgeBroadcastReceiver(this);
            }

            IntentFilter filter = new IntentFilter();
            filter.AddAction(DataWedgeConst.ACTION_RESULT_NOTIFICATION);
            filter.AddAction(DataWedgeConst.ACTION_RESULT);
            filter.AddCategory(Intent.CategoryDefault);
            filter.AddAction(DataWedgeConst.INTENT_FILTER);
            _context.RegisterReceiver(_receiver, filter);
        }

        /// <summary>
        /// Returns at once when no receiver is registered, so repeated calls are harmless.
        /// Otherwise it asks DataWedge to stop scanner status notifications for this package,
        /// unregisters the receiver, and clears the field so the next RegisterReceiver creates a
        /// new one.
        /// </summary>
        public void UnRegisterScannerStatus()
        {
            if (null == _receiver)
            {
                return;
            }
            Bundle bUnRegister = new Bundle();
            bUnRegister.PutString(DataWedgeConst.EXTRA_KEY_APPLICATION_NAME, _context.PackageName);
            bUnRegister.PutString(DataWedgeConst.EXTRA_KEY_NOTIFICATION_TYPE, DataWedgeConst.EXTRA_KEY_VALUE_SCANNER_STATUS);
            Intent i = new Intent();
            i.SetAction(DataWedgeConst.ACTION_DATAWEDGE);
            i.PutExtra(DataWedgeConst.EXTRA_UNREGISTER_NOTIFICATION, bUnRegister);
            _context.SendBroadcast(i);
            _context.UnregisterReceiver(_receiver);

            _receiver = null;
        }
    }

    /// <summary>
    /// Forwards DataWedge broadcasts to its scanner. Only intents with the scan output action are
    /// acted on; all others, such as command results, are ignored.
    /// </summary>
    class DataWedgeBroadcastReceiver : BroadcastReceiver
    {
        DataWedgeScannerBase _scannerBase;
        public DataWedgeBroadcastReceiver(DataWedgeScannerBase scanner)
        {
            _scannerBase = scanner;
        }
        public override void OnReceive(Context context, Intent intent)
        {
            string action = intent.Action;
            Bundle b = intent.Extras;
            if (action == DataWedgeConst.INTENT_FILTER)
            {
                _scannerBase.OnInternalScan(intent);
            }
        }
    }
}
