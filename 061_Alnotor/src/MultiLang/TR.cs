/*
 * Looks up translated strings by id in the MultiLang resources of the executing assembly, picking
 * the entry for the current thread's UI culture.
 */
namespace MultiLang
{
    #region Main class
    internal static class TR
    {
        #region Defaults

        private static string RootNamespace = "Alnotor.LabelDesigner";
        #endregion
  
        public static string[] SupportedCultures = { "en", "ru" };
        private static readonly System.Resources.ResourceManager _resMgr;

        static TR()
        {
            // With the non-empty root set above, the resource base name is
            // Alnotor.LabelDesigner.MultiLang.
            if (RootNamespace.Length > 0)
                _resMgr = new System.Resources.ResourceManager(RootNamespace + ".MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
            else
                _resMgr = new System.Resources.ResourceManager("MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Only lookups made afterwards on the same thread use the new culture.
        /// </summary>
        public static void UseCulture(System.Globalization.CultureInfo ci)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }

        public static string Translate(object StringID)
        {
            // The resource key is the id's text with an underscore in front, so id BLLtQA-26 reads
            // the resource named _BLLtQA-26.
            return _resMgr.GetString("_" + StringID.ToString());
        }

        public static string Translate(object StringID, string Text)
        {
            return TR.Translate(StringID);
        }
    }
    #endregion
}
