using System.Collections.Generic;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// What a query on an SQLite table selects: fields, source, grouping, sorting, filter and
    /// parameters (SQLiteQueryData.GetInfo, SQLiteTableFile.AppendTableQueryParams).
    /// </summary>
    public class SQLiteQueryInfo
    {
        public List<SQLiteField> Fields { get; set; }
        public string FromStr { get; set; }
        public List<SQLiteField> GroupByFields { get; set; }
        public List<DocumentQueryInternalParameter> ParamList { get; set; }
        public List<string> SortByFields { get; set; }
        public bool SortDesc { get; set; }
        public string SortID { get; set; }
        public string SortSource { get; set; }
        public string WhereExpression { get; set; }
    }
}
