using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Exchanger over a mobile terminal. Table files are worked on in the local data folder and
    /// copied to the terminal's Tables folder.
    /// </summary>
    [ComVisible(false)]
    public class TableDeviceExchanger : DeviceExchangerBase, ITableExchanger, ITableExchangeFileCoreSupport
    {
        //Это чолес-фиаско. Получается что этот класс экземпляра меняется! Очень опасно!
        //Не ставить никогда статичной эту переменную!
        private TableExchangeFileCoreStorage _exchStorage = new TableExchangeFileCoreStorage();
        public TableDeviceExchanger(Alnotor.Infrastructure.AppInstance currentApp, StorageConnector connector)
            : base (currentApp, connector)
        {

        }
        #region Таблицы
        /// <summary>
        /// Возвращает параметры таблицы, если пытаются найти не ее, кидает исключение
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        private DocumentTableInfo GetTableInfo(string tableName)
        {
            // A null or empty name is rejected. An unknown name throws rather than returning null.
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");

            DocumentTableInfo info = this.GetTableInfoByName(tableName);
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
            // Null for unknown tables. For SQL tables, GetObject throws.
            DocumentTableInfo info = this.GetTableInfoByName(strTableName);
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
        public String GetVersion(string tableName)
        {
            // Any failure, including SQL tables and terminal access errors, is reported as an
            // empty version rather than an exception.
            try
            {
                DocumentTable table = GetTable(tableName);
                if (table == null)
                    return string.Empty;
                else
                    return table.Version;
            }
            catch
            {
                return "";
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
            // The terminal is connected even when no download follows, because the later steps
            // need the connection.
            ConnectWithTerminal();
            // Only an incremental SQL update needs the terminal's current database file.
            if (!(!overwrite && tableInfo.IsSQLTable))
                return;                        
            string localFolder = this.currentApp.Folders.GetConnectionDataFolder("");
            string terminalFolder = this.GetTerminalTablesFolder();
            //Подгружаем с терминала файл в нашу папку
            string localFileName = SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name);
            // Copies the terminal's database file into the local Tables folder, where
            // GetTableFileName will look for it.
            this.DownloadFile(Path.Combine(terminalFolder, localFileName), Path.Combine(localFolder, "Tables\\" + localFileName), true);
        }
        /// <summary>
        /// Начало обмена для указанной таблицы
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="overwrite">Флаг перезаписи таблицы</param>
        public void BeginUploadTable(string tableName, bool overwrite)
        {
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            if (tableInfo == null)
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6tYQ-223", "A table named '{0}' was not found."), tableName));
            // At most one open upload per table name.
            TableExchangeFileCore _ec = _exchStorage.Get(tableName);
            if (_ec != null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
            _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            // Registered before preparation so that a failed start can be rolled back by the
            // catch.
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
                // A failed batch drops the upload. The caller must call Begin again.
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
                // The entry is removed even when End fails.
                _exchStorage.Remove(tableName);
            }
        }
        /// <summary>
        /// Разрывает загрузку данных таблицы.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public void ResetUpload(string tableName)
        {
            // Nothing to reset if no upload is open for this table.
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
        /// Возвращает параметры таблицы текущего окружения или null, если таблица не найдена
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public DocumentTableInfo GetDocumentTableInfo(string tableName)
        {
            return GetTableInfoByName(tableName);
        }
        /// <summary>
        /// Достает папку таблиц в рамках локальной базы данных
        /// </summary>
        /// <returns></returns>
        private string GetLocalTablesFolder()
        {
            string dataFolder = this.currentApp.Folders.GetConnectionDataFolder("");
            string localTablesFolder = Path.Combine(dataFolder, "Tables");
            if (!Directory.Exists(localTablesFolder))
                Directory.CreateDirectory(localTablesFolder);
            return localTablesFolder;
        }
        /// <summary>
        /// Возвращает папку таблиц на терминале, создавая ее при необходимости
        /// </summary>
        /// <returns></returns>
        private string GetTerminalTablesFolder()
        {
            string terminalFolder = this.GetTerminalAppDataFolder();
            string terminalTablesFolder = Path.Combine(terminalFolder, "Tables");
            // Created on the device if missing, so every caller can rely on the folder existing.
            if (!terminal.DeviceDirectoryExists(terminalTablesFolder))
                terminal.CreateDeviceDirectory(terminalTablesFolder);
            return terminalTablesFolder;
        }
        /// <summary>
        /// Проверка загружена ли таблица данных
        /// </summary>
        /// <param name="tableName"></param>
        private void VerifyTableFile(string tableName)
        {
            // Ensures the local copy of the table file is present, checking it against the
            // terminal's file before reading.
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            string fileName = GetTableFileName(tableInfo);
            string localFileName = Path.GetFileName(fileName);
            VerifyLocalFile(Path.Combine("Tables",localFileName), false);
        }

        /// <summary>
        /// Создает постраничный просмотрщик строк таблицы.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <returns></returns>
        public IDataPageRetriever GetTableDataPageRetriever(string tableName)
        {
            // The local copy must be checked before the retriever opens it, or stale or missing
            // data could be read.
            VerifyTableFile(tableName);
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            string fileName =  GetTableFileName(tableInfo);
            LocalFileTableDataPageRetriever ret = LocalFileTableDataPageRetriever.Create(tableInfo, fileName, this.serializer);
            return ret;                      
        }
        /// <summary>
        /// Загружает дельту и применяет ее к локальной базе данных..
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="added">Результат сериализации таблицы добавленных строк</param>
        /// <param name="changed">Результат сериализации таблицы измененных строк</param>
        /// <param name="removedUids">Результат сериализации таблицы строк UUID'ов удаленных строк</param>
        public void ApplyChangesToTable(string tableName, RowCollection added, RowCollection changed, string[] removedUids)
        {
            // A delta is refused while a batched upload of the same table is open.
            TableExchangeFileCore _ec = _exchStorage.Get(tableName);
            if (_ec != null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);

            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            // This core is not stored, so it does not block a later Begin.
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
            // Each search uses a fresh core, separate from the upload storage.
            TableExchangeFileCore _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            return _ec.FindTableRows(fieldName, value);
        }
        /// <summary>
        /// Отбирает строки таблицы по запросу.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="documentQuery">Запрос</param>
        /// <returns></returns>
        public IDataPageRetriever SelectTableRows(string tableName, DocumentQuery documentQuery)
        {
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            TableExchangeFileCore _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            return _ec.SelectTableRows(documentQuery);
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
            // The terminal must be connected before its folders are enumerated or created.
            ConnectWithTerminal();
            string localTablesFolder = GetLocalTablesFolder();
            string terminalTablesFolder = GetTerminalTablesFolder();
            // A complete replace deletes every XML table on the terminal first. SQL table files
            // stay.
            if (completeReplace)
            {
                string[] files = terminal.EnumFiles(terminalTablesFolder, "xml");
                foreach (string file in files)
                {
                   terminal.DeleteDeviceFile(Path.Combine(terminalTablesFolder, file));
                }
            }
            foreach (DocumentTable t in tables)
            {
                string file = t.Name + ".xml";
                // Each table is saved locally under name plus ".xml" and then copied to the
                // terminal.
                UploadObjectToTerminal(t, file, localTablesFolder, terminalTablesFolder, false, "", false);
            }
        }        
        #endregion
        #region Внутренние
        /// <summary>
        /// Возвращает параметры таблицы текущего окружения или null, если таблица не найдена
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public DocumentTableInfo GetTableInfoByName(string tableName)
        {
            // Looked up in the current environment, not on the terminal.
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
            // The local working path. Writes land here before being copied to the terminal.
            if (tableInfo.IsSQLTable)
                return Path.Combine(GetLocalTablesFolder(), SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name));
            else
                return Path.Combine(GetLocalTablesFolder(), tableInfo.Name + ".xml");
        }
        /// <summary>
        /// Завершает загрузку файла обновления таблицы. В конце закрывает файл
        /// </summary>
        /// <param name="table">Таблица</param>
        /// <param name="tableInfo">Параметры таблицы</param>
        /// <returns></returns>
        public void EndUpdateFile(DocumentTable table, DocumentTableInfo tableInfo)
        {
            string fileName = GetTableFileName(tableInfo);

            // The terminal target mirrors the local file name inside the terminal Tables folder.
            string terminalFileName = "";
            if (tableInfo.IsSQLTable)
                terminalFileName = Path.Combine(GetTerminalTablesFolder(), SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name));
            else
                terminalFileName = Path.Combine(GetTerminalTablesFolder(), tableInfo.Name + ".xml");
            // Copies the finished local file onto the terminal.
            UploadFile(fileName, terminalFileName);
        }
        /// <summary>
        /// Рекомендуется использовать процедуру работы только с SQL-таблицами. Выполняет рассериализцию объекта, для внутреннего использования
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        public DocumentTable GetObject(DocumentTableInfo tableInfo)
        {
            //Попытка не очень корректного ведения себя со стороны DotNet
            if (tableInfo.IsSQLTable)
                throw new Exception(MultiLang.TR.Translate("AZ6tXg-222", "Invalid use of the interface."));
            else
                return GetObjectFromTerminal(tableInfo.Name + ".xml") as DocumentTable;           
        }

        /// <summary>
        /// Сериализует объект и сохраняет его в файл обновления. Для внутреннего использования
        /// </summary>
        /// <param name="table">Объект таблицы</param>
        /// <param name="tableInfo">Параметры таблицы</param>
        /// <returns></returns>
        public void SaveObject(DocumentTable table, DocumentTableInfo tableInfo)
        {  
            // Written to the local working file. It reaches the terminal only through
            // EndUpdateFile.
            string xmlText = ExchangeOps.SaveObjectToString(table, serializer);
            string fileName = GetTableFileName(tableInfo);
            ExchangeOps.SaveXmlContent(fileName, xmlText);
        }
        #endregion
    }
}
