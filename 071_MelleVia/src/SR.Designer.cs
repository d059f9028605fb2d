namespace MelleVia {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelleVia.SR", typeof(SR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на The requested settings cannot be applied because some antennas of the reader are occupied (by inventory or other operation)..
        /// </summary>
        internal static string Cannot_manage_antennas {
            get {
                return ResourceManager.GetString("Cannot_manage_antennas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DEMO.
        /// </summary>
        internal static string DEMO {
            get {
                return ResourceManager.GetString("DEMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid.
        /// </summary>
        internal static string Invalid {
            get {
                return ResourceManager.GetString("Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid url..
        /// </summary>
        internal static string Invalid_url {
            get {
                return ResourceManager.GetString("Invalid_url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Inventory operation is in progress..
        /// </summary>
        internal static string Inventory_is_in_progress {
            get {
                return ResourceManager.GetString("Inventory_is_in_progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LLRP is not enabled..
        /// </summary>
        internal static string LLRP_is_not_enabled {
            get {
                return ResourceManager.GetString("LLRP_is_not_enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The value specified is out of the range of the valid transmit power values (LowerPowerLevelLimit..UpperPowerLevelLimit). If it is inevitable, the UsePowerLevelTablesIfAvailable should be set to false and the value specified be replaced with something inside the range..
        /// </summary>
        internal static string Power_level_out_of_range {
            get {
                return ResourceManager.GetString("Power_level_out_of_range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wait..
        /// </summary>
        internal static string Read_wait {
            get {
                return ResourceManager.GetString("Read_wait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Region property has to be set before connect to RFID reader..
        /// </summary>
        internal static string Region_is_not_configured {
            get {
                return ResourceManager.GetString("Region_is_not_configured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Operation could not be performed because one of the required memory banks was not selected..
        /// </summary>
        internal static string RequiredMemoryBankWasNotSelected {
            get {
                return ResourceManager.GetString("RequiredMemoryBankWasNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RFID reader connection already exists..
        /// </summary>
        internal static string RFID_reader_connection_already_exists {
            get {
                return ResourceManager.GetString("RFID_reader_connection_already_exists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The connection with this address is already created. It&apos;s emannates from this reader. .
        /// </summary>
        internal static string RFID_reader_connection_already_exists_with_you {
            get {
                return ResourceManager.GetString("RFID_reader_connection_already_exists_with_you", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RFID reader is not connected..
        /// </summary>
        internal static string RFID_reader_is_not_connected {
            get {
                return ResourceManager.GetString("RFID_reader_is_not_connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В &apos;{0}&apos; all values should be above 0. Actual value: &apos;{1}&apos;..
        /// </summary>
        internal static string Should_be_above_zero {
            get {
                return ResourceManager.GetString("Should_be_above_zero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to open connection to RFID reader..
        /// </summary>
        internal static string Unable_to_open_connection_to_reader {
            get {
                return ResourceManager.GetString("Unable_to_open_connection_to_reader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown.
        /// </summary>
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wait..
        /// </summary>
        internal static string Write_wait {
            get {
                return ResourceManager.GetString("Write_wait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Writing dat into rfid tag using license from library. Trying to find out license file..
        /// </summary>
        internal static string WritingWithLibraryLicense {
            get {
                return ResourceManager.GetString("WritingWithLibraryLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Writing to RFID tag, but license is not found or invalid..
        /// </summary>
        internal static string WritingWithoutLicense {
            get {
                return ResourceManager.GetString("WritingWithoutLicense", resourceCulture);
            }
        }
    }
}
