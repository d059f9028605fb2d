/*
 * Keeps order records for one connector in a local SQLite table keyed by OrderId, with the column
 * schema built by CreateTableInfo. Update turns an OrderDto into a row and writes it.
 * UpdateDocumentStatus and UpdateOrderHandlerStatus each change one column of the row with a given
 * OrderId. The read methods return orders that are not yet fulfilled or closed, orders whose
 * handler has not finished, or the single row for one id. A static set of the schema's column
 * names is built once and shared by every instance.
 */
using System.Data.SQLite;
using System.Text;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.Order;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using Alnotor.Platform.Metadata;
using Alnotor.Warehouse.SQLite;
using DocumentTableInfo = Alnotor.Warehouse.DocumentTableInfo;
using OrderStatus = Alnotor.Marcyronia.General.GeneralModel.OrderStatus;
using OrderType = Alnotor.Marcyronia.General.GeneralModel.OrderType;

namespace Alnotor.Connectivity.Marcyronia.Storages
{
    internal class CISRequestTable : BaseInternalTable
    {
        public const string TABLE_NAME = "InternalCISRequest";

        public static CISRequestTable Open(string connectorId)
        {
            // The constructor is private, so the base Open gets a delegate that builds the
            // instance from the file and schema it resolves for connectorId.
            return Open<CISRequestTable>(CreateTableInfo(), connectorId, delegate(SQLiteTableFile file, DocumentTableInfo info) { return new CISRequestTable(file, info); });
        }

        public void Update(OrderDto document)
        {
            // The converter is given the column names declared in CreateTableInfo.
            var row = Convertor.Instance.Convert(document, GetFieldDict());
            PrepareRow(row);
            this.AddRowWithUpdate(row, new SQLiteTableCommon.FieldInfoCache());
        }

        public void UpdateDocumentStatus(string orderid, OrderStatus status)
        {
            // The first list picks rows by OrderId and the second holds the new value. The enum's
            // name is stored, which is the same text form that GetNotEmitedDocuments compares
            // against.
            this.Update(new List<SQLiteFieldValue> { new SQLiteFieldValue("OrderId", orderid) },
                        new List<SQLiteFieldValue> { new SQLiteFieldValue("OrderStatus", status.ToString()) });
        }

        public IList<CISOrderConnectorDocument> GetNotEmitedDocuments(int totalCount)
        {
            // OrderDate is declared as STRING, so ORDER BY sorts the dates as text.
            var selectQuery = $"SELECT * FROM {TableName} WHERE OrderStatus <> '{OrderStatus.Fulfilled}' AND OrderStatus <> '{OrderStatus.Closed}' ORDER BY OrderDate DESC";
            // Zero or a negative count means no limit. For example, a count of 5 appends LIMIT 5.
            if (totalCount > 0)
                selectQuery += $" LIMIT {totalCount}";

            var t = Select(selectQuery);
            // A null result becomes an empty list, so callers never receive null from this method.
            if (t == null)
                return new List<CISOrderConnectorDocument>();

            return Convert<CISOrderConnectorDocument>(t);
        }

        public List<CISOrderConnectorDocument> GetHandlerDocuments()
        {
            // Comparisons with NULL are never true in SQLite. Rows with a NULL Handler or a NULL
            // OrderId are therefore left out along with the empty ones.
            var t = Select($"SELECT * FROM {TableName} WHERE Handler != '' AND OrderId !='' AND HandlerFinished != true");
            if (t == null)
                return new List<CISOrderConnectorDocument>();

            return Convert<CISOrderConnectorDocument>(t);
        }

        public void UpdateOrderHandlerStatus(string orderid, bool status)
        {
            // After this is set to true, the order no longer matches the filter in
            // GetHandlerDocuments.
            this.Update(new List<SQLiteFieldValue> { new SQLiteFieldValue("OrderId", orderid) },
                        new List<SQLiteFieldValue> { new SQLiteFieldValue("HandlerFinished", status) });
        }

        public CISOrderConnectorDocument GetDocumentsByOrderId(string orderId)
        {
            // Quotes are doubled, so O'1 becomes 'O''1'. A null orderId gives OrderId = '', which
            // matches only rows with an empty id.
            var selectQuery = $"SELECT * FROM {TableName} WHERE OrderId = '{orderId?.Replace("'", "''")}' ORDER BY OrderDate DESC";
            selectQuery += " LIMIT 1";

            var t = Select(selectQuery);
            // A null at any step gives null rather than an empty result, so callers must check for
            // it.
            if (t == null) return null;
            var docs = Convert<CISOrderConnectorDocument>(t);
            if (docs == null) return null;
            if (docs.Count <= 0) return null;
            return docs[0];
        }

        private CISRequestTable(SQLiteTableFile sqlFile, DocumentTableInfo dti) : base(sqlFile, dti)
        {
        }

        /// <summary>
        /// Case-insensitive and static, so every table instance shares one set of column names.
        /// </summary>
        private static HashSet<string> _fieldDict = new(StringComparer.InvariantCultureIgnoreCase);

        private static HashSet<string> GetFieldDict()
        {
            // The lock keeps two first callers from filling the set at the same time. After the
            // first fill the count is 15, so the set is never rebuilt.
            lock (_fieldDict)
            {
                if (_fieldDict.Count == 0)
                {
                    foreach (var info in CreateTableInfo().Fields)
                    {
                        _fieldDict.Add(info.FieldName);
                    }
                }

                return _fieldDict;
            }
        }

        /// <summary>
        /// Builds a new schema on each call. Both Open and GetFieldDict use it.
        /// </summary>
        private static DocumentTableInfo CreateTableInfo()
        {
            var dti = new DocumentTableInfo();
            var fields = new TableRowFieldInfoCollection();
            dti.Name = CreateName(TABLE_NAME);
            // Because OrderId is the primary key, the update methods above match at most one row.
            fields.Add(new TableRowFieldInfo("OrderId", FieldTypeCode.STRING) { Indexed = true, PrimaryKey = true });
            fields.Add(new TableRowFieldInfo("OrderDate", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("ProductGroup", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("OrderDeviceId", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("OrderStatus", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("ContactPerson", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("ReleaseMethodType", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("LabelTemplateId", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("CreateMethodType", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("ProductGtins", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("InternalId", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("INN", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("UniteGtins", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("Handler", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("HandlerFinished", FieldTypeCode.STRING));
            dti.SetFields(fields);
            return dti;
        }
    }
}
