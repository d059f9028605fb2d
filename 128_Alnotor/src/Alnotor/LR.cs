namespace Alnotor
{
    /// <summary>
    /// Localizer of interface text. No translation tables ship with this assembly, so a phrase is
    /// returned as given.
    /// </summary>
    public class LR
    {
        public static string Get(string template)
        {
            return template;
        }

        /// <summary>
        /// A phrase of a group of phrases (such as "DisplayNames"); with no tables, the key itself.
        /// </summary>
        public static string Get(string template, string context)
        {
            return Get(template);
        }

        public static string Get(string template, string context, System.Globalization.CultureInfo culture)
        {
            return Get(template);
        }

        /// <summary>
        /// A phrase for the log (the same lookup as Get).
        /// </summary>
        public static string GetLog(string template)
        {
            return Get(template);
        }
    }
}
