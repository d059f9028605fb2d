namespace Alnotor.Connectivity.OneC {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MultiLang {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MultiLang() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alnotor.Connectivity.OneC.MultiLang", typeof(MultiLang).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Авторизация.
        /// </summary>
        internal static string _BqJ8cQ_15 {
            get {
                return ResourceManager.GetString("_BqJ8cQ-15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Действует до.
        /// </summary>
        internal static string _BqJ8cZ_15 {
            get {
                return ResourceManager.GetString("_BqJ8cZ-15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удаленный сервер &quot;{0}&quot; вернул ошибку: .
        /// </summary>
        internal static string _BqU7Tg_1 {
            get {
                return ResourceManager.GetString("_BqU7Tg-1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;(500) Внутренняя ошибка сервера&quot;. .
        /// </summary>
        internal static string _BqU7Ug_3 {
            get {
                return ResourceManager.GetString("_BqU7Ug-3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;(401) Ошибка авторизации&quot;. .
        /// </summary>
        internal static string _BqU7UQ_2 {
            get {
                return ResourceManager.GetString("_BqU7UQ-2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;(404) не найдено&quot;. .
        /// </summary>
        internal static string _BqU7Uw_4 {
            get {
                return ResourceManager.GetString("_BqU7Uw-4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Проверьте работу публикации веб/http сервиса в браузере. .
        /// </summary>
        internal static string _BqU7Uw_6 {
            get {
                return ResourceManager.GetString("_BqU7Uw-6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка при подключении к учетной системе..
        /// </summary>
        internal static string _BqU7VA_7 {
            get {
                return ResourceManager.GetString("_BqU7VA-7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка при подключении к учетной системе. Удаленный сервер: &quot;{0}&quot;, .
        /// </summary>
        internal static string _BqU7VA_8 {
            get {
                return ResourceManager.GetString("_BqU7VA-8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка при подключении к учетной системе. Проверьте работу публикации веб/http сервиса в браузере. .
        /// </summary>
        internal static string _BqU7VA_9 {
            get {
                return ResourceManager.GetString("_BqU7VA-9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Действует до _.
        /// </summary>
        internal static string _BqU8cQ_10 {
            get {
                return ResourceManager.GetString("_BqU8cQ-10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;{0}&quot;. Удаленный сервер: &quot;{1}&quot;, .
        /// </summary>
        internal static string _BqU8cQ_11 {
            get {
                return ResourceManager.GetString("_BqU8cQ-11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;(402) Проверьте имя пользователя и/или пароль к учетной системе. _.
        /// </summary>
        internal static string _BqU8cQ_12 {
            get {
                return ResourceManager.GetString("_BqU8cQ-12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;({0} #{1})&quot; Ошибка от удаленного сервера: &quot;{2}&quot; Необработанная ошибка на сервере. _.
        /// </summary>
        internal static string _BqU8cQ_13 {
            get {
                return ResourceManager.GetString("_BqU8cQ-13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;({0} #{1})&quot; Ошибка от удаленного сервера: &quot;{2}&quot;, &quot;{3}&quot; _.
        /// </summary>
        internal static string _BqU8cQ_14 {
            get {
                return ResourceManager.GetString("_BqU8cQ-14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;(402) Проверьте имя пользователя и/или пароль к учетной системе. .
        /// </summary>
        internal static string _BqU8cQ_15 {
            get {
                return ResourceManager.GetString("_BqU8cQ-15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;(403) Доступ запрещен&quot;. .
        /// </summary>
        internal static string _BqU8cQ_8 {
            get {
                return ResourceManager.GetString("_BqU8cQ-8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;(405) Неверный метод сервиса. Метод не разрешен&quot;. .
        /// </summary>
        internal static string _BqU8cQ_9 {
            get {
                return ResourceManager.GetString("_BqU8cQ-9", resourceCulture);
            }
        }
    }
}
