namespace ZPL_Parser
{
    /// <summary>
    /// Characters of ZPL compressed ASCII graphics data (~DG, ^GFA): hex digits, and repeat counts
    /// G..Y (1..19) and g..z (20..400 in steps of 20) for the hex digit that follows.
    /// </summary>
    static class ZplHexChar
    {
        public static bool IsHex(this char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
        }

        public static byte GetHexValue(this char c)
        {
            return (byte)(c <= '9' ? c - '0' : (char.ToUpperInvariant(c) - 'A' + 10));
        }

        public static bool IsRepeat(this char c)
        {
            return (c >= 'G' && c <= 'Y') || (c >= 'g' && c <= 'z');
        }

        public static int GetRepeatCount(this char c)
        {
            return c <= 'Y' ? c - 'G' + 1 : (c - 'g' + 1) * 20;
        }
    }
}
