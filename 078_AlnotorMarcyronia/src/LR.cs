namespace Alnotor
{
    /// <summary>
    /// Localisation lookup. No translation tables ship with the library, so the text is returned as given.
    /// </summary>
    public static class LR
    {
        public static string Get(string text)
        {
            return text;
        }

        public static string GetLog(string text)
        {
            return text;
        }
    }
}
