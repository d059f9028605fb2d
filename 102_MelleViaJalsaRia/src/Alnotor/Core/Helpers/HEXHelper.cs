using System;
using System.Linq;

namespace Alnotor.Core.Helpers
{
    /// <summary>
    /// Hex text ("3000E2") to bytes and back, two digits a byte, as the readers' commands take them.
    /// </summary>
    public static class HEXHelper
    {
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        public static string ByteArrayToString(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
