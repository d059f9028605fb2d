/*
 * Keeps code records for one connector in a local SQLite table keyed by CIS. UpdateCIS converts a
 * CISInfo into a row and writes it. The two Get overloads read rows either by a set of optional
 * filters or by order. SetRecordState and SetOrderState rewrite Status for one code or for every
 * code of an order. The TruncateFullCis overloads copy CIS into FullCis, either for rows emitted
 * up to a given time or for a single code.
 */
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Platform.Metadata;
using Alnotor.Warehouse.SQLite;
using DocumentTableInfo = Alnotor.Warehouse.DocumentTableInfo;

namespace Alnotor.Connectivity.Marcyronia.Storages
{
    internal class CISTable : BaseInternalTable
    {
        public const string TABLE_NAME = "InternalCIS";

        public static CISTable Open(string connectorId)
        {
            // The constructor is private, so the base Open gets a delegate that builds the
            // instance from the file and schema it resolves for connectorId.
            return Open<CISTable>(CreateTableInfo(), connectorId, delegate(SQLiteTableFile file, DocumentTableInfo info) { return new CISTable(file, info); });
        }

        public void UpdateCIS(CISInfo cis)
        {
            // A null field set is passed here, whereas CISRequestTable passes its column names.
            var row = Convertor.Instance.Convert(cis, null);
            PrepareRow(row);
            this.AddRowWithUpdate(row, new SQLiteTableCommon.FieldInfoCache());
        }

        public IList<CISInfo> Get(string status, DateTime? fromDate, EmissionType? emissionType)
        {
            List<List<SQLiteFieldValue>> t;

            var sb = new System.Text.StringBuilder();

            // Every query from this method leaves out rows whose FullCIS is empty or NULL. Because
            // the builder already holds this condition, each later filter is joined with AND.
            sb.Append("FullCIS <> ''");

            if (emissionType != null)
            {
                if (sb.Length > 0)
                    sb.Append(" AND ");
                // The enum's name is written into the query as quoted text.
                sb.Append("EmissionType = '" + emissionType.Value + "'");
            }

            if (!string.IsNullOrEmpty(status))
            {
                if (sb.Length > 0)
                    sb.Append(" AND ");
                // For example, status A'B with no other filters gives FullCIS <> '' AND Status =
                // 'A''B'.
                sb.Append("Status = '" + status.Replace("'", "''") + "'");
            }

            if (fromDate != null)
            {
                if (sb.Length > 0)
                    sb.Append(" AND ");
                // EmissionDate is a STRING column, so >= compares text. Stored dates must use the
                // same format as FormatISMPDateTime for the comparison to order correctly.
                sb.Append("EmissionDate >= '" + Utils.FormatISMPDateTime(fromDate.Value) + "'");
            }

            if (sb.Length <= 0) t = Select($"SELECT * FROM {TableName}");
            else t = Select($"SELECT * FROM {TableName} WHERE {sb}");

            // A null result becomes an empty list, so callers never receive null from this method.
            if (t == null)
                return new List<CISInfo>();

            return Convert<CISInfo>(t);
        }

        public List<CISInfo> Get(string orderId)
        {
            // A null orderId gives OrderId = '', which matches only rows with an empty order id.
            var t = Select($"SELECT * FROM {TableName} WHERE OrderId = '{orderId?.Replace("'", "''")}'");
            if (t == null)
                return new List<CISInfo>();

            return Convert<CISInfo>(t);
        }

        private CISTable(SQLiteTableFile sqlFile, DocumentTableInfo dti) : base(sqlFile, dti)
        {
        }

        private static DocumentTableInfo CreateTableInfo()
        {
            var dti = new DocumentTableInfo();
            var fields = new TableRowFieldInfoCollection();
            dti.Name = CreateName(TABLE_NAME);
            // CIS is the primary key, so SetRecordState and the string overload of TruncateFullCis
            // touch at most one row.
            fields.Add(new TableRowFieldInfo("CIS", FieldTypeCode.STRING) { Indexed = true, PrimaryKey = true });
            fields.Add(new TableRowFieldInfo("GTIN", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("TNVedEaes", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("TNVedEaesGroup", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("ProductName", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("EmissionDate", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("OwnerInn", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("OwnerName", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("CISType", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("MarkingType", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("Status", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("EmissionType", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("OrderId", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("OrderLineId", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("FullCIS", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("PackType", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("CountChildren", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("ProductGroup", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("InternalId", FieldTypeCode.STRING) { Indexed = true });
            fields.Add(new TableRowFieldInfo("INN", FieldTypeCode.STRING));
            fields.Add(new TableRowFieldInfo("PackageType", FieldTypeCode.STRING));
            dti.SetFields(fields);
            return dti;
        }

        public int SetRecordState(object id, string state)
        {
            // SQLite identifiers are case-insensitive, so status and cis match the Status and CIS
            // columns. The state is written inline with its quotes doubled, while the id is bound
            // to the ? parameter.
            return ExecSQLWithParams($"update {TABLE_NAME} set status = '{state?.Replace("'", "''")}' where cis =?", new List<object>() { id });
        }

        public int SetOrderState(object id, string state)
        {
            // Same as SetRecordState, but it changes every code that belongs to the given order.
            return ExecSQLWithParams($"update {TABLE_NAME} set status = '{state?.Replace("'", "''")}' where OrderId =?", new List<object>() { id });
        }

        internal int TruncateFullCis(DateTime item)
        {
            // The cutoff is formatted to text and compared as text with EmissionDate, so rows at
            // or before the cutoff whose FullCis differs from CIS get FullCis reset to CIS.
            return ExecSQLWithParams("update InternalCIS set FullCis = CIS where FullCis != CIS and EmissionDate <= ?", new List<object>() { item.ToString("yyyy-MM-ddTHH:mm:ss.fffZ") });
        }

        internal int TruncateFullCis(string item)
        {
            // Unlike the date overload, this resets FullCis for one code regardless of its
            // EmissionDate.
            return ExecSQLWithParams("update InternalCIS set FullCis = CIS where cis =?", new List<object>() { item });
        }
    }
}
