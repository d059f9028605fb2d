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
        /// A phrase for the log (the same lookup as Get).
        /// </summary>
        public static string GetLog(string template)
        {
            return Get(template);
        }
    }
}
