/*
 * A single shared XmlSerializer is set up once with four alias names and then converts between
 * ScannerSettings and XML text. A null collection serializes to an empty string, and null or empty
 * XML deserializes to a new empty collection. Because of this, a null round-trip ends as an empty
 * collection, not as null.
 */
using Alnotor.DataCollection.Xml;

using Alnotor.Barcoding;
using Alnotor.Barcoding.Preference;

namespace Alnotor.Barcoding.Perference
{
    public static class ScannerSettingsSerializer
    {
        static readonly XmlSerializer _serializer = new XmlSerializer();
        private const string SWITCH_TYPE_SCANNER_SETTING_ALIAS = "SwitchSetting";
        private const string COMBO_BOX_TYPE_SETTING_ALIAS = "ComboBoxSetting";
        private const string COMBO_BOX_TYPE_SETTING_ENTRY_ALIAS = "ComboBoxSettingEntry";
        private const string SCANNER_SETTINGS_ALIAS = "Settings";

        /// <summary>
        /// The static constructor runs once before first use; these aliases must match those used
        /// by BarcodePreferenceFragment's own serializer.
        /// </summary>
        static ScannerSettingsSerializer()
        {
            _serializer.TypeProvider.Add(typeof(SwitchTypeScannerSetting), SWITCH_TYPE_SCANNER_SETTING_ALIAS);
            _serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSetting), COMBO_BOX_TYPE_SETTING_ALIAS);
            _serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSettingEntry), COMBO_BOX_TYPE_SETTING_ENTRY_ALIAS);
            _serializer.TypeProvider.Add(typeof(ScannerSettings), SCANNER_SETTINGS_ALIAS);
        }

        public static string Serialize(ScannerSettings settings)
        {
            if (settings == null)
                return string.Empty;

            return _serializer.Serialize(settings);
        }

        public static ScannerSettings Deserialize(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return new ScannerSettings();

            return (ScannerSettings)_serializer.Deserialize(xml);
        }
    }
}
