/*
 * Converts a scanner settings collection to and from XML through one serializer built once in the
 * static constructor. That constructor registers the alias used as the element name for each of
 * the four setting types. Serialize maps null to an empty string and Deserialize maps null or
 * empty text to an empty collection, so a null collection round-trips as an empty one.
 */
using Alnotor.DataCollection.Xml;
using System.Diagnostics.Tracing;
using XmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;

namespace Alnotor.Barcoding.Preference
{
    public static class ScannerSettingsSerializer
    {
        private static readonly XmlSerializer _serializer;

        /// <summary>
        /// Changing an alias changes the XML produced, so existing XML and other code registering
        /// the same names would no longer match.
        /// </summary>
        private const string SWITCH_TYPE_SCANNER_SETTING_ALIAS = "SwitchSetting";
        private const string COMBO_BOX_TYPE_SETTING_ALIAS = "ComboBoxSetting";
        private const string COMBO_BOX_TYPE_SETTING_ENTRY_ALIAS = "ComboBoxSettingEntry";
        private const string SCANNER_SETTINGS_ALIAS = "Settings";

        static ScannerSettingsSerializer()
        {
            _serializer = new XmlSerializer();
            _serializer.TypeProvider.Add(typeof(SwitchTypeScannerSetting), SWITCH_TYPE_SCANNER_SETTING_ALIAS);
            _serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSetting), COMBO_BOX_TYPE_SETTING_ALIAS);
            _serializer.TypeProvider.Add(typeof(ComboBoxTypeScannerSettingEntry), COMBO_BOX_TYPE_SETTING_ENTRY_ALIAS);
            _serializer.TypeProvider.Add(typeof(ScannerSettings), SCANNER_SETTINGS_ALIAS);
        }
        public static string Serialize(ScannerSettings settings)
        {
            if (settings == null)
            {
                return string.Empty;
            }
            return _serializer.Serialize(settings);
        }
        public static ScannerSettings Deserialize(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return new ScannerSettings();
            }
            return (ScannerSettings)_serializer.Deserialize(xml);
        }
    }
}
