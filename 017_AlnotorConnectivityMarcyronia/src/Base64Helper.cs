/*
 * Converts text to and from Base64, encoding it as UTF-8 bytes, and maps a null or empty input to
 * an empty string in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace Alnotor.Connectivity.Marcyronia
{
    //utf-8
    public static class Base64Helper
    {
        public static string Convert(string data)
        {
            if (string.IsNullOrEmpty(data))
                return "";

            var base64Encoded = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
            return base64Encoded;
        }

        public static string Disconvert(string data)
        {
            if (string.IsNullOrEmpty(data))
                return "";

            // Input that is not valid Base64 makes FromBase64String throw, and that exception is
            // passed to the caller.
            byte[] decoded = System.Convert.FromBase64String(data);
            var base64Decodes = Encoding.UTF8.GetString(decoded);
            return base64Decodes;
        }
    }
}
