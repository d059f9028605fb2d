namespace MelleVia.JalsaRia
{
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SR() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelleVia.JalsaRia.SR", typeof(SR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Ищет локализованную строку, похожую на Ошибка при блокировке памяти RFID метки. Отмените операцию или попробуйте сменить метку RFID..
        /// </summary>
        internal static string ErrorWhileLocking {
            get {
                return ResourceManager.GetString("ErrorWhileLocking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при записи в память RFID метки. Такиие ошибки возникают когда вы перепробовали все способы записи выбранного участка памяти и результата нет. Как правило, это означает, что участок заблокирован или просто неполноценный. Операция записи отменена..
        /// </summary>
        internal static string ErrorWhileWriting {
            get {
                return ResourceManager.GetString("ErrorWhileWriting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина hex строки должна быть кратна 4..
        /// </summary>
        internal static string HexWordsAlignError {
            get {
                return ResourceManager.GetString("HexWordsAlignError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возможно, это результат блокировки памяти одной из выбранных вами меток. Завершите операцию или попробуйте ещё раз использовать тех же метки..
        /// </summary>
        internal static string MemoryLocked {
            get {
                return ResourceManager.GetString("MemoryLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установленный драйвер считывателя не поддерживает данный тип фильтра..
        /// </summary>
        internal static string NotSupportNotEPCBankFilter {
            get {
                return ResourceManager.GetString("NotSupportNotEPCBankFilter", resourceCulture);
            }
        }
    }
}
