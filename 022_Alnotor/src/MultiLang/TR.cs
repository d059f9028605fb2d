/*
 * Looks up localized strings from one embedded resource set. The static constructor builds a
 * ResourceManager from the three name fields, and UseCulture sets the calling thread's UI culture.
 * The public Translate then reads the key formed by an underscore plus the ID and falls back to
 * the caller's text.
 */
namespace MultiLang
{
    internal static class TR
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0032:Use auto property", Justification = "<Pending>")]
        private static string RootNamespace = "Alnotor.Exceptions";

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0032:Use auto property", Justification = "<Pending>")]
        private static string ResourceFolder = "App_GlobalResources";

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0032:Use auto property", Justification = "<Pending>")]
        private static string ResourceName = "Alnotor.Exceptions";
        public static string[] SupportedCultures = [
                 "en"
                , "ru"
            ];

        private static readonly System.Resources.ResourceManager _resMgr;

        static TR()
        {
            // With the fields above, the base name is
            // "Alnotor.Exceptions.App_GlobalResources.Alnotor.Exceptions"; an empty RootNamespace
            // falls back to "MultiLang".
            if (RootNamespace.Length > 0)
                _resMgr = new System.Resources.ResourceManager(RootNamespace + "." + ResourceFolder + "." + ResourceName, System.Reflection.Assembly.GetExecutingAssembly());
            else
                _resMgr = new System.Resources.ResourceManager("MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
        }

        public static void UseCulture(global::System.Globalization.CultureInfo ci)
        {
            // This affects only the calling thread. GetString without a culture argument reads
            // CurrentUICulture, so lookups on other threads keep their own culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }

        private static string Translate(object StringID)
        {
            // For example, ID 42 reads the resource key "_42". A null ID throws here, and the
            // public overload catches that.
            return _resMgr.GetString("_" + StringID.ToString());
        }

        /// <summary>
        /// Translate Text by StringID. 
        /// If translation not find then text will be uses.
        /// </summary>
        public static string Translate(object StringID, string Text)
        {
            // Any exception yields Text, including a missing resource set or a null ID. A null or
            // empty resource value also yields Text.
            try
            {
                string str1 = Translate(StringID);

                if (string.IsNullOrEmpty(str1))
                    return Text;

                return str1;
            }
            catch
            {
                return Text;
            }
        }

    }
}
