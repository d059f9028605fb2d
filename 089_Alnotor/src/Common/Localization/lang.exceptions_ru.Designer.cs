namespace Alnotor.Common.Localization {
    /// <summary>
    ///   Строго типизированный класс ресурса для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class lang_exceptions_ru {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal lang_exceptions_ru() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alnotor.Common.Localization.lang.exceptions_ru", typeof(lang_exceptions_ru).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t find printer. Expression {0} is null.
        /// </summary>
        public static string Can_t_find_printer__Expression__0__is_null {
            get {
                return ResourceManager.GetString("Can\'t find printer. Expression {0} is null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Can&apos;t find printer by string.
        /// </summary>
        public static string Can_t_find_printer_by_string {
            get {
                return ResourceManager.GetString("Can\'t find printer by string", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на An item with the same key has already been added.
        /// </summary>
        public static string An_item_with_the_same_key_has_already_been_added {
            get {
                return ResourceManager.GetString("An item with the same key has already been added", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Could not evaluate expression &apos;{0}&apos; for document type &apos;{1}&apos;.
        /// </summary>
        public static string Could_not_evaluate_expression___0___for_document_type___1__ {
            get {
                return ResourceManager.GetString("Could not evaluate expression \'{0}\' for document type \'{1}\'", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document is not found by Id: {0}..
        /// </summary>
        public static string Document_is_not_found_by_Id___0__ {
            get {
                return ResourceManager.GetString("Document is not found by Id: {0}.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error when assigning field &apos;{0}&apos; (field group: &apos;{1}&apos;, source object: &apos;{2}&apos;, target object: &apos;{3}&apos;).
        /// </summary>
        public static string Error_when_assigning_field___0____field_group____1____source_object____2____target_object____3___ {
            get {
                return ResourceManager.GetString("Error when assigning field \'{0}\' (field group: \'{1}\', source object: \'{2}\', target object" +
                        ": \'{3}\')", resourceCulture);
            }
        }

        
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while backing logs up.
        /// </summary>
        public static string Error_while_backing_logs_up {
            get {
                return ResourceManager.GetString("Error while backing logs up", resourceCulture);
            }
        }
        
        public static string Error_while_clearing_logs {
            get {
                return ResourceManager.GetString("Error while clearing logs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while commiting/canceling upload files to Quality server.
        /// </summary>
        public static string Error_while_commiting_canceling_upload_files_to_quality_server {
            get {
                return ResourceManager.GetString("Error while commiting/canceling upload files to quality server", resourceCulture);
            }
        }
        
        public static string Error_while_compressing_common_files {
            get {
                return ResourceManager.GetString("Error while compressing common files", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При сжатии папки {0} произошла ошибка.
        /// </summary>
        public static string Error_while_compressing_folder__0__ {
            get {
                return ResourceManager.GetString("Error while compressing folder {0}.", resourceCulture);
            }
        }

        public static string Error_while_compressing_licenses {
            get {
                return ResourceManager.GetString("Error while compressing licenses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error occurred while compressing logs.
        /// </summary>
        public static string Error_while_compressing_logs {
            get {
                return ResourceManager.GetString("Error while compressing logs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Could not send zip files to Quality server.
        /// </summary>
        public static string Error_while_sending_files_to_quality_server {
            get {
                return ResourceManager.GetString("Error while sending files to quality server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При сохранении возникли ошибки..
        /// </summary>
        public static string Errors_occurred_while_saving_ {
            get {
                return ResourceManager.GetString("Errors occurred while saving.", resourceCulture);
            }
        }

        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось создать копию отправленного архива.
        /// </summary>
        public static string Failed_to_create_a_copy_of_the_sent_archive {
            get {
                return ResourceManager.GetString("Failed to create a copy of the sent archive", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось создать папку для создания копии отправленного архива.
        /// </summary>
        public static string Failed_to_create_a_folder_for_a_copy_of_the_sent_archive {
            get {
                return ResourceManager.GetString("Failed to create a folder for a copy of the sent archive", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось произвести настройку серверных событий.
        /// </summary>
        public static string Failed_to_load_ServerEvents {
            get {
                return ResourceManager.GetString("Failed to load ServerEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Folder «{0}» compressed successful..
        /// </summary>
        public static string Folder__0__compressed_successful_ {
            get {
                return ResourceManager.GetString("Folder {0} compressed successful.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не зарегистрировано ни одного принтера..
        /// </summary>
        public static string No_printer_is_registered_ {
            get {
                return ResourceManager.GetString("No printer is registered.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Printer «{0}» has no directory for saving images!.
        /// </summary>
        public static string Printer__0__has_no_directory_for_saving_images_ {
            get {
                return ResourceManager.GetString("Printer {0} has no directory for saving images!", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Unable to delete temporary folder with sent data.
        /// </summary>
        public static string Unable_to_delete_temporary_folder_with_sent_data {
            get {
                return ResourceManager.GetString("Unable to delete temporary folder with sent data", resourceCulture);
            }
        }
    }
}
