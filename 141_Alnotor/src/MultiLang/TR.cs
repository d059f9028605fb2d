using System.Resources;



namespace MultiLang
{
    /// <summary>
    /// Resource lookups go through one ResourceManager built in the static constructor, so every
    /// translation comes from the same embedded MultiLang resource set of this assembly.
    /// </summary>
    internal static class TR
    {
        static string RootNamespace = "Alnotor.Infrastructure";

        // languages which we ship in application
        public static string[] SupportedCultures = new string[] { /*Default system language*/"en", /*Background language*/"ru" };

        private static readonly ResourceManager _resMgr;
        static TR()
        {
            if (RootNamespace.Length > 0)
            {
                _resMgr = new ResourceManager(RootNamespace + ".MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
            }

            else
            {
                _resMgr = new ResourceManager("MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
            }
        }
        public static void UseCulture(System.Globalization.CultureInfo ci)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci; // lets switch language at runtime, ex while user changing language at settings
        }



        // this is gettext, runtime static method
        // just this method not understands &name
        public static string Translate(object StringID)
        {
            // Resource keys carry a leading underscore, so an ID of 5 is looked up as "_5". A null
            // ID throws here.
            return _resMgr.GetString("_" + StringID.ToString());
        }
        // TR.T("text"): the text is its own key and its own fallback.
        public static string T(string Text)
        {
            return Translate(Text, Text);
        }
        public static string Translate(object StringID, string Text)
        {
            try
            {
                string rez = Translate(StringID);
                // A missing or empty translation returns the fallback text, and any exception from
                // the lookup also falls back to that text.
                if (string.IsNullOrEmpty(rez))
                    return Text;
                else
                    return rez;
            }
            catch
            {
                return Text;
            }
        }



    }
}
