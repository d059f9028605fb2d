using System;
using System.IO;
using Alnotor.DataCollection.Xml;
using System.Data.SQLite;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Exchanger bound to one table and one file. Writes go to a side file next to the table file,
    /// which is then copied over the table file when the update ends.
    /// </summary>
    [ComVisible(false)]
    public class TableDirectFileExchanger : ITableExchanger, ITableExchangeFileCoreSupport
    {
        //Имя файла таблицы, с которым будем работать напрямую
        private string _tableFileName;
        /// <summary>
        /// The only table this exchanger serves. Any other name is treated as not found.
        /// </summary>
        private DocumentTableInfo _tableInfo;
        //Функции обмена
        TableExchangeFileCore _exchCore;
        Alnotor.DataCollection.Xml.XmlSerializer _serializer;
        //Конструктор класса для объекта обмена. Принимает в качестве параметра описание текущей таблицы и файл, с которым нужно работать
        public TableDirectFileExchanger(DocumentTableInfo tableInfo, string tableFileName, XmlSerializer serializer)
        {
            _tableInfo = tableInfo;
            _tableFileName = tableFileName;
            _serializer = serializer;
        }

        #region Таблицы

        /// <summary>
        /// Returns null for any name other than the bound table. For an SQL table, GetObject throws
        /// instead of returning the table.
        /// </summary>
        public DocumentTable GetTable(string strTableName)
        {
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
            // A null table gives an empty version rather than null, so callers can compare strings
            // directly.
            DocumentTable table = GetTable(tableName);
            if (table == null)
                return string.Empty;
            else
                return table.Version;
        }
        #endregion

        #region Операции обмена
        /// <summary>
        /// Хранимый путь к файлу таблицы с именем, если пришлось открыть его в процессе загрузки файла на клиент
        /// </summary>
        String TempTableFileName
        {
            get
            {
                // Side file path. For "goods.db" this is "goods.db_direct_update".
                // GetTableFileName returns this path, so every write lands here first.
                return _tableFileName + "_direct_update";
            }
        }
        /// <summary>
        /// Возвращает параметры таблицы
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        private DocumentTableInfo GetTableInfo(string tableName)
        {
            // Null and empty names are both rejected here, before the bound-table check.
            if (String.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");

            // The name is compared with the bound table here. Any other name is treated as not
            // found.
            if (_tableInfo == null || tableName != _tableInfo.Name)
                throw new Exception(string.Format(MultiLang.TR.Translate("AZ6tYQ-223", "A table named '{0}' was not found."), tableName));
            return _tableInfo;
        }
        /// <summary>
        /// Производит подготовку файлов к загрузке
        /// </summary>
        /// <param name="tableInfo">Параметры таблицы</param>
        /// <param name="overwrite">Перезаписывать ли таблицу полностью</param>
        private void _prepareUpdate(DocumentTableInfo tableInfo, bool overwrite)
        {
            // Only an incremental update of an SQL table needs the current data. A full overwrite,
            // or an XML table, starts from nothing.
            if (!(!overwrite && tableInfo.IsSQLTable))
            {
                return;
            }
            // Seeds the side file with the current table so the delta is applied on top of the
            // existing rows. With no table file yet, the side file is simply not seeded.
            if (File.Exists(_tableFileName))
            {
                //Пока никак не проверяем его открывается или нет
                ExchangeOps.TryCopyFile(_tableFileName, TempTableFileName);
            }
        }
        /// <summary>
        /// Начало обмена для указанной таблицы
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="overwrite">Флаг перезаписи таблицы</param>
        public void BeginUploadTable(string tableName, bool overwrite)
        {
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            // Only one upload per exchanger at a time. A second Begin before End or a failure
            // throws.
            if (_exchCore  != null )
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
            // The core is stored before preparation so that the catch below can drop it. A failed
            // start leaves the exchanger ready for a new Begin.
            _exchCore = TableExchangeFileCore.CreateExchangeFileCore(tableInfo,this);
            try
            {
                _prepareUpdate(tableInfo, overwrite);
                _exchCore.BeginUpdate(overwrite);
            }
            catch
            {
                _exchCore = null;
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
            // Rows are accepted only between Begin and End.
            if (_exchCore == null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
            try
            {
                _exchCore.UploadRows(rows);
            }
            catch
            {
                // After a failed batch the upload is forgotten. The caller must call Begin again,
                // not continue with more rows.
                _exchCore = null;
                throw;
            }
        }
        /// <summary>
        /// Завершает последовательность обновления таблицы и закрывает файл обмена.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public void EndUploadTable(string tableName)
        {
            if (_exchCore == null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
            try
            {
                // The core is cleared even if End fails, so the next upload can always begin.
                _exchCore.EndUpdate();
            }
            finally
            {
                _exchCore = null;
            }
        }
        /// <summary>
        /// Попытка удалить временный файл с измененными данными, если еще не закрылся
        /// </summary>
        void _deleteTempFileName()
        {             
            // Deletion failures are swallowed because the file may still be held open. A leftover
            // side file is overwritten by the next prepare step.
            try 
            {
                if (File.Exists(TempTableFileName))
                    File.Delete(TempTableFileName);                                        
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Разрывает загрузку данных таблицы.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public void ResetUpload(string tableName)
        {
            // Calling this with no upload in progress does nothing.
            if (_exchCore == null)
                return;
            try
            {
                _exchCore.ResetUpdate();
            }
            finally
            {
                _exchCore = null;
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
            // Reads the table file itself, not the side file, so rows still being uploaded are not
            // visible.
            LocalFileTableDataPageRetriever ret = LocalFileTableDataPageRetriever.Create(tableInfo, this._tableFileName, _serializer); 
            return ret;
        }
        /// <summary>
        /// Keeps only fields known to the table schema and not read-only. Unknown or read-only
        /// fields in the delta are dropped, while the Uid and OriginalIndex are carried over.
        /// </summary>
        private Row _removeTemplatefiledsFromRow(DocumentTableInfo tableInfo, Row row)
        {
            Row ret = new Row();
            ret.InternalSetUid(row.Uid);
            ret.OriginalIndex = row.OriginalIndex;
            foreach (FieldValue fv in row.Fields)
            {
                FieldInfo fi = tableInfo.Fields.FindByFieldName(fv.FieldName);
                if (fi == null)
                {
                    continue;
                }
                if (fi.ReadOnly)
                {
                    continue;
                }
                ret.Fields.Add(fv);
            }
            return ret;
        }
        /// <summary>
        /// Builds a new collection; the caller's rows are left untouched. An empty input gives an
        /// empty collection.
        /// </summary>
        private RowCollection _removeTemplateFieldsFromCollection(DocumentTableInfo tableInfo, RowCollection rows)
        {
            RowCollection ret = new RowCollection();
            foreach (Row row in rows) ret.Add(_removeTemplatefiledsFromRow(tableInfo, row));
            return ret;
        }
        /// <summary>
        /// Загружает дельту и применяет ее к файлу таблицы.
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="added">Результат сериализации таблицы добавленных строк</param>
        /// <param name="changed">Результат сериализации таблицы измененных строк</param>
        /// <param name="removedUids">Результат сериализации таблицы строк UUID'ов удаленных строк</param>
        public void ApplyChangesToTable(string tableName, RowCollection added, RowCollection changed, string[] removedUids)
        {
            // A delta cannot be applied while a batched upload is open on this exchanger.
            if (_exchCore != null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
            DocumentTableInfo tableInfo = GetTableInfo(tableName);
            // The delta uses its own core instead of _exchCore, so it never occupies the upload
            // slot.
            TableExchangeFileCore _ec = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, this);
            try
            {
                _prepareUpdate(tableInfo, false);
                _ec.ApplyChanges(_removeTemplateFieldsFromCollection(tableInfo, added), _removeTemplateFieldsFromCollection(tableInfo,changed), removedUids);
                // The side file is removed only on success. On failure, ResetUpdate handles
                // cleanup.
                _deleteTempFileName();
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
            throw new NotSupportedException();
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
            throw new NotSupportedException();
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

        public void SetTables(DocumentTableCollection tables, bool completeReplace)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Возвращает параметры таблицы по имени или null, если это не текущая таблица
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public DocumentTableInfo GetDocumentTableInfo(string tableName)
        {
            // Same as GetTableInfoByName: null for any name except the bound table.
            return GetTableInfoByName(tableName);
        }
        /// <summary>
        /// Возвращает параметры таблицы по имени или null, если это не текущая таблица
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        public DocumentTableInfo GetTableInfoByName(string tableName)
        {
            // The comparison is exact and case-sensitive. Calling this before the table info is
            // set throws a NullReferenceException.
            if (tableName != this._tableInfo.Name)
                return null;
            else
                return this._tableInfo;
    
        }
        /// <summary>
        /// Правильно получает имя файла таблицы, туда которого нужно выгружать результаты
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        public string GetTableFileName(DocumentTableInfo tableInfo)
        {
            // Always the side file, whatever tableInfo is passed. Writes never touch the table
            // file directly.
            return TempTableFileName;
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
            // Publishes the finished side file over the real table file.
            ExchangeOps.UploadFile(fileName, _tableFileName);
        }


        #endregion
        #region Внутренние
        /// <summary>
        /// Рекомендуется использовать процедуру работы только с SQL-таблицами. Выполняет рассериализцию объекта, для внутреннего использования
        /// </summary>
        /// <param name="tableInfo"></param>
        /// <returns></returns>
        public DocumentTable GetObject (DocumentTableInfo tableInfo)
        {
            //Попытка не очень корректного ведения себя со стороны DotNet
            if (tableInfo.IsSQLTable)
                throw new Exception(MultiLang.TR.Translate("AZ6tXg-222", "Invalid use of the interface."));
            else
                return ExchangeOps.LoadObjectFromFile(this._tableFileName, _serializer) as DocumentTable;
        }
        /// <summary>
        /// Сериализует объект и сохраняет его в файл обновления. Для внутреннего использования
        /// </summary>
        /// <param name="table">Объект таблицы</param>
        /// <param name="tableInfo">Параметры таблицы</param>
        /// <returns></returns>
        public void SaveObject(DocumentTable table, DocumentTableInfo tableInfo)
        {
            // The table is written to the side file. It only reaches the table file through
            // EndUpdateFile.
            String xmlText = ExchangeOps.SaveObjectToString(table, _serializer);
            string fileName = GetTableFileName(tableInfo);
            ExchangeOps.SaveXmlContent(fileName, xmlText);
        }
        #endregion

        #region Новые методы

        public IDataPageRetriever SelectTableRows(string tableName, DocumentQuery documentQuery)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
