using System;
using System.IO;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Конфигурация путей: корень системы, расположение документов, расположение сообщений и т.п.
    /// Изменяя выбор файлов в этом классе можно удобно настраивать систему для работы в разных
    /// средах: развертывании, отладке или разработке.
    /// </summary>
    public sealed class PathConfiguration
    {
        /// <summary>
        /// Static-only holder; the private constructor stops instances.
        /// </summary>
        private PathConfiguration() { }

        /// <summary>
        ///  Путь к корневому каталогу приложения
        /// </summary>
        public static string MainPath
        {
            get
            {
                return mainPath;
            }
            // A null assignment is stored as empty. DocumentsPath is derived only while it is
            // still empty, so a DocumentsPath set earlier is kept; e.g. MainPath "C:\\App" gives
            // DocumentsPath "C:\\App\\Documents".
            set
            {
                if (value == null)
                    mainPath = string.Empty;
                else
                    mainPath = value;
                // Because of this check, setting MainPath a second time does not move
                // DocumentsPath along with it.
                if (documentsPath == null || documentsPath.Length == 0)
                {
                    documentsPath = Path.Combine(mainPath, "Documents");
                }
            }
        }

        /// <summary>
        /// Путь к файлам документов
        /// </summary>
        public static string DocumentsPath
        {
            get
            {
                return documentsPath;
            }
            // Unlike MainPath, null is stored as given. When MainPath is still empty it takes the
            // same value, so paths based on MainPath (Messages, bin, logs) resolve under the
            // documents folder.
            set
            {
                documentsPath = value;
                // The mutual fallbacks mean the first of the two to be set decides the other; set
                // MainPath first if the two must differ.
                if (mainPath == null || mainPath.Length == 0)
                {
                    mainPath = value;
                }
            }
        }

        /// <summary>
        /// Путь к каталогу с файлами ошибочных документов
        /// </summary>
        public static string RejectedDocumentsPath
        {
            // Every getter below is recomputed on each call from the current MainPath or
            // DocumentsPath, so they follow later changes of those two values.
            get
            {
                // Path.Combine throws ArgumentNullException if DocumentsPath was set to null.
                return Path.Combine(DocumentsPath, "Rejected");
            }
        }

        /// <summary>
        /// Путь к каталогу с файлами табличных документов
        /// </summary>
        public static string TablesPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Tables");
            }
        }

        /// <summary>
        /// Путь к шаблонам для создания новых документов
        /// </summary>
        public static string FormTemplatesPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "FormTemplates");
            }
        }

        /// <summary>
        /// Путь к каталогу сообщений
        /// </summary>
        public static string MessagesPath
        {
            get
            {
                return Path.Combine(MainPath, "Messages");
            }
        }

        /// <summary>
        /// Путь к файлу окружения
        /// </summary>
        public static string EnvironmentPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.Environment.xml");
            }
        }

        /// <summary>
        /// Путь к файлу авторизации
        /// </summary>
        public static string AuthorizationPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.Authorization.xml");
            }
        }

        /// <summary>
        /// Путь к файлу справочника номенклатур
        /// </summary>
        public static string ProductsBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.ProductsBook.xml");
            }
        }

        /// <summary>
        /// Путь к файлу единиц измерения для сканируемых упаковок
        /// </summary>
        public static string UnitsBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.UnitsBook.xml");
            }
        }

        /// <summary>
        /// Путь к файлу классификаторов номенклатур
        /// </summary>
        public static string ClassificatorsBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.ClassificatorsBook.xml");
            }
        }

        /// <summary>
        /// Путь к файлу ячеек
        /// </summary>
        public static string CellsBookPath
        {
            get
            {
                // This store is a SQLite file, unlike the .xml books beside it.
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.Cells.sqlite");
            }
        }

        /// <summary>
        /// Путь к файлу складов
        /// </summary>
        public static string WarehousesBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.Warehouses.xml");
            }
        }

        /// <summary>
        /// Путь к файлу общих дополнительных полей
        /// </summary>
        public static string CommonFieldsFilePath
        {
            get
            {
                return Path.Combine(DocumentsPath, "CommonFields.xml");
            }
        }

        /// <summary>
        /// Путь к схеме дополнительных полей для номенклатуры
        /// </summary>
        public static string ProductSchemaFilePath
        {
            get
            {
                return Path.Combine(DocumentsPath, "ProductSchema.xml");
            }
        }

        /// <summary>
        /// Путь к справочнику принтеров
        /// </summary>
        public static string PrintersBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.PrintersBook.xml");
            }
        }

        /// <summary>
        /// Путь к справочнику касс
        /// </summary>
        public static string CashRegistersBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.CashRegistersBook.xml");
            }
        }

        /// <summary>
        /// Путь к файлу справочника паллет
        /// </summary>
        public static string PalletsBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.PalletsBook.xml");
            }
        }

        /// <summary>
        /// Путь к файлу адаптации свойств пользовательских упаковок В код каждого класса
        /// </summary>
        public static string UserProductsPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "UserProducts.xml");
            }
        }

        /// <summary>
        /// Путь к файлу хранилища документов
        /// </summary>
        public static string DocumentStoragePath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.DocumentStorage.xml");
            }
        }

        /// <summary>
        /// Путь к файлу хранилища данных для задания No-IP устройства 
        /// </summary>
        public static string DeviceStoragePath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.DeviceStorage.xml");
            }
        }

        /// <summary>
        /// Путь к папке хранения собранных дллок
        /// </summary>
        public static string ConnectivitiesPath
        {
            get
            {
                return Path.Combine(MainPath, "bin");
            }
        }

        /// <summary>
        /// Путь к папке хранения шаблонов этикеток
        /// </summary>
        public static string LabelTemplatesPath
        {
            get
            {
                return Path.Combine(MainPath, "LabelTemplates");
            }
        }

        /// <summary>
        /// Путь к файлу ошибок устройства
        /// </summary>
        public static string ClientErrorsPath
        {
            get
            {
                // The second segment holds a backslash, which is a Windows-only separator;
                // Path.Combine does not normalize it.
                return Path.Combine(MainPath, "Logs\\DeviceLogs");
            }
        }

        /// <summary>
        /// Путь к файлу справочника событий сер-вера
        /// </summary>
        public static string ServerEventsBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.ServerEvents.xml");
            }
        }

        /// <summary>
        /// Путь к файлу справочника задач сервера
        /// </summary>
        public static string ServerTasksBookPath
        {
            get
            {
                return Path.Combine(DocumentsPath, "Alnotor.Warehouse.ServerTasks.xml");
            }
        }

        /// <summary>
        /// Путь к файлу протокола ошибок сервера
        /// </summary>
        public static string LogPath
        {
            get
            {
                // With MainPath empty, Path.Combine returns just the file name, which then
                // resolves against the process's working directory.
                return Path.Combine(MainPath, "server_errors.log");
            }
        }

        /// <summary>
        /// Путь к файлу документа заданного типа
        /// </summary>
        /// <param name="documentTypeName">Название типа сканируемого документа</param>
        /// <returns>Путь к файлу документов данного типа</returns>
        public static string GetDocumentsFilePath(string documentTypeName)
        {
            // The type name becomes part of the file name unchanged, e.g. "Receipt" gives
            // "<DocumentsPath>\\Receipt.xml"; characters invalid in paths make Path.Combine throw.
            return Path.Combine(DocumentsPath, documentTypeName + ".xml");
        }

        /// <summary>
        /// Путь к файлу озвучки дорожек
        /// </summary>
        public static string SoundsPath => MainPath;

        /// <summary>
        /// Путь к каталогу резервных копий документов
        /// </summary>
        public static string DocumentBackupsPath => Main.AppInstance.Folders.BackupPath;

        // Main paths for all system files
        private static string mainPath = string.Empty;
        /// <summary>
        /// Both start empty rather than null, so the "still empty" checks in the setters hold until
        /// the first assignment.
        /// </summary>
        private static string documentsPath = string.Empty;
    }
}
