namespace Alnotor.Core.Helpers
{
    /// <summary>
    /// Hex text ("3000E2") to bytes and back, two digits a byte, as the readers' commands take them: MelleVia.Api's
    /// HexString under the name the JalsaRia driver calls.
    /// </summary>
    public static class HEXHelper
    {
        public static byte[] StringToByteArray(string hex)
        {
            return MelleVia.HexString.GetBytes(hex);
        }

        public static string ByteArrayToString(byte[] bytes)
        {
            return MelleVia.HexString.GetString(bytes);
        }
    }
}
