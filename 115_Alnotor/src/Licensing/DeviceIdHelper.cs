using System.Text;

namespace Alnotor.Licensing
{
    /// <summary>
    /// Device ids as licences and the device register compare them: CleanDeviceId drops every white
    /// space, CleanAndNormalizeDeviceId also turns it to upper case; null gives "".
    /// </summary>
    public static class DeviceIdHelper
    {
        public static string CleanDeviceId(string deviceId)
        {
            if (deviceId == null)
                return "";
            var result = new StringBuilder(deviceId.Length);
            foreach (char c in deviceId)
            {
                if (!char.IsWhiteSpace(c))
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// The handheld client's device id as it reports it: the cleaned id followed by a check digit (the sum of its
        /// characters' codes, modulo 10), so a mistyped id is seen. The check's form is in no part (chosen).
        /// </summary>
        public static string AddControlSymbols(string deviceId)
        {
            string id = CleanDeviceId(deviceId);
            if (id.Length == 0)
                return id;
            int sum = 0;
            foreach (char c in id)
                sum += c;
            return id + (sum % 10).ToString();
        }

        public static string CleanAndNormalizeDeviceId(string deviceId)
        {
            return CleanDeviceId(deviceId).ToUpperInvariant();
        }
    }
}
