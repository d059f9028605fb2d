namespace Alnotor
{
    /// <summary>
    /// Localizer of interface text. No translation tables ship with this assembly, so a phrase is
    /// returned as given, unless a language table was loaded (LoadLanguageIfNeeded).
    /// </summary>
    public class LR
    {
        static System.Collections.Generic.Dictionary<string, string> table;

        public static string Get(string template)
        {
            string text;
            return table != null && template != null && table.TryGetValue(template, out text) ? text : template;
        }

        /// <summary>
        /// Loads the table of the current UI language from the folder, if one is there: lang.&lt;two letters&gt;.txt,
        /// a line a phrase, the phrase and its translation parted by a tab (the format is in no part: chosen).
        /// Else the built-in texts stay.
        /// </summary>
        public static void LoadLanguageIfNeeded(string folder)
        {
            string file = System.IO.Path.Combine(folder, "lang." + System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName + ".txt");
            if (!System.IO.File.Exists(file))
                return;
            var loaded = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string line in System.IO.File.ReadAllLines(file, System.Text.Encoding.UTF8))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                    loaded[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
            table = loaded;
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

        /// <summary>
        /// An image of the interface (the logo...): the client's embedded images, as LocalizationResources gives them.
        /// </summary>
        public static System.Drawing.Image GetImage(string name)
        {
            return LocalizationResources.GetImage(name);
        }

        /// <summary>
        /// An embedded resource of the assembly in the interface language (the designer's templates and type lists);
        /// no localized copies ship, as no language tables do, so the resource itself, or null if it is not there.
        /// </summary>
        public static System.IO.Stream GetManifestResourceStreamLocalized(string name, System.Reflection.Assembly assembly)
        {
            return assembly.GetManifestResourceStream(name);
        }

        /// <summary>
        /// A language table was loaded (as MelleVia's LR.Loaded; 087's Main reads it).
        /// </summary>
        public static bool Loaded
        {
            get { return table != null; }
        }
    }
}
