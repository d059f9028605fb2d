/*
 * Keeps the order documents for marking-code requests in a SQLite table of the internal database,
 * one table per product group, with OrderId as the key column. Open builds the table description
 * for the group and passes a constructor delegate to the base Open, which throws if a table of
 * that name is already registered and disposes the file if construction fails. Writes turn a
 * document into a row, convert DateTime values to ISO-8601 text and store it with
 * AddRowWithUpdate. Reads build SQL text, run Select and map each row back to a document through
 * Storage.Convert. The static column set is filled once from the same description that Open uses.
 */
namespace Alnotor.Connectivity.Marcyronia.DB
{
    using System;
    using System.Collections.Generic;

    using Alnotor.Warehouse;
    using Alnotor.Warehouse.SQLite;
    using Alnotor.Warehouse.SQLite.Queryable;
    using Alnotor.Marcyronia.ISMP.ISMPModel;


    using Alnotor.Marcyronia.General.GeneralModel;

    /// <summary>
    /// Таблица истории заказов на получение кодов маркировки
    /// </summary>
    internal class CISRequestTable : BaseInternalTable
    {
        /// <summary>
        /// Идентификатор внутренней таблицы заказов
        /// </summary>
        public new const string TABLE_NAME = "InternalCISRequest";

        /// <summary>
        /// Коллекция полей ифнормационной модели класса <see cref="CISOrderConnectorDocument"/>.
        /// </summary>
        private static HashSet<string> _fieldDict = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Открыть файл
        /// </summary>
        /// <param name="pg">группа продуктов</param>
        /// <returns>таблица в файле</returns>
        public static CISRequestTable Open(ProductGroup pg)
        {
            // The constructor is private, so this delegate is the only way an instance is created;
            // the base Open casts its result with "as", so the delegate must return a
            // CISRequestTable.
            return Open<CISRequestTable>(
                CreateTableInfo(pg),
                (SQLiteTableFile file, DocumentTableInfo info) => { return new CISRequestTable(file, info); },
                pg);
        }

        /// <summary>
        /// Обновить состояние документа
        /// </summary>
        /// <param name="document">документ</param>
        public void Update(CISOrderConnectorDocument document)
        {
            // The column names from CreateTableInfo, taken from the shared set, are passed to the
            // conversion along with the document.
            Row row = Convertor.Instance.Convert(document, GetFieldDict());
            // Has to run before the write so that OrderDate is stored as ISO-8601 text, which
            // matches the String type declared for that column.
            this.PrepareRow(row);
            this.AddRowWithUpdate(row, new FieldInfoCache());
        }

        /// <summary>
        /// Установить статус документа
        /// </summary>
        /// <param name="orderid">идентификатор документа (заказа)</param>
        /// <param name="status">статус</param>
        public void UpdateDocumentStatus(string orderid, OrderStatus status)
        {
            // The status is written as the enum name. The filter in GetNotEmitedDocuments compares
            // against the same form, and Storage.Convert reads it back with Enum.Parse.
            this.Update(new List<SQLiteFieldValue>() { new SQLiteFieldValue("OrderId", orderid) }
                , new List<SQLiteFieldValue>() { new SQLiteFieldValue("OrderStatus", status.ToString()) });
        }

        /// <summary>
        /// Получить заказы, которые ещё не выгружены и не закрыты
        /// </summary>
        /// <param name="totalCount">максимальное количество документов</param>
        /// <returns>коллекция заказов</returns>
        public IList<CISOrderConnectorDocument> GetNotEmitedDocuments(int totalCount)
        {                                                      
            // Both compared values are enum names, not caller input, so they are concatenated
            // without escaping. Newest orders come first.
            var query = "SELECT * FROM " + TableName + " WHERE OrderStatus <> '" + OrderStatus.EXPORTED.ToString() + "' AND OrderStatus <> '" + OrderStatus.CLOSED.ToString() + "' ORDER BY OrderDate DESC";
            // Zero or a negative count means no limit; a count of 5 appends " LIMIT 5".
            if (totalCount > 0)
            {
                query += string.Format(" LIMIT {0}", totalCount);
            }

            var res = this.Select(query);

            // A null result from Select becomes an empty list, so callers never receive null from
            // this method.
            if (res == null)
            {
                return new List<CISOrderConnectorDocument>();
            }

            return Storage.Convert<CISOrderConnectorDocument>(res);
        }

