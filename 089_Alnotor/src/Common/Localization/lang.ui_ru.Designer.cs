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
    public class lang_ui_ru {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal lang_ui_ru() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alnotor.Common.Localization.lang.ui_ru", typeof(lang_ui_ru).Assembly);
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
        ///   Ищет локализованную строку, похожую на {0}: skipping, upladed earlier.
        /// </summary>
        public static string _0___skipping__upladed_earlier {
            get {
                return ResourceManager.GetString("{0}: skipping, upladed earlier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Available databases info adding....
        /// </summary>
        public static string Available_databases_info_adding___ {
            get {
                return ResourceManager.GetString("Available databases info adding...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cells succesfully uploaded.
        /// </summary>
        public static string Cells_succesfully_uploaded {
            get {
                return ResourceManager.GetString("Cells succesfully uploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Connection to the server has broken.
        /// </summary>
        public static string Connection_to_the_server_has_broken {
            get {
                return ResourceManager.GetString("Connection to the server has broken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Database folder adding....
        /// </summary>
        public static string Database_folder_adding___ {
            get {
                return ResourceManager.GetString("Database folder adding...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Did you reproduce the error you wanted to report?.
        /// </summary>
        public static string Did_you_reproduce_the_error_you_wanted_to_report_ {
            get {
                return ResourceManager.GetString("Did you reproduce the error you wanted to report?", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Done.
        /// </summary>
        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error occured while uploading cells:.
        /// </summary>
        public static string Error_occured_while_uploading_cells__ {
            get {
                return ResourceManager.GetString("Error occured while uploading cells: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error occured while uploading palletes table:.
        /// </summary>
        public static string Error_occured_while_uploading_palletes_table__ {
            get {
                return ResourceManager.GetString("Error occured while uploading palletes table: ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error occured while uploading products from file:.
        /// </summary>
        public static string Error_occured_while_uploading_products_from_file_ {
            get {
                return ResourceManager.GetString("Error occured while uploading products from file:", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error transferring table.
        /// </summary>
        public static string Error_transferring_table {
            get {
                return ResourceManager.GetString("Error transferring table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error transferring table: &apos;{0}&apos;.
        /// </summary>
        public static string Error_transferring_table____0__ {
            get {
                return ResourceManager.GetString("Error transferring table: \'{0}\'", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error transferring table {0}.
        /// </summary>
        public static string Error_transferring_table__0_ {
            get {
                return ResourceManager.GetString("Error transferring table {0}", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error uplading products from {0}.
        /// </summary>
        public static string Error_uplading_products_from__0_ {
            get {
                return ResourceManager.GetString("Error uplading products from {0}", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error uploading table.
        /// </summary>
        public static string Error_uploading_table {
            get {
                return ResourceManager.GetString("Error uploading table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Final.
        /// </summary>
        public static string Final {
            get {
                return ResourceManager.GetString("Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Licenses folder adding....
        /// </summary>
        public static string Licenses_folder_adding___ {
            get {
                return ResourceManager.GetString("Licenses folder adding...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Logs folder adding....
        /// </summary>
        public static string Logs_folder_adding___ {
            get {
                return ResourceManager.GetString("Logs folder adding...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Next.
        /// </summary>
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Old Logs folder adding....
        /// </summary>
        public static string Old_Logs_folder_adding___ {
            get {
                return ResourceManager.GetString("Old Logs folder adding...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Palletes table uploaded,  but not all lines may be processed correctly. Check log file xlscsv_*.log for details.
        /// </summary>
        public static string Palletes_table_uploaded___but_not_all_lines_may_be_processed_correctly__Check_log_file_xlscsv___log_for_details {
            get {
                return ResourceManager.GetString("Palletes table uploaded,  but not all lines may be processed correctly. Check log file xls" +
                        "csv_*.log for details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Palletes table uploaded successfully.
        /// </summary>
        public static string Palletes_table_uploaded_successfully {
            get {
                return ResourceManager.GetString("Palletes table uploaded successfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Problems occurred when saving the data archive..
        /// </summary>
        public static string Problems_occurred_when_saving_the_data_archive_ {
            get {
                return ResourceManager.GetString("Problems occurred when saving the data archive.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Processing palletes table.
        /// </summary>
        public static string Processing_palletes_table {
            get {
                return ResourceManager.GetString("Processing palletes table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Processing products table.
        /// </summary>
        public static string Processing_products_table {
            get {
                return ResourceManager.GetString("Processing products table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Processing table:\t{0}.
        /// </summary>
        public static string Processing_table__t_0_ {
            get {
                return ResourceManager.GetString("Processing table:\\t{0}", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Processing tables.
        /// </summary>
        public static string Processing_tables {
            get {
                return ResourceManager.GetString("Processing tables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Processing Users table:\t{0}.
        /// </summary>
        public static string Processing_Users_table__t_0_ {
            get {
                return ResourceManager.GetString("Processing Users table:\\t{0}", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Produce.
        /// </summary>
        public static string Produce {
            get {
                return ResourceManager.GetString("Produce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Products table upladed,  but not all lines may be processed correctly. Check log file xlscsv_*.log for details.
        /// </summary>
        public static string Products_table_upladed__but_not_all_lines_may_be_processed_correctly__Check_log_file_xlscsv___log_for_details {
            get {
                return ResourceManager.GetString("Products table upladed, but not all lines may be processed correctly. Check log file xlscs" +
                        "v_*.log for details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Restarting the Database service....
        /// </summary>
        public static string Restarting_the_Database_service___ {
            get {
                return ResourceManager.GetString("Restarting the Database service...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Restarting the Printing service....
        /// </summary>
        public static string Restarting_the_Printing_service___ {
            get {
                return ResourceManager.GetString("Restarting the Printing service...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Saving all collected data in a single archive....
        /// </summary>
        public static string Saving_all_collected_data_in_a_single_archive___ {
            get {
                return ResourceManager.GetString("Saving all collected data in a single archive...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Saving ticket data backup on local machine....
        /// </summary>
        public static string Saving_ticket_data_backup_on_local_machine___ {
            get {
                return ResourceManager.GetString("Saving ticket data backup on local machine...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sending was interrupted....
        /// </summary>
        public static string Sending_was_interrupted___ {
            get {
                return ResourceManager.GetString("Sending was interrupted...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start of creating an archive with diagnostics data....
        /// </summary>
        public static string Start_of_creating_an_archive_with_diagnostics_data___ {
            get {
                return ResourceManager.GetString("Start of creating an archive with diagnostics data...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Step 1.
        /// </summary>
        public static string Step_1 {
            get {
                return ResourceManager.GetString("Step 1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Step 2.
        /// </summary>
        public static string Step_2 {
            get {
                return ResourceManager.GetString("Step 2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Step 3.
        /// </summary>
        public static string Step_3 {
            get {
                return ResourceManager.GetString("Step 3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Still want to send the information and logs to technical support?.
        /// </summary>
        public static string Still_want_to_send_the_information_and_logs_to_technical_support_ {
            get {
                return ResourceManager.GetString("Still want to send the information and logs to technical support?", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Stopping the Database service....
        /// </summary>
        public static string Stopping_the_Database_service___ {
            get {
                return ResourceManager.GetString("Stopping the Database service...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Stopping the Printing service....
        /// </summary>
        public static string Stopping_the_Printing_service___ {
            get {
                return ResourceManager.GetString("Stopping the Printing service...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Support wizard.
        /// </summary>
        public static string Support_wizard {
            get {
                return ResourceManager.GetString("Support wizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table {0} uplaoaded successfully.
        /// </summary>
        public static string Table__0__uplaoaded_successfully {
            get {
                return ResourceManager.GetString("Table {0} uplaoaded successfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table {0} uploaded but not all lines may be processed correctly. Check log file xlscsv_*.log for details.
        /// </summary>
        public static string Table__0__uploaded_but_not_all_lines_may_be_processed_correctly__Check_log_file_xlscsv___log_for_details {
            get {
                return ResourceManager.GetString("Table {0} uploaded but not all lines may be processed correctly. Check log file xlscsv_*.l" +
                        "og for details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table {0} uploaded from file {1},  but not all lines may be processed correctly. Check log file xlscsv_*.log for details.
        /// </summary>
        public static string Table__0__uploaded_from_file__1____but_not_all_lines_may_be_processed_correctly__Check_log_file_xlscsv___log_for_details {
            get {
                return ResourceManager.GetString("Table {0} uploaded from file {1},  but not all lines may be processed correctly. Check log " +
                        "file xlscsv_*.log for details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Technical support.
        /// </summary>
        public static string Technical_support {
            get {
                return ResourceManager.GetString("Technical support", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Technical Support Data.
        /// </summary>
        public static string Technical_Support_Data {
            get {
                return ResourceManager.GetString("Technical Support Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The archive is sending to the Alnotor Quality Server....
        /// </summary>
        public static string The_archive_is_sending_to_the_Alnotor_Quality_Server___ {
            get {
                return ResourceManager.GetString("The archive is sending to the Alnotor Quality Server...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The connection to the ZalvaVik server is being checked.
        /// </summary>
        public static string The_connection_to_the_ZalvaVik_server_is_being_checked {
            get {
                return ResourceManager.GetString("The connection to the ZalvaVik server is being checked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The data archive was successfully produced....
        /// </summary>
        public static string The_data_archive_was_successfully_produced___ {
            get {
                return ResourceManager.GetString("The data archive was successfully produced...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The data archive was successfully saved. Click &quot;Yes&quot; to close the wizard, and &quot;No&quot; to try sending the archive again..
        /// </summary>
        public static string The_data_archive_was_successfully_saved__Click__Yes__to_close_the_wizard__and__No__to_try_sending_the_archive_again_ {
            get {
                return ResourceManager.GetString("The data archive was successfully saved. Click \"Yes\" to close the wizard, and \"No\" to try" +
                        " sending the archive again.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The ZalvaVik server is not available yet, wait for more, or check the server.
        /// </summary>
        public static string The_ZalvaVik_server_is_not_available_yet__wait_for_more__or_check_the_server {
            get {
                return ResourceManager.GetString("The ZalvaVik server is not available yet, wait for more, or check the server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The operation was aborted by the user....
        /// </summary>
        public static string The_operation_was_aborted_by_the_user___ {
            get {
                return ResourceManager.GetString("The operation was aborted by the user...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Uploading cells.
        /// </summary>
        public static string Uploading_cells {
            get {
                return ResourceManager.GetString("Uploading cells", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Users table uploaded,  but not all lines may be processed correctly. Check log file xlscsv_*.log for details.
        /// </summary>
        public static string Users_table_uploaded___but_not_all_lines_may_be_processed_correctly__Check_log_file_xlscsv___log_for_details {
            get {
                return ResourceManager.GetString("Users table uploaded,  but not all lines may be processed correctly. Check log file xlscsv" +
                        "_*.log for details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wait until preparing to collect information....
        /// </summary>
        public static string Wait_until_preparing_to_collect_information___ {
            get {
                return ResourceManager.GetString("Wait until preparing to collect information...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wait until the archive is uploaded to the Quality server..
        /// </summary>
        public static string Wait_until_the_archive_is_uploaded_to_the_Quality_server_ {
            get {
                return ResourceManager.GetString("Wait until the archive is uploaded to the Quality server.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You have more than one ZalvaVik database on the local machine. Please select the database you have problem within. Otherwise wizard will collect trouble information for ZalvaVik platform components only..
        /// </summary>
        public static string You_have_more_than_one_ZalvaVik_database_on_the_local_machine__Please_select_the_database_you_have_problem_within__Otherwise_wizard_will_collect_trouble_information_for_ZalvaVik_platform_components_only_ {
            get {
                return ResourceManager.GetString("You have more than one ZalvaVik database on the local machine. Please select the databa" +
                        "se you have problem within. Otherwise wizard will collect trouble information" +
                        " for ZalvaVik platform components only.", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Zip files (*.zip)|*.zip|All files (*.*)|*.*.
        /// </summary>
        public static string Zip_files____zip____zip_All_files__________ {
            get {
                return ResourceManager.GetString("Zip files (*.zip)|*.zip|All files (*.*)|*.*", resourceCulture);
            }
        }
    }
}
