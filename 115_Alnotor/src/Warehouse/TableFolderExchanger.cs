using System;
using System.Collections.Generic;
using System.IO;
using Alnotor.DataCollection.Xml;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Exchanger over an exchange folder. Changes are first written to local data-folder files and
    /// then published into the exchange folder's Tables subfolder.
    /// </summary>
    [ComVisible(false)]
    public class TableFolderExchanger : FolderExchangerBase, ITableExchanger, ITableExchangeFileCoreSupport
    {
        #region Внутренние параметры

        //Это чолес-фиаско. Получается что этот класс экземпляра меняется! Очень опасно!
        //Не ставить никогда статичной эту переменную!
        private TableExchangeFileCoreStorage _exchStorage = new TableExchangeFileCoreStorage();

        //Конструктор класса для объекта обмена. В качестве параметра обязательно должен присутствовать
        //объект Старта приложения, чтобы можно было получить имена папок
        public TableFolderExchanger(Alnotor.Infrastructure.AppInstance currentApp, StorageConnector storageConnector)
            : base (currentApp, storageConnector)
        {
        }
        #endregion

        #region Таблицы

        /// <summary>
        /// Возвращает параметры таблицы, если пытаются найти не ее, кидает исключение
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        private DocumentTableInfo GetTableInfo(string tableName)
        {
            // A null or empty name is rejected before lookup. An unknown name throws instead of
            // returning null.
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");

            DocumentTableInfo info = GetTableInfoByName(tableName);
            if (info == null)
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6tYQ-223", "A table named '{0}' was not found."), tableName));
            return info;
        }
        /// <summary>
        /// Возвращает текущую таблицу или null, если таблица не найдена
        /// </summary>
        /// <param name="strTableName">Имя таблицы</param>
        /// <returns></returns>
        public DocumentTable GetTable(string strTableName)
        {
            // Returns null for unknown tables. For SQL tables, GetObject throws instead.
            DocumentTableInfo info = GetTableInfoByName(strTableName);
            if (info == null)
                return null;
            else
                return GetObject(info);
        }
        /// <summary>
        /// Получение версии таблицы, без полной загрузки таблицы
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <returns></returns>
        public string GetVersion(string tableName)
        {
            // An unknown table gives an empty version, not an exception.
            DocumentTableInfo info = GetTableInfoByName(tableName);
            if (info == null)
                return string.Empty;
            else
                if (info.IsSQLTable)
                {
                    // For SQL tables, the version is read from the database file's own environment
                    // record, so the table is never loaded whole. With no file, the version is
                    // empty.
                    string path = GetLocalFileNameFromExchangeFolder(SQLiteTableFile.GetEnvironmentTableFileName(info.Name), "Tables");
                    if (File.Exists(path))
                    {
                        using (SQLiteTableFile sqliteFile = SQLiteTableFile.GetEnvironmentTableFileByFileName(path, info, SQLiteTableFile.OpenType.ReadWrite))
                        {
                            return sqliteFile.EnvironmentTable.Version.ToString();
                        }
                    }
                    return String.Empty;
                }
                else
                {
                    // For XML tables, the whole file is deserialized just to read the version.
                    DocumentTable table = this.GetObject(info);
                    if (table == null)
                        return string.Empty;
                    else
                        return table.Version;
                }
        }

        #endregion

        #region Операции обмена
        /// <summary>
        /// Производит подготовку файла к загрузке
        /// </summary>
        /// <param name="tableInfo">Параметры таблицы</param>
        /// <param name="overwrite">Перезаписывать ли таблицу полностью</param>
        private void _prepareUpdate(DocumentTableInfo tableInfo, bool overwrite)
        {
            // Only an incremental SQL update needs the existing file pulled from the exchange
            // folder. Full overwrites and XML tables skip this.
            if (!(!overwrite && tableInfo.IsSQLTable))
                return;
            // Called only for its side effect of bringing the exchange file into the local folder.
            // The returned path is not used.
            GetLocalFileNameFromExchangeFolder(SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name), "");
        }
        /// <summary>
        /// Начало обмена для указанной таблицы
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="overwrite">Флаг перезаписи таблицы</param>
        public void BeginUploadTable(string tableName, bool overwrite)
        {
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            // At most one open upload per table name.
            TableExchangeFileCore _ec = _exchStorage.Get(tableName);
            if (_ec != null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
            _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            // Registered before preparation so that the catch can remove it. A failed Begin leaves
            // no entry, and Begin can be retried.
            _exchStorage.Add(_ec);
            try
            {
                _prepareUpdate(tableInfo, overwrite);
                _ec.BeginUpdate(overwrite);
            }
            catch
            {
                _exchStorage.Remove(tableName);
                throw;
            }
        }
        /// <summary>
        /// Выгружает в таблицу очередную порцию строк
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="rows">Порция строк</param>
        public void UploadTableRows(string tableName, RowCollection rows)
        {
            // Rows are accepted only between Begin and End for the same table name.
            TableExchangeFileCore _ec = _exchStorage.Get(tableName);
            if (_ec == null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
            try
            {
                _ec.UploadRows(rows);
            }
            catch
            {
                // A failed batch drops the upload. The caller must start over with Begin.
                _exchStorage.Remove(tableName);
                throw;
            }
        }
        /// <summary>
        /// Завершает последовательность обновления таблицы и закрывает файл обмена.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public void EndUploadTable(string tableName)
        {
            TableExchangeFileCore _ec = _exchStorage.Get(tableName);
            if (_ec == null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
            try
            {
                _ec.EndUpdate();
            }
            finally
            {
                // The entry is removed even if End fails, so the table is never left stuck as
                // started.
                _exchStorage.Remove(tableName);             
            }
        }

        /// <summary>
        /// Разрывает загрузку данных в таблицу.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public void ResetUpload(string tableName)
        {
            // No open upload for this table means nothing to reset.
            TableExchangeFileCore _ec = _exchStorage.Get(tableName);
            if (_ec == null)
                return;
            try
            {
                _ec.ResetUpdate();
            }
            finally
            {
                _exchStorage.Remove(tableName);
            }
        }
        /// <summary>
        /// Создает постраничный просмотрщик строк таблицы.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <returns></returns>
        public IDataPageRetriever GetTableDataPageRetriever(string tableName)
        {
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            // Reads the published exchange-folder file, not the local working copy.
            string fileName = GetResultFileName(tableInfo);
            LocalFileTableDataPageRetriever ret = LocalFileTableDataPageRetriever.Create(tableInfo, fileName, this.serializer); 
            return ret;
        }
        /// <summary>
        /// Загружает дельту и применяет ее к локальной базе данных.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="added">Результат сериализации таблицы добавленных строк</param>
        /// <param name="changed">Результат сериализации таблицы измененных строк</param>
        /// <param name="removedUids">Результат сериализации таблицы строк UUID'ов удаленных строк</param>
        public void ApplyChangesToTable(string tableName, RowCollection added, RowCollection changed, string[] removedUids)
        {
            // A delta is refused while a batched upload of the same table is open. Other tables
            // are unaffected.
            TableExchangeFileCore _ec = _exchStorage.Get(tableName);
            if (_ec != null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);

            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            // This core is not stored, so it never blocks later Begin calls.
            _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            try
            {
                _prepareUpdate(tableInfo, false);
                // Rows are passed through as given, with no template-field stripping.
                _ec.ApplyChanges(added, changed, removedUids);
            }
            catch
            {
                //Если по какой-нибудь причине не получилось обработать запрос, то нужно прекратить его выполнение
                _ec.ResetUpdate();
                throw;
            }
        }
        /// <summary>
        /// Отбирает список строк таблицы по признаку наличия определенного значения в определенном поле.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="value">Искомое значение</param>
        /// <returns></returns>
        public IDataPageRetriever FindTableRows(string tableName, string fieldName, object value)
        {
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            // Each search creates a fresh core. The searches do not touch the upload storage.
            TableExchangeFileCore _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            return _ec.FindTableRows(fieldName, value);
        }
        /// <summary>
        /// Отбирает одну строку таблицы по признаку наличия определенного значения в определенном поле.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="fieldName">Имя поля</param>
        /// <param name="value">Искомое значение</param>
        /// <returns></returns>
        public Row FindTableRow(string tableName, string fieldName, object value)
        {
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            TableExchangeFileCore _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            return _ec.FindTableRow(fieldName, value);
        }
        /// <summary>
        /// Очищает содержимое таблицы.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public void ClearTable(string tableName)
        {
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            TableExchangeFileCore _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            _ec.Clear();
        }
        /// <summary>
        /// Замещает список локальных таблиц таблицами текущего окружения
        /// </summary>
        /// <param name="tables">Коллекция таблиц</param>
        /// <param name="completeReplace">true - если замещаем все таблицы, иначе - только подгруженные таблицы</param>
        public void SetTables(DocumentTableCollection tables, bool completeReplace)
        {
            // Calling this creates both the local and the exchange Tables folders if they are
            // missing.
            string localTablesFolder = GetLocalTablesFolder();
            string folder = GetExchangeTablesFolder();
            // A complete replace first deletes every XML table in the exchange folder. Tables
            // missing from the collection therefore disappear, while SQL table files are kept.
            if (completeReplace)
            {
                string[] files = Directory.GetFiles(folder, "*.xml", SearchOption.TopDirectoryOnly);               
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
            foreach (DocumentTable t in tables)
            {
                // The file name is the table name plus ".xml"; for "Goods" this is "Goods.xml".
                string file = t.Name + ".xml";
                SaveAndUploadObject(t, file, localTablesFolder, folder);                                
            }
        }
        #endregion
        #region Внутренние
        /// <summary>
        /// Достает папку таблиц в рамках локальной базы данных
        /// </summary>
        /// <returns></returns>
        private string GetLocalTablesFolder()
        {
            string dataFolder = currentApp.Folders.GetConnectionDataFolder("");
            string localTablesFolder = Path.Combine(dataFolder, "Tables");
            if (!Directory.Exists(localTablesFolder))
                Directory.CreateDirectory(localTablesFolder);
            return localTablesFolder;
        }
        /// <summary>
        /// Возвращает папку таблиц в папке обмена, создавая ее при необходимости
        /// </summary>
        /// <returns></returns>
        private string GetExchangeTablesFolder()
        {
            // Uses BeginExchange to get the exchange root, then ensures a Tables folder exists
            // under it.
            string dataFolder = BeginExchange();
            string exchangeTablesFolder = Path.Combine(dataFolder, "Tables");
            if (!Directory.Exists(exchangeTablesFolder))
                Directory.CreateDirectory(exchangeTablesFolder);            
            return exchangeTablesFolder;
        }
        /// <summary>
        /// Возвращает параметры таблицы текущего окружения или null, если таблица не найдена
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public DocumentTableInfo GetDocumentTableInfo(string tableName)
        {
            return GetTableInfoByName(tableName);
        }
        /// <summary>
        /// Возвращает параметры таблицы текущего окружения или null, если таблица не найдена
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public DocumentTableInfo GetTableInfoByName(string tableName)
        {
            // Tables are looked up in the current environment, not in the exchange folder. A table
            // can be known here and still have no file yet.
            Alnotor.Warehouse.Environment env = Environment.Current;
            DocumentTableInfo info = env.Tables.FindByName(tableName);
            return info;
        }
        /// <summary>
        /// Правильно получает имя файла таблицы, в который нужно сохранять изменения из приложений
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        public string GetTableFileName(DocumentTableInfo tableInfo)
        {
            // SQL tables are written straight to the published path. XML tables are built in the
            // local folder and copied over afterwards.
            if (tableInfo.IsSQLTable)
                return this.GetResultFileName(tableInfo); //одна и та же таблица SQLite по разным путям отдается, пусть идет обновление версии по пути выдачи
            else
                return Path.Combine(GetLocalTablesFolder(), tableInfo.Name + ".xml");
        }
        /// <summary>
        /// Правильно получает имя файла таблицы, туда которого нужно выгружать результаты
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        private string GetResultFileName(DocumentTableInfo tableInfo)
        {
            // Always under the exchange Tables folder. SQL tables use the environment database
            // file name; XML tables use name plus ".xml".
            if (tableInfo.IsSQLTable)
                return Path.Combine(GetExchangeTablesFolder(), SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name));
            else
                return Path.Combine(GetExchangeTablesFolder(), tableInfo.Name + ".xml");
        }
        /// <summary>
        /// Завершает загрузку файла обновления таблицы. В конце закрывает файл
        /// </summary>
        /// <param name="table">Таблица</param>
        /// <param name="tableInfo">Параметры таблицы</param>
        /// <returns></returns>
        public void EndUpdateFile(DocumentTable table, DocumentTableInfo tableInfo)
        {
            // For SQL tables, source and destination are the same path.
            string fileName = GetTableFileName(tableInfo);
            string fileNameResult = GetResultFileName(tableInfo);
            ExchangeOps.UploadFile(fileName, fileNameResult);
        }

       /// <summary>
        /// Рекомендуется использовать процедуру работы только с SQL-таблицами. Выполняет рассериализцию объекта из файла из компоновки обмена, для внутреннего использования
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        public DocumentTable GetObject (DocumentTableInfo tableInfo)
        {
            // Only XML tables can be read whole. Their path is relative to the exchange folder.
            if (tableInfo.IsSQLTable)
                throw new Exception(MultiLang.TR.Translate("AZ6tXg-222", "Invalid use of the interface."));
            else
                return this.GetObjectFromFileFromExchangeFolder(Path.Combine("Tables", tableInfo.Name + ".xml")) as DocumentTable;
        }
        /// <summary>
        /// Сериализует объект и сохраняет его в компоновку обновления. Для внутреннего использования
        /// </summary>
        /// <param name="table">Объект таблицы</param>
        /// <param name="tableInfo">Параметры таблицы</param>
        /// <returns></returns>
        public void SaveObject(DocumentTable table, DocumentTableInfo tableInfo)
        {
            // Serializes with the storage connector's serializer. The file is written locally
            // first and published later by EndUpdateFile.
            String xmlText = ExchangeOps.SaveObjectToString(table, storageConnector.Serializer); 
            string fileName = GetTableFileName(tableInfo);
            ExchangeOps.SaveXmlContent(fileName, xmlText);
        }
        #endregion

        #region Новые методы

        public IDataPageRetriever SelectTableRows(string tableName, DocumentQuery documentQuery)
        {
            // A fresh core is created for each query, independent of any open upload.
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            TableExchangeFileCore _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            return _ec.SelectTableRows(documentQuery);
        }

        #endregion
    }
}
