/*
 * Collects printer settings grouped by section and renders them as one length-prefixed command
 * string. AddSetting maps each section to its two-letter code and stores name/value pairs, and a
 * repeated name overwrites the earlier value. Build wraps each section as code, length and
 * "name:value\r\n" lines, then wraps the joined sections the same way behind a fixed prefix.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MelleVia.Printing
{
    public class SpblSettingsCommandBuilder
    {
        private static Dictionary<SpblSettingsSection, string> _sectionCode 
            = new Dictionary<SpblSettingsSection, string>
        {
            {SpblSettingsSection.Common, "CA"},
            {SpblSettingsSection.Notification, "CB"},
            {SpblSettingsSection.IEEE1284, "II"},
            {SpblSettingsSection.RS_232C, "IR"},
            {SpblSettingsSection.LAN, "IL"},
            {SpblSettingsSection.USB, "IU"},
            {SpblSettingsSection.WLAN, "IW"},
            {SpblSettingsSection.Bluetooth, "IB"},
            {SpblSettingsSection.EXT, "IE"},
            {SpblSettingsSection.RFID, "IF"},
            {SpblSettingsSection.SBPL, "SB"},
            {SpblSettingsSection.SZPL, "SZ"},
            {SpblSettingsSection.SIPL, "SI"},
            {SpblSettingsSection.SDPL, "SD"},
            {SpblSettingsSection.STCL, "ST"},
            {SpblSettingsSection.AEP, "SA"},
            {SpblSettingsSection.SEPL, "SE"}
        };

        private Dictionary<string, Dictionary<string, string>> _sections
            = new Dictionary<string, Dictionary<string, string>>();
        
        public void AddSetting(SpblSettingsSection section, string settingName, string settingValue)
        {
            // A section missing from the code table throws KeyNotFoundException.
            string sectionCode = _sectionCode[section];
            Dictionary<string, string> sectionDict = null;
            if (_sections.ContainsKey(sectionCode))
            {
                sectionDict = _sections[sectionCode];
            }
            else
            {
                sectionDict = new Dictionary<string, string>();
                _sections[sectionCode] = sectionDict;
            }

            sectionDict[settingName] = settingValue;
        }

        public void AddRFIDSetting(string settingName, string settingValue)
        {
            AddSetting(SpblSettingsSection.RFID, settingName, settingValue);
        }

        /// <summary>
        /// Returns an empty string when nothing was added. Each length is the character count of
        /// the text that follows it. Example: one RFID setting A=1 gives "A:1\r\n" (5 characters),
        /// so the section is "IF,5,A:1\r\n" (10 characters), and the result is the prefix, then
        /// ",10,", then that section.
        /// </summary>
        public string Build()
        {
            if (_sections.Count == 0)
            {
                return "";
            }

            var sb = new StringBuilder();
            foreach (var kvp in _sections)
            {
                sb.Append(MakeSectionPart(kvp));
            }
            
            string settings = sb.ToString();

            return string.Format("{0},{1},{2}", "\x12PA", settings.Length, settings);
        }

        /// <summary>
        /// An empty section renders as nothing, so it adds nothing to the outer length.
        /// </summary>
        private string MakeSectionPart(KeyValuePair<string, Dictionary<string, string>> section)
        {
            if (section.Value.Count == 0)
            {
                return "";
            }

            var sb = new StringBuilder();
            foreach (var kvp in section.Value)
            {
                sb.Append(kvp.Key).Append(":").Append(kvp.Value).Append("\r\n");
            }

            string settings = sb.ToString();

            return string.Format("{0},{1},{2}", section.Key, settings.Length, settings);
        }
    }
}
