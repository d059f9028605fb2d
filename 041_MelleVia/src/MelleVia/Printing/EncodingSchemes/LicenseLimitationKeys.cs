namespace MelleVia.Printing.EncodingSchemes
{
    /// <summary>
    /// Признаки лицензии схемы кодирования SGTIN (по ним схема HEX-строки определяет лицензию уже записанного EPC).
    /// </summary>
    public static class SGTINEncodingScheme
    {
        public static string[] DefaultLicenseLimitationKeys { get { return new string[] { "sgtin" }; } }
    }

    /// <summary>
    /// Признаки лицензии схемы кодирования ANSI MH10.8.2.
    /// </summary>
    public static class ANSIEncodingScheme
    {
        public static string[] DefaultLicenseLimitationKeys { get { return new string[] { "ansi" }; } }
    }
}
