/*
 * Looks up localized UI strings in the assembly's MultiLang resources, keyed by "_" plus an id,
 * and feeds them to a variant of the DisplayName attribute; lookups follow the current thread's UI
 * culture, which UseCulture sets.
 */
#pragma warning disable 1591
namespace MultiLang
{
    using System.Reflection;
    using System.ComponentModel;
    using System.Resources;
    
    internal static class TR
    {
        /// <summary>
        /// Namespace, содержащий ресурс
        /// </summary>
        private static string RootNamespace = "Alnotor.Connectivity";
        /// <summary>
        /// Доступные для ресурса культуры
        /// </summary>
        public static string[] SupportedCultures = new string[] { "ru", "en" };

        private readonly static ResourceManager _resMgr;
        
        static TR()
        {
            // RootNamespace is not empty here, so the resource base name becomes
            // "Alnotor.Connectivity.MultiLang" inside the executing assembly.
            if (TR.RootNamespace.Length > 0)
                _resMgr = new ResourceManager(TR.RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
            else
                _resMgr = new ResourceManager("MultiLang", Assembly.GetExecutingAssembly());
        }

        public static void UseCulture(System.Globalization.CultureInfo ci)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Возвращает перевод соответствующий текущей установленой культуре находящийся в ресурсах
        /// </summary>
        /// <returns>Перевод строки</returns>
        public static string Translate(object StringID)
        {
            // The id is turned into a string and prefixed, so Translate(12) looks up "_12"; a key
            // that is not present returns null, and a null StringID throws NullReferenceException.
            return _resMgr.GetString("_" + StringID.ToString());
        }

        /// <summary>
        /// Возвращает перевод соответствующий текущей установленой культуре находящийся в ресурсах. 
        /// В случае отсутствия его в ресурсах, возвращает значение по умолчанию.
        /// </summary>
        /// <returns>Перевод строки</returns>
        public static string Translate(object StringID, string Text)
        {
            try
            {
                // Any failure, including a resource set that cannot be found, and any null or
                // empty translation fall back to Text.
                string res = TR.Translate(StringID);
                if (string.IsNullOrEmpty(res)) return Text; else return res;
            }
            catch
            {
                return Text;
            }
        }
    }

    /// <summary>
    /// Переопределение статического класса DisplayNameAttribute для возможности использовать ml_DisplayName
    /// </summary>
    internal class ml_DisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// The translation happens once, when the attribute instance is constructed, using the UI
        /// culture of that thread at that moment.
        /// </summary>
        public ml_DisplayNameAttribute(string StringID, string Text)
            : base(TR.Translate(StringID, Text)) { }
    }
}
#pragma warning restore 419
