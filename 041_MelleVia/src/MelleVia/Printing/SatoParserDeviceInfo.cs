/*
 * Finds the firmware version and serial number in a device info reply by their text keys. It
 * succeeds when at least one key is present; a missing one stays null in SatoDeviceInfo.
 */
using System;

namespace MelleVia.Printing
{
    public class SatoParserDeviceInfo : SatoParser<SatoDeviceInfo>
    {
        public const string KEY_FIRMWARE = "MAIN FW Ver:";
        public const string KEY_SERIAL_NUMBER = "PR_SN:";
        public const int LENGTH_DEFAULT_VALUE_MAX = 20;

        protected override bool Parse(string responseSato)
        {
            string firmware = Get(responseSato, KEY_FIRMWARE, LENGTH_DEFAULT_VALUE_MAX);
            string sn = Get(responseSato, KEY_SERIAL_NUMBER, LENGTH_DEFAULT_VALUE_MAX);
            
            if (firmware == null && sn == null)
                return false;

            if (firmware != null)
                firmware = firmware.Trim();

            if (sn != null)
                sn = sn.Trim();

            _value = new SatoDeviceInfo()
            {
                MainFirmwareVersion = firmware,
                SerialNumber = sn
            };
            return true;
        }

        private static string Get(string responseSato, string key, int maxLengthValue)
        {
            // The value starts after the key and runs to the first CRLF, capped at maxLengthValue
            // and at the end of the string, then is trimmed. Example: "PR_SN:  ABC123\r\n" gives
            // "ABC123".
            int index = responseSato.IndexOf(key);
            if (index > -1)
            {
                var subStr = responseSato.Substring(index + key.Length);
                int idx = subStr.IndexOf("\r\n");
                int curMaxLengthValue = (idx < 0 ? maxLengthValue : idx);
                if (curMaxLengthValue > maxLengthValue) curMaxLengthValue = maxLengthValue;
                if (curMaxLengthValue > subStr.Length) curMaxLengthValue = subStr.Length;
                var val = subStr.Substring(0, curMaxLengthValue).Trim();
                int idxEnd = val.IndexOf(KEY_RESPONSE_END);
                // When the cut value contains KEY_RESPONSE_END, its final character is dropped.
                // Example: "PR_SN:ABC" followed by that marker, with no CRLF, gives "ABC".
                if (idxEnd != -1)
                {
                    int len = (val.Length - KEY_RESPONSE_END.Length);
                    if (len <= 0) return val.Substring(0);
                    else return val.Substring(0, len);
                }
                return val;
            }
            return null;
        }
    }

    public class SatoDeviceInfo
    {
        public string MainFirmwareVersion { get; set; }
        public string SerialNumber { get; set; }
    }
}
