namespace System
{
    /// <summary>
    /// The string checks the KIZ exchange calls on page text, messages and tag URIs.
    /// </summary>
    public static class String_KIZExtensions
    {
        public static bool IsNotNullOrEmpty(this string str)
        {
            return !string.IsNullOrEmpty(str);
        }

        public static bool ContainsIgnoreCase(this string str, string substr)
        {
            return str != null && str.IndexOf(substr, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
