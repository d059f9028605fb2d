using System;
using System.Globalization;

namespace Alnotor.Marcyronia
{
    /// <summary>
    /// Date and base64 helpers of the ISMP calls. Unix time is in milliseconds.
    /// </summary>
    public static class Utils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static string FormatISMPDateTime(DateTime date)
        {
            return date.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a date written as FormatISMPDateTime writes it (ISO 8601), as local time (the marking connector's
        /// tables, 017).
        /// </summary>
        public static DateTime ParseISMPDateTime(string date)
        {
            return DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime();
        }

        public static string FormatShortDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static DateTime FromUnixTime(this long unixTime)
        {
            return UnixEpoch.AddMilliseconds(unixTime).ToLocalTime();
        }

        public static long ToUnixTime(this DateTime date)
        {
            return (long)(date.ToUniversalTime() - UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// JWT parts are base64 without the '=' padding; this adds it back.
        /// </summary>
        public static string PadBase64Token(string token)
        {
            switch (token.Length % 4)
            {
                case 2: return token + "==";
                case 3: return token + "=";
                default: return token;
            }
        }
    }
}
