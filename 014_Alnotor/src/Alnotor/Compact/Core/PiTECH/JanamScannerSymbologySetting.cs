/*
 * Keeps a shared catalogue of scanner symbology switches. It reads each switch's on/off state from
 * an Android content provider and changes it by sending broadcast intents. InitializeSettings,
 * reached lazily through CurrentSettings, fills the static list once, loads every entry's state
 * with LoadSettings and then sends a fixed set of parameter broadcasts. Each instance caches its
 * own enabled flag, and Enable and Disable broadcast only when the request differs from that flag,
 * so the flag must be loaded first for the skipping to match the device. Backup and restore set
 * the flag aside and replay it through SetEnabled, and GetSetting maps a BarcodeType to a list
 * entry by its resolver name.
 */
using Android.Content;
using Android.Database;
using Android.Net;
using Alnotor.Barcoding;
using Context = Alnotor.Common.Context;
using System;
using System.Collections.Generic;

namespace Alnotor.Compact.Core.PiTECH
{
    /// <summary>
    /// One switchable scanner option. It holds a display name, the provider row key used to read
    /// its state, the two parameter strings broadcast to turn it on or off, and a cached enabled
    /// flag that only this class updates.
    /// </summary>
    public class JanamScannerSymbologySetting
    {
        /// <summary>
        /// Provider queried by LoadSettings. Rows are filtered by SELECTION and read through the
        /// single PROJECTION column.
        /// </summary>
        private static readonly Android.Net.Uri CONTENT_URI = Android.Net.Uri.Parse("content://com.oem.startup.ScannerParaProvider/settings");
        private static readonly string[] PROJECTION = { "scanner_para" };
        /// <summary>
        /// The placeholder is filled with the entry's ContentResolverName, so each query asks for
        /// the row belonging to one option.
        /// </summary>
        private const string SELECTION = "scanner_name = ?";
        /// <summary>
        /// Milliseconds the calling thread blocks after every broadcast in this class. A full
        /// default reset therefore blocks for at least this long once per broadcast it actually
        /// sends.
        /// </summary>
        private const int DEFAULT_CHANGE_SETTING_SLEEP = 15;

        /// <summary>
        /// Static list shared by all callers. It stays empty until InitializeSE4500Settings fills
        /// it, and its non-zero Count is the guard that keeps initialization from running twice.
        /// </summary>
        private static List<JanamScannerSymbologySetting> _currentSettings = new List<JanamScannerSymbologySetting>();

        private string _name;
        private string _contentResolverName;
        private string _intentActionName = "com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN";
        private string _intentExtraEnable;
        private string _intentExtraDisable;
        /// <summary>
        /// Cached state, not a live reading. LoadSettings sets it from the provider, and Enable and
        /// Disable set it after broadcasting. Nothing else refreshes it.
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Null until BackupSetting runs. RestoreSetting uses the null to tell "never backed up"
        /// apart from a saved false.
        /// </summary>
        private bool? _backupedEnabled;
        /// <summary>
        /// State applied by SetDefault. Constructors without a defaultValue argument leave it
        /// false.
        /// </summary>
        private bool _defaultEnabled;

        #region Constructors
        /// <summary>
        /// Leaves DefaultEnabled false and keeps the field-initialized action name.
        /// </summary>
        public JanamScannerSymbologySetting(string name, string contentResolverName, string intentExtraEnable,
            string intentExtraDisable)
        {
            _name = name;

            _contentResolverName = contentResolverName;

            _intentExtraEnable = intentExtraEnable;
            _intentExtraDisable = intentExtraDisable;
        }

        public JanamScannerSymbologySetting(string name, string contentResolverName, string intentExtraEnable,
            string intentExtraDisable, bool defaultValue)
        {
            _name = name;
            _defaultEnabled = defaultValue;

            _contentResolverName = contentResolverName;

            _intentExtraEnable = intentExtraEnable;
            _intentExtraDisable = intentExtraDisable;
        }

        /// <summary>
        /// Broadcasts parameter number 16 with value 2 when enable is true and 0 otherwise, then
        /// blocks for the settle delay. It changes no cached _enabled flag, so the list entry for
        /// this option keeps whatever LoadSettings last read.
        /// </summary>
        public void EnableEan13Plus5(bool enable)
        {
            int enableVal = enable ? 2 : 0;

            Intent i = new Intent();
            i.SetAction("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");
            i.PutExtra("com.hht.emdk.datawedge.api.EXTRA_PARAMETER", "SE47xx_SETPARAMETER");
            i.PutExtra("SE47xx_PARAMNUM", 16);
            i.PutExtra("SE47xx_PARAMVAL", enableVal);
            Context.SendBroadcast(i);

            System.Threading.Thread.Sleep(DEFAULT_CHANGE_SETTING_SLEEP);
        }
        #endregion Constructors

