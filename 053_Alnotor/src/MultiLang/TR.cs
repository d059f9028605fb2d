/*
 * Looks up UI strings in this assembly's embedded resources, resolved against the current thread's
 * UI culture. The static constructor creates one shared resource manager with base name root
 * namespace plus ".MultiLang". UseCulture changes the language of later lookups on that thread,
 * and the two-argument Translate falls back to caller-supplied text.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace MultiLang
{
    static internal class TR
    {
        private static string RootNamespace = "Alnotor.Connectivity.ExcelCsv";
        // RootNamespace = your .exe name if .resx files are in root
        // RootNamespace = first part of .resx namespaces

        public static string[] SupportedCultures = { "ru", "en" };
        // SupportedCultures = array of UI lang codes

        private static readonly ResourceManager _resMgr;
        static TR()
        {
            // An empty root namespace leaves the base name as just "MultiLang".
            if (RootNamespace.Length > 0)
            {
               _resMgr = new ResourceManager(RootNamespace + ".MultiLang",  Assembly.GetExecutingAssembly());
            }
            else
            {
               _resMgr = new ResourceManager("MultiLang",  Assembly.GetExecutingAssembly());
            }
        }

        public static void UseCulture(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        public static string Translate(object StringID)
        {
            // Keys get a "_" prefix, so ID 5 looks up "_5"; a null ID throws here.
            return _resMgr.GetString("_" + StringID.ToString());
        }

        public static string Translate(object StringID, string Text)
        {
            try
            {
                String TranslatedString = Translate(StringID);
                // A missing or empty resource yields the supplied Text.
                if (String.IsNullOrEmpty(TranslatedString))
                    return Text;
                else
                    return TranslatedString;
            }
            catch
            {
                // Any lookup exception, such as a missing resource set, also returns Text.
                return Text;
            }
        }
    }
}