        /// <summary>
        /// Получить заказ с заданным номером
        /// </summary>
        /// <param name="orderId">идентификатор заказа</param>
        /// <returns>заказ или null</returns>
        public CISOrderConnectorDocument GetDocumentsByOrderId(string orderId)
        {
            // Single quotes are doubled, so an id of O'1 becomes 'O''1'. A null id searches for
            // the empty string.
            var query = "SELECT * FROM " + TableName + " WHERE OrderId = '" + (orderId ?? string.Empty).Replace("'", "''") + "' ORDER BY OrderDate DESC";
            // Together with the descending sort, this keeps only the newest row if more than one
            // has the same OrderId.
            query += " LIMIT 1";

            var res = this.Select(query);

            if (res == null)
            {
                return null;
            }

            var docs = Storage.Convert<CISOrderConnectorDocument>(res);
            if (docs == null)
            {
                return null;
            }

            // With no matching row the method returns null, which is its "not found" result.
            if (docs.Count <= 0)
            {
                return null;
            }

            var doc = docs[0];

            return doc;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="sqlFile">Файл для хранения данных</param>
        /// <param name="dti">Описание структуры таблицы  <see cref="DocumentTableInfo"/></param>
        private CISRequestTable(SQLiteTableFile sqlFile, DocumentTableInfo dti)
            : base(sqlFile, dti)
        {
        }

        /// <summary>
        /// Возвращает описание таблицы <see cref="DocumentTableInfo"/>;
        /// </summary>
        /// <param name="pg">группа продуктов</param>
        /// <returns>описание таблицы</returns>
        private static DocumentTableInfo CreateTableInfo(ProductGroup? pg)
        {
            DocumentTableInfo tableInfo = new DocumentTableInfo();
            // CreateName appends the product group after an underscore; for null or
            // ProductGroup.none the bare name is used.
            tableInfo.Name = CreateName(TABLE_NAME, pg);
            tableInfo.IsSQLTable = true;

            FieldInfo fi;

            // OrderId is the key index column that identifies a document in this table.
            fi = new FieldInfo("OrderId", System.TypeCode.String);
            fi.IsSQLIndex = true;
            fi.IsSQLKeyIndex = true;
            tableInfo.Fields.Add(fi);

            // Declared as String because PrepareRow stores dates as text; Storage.Convert parses
            // them back into DateTime?.
            fi = new FieldInfo("OrderDate", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            fi = new FieldInfo("OrderDeviceId", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            fi = new FieldInfo("OrderStatus", System.TypeCode.String);
            fi.IsSQLIndex = true;
            tableInfo.Fields.Add(fi);

            fi = new FieldInfo("ContractNumber", System.TypeCode.String);
            tableInfo.Fields.Add(fi);

            // Contract Date
            fi = new FieldInfo("ContractDate", System.TypeCode.String);
            tableInfo.Fields.Add(fi);

            // Production Type
            fi = new FieldInfo("ProductionType", System.TypeCode.String);
            tableInfo.Fields.Add(fi);

            // Contact Person
            fi = new FieldInfo("ContactPerson", System.TypeCode.String);
            tableInfo.Fields.Add(fi);

            // Delivery Address
            fi = new FieldInfo("DeliveryAddress", System.TypeCode.String);
            tableInfo.Fields.Add(fi);

            // шаблон этикетки
            fi = new FieldInfo("LabelTemplateId", System.TypeCode.String);
            tableInfo.Fields.Add(fi);

            // метод выпуска товаров в оборот
            fi = new FieldInfo("ReleaseMethodType", System.TypeCode.String);
            tableInfo.Fields.Add(fi);

            // коллекция GTIN 
            fi = new FieldInfo("ProductGtins", System.TypeCode.String);
            tableInfo.Fields.Add(fi);

            return tableInfo;
        }

        /// <summary>
        /// Returns the shared, case-insensitive set of column names used by Update.
        /// </summary>
        private static HashSet<string> GetFieldDict()
        {
            // The lock ensures that concurrent first calls fill the set only once.
            lock (_fieldDict)
            {
                if (_fieldDict.Count == 0)
                {
                    // A null product group is enough here, because only the field names are read
                    // and they do not depend on the group.
                    var info = CreateTableInfo(default(ProductGroup?));
                    foreach (var col in info.Fields)
                    {
                        _fieldDict.Add(col.FieldName);
                    }
                }

                return _fieldDict;
            }
        }
    }
}/* End of file CISRequestTable.cs */
