namespace MelleVia
{
    /// <summary>
    /// The first RFID command parser, in no part; written from RfidCommandParserV2, which reads a number's digits with
    /// it: only ParseUint, the decimal digits as an unsigned number.
    /// </summary>
    internal static class RfidCommandParserV1
    {
        public static uint ParseUint(string digits)
        {
            return uint.Parse(digits);
        }
    }
}