        /// <summary>
        /// Same as the first constructor but replaces the action name held in _intentActionName.
        /// </summary>
        public JanamScannerSymbologySetting(string name, string contentResolverName, string intentActionName, string intentExtraEnable,
            string intentExtraDisable)
        {
            _name = name;
            _contentResolverName = contentResolverName;
            _intentActionName = intentActionName;
            _intentExtraEnable = intentExtraEnable;
            _intentExtraDisable = intentExtraDisable;
        }

        public JanamScannerSymbologySetting(string name, string contentResolverName, string intentActionName, string intentExtraEnable,
            string intentExtraDisable, bool defaultValue)
        {
            _name = name;
            _defaultEnabled = defaultValue;
            _contentResolverName = contentResolverName;
            _intentActionName = intentActionName;
            _intentExtraEnable = intentExtraEnable;
            _intentExtraDisable = intentExtraDisable;
        }

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string IntentExtraEnable
        {
            get { return _intentExtraEnable; }
            set { _intentExtraEnable = value; }
        }

        public string IntentExtraDisable
        {
            get { return _intentExtraDisable; }
            set { _intentExtraDisable = value; }
        }

        public string IntentActionName
        {
            get { return _intentActionName; }
            set { _intentActionName = value; }
        }

        /// <summary>
        /// Read-only view of the cached flag. Before LoadSettings has run for this instance it is
        /// false whatever the device state.
        /// </summary>
        public bool IsEnabled
        {
            get { return _enabled; }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies the current cached flag, overwriting any earlier backup.
        /// </summary>
        public void BackupSetting()
        {
            this._backupedEnabled = _enabled;
        }

        /// <summary>
        /// Does nothing if BackupSetting was never called. The backup is not cleared afterwards, so
        /// calling this again replays the same saved value.
        /// </summary>
        public void RestoreSetting()
        {
            if (_backupedEnabled != null)
            {
                // Goes through SetEnabled, so no broadcast is sent when the cached flag already
                // equals the saved value.
                SetEnabled(_backupedEnabled.Value);
            }
        }

        public string ContentResolverName
        {
            get { return _contentResolverName; }
            set { _contentResolverName = value; }
        }

        public bool DefaultEnabled
        {
            get { return _defaultEnabled; }
            set { _defaultEnabled = value; }
        }

        /// <summary>
        /// Returns without broadcasting when the cached flag is already true. The flag becomes true
        /// only after the broadcast and the delay, and nothing confirms that the receiver acted.
        /// </summary>
        public void Enable()
        {
            if (_enabled)
                return;

            Intent i = new Intent("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");
            // The enable string is sent as the value of the EXTRA_PARAMETER extra. An entry with
            // an empty IntentExtraEnable still sends that empty value.
            i.PutExtra("com.hht.emdk.datawedge.api.EXTRA_PARAMETER", IntentExtraEnable);

            Context.SendBroadcast(i);
            System.Threading.Thread.Sleep(DEFAULT_CHANGE_SETTING_SLEEP);

            _enabled = true;
        }

        /// <summary>
        /// Mirror of Enable. It skips when already false, otherwise it broadcasts
        /// IntentExtraDisable, blocks, then clears the flag.
        /// </summary>
        public void Disable()
        {
            if (!_enabled)
                return;

            Intent i = new Intent("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");
            i.PutExtra("com.hht.emdk.datawedge.api.EXTRA_PARAMETER", IntentExtraDisable);

            Context.SendBroadcast(i);
            System.Threading.Thread.Sleep(DEFAULT_CHANGE_SETTING_SLEEP);

            _enabled = false;
        }

        /// <summary>
        /// Routes to Enable or Disable, so both keep the skip-when-unchanged rule. For example,
        /// when _enabled is true, SetEnabled(true) sends nothing and SetEnabled(false) sends one
        /// disable broadcast.
        /// </summary>
        public void SetEnabled(bool enable)
        {
            if (enable)
                Enable();
            else
                Disable();
        }

        /// <summary>
        /// Applies DefaultEnabled through SetEnabled. An entry already in its default state sends
        /// no broadcast.
        /// </summary>
        public void SetDefault()
        {
            SetEnabled(DefaultEnabled);
        }

        #endregion Methods

        #region Statics
        /// <summary>
        /// For each setting, queries the provider for rows whose key equals ContentResolverName and
        /// sets the cached flag from the first row. It sends no broadcasts. The passed list is
        /// updated in place.
        /// </summary>
        public static void LoadSettings(IList<JanamScannerSymbologySetting> symbSettings)
        {
            foreach (var setting in symbSettings)
            {
                // Starts false so that a missing row or an unrecognized value both leave the
                // option marked disabled.
                bool enabled = false;

                string[] selArgs = new string[] { setting.ContentResolverName };

                using (ICursor cursor = Context.ContentResolver.Query(CONTENT_URI, PROJECTION, SELECTION, selArgs, null))
                {
                    // With no matching row the flag stays false. With several matching rows only
                    // the first one is read.
                    if (cursor.Count > 0)
                    {
                        cursor.MoveToFirst();
                        // PROJECTION has one column, so index 0 names the only column requested.
                        int index = cursor.GetColumnIndex(PROJECTION[0]);
                        string value = cursor.GetString(index);

                        // The match ignores case through ToLower, so "Enabled" and "ENABLED" count
                        // as on. Null, empty or any other text counts as off.
                        if (!String.IsNullOrEmpty(value) && value.ToLower() == "enabled")
                        {
                            enabled = true;
                        }
                    }
                }

                // Written straight to the field, bypassing Enable and Disable, so loading never
                // sends broadcasts. It also leaves any backup untouched.
                setting._enabled = enabled;
            }
        }

        /// <summary>
        /// One-time setup. Once the list holds entries, every later call returns at once, so the
        /// cached flags are not re-read from the provider and the extra broadcasts are not resent.
        /// </summary>
        public static void InitializeSettings()
        {
            if (_currentSettings.Count > 0)
                return;

            // The list must be built before LoadSettings, which only reads state for entries
            // already in it.
            InitializeSE4500Settings();
            LoadSettings(_currentSettings);
            // These four broadcasts run on every first initialization regardless of the loaded
            // states, and none of them is reflected in any cached flag.
            EnableDataMatrixInverse();
            // ean13_5 is false here, so each call sends a single intent carrying only the
            // check-digit parameter for upcNum 0, 1 and 2 in turn.
            EnableAdditionals(false, true, 0);
            EnableAdditionals(false, true, 1);
            EnableAdditionals(false, true, 2);
        }

        /// <summary>
        /// Every access goes through InitializeSettings, so the first read can query the provider
        /// and send broadcasts. Later reads just return the same shared list.
        /// </summary>
        public static List<JanamScannerSymbologySetting> CurrentSettings
        {
            get
            {
                InitializeSettings();

                return _currentSettings;
            }
        }

        /// <summary>
        /// Saves the cached flag of every entry. Use before temporary changes so that
        /// RestoreCurrentSettings can replay them.
        /// </summary>
        public static void BackupCurrentSettings()
        {
            foreach (var setting in CurrentSettings)
                setting.BackupSetting();
        }

        /// <summary>
        /// Replays each saved flag. Entries whose backup equals the current flag send nothing, and
        /// entries never backed up are skipped.
        /// </summary>
        public static void RestoreCurrentSettings()
        {
            foreach (var setting in CurrentSettings)
                setting.RestoreSetting();
        }

        /// <summary>
        /// Returns the entry whose ContentResolverName equals "Scanner_" plus the mapped name,
        /// ignoring case. It returns null when the type maps to no name or no entry matches. For
        /// example, AUSPOSTAL maps to "RSS_AUSTRALIA", giving "Scanner_RSS_AUSTRALIA", which
        /// matches the "AUSTRALIA POSTAL" entry.
        /// </summary>
        public static JanamScannerSymbologySetting GetSetting(BarcodeType barcodeType)
        {
            string resolverName = GetBarcodeTypeSettingsName(barcodeType);

            if (string.IsNullOrEmpty(resolverName))
                return null;

            // Because the prefix is always added, the "EAN13+5" entry, whose resolver name has no
            // "Scanner_" prefix, can never be returned here.
            string fullName = "Scanner_" + resolverName;

            return CurrentSettings.Find(ci => ci.ContentResolverName.ToLower() == fullName.ToLower());
        }

        /// <summary>
        /// Sends the extra broadcast tied to a barcode type and does nothing for any type not
        /// listed. EAN13 and EAN13_EXT send only parameter 16 with value 2. UPCA, UPCE and UPCE1
        /// send only the check-digit parameter with upcNum 0, 1 and 2.
        /// </summary>
        public static void EnableSymbologySettingAdditional(BarcodeType barcodeType)
        {
            switch (barcodeType)
            {
                case BarcodeType.EAN13:
                case BarcodeType.EAN13_EXT:
                    EnableAdditionals(true, false);
                    break;
                case BarcodeType.UPCA:
                    EnableAdditionals(false, true, 0);
                    break;
                case BarcodeType.UPCE:
                    EnableAdditionals(false, true, 1);
                    break;
                case BarcodeType.UPCE1:
                    EnableAdditionals(false, true, 2);
                    break;
            }
        }

        /// <summary>
        /// Resets every entry to its default, broadcasting only for entries whose cached flag
        /// differs. It then resends the same four fixed broadcasts that initialization sends.
        /// Reading CurrentSettings first initializes the list if needed, so on a first call those
        /// four broadcasts go out twice.
        /// </summary>
        public static void EnableDefaultSettings()
        {
            foreach (var setting in CurrentSettings)
                setting.SetDefault();

            EnableDataMatrixInverse();
            EnableAdditionals(false, true, 0);
            EnableAdditionals(false, true, 1);
            EnableAdditionals(false, true, 2);
        }


        #endregion Statics

        #region Protected
        /// <summary>
        /// Carries its own Count guard, so a second call cannot add duplicate entries. Entries
        /// built with a trailing true get DefaultEnabled true, and all others default to false.
        /// </summary>
        private static void InitializeSE4500Settings()
        {
            if (_currentSettings.Count > 0)
                return;

            // Each entry's second argument is the provider row key, and it must equal "Scanner_"
            // plus a name returned by GetBarcodeTypeSettingsName for GetSetting to find it. For
            // example, BarcodeType.KOREAN35 maps to "KOREAN", which finds "Scanner_KOREAN".
            _currentSettings.AddRange(new[]
            {
                new JanamScannerSymbologySetting("CODE39", "Scanner_CODE39", "ENABLE_CODE39", "DISABLE_CODE39", true),
                new JanamScannerSymbologySetting("CODE39 - CODE32 Prefix", "Scanner_CODE39_C32_PREFIX", "ENABLE_CODE32_PREFIX", "DISABLE_CODE32_PREFIX"),
                new JanamScannerSymbologySetting("CODE39 - Cnvt to CODE32", "Scanner_CODE39_CODE32", "ENABLE_CNVT_CODE39_TO_32", "DISABLE_CNVT_CODE39_TO_32"),
                new JanamScannerSymbologySetting("CODE39 - Full ASCII", "Scanner_CODE39_FULL_ASCII", "ENABLE_CODE39_FULL_ASCII", "DISABLE_CODE39_FULL_ASCII"),
                new JanamScannerSymbologySetting("CODE39 - Report Check Digit", "Scanner_CODE39_REPORT_CHECK_DIGIT", "ENABLE_CODE39_REPORT_CHK_DGT", "DISABLE_CODE39_REPORT_CHK_DGT"),
                new JanamScannerSymbologySetting("CODE39 - Verify Check Digit", "Scanner_CODE39_VERIFY_CHECK_DIGIT", "ENABLE_CODE39_VER_CHK_DGT", "DISABLE_CODE39_VER_CHK_DGT"),

                new JanamScannerSymbologySetting("CODABAR", "Scanner_CODABAR", "ENABLE_CODABAR", "DISABLE_CODABAR"),
                new JanamScannerSymbologySetting("CODABAR - CLSI", "Scanner_CODABAR_CLSI", "ENABLE_CODABAR_CLSI", "DISABLE_CODABAR_CLSI"),
                new JanamScannerSymbologySetting("CODABAR - NOTIS", "Scanner_CODABAR_NOTIS", "ENABLE_CODABAR_NOTIS", "DISABLE_CODABAR_NOTIS"),

                new JanamScannerSymbologySetting("CODE128", "Scanner_CODE128", "ENABLE_CODE128", "DISABLE_CODE128", true),

                new JanamScannerSymbologySetting("D25", "Scanner_D25", "ENABLE_D25", "DISABLE_D25"),

                new JanamScannerSymbologySetting("I25", "Scanner_I25", "ENABLE_I25", "DISABLE_I25", true),
                new JanamScannerSymbologySetting("I25 - Cnvt to EAN13", "Scanner_I25_EAN13", "ENABLE_CNVT_I25_TO_EAN13", "DISABLE_CNVT_I25_TO_EAN13"),
                new JanamScannerSymbologySetting("I25 - Report Check Digit", "Scanner_I25_REPORT_CHECK_DIGIT", "ENABLE_I25_REPORT_CHK_DGT", "DISABLE_I25_REPORT_CHK_DGT"),
                new JanamScannerSymbologySetting("I25 - Verify Check Digit", "Scanner_I25_VERIFY_CHECK_DIGIT", "ENABLE_I25_VER_CHK_DGT", "DISABLE_I25_VER_CHK_DGT"),

                new JanamScannerSymbologySetting("CODE93", "Scanner_CODE93", "ENABLE_CODE93", "DISABLE_CODE93", true),

                new JanamScannerSymbologySetting("UPCA", "Scanner_UPCA", "ENABLE_UPCA", "DISABLE_UPCA", true),
                new JanamScannerSymbologySetting("UPCA - Report Check Digit", "Scanner_UPCA_REPORT_CHECK_DIGIT", "ENABLE_UPCA_REPORT_CHK_DGT", "DISABLE_UPCA_REPORT_CHK_DGT"),

                new JanamScannerSymbologySetting("UPCE", "Scanner_UPCE", "ENABLE_UPCE", "DISABLE_UPCE", true),
                new JanamScannerSymbologySetting("UPCE - Report Check Digit", "Scanner_UPCE_REPORT_CHECK_DIGIT", "ENABLE_UPCE_REPORT_CHK_DGT", "DISABLE_UPCE_REPORT_CHK_DGT"),
                new JanamScannerSymbologySetting("UPCE - Cnvt to UPCA", "Scanner_UPCE_TO_UPCA", "ENABLE_CNVT_UPCE_TO_UPCA", "DISABLE_CNVT_UPCE_TO_UPCA"),

                new JanamScannerSymbologySetting("UPCE1", "Scanner_UPCE1", "ENABLE_UPCE1", "DISABLE_UPCE1", true),
                new JanamScannerSymbologySetting("UPCE1 - Report Check Digit", "Scanner_UPCE1_REPORT_CHECK_DIGIT", "ENABLE_UPCE1_REPORT_CHK_DGT", "DISABLE_UPCE1_REPORT_CHK_DGT"),
                new JanamScannerSymbologySetting("UPCE1 - Cnvt to UPCA", "Scanner_UPCE1_TO_UPCA", "ENABLE_CNVT_UPCE1_TO_UPCA", "DISABLE_CNVT_UPCE1_TO_UPCA"),

                new JanamScannerSymbologySetting("EAN8", "Scanner_EAN8", "ENABLE_EAN8", "DISABLE_EAN8", true),
                new JanamScannerSymbologySetting("EAN8 - Zero Extend", "Scanner_EAN8_ZERO_EXTEND", "ENABLE_EAN8_ZEROEXTEND", "DISABLE_EAN8_ZEROEXTEND"),

                new JanamScannerSymbologySetting("EAN13", "Scanner_EAN13", "ENABLE_EAN13", "DISABLE_EAN13", true),

                new JanamScannerSymbologySetting("EAN13+5", "ean13+5", "", "", true),

                new JanamScannerSymbologySetting("EAN128", "Scanner_EAN128", "ENABLE_EAN128", "DISABLE_EAN128", true),
                new JanamScannerSymbologySetting("Bookland EAN", "Scanner_BOOKLAND", "ENABLE_BOOKLAND_EAN", "DISABLE_BOOKLAND_EAN"),
                new JanamScannerSymbologySetting("UCC Ext Code", "Scanner_UCC_EXT_CODE", "ENABLE_UCC_EXT_CODE", "DISABLE_UCC_EXT_CODE"),
                new JanamScannerSymbologySetting("ISSN EAN", "Scanner_ISSNEAN", "ENABLE_ISSN_EAN", "DISABLE_ISSN_EAN"),

                new JanamScannerSymbologySetting("TRIOPTIC", "Scanner_TRIOPTIC", "ENABLE_TRIOPTIC", "DISABLE_TRIOPTIC"),

                new JanamScannerSymbologySetting("ISBT", "Scanner_ISBT_128", "ENABLE_ISBT_128", "DISABLE_ISBT_128", true),
                new JanamScannerSymbologySetting("ISBT CONCATENATION", "Scanner_ISBT_128_CONCAT", "ENABLE_ISBT_CONCAT", "DISABLE_ISBT_128"),
                new JanamScannerSymbologySetting("CHECK ISBT TABLE", "Scanner_ISBT_128_CHECK_TABLE", "ENABLE_TABLE_REDUN", "DISABLE_ISBT_TABLE"),

                new JanamScannerSymbologySetting("CODE11", "Scanner_CODE11", "ENABLE_CODE11", "DISABLE_CODE11"),
                new JanamScannerSymbologySetting("CODE11 - Report Check Digit", "Scanner_CODE11_REPORT_CHECK_DIGIT", "ENABLE_CODE11_REPORT_CHK_DGT", "DISABLE_CODE11_REPORT_CHK_DGT"),
                new JanamScannerSymbologySetting("CODE11 - Verify Check Digit", "Scanner_CODE11_VERIFY_CHECK_DIGIT", "ENABLE_CODE11_VER_CHK_DGT", "DISABLE_CODE11_VER_CHK_DGT"),

                new JanamScannerSymbologySetting("MSI", "Scanner_MSI", "ENABLE_MSI", "DISABLE_MSI"),
                new JanamScannerSymbologySetting("MSI - Report Check Digit", "Scanner_MSI_REPORT_CHECK_DIGIT", "ENABLE_MSI_REPORT_CHK_DGT", "DISABLE_MSI_REPORT_CHK_DGT"),

                new JanamScannerSymbologySetting("RSS 14", "Scanner_RSS_14", "ENABLE_RSS_14", "DISABLE_RSS_14", true),
                new JanamScannerSymbologySetting("RSS LIM", "Scanner_RSS_14_LIMITED", "ENABLE_RSS_LIM", "DISABLE_RSS_LIM"),
                new JanamScannerSymbologySetting("RSS EXP", "Scanner_RSS_14_EXPANDED", "ENABLE_RSS_EXP", "DISABLE_RSS_EXP"),
                new JanamScannerSymbologySetting("RSS To UPC/EAN", "Scanner_RSS_14_TO_UPC", "ENABLE_RSS_TO_UPC", "DISABLE_RSS_TO_UPC"),
                new JanamScannerSymbologySetting("COMPOSITE CC-C", "Scanner_RSS_COMPOSITE_CCC", "ENABLE_COMPOSITE_CCC", "DISABLE_COMPOSITE_CCC"),
                new JanamScannerSymbologySetting("COMPOSITE CC-A/B", "Scanner_RSS_COMPOSITE_CCAB", "ENABLE_COMPOSITE_CCAB", "DISABLE_COMPOSITE_CCAB"),
                new JanamScannerSymbologySetting("COMPOSITE TLC-39", "Scanner_RSS_COMPOSITE_TLC39", "ENABLE_COMPOSITE_TLC39", "DISABLE_COMPOSITE_TLC39"),
                new JanamScannerSymbologySetting("RSS Emu for UCC COMPOSITE", "Scanner_RSS_COMPOSITE_RSS", "ENABLE_COMPOSITE_RSS", "DISABLE_COMPOSITE_RSS"),

                new JanamScannerSymbologySetting("CHINESE 2 of 5", "Scanner_CHINA", "ENABLE_CHINA", "DISABLE_CHINA"),
                new JanamScannerSymbologySetting("KOREAN 3 of 5", "Scanner_KOREAN", "ENABLE_KOREAN35", "DISABLE_KOREAN35"),

                new JanamScannerSymbologySetting("MATRIX 2 of 5", "Scanner_MATRIX", "ENABLE_MATRIX25", "DISABLE_MATRIX25"),
                new JanamScannerSymbologySetting("MATRIX REDUN", "Scanner_MATRIX_REDUN", "ENABLE_MATRIX25_REDUN", "DISABLE_MATRIX25_REDUN"),
                new JanamScannerSymbologySetting("MATRIX  - Verify Check Digit", "Scanner_MATRIX_VERIFY_CHECK_DIGIT", "ENABLE_MATRIX25_VER_CHK_DGT", "DISABLE_MATRIX25_VER_CHK_DGT"),
                new JanamScannerSymbologySetting("MATRIX  - Report Check Digit", "Scanner_MATRIX_REPORT_CHECK_DIGIT", "ENABLE_MATRIX25_CHK_DGT", "DISABLE_MATRIX25_CHK_DGT"),

                new JanamScannerSymbologySetting("US POSTNET", "Scanner_US_POSTNET", "ENABLE_US_POSTNET", "DISABLE_US_POSTNET", true),
                new JanamScannerSymbologySetting("US PLANET", "Scanner_US_PLANET", "ENABLE_US_PLANET", "DISABLE_US_PLANET", true),
                new JanamScannerSymbologySetting("US POSTAL - Report Check Digit", "Scanner_US_POSTAL_REPORT_CHECK_DIGIT", "ENABLE_US_POSTAL_CHK_DGT", "DISABLE_US_POSTAL_CHK_DGT"),

                new JanamScannerSymbologySetting("UK POSTAL", "Scanner_UK_POSTAL", "ENABLE_UK_POSTAL", "DISABLE_UK_POSTAL", true),
                new JanamScannerSymbologySetting("UK POSTAL  - Report Check Digit", "Scanner_UK_POSTAL_REPORT_CHECK_DIGIT", "ENABLE_UK_POSTAL_CHK_DGT", "DISABLE_UK_POSTAL_CHK_DGT"),

                new JanamScannerSymbologySetting("JAPAN POSTAL", "Scanner_JAPAN", "ENABLE_JAPAN_POSTAL", "DISABLE_JAPAN_POSTAL", true),

                new JanamScannerSymbologySetting("AUSTRALIA POSTAL", "Scanner_RSS_AUSTRALIA", "ENABLE_AUSTRALIA_POST", "DISABLE_AUSTRALIA_POST", true),

                new JanamScannerSymbologySetting("NETHERLAND KIX CODE ", "Scanner_KIXCODE", "ENABLE_KIX_CODE", "DISABLE_KIX_CODE", true),

                new JanamScannerSymbologySetting("ONE CODE", "Scanner_ONECODE", "ENABLE_ONE_CODE", "DISABLE_ONE_CODE"),
                new JanamScannerSymbologySetting("UPU FICS POSTAL", "Scanner_UPUFICS", "ENABLE_UPU_FICS_POSTAL", "DISABLE_UPU_FICS_POSTAL"),


                new JanamScannerSymbologySetting("PDF417", "Scanner_PDF417", "ENABLE_PDF417", "DISABLE_PDF417", true),
                new JanamScannerSymbologySetting("MicroPDF417", "Scanner_MICROPDF417", "ENABLE_MICROPDF417", "DISABLE_MICROPDF417"),
                new JanamScannerSymbologySetting("CODE128 EML", "Scanner_CODE128EML", "ENABLE_CODE128EML", "DISABLE_CODE128EML"),


                new JanamScannerSymbologySetting("DATA MATRIX", "Scanner_DATAMATRIX", "ENABLE_DATAMATRIX", "DISABLE_DATAMATRIX", true),

                new JanamScannerSymbologySetting("MAXICODE", "Scanner_MAXICODE", "ENABLE_MAXICODE", "DISABLE_MAXICODE", true),
                new JanamScannerSymbologySetting("QR CODE", "Scanner_QRCODE", "ENABLE_QRCODE", "DISABLE_QRCODE", true),
                new JanamScannerSymbologySetting("Micro QR", "Scanner_MICROQR", "ENABLE_MICROQR", "DISABLE_MICROQR", true),

                new JanamScannerSymbologySetting("AZTEC", "Scanner_AZTEC", "ENABLE_AZTEC", "DISABLE_AZTEC", true),
                new JanamScannerSymbologySetting("HAN XIN", "Scanner_HANXIN", "ENABLE_HAN_XIN", "DISABLE_HAN_XIN")
            });
        }

        /// <summary>
        /// Broadcasts parameter number 588 with value 2 and then blocks for the settle delay. It is
        /// sent unconditionally during initialization and default reset, and no flag records it.
        /// </summary>
        private static void EnableDataMatrixInverse()
        {
            Intent i = new Intent();
            i.SetAction("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");
            i.PutExtra("com.hht.emdk.datawedge.api.EXTRA_PARAMETER", "SE47xx_SETPARAMETER");
            i.PutExtra("SE47xx_PARAMNUM", 588);
            i.PutExtra("SE47xx_PARAMVAL", 2);
            Context.SendBroadcast(i);

            System.Threading.Thread.Sleep(DEFAULT_CHANGE_SETTING_SLEEP);
        }

        /// <summary>
        /// Maps a barcode type to the suffix that GetSetting prefixes with "Scanner_". A listed
        /// case returns its fixed text, the unsupported group returns null, and any other member
        /// falls to its upper-cased enum name.
        /// </summary>
        private static string GetBarcodeTypeSettingsName(BarcodeType barcodeType)
        {
            // Only the default branch uses this value. Every named case returns its own literal
            // instead.
            string name = barcodeType.ToString().ToUpper();
            switch (barcodeType)
            {
                case BarcodeType.AUSPOSTAL:
                    return "RSS_AUSTRALIA";
                case BarcodeType.AZTEC:
                    return "AZTEC";
                case BarcodeType.BOOKLAND_EAN:
                    return "BOOKLAND";
                case BarcodeType.CODABAR:
                    return "CODABAR";
                case BarcodeType.CODE128:
                    return "CODE128";
                case BarcodeType.CODE93:
                    return "CODE93";
                case BarcodeType.UPCA:
                    return "UPCA";
                case BarcodeType.UPCE1:
                    return "UPCE1";
                case BarcodeType.EAN8:
                    return "EAN8";
                case BarcodeType.EAN13:
                    return "EAN13";
                case BarcodeType.EAN128:
                    return "EAN128";
                case BarcodeType.CODE11:
                    return "CODE11";
                case BarcodeType.MSI:
                    return "MSI";
                case BarcodeType.CHINA:
                    return "CHINA";
                case BarcodeType.CODE128EML:
                    return "CODE128EML";
                case BarcodeType.D25:
                    return "D25";
                case BarcodeType.HAN_XIN:
                    return "HANXIN";
                case BarcodeType.I25:
                    return "I25";
                case BarcodeType.ISBT_128:
                    return "ISBT_128";
                case BarcodeType.JAPAN_POSTAL:
                    return "JAPAN";
                case BarcodeType.KOREAN35:
                    return "KOREAN";
                case BarcodeType.MATRIX25:
                    return "MATRIX";
                case BarcodeType.MICROPDF417:
                    return "MICROPDF417";
                case BarcodeType.KIX_CODE:
                    return "KIXCODE";
                case BarcodeType.QRCODE:
                    return "QRCODE";
                case BarcodeType.RSS_TO_UPC:
                    return "RSS_14_TO_UPC";
                case BarcodeType.RSS_14:
                    return "RSS_14";
                case BarcodeType.RSS_EXP:
                    return "RSS_14_EXPANDED";
                case BarcodeType.RSS_LIM:
                    return "RSS_14_LIMITED";
                case BarcodeType.TRIOPTIC:
                    return "TRIOPTIC";
                case BarcodeType.UK_POSTAL:
                    return "UK_POSTAL";
                case BarcodeType.UPCE:
                    return "UPCE";
                case BarcodeType.US_PLANET2:
                    return "US_PLANET";
                // All these types return null, so GetSetting returns null for them without
                // searching the list.
                case BarcodeType.CODE39_EXT:
                case BarcodeType.CODABEAM2:
                case BarcodeType.CODABEAM1:
                case BarcodeType.EAN128_O:
                case BarcodeType.COMPOSITE:
                case BarcodeType.NONE:
                case BarcodeType.I2O5_CHECKSUM_MOD10:
                case BarcodeType.I2O5_CHECKSUM_MOD10_EXTENSION:
                case BarcodeType.CODABAR_CLSI:
                case BarcodeType.CODABAR_NOTIS:
                case BarcodeType.CODE39_C32:
                case BarcodeType.CODE39_TO_C32:
                case BarcodeType.UNKNOWN:
                case BarcodeType.EAN13_EXT:
                case BarcodeType.I2O5_CHECKSUM_MOD10_TRANSMIT:
                case BarcodeType.ISSN_EAN:
                case BarcodeType.US_POSTNET:
                case BarcodeType.UCC_EXT_CODE:
                case BarcodeType.US_POSTAL:
                case BarcodeType.US_PLANET6:
                case BarcodeType.US_PLANET8:
                case BarcodeType.UPU_FICS_POSTAL:
                case BarcodeType.ONE_CODE:
                case BarcodeType.UPCE_TO_UPCA:
                case BarcodeType.UPCE1_TO_UPCA:
                case BarcodeType.EAN8_ZERO_EXTEND:
                case BarcodeType.UPC_REPORT_CHK_DGT:
                case BarcodeType.UK_POSTAL_REPORT_CHECK_DIGIT:
                case BarcodeType.MSI_REPORT_CHECK_DIGIT:
                case BarcodeType.CODE11_REPORT_CHECK_DIGIT:
                case BarcodeType.RSS_COMPOSITE_TLC39:
                case BarcodeType.MATRIX_25_REPORT_CHECK_DIGIT:
                case BarcodeType.CODE39_REPORT_CHECK_DIGIT:
                case BarcodeType.UPCE_REPORT_CHECK_DIGIT:
                case BarcodeType.UPCE1_REPORT_CHECK_DIGIT:
                case BarcodeType.ISBT_128_VALIDATION:
                case BarcodeType.ISBT_CONCATENATION:
                case BarcodeType.US_POSTAL_REPORT_CHECK_DIGIT:
                case BarcodeType.I2O5_VERIFY_CHECKSUM:
                case BarcodeType.I2O5_REPORT_CHECK_DIGIT:
                case BarcodeType.MATRIX25_REDUNDANCY:
                case BarcodeType.MATRIX_25_VERIFY_CHECK_DIGIT:
                case BarcodeType.CODE11_VERIFY_CHECK_DIGIT:
                case BarcodeType.CODE39_VERIFY_CHECK_DIGIT:
                    //code not support
                    return null;
                // Any member not named above is looked up by its own upper-cased name, and
                // GetSetting returns null if no entry's resolver name matches it.
                default:
                    return name;
            }
        }

        /// <summary>
        /// Builds at most one intent and sends nothing when both flags are false. Called with no
        /// arguments, both flags are true and upcNum is 0.
        /// </summary>
        public static void EnableAdditionals(bool ean13_5 = true, bool upcEanCheckDigits = true, int upcNum = 0)
        {
            if (ean13_5 || upcEanCheckDigits)
            {
                Intent i = new Intent();
                i.SetAction("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");
                // Puts the parameter-16 request with value 2 into the same intent that the
                // check-digit branch may fill next.
                if (ean13_5)
                {
                    i.PutExtra("com.hht.emdk.datawedge.api.EXTRA_PARAMETER", "SE47xx_SETPARAMETER");
                    i.PutExtra("SE47xx_PARAMNUM", 16);
                    i.PutExtra("SE47xx_PARAMVAL", 2);
                }

                if (upcEanCheckDigits)
                {
                    var extraParameter = string.Empty;
                    // 0, 1 and 2 select the UPCA, UPCE and UPCE1 check-digit strings. Any other
                    // value leaves extraParameter empty, and that empty string is still sent.
                    switch (upcNum)
                    {
                        case 0:
                            extraParameter = "ENABLE_UPCA_REPORT_CHK_DGT";
                            break;
                        case 1:
                            extraParameter = "ENABLE_UPCE_REPORT_CHK_DGT";
                            break;
                        case 2:
                            extraParameter = "ENABLE_UPCE1_REPORT_CHK_DGT";
                            break;
                    }
                    // This writes the same EXTRA_PARAMETER key as the ean13_5 branch. With both
                    // flags true, the check-digit string replaces that value, while the PARAMNUM
                    // and PARAMVAL extras stay in the intent. For example, EnableAdditionals(true,
                    // true, 1) sends "ENABLE_UPCE_REPORT_CHK_DGT" along with PARAMNUM 16 and
                    // PARAMVAL 2.
                    i.PutExtra("com.hht.emdk.datawedge.api.EXTRA_PARAMETER", extraParameter);
                }

                // One broadcast and one delay per call, whichever flags were set. No cached flag
                // on any entry is updated.
                Context.SendBroadcast(i);

                System.Threading.Thread.Sleep(DEFAULT_CHANGE_SETTING_SLEEP);
            }
        }
        #endregion Protected
    }
}
