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

        public static string CleanAndNormalizeDeviceId(string deviceId)
        {
            return CleanDeviceId(deviceId).ToUpperInvariant();
        }
    }
}
