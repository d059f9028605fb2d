namespace MultiLang {
    internal static class TR {
        private static string RootNamespace = "Alnotor.Warehouse.Com";
        public static string[] SupportedCultures = new string[] { "ru", "en" };
        private static readonly System.Resources.ResourceManager _resMgr;

        static TR() {
            if (RootNamespace.Length > 0)
                _resMgr = new System.Resources.ResourceManager(RootNamespace + ".MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
            else
                _resMgr = new System.Resources.ResourceManager("MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
        }

        public static void UseCulture(System.Globalization.CultureInfo ci) {
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }

        public static string Translate(object StringID) {
            return _resMgr.GetString("_" + StringID.ToString());
        }

        public static string Translate(object StringID, string Text) {
            try {
                string translated = Translate(StringID);
                if (string.IsNullOrEmpty(translated)) return Text;
                return translated;
            } catch {
                return Text;
            }
        }
    }
}
