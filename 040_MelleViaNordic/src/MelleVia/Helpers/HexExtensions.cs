namespace MelleVia.Helpers
{
    /// <summary>Hex text of tag ids and bank data to bytes and back, as the Nordic driver passes them to NurApi.</summary>
    internal static class HexExtensions
    {
        public static byte[] StringToByteArray(this string hex)
        {
            return HexString.GetBytes(hex);
        }

        public static string ByteArrayToString(this byte[] data)
        {
            return HexString.GetString(data);
        }
    }
}
