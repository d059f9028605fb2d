/*
 * Turns hex text into bytes by parsing each two-character pair that starts at an even offset, so
 * "0A1F" gives {0x0A, 0x1F}.
 */
using System.Linq;

namespace MelleVia.Zebra.Helpers
{
    public static class Helper
    {
        public static byte[] StringToByteArray(string hex)
        {
            // With an odd length, the last Substring call runs past the end of the string and
            // throws.
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x%2 == 0)
                             .Select(x => System.Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
    }
}
