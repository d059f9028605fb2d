using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Alnotor.Warehouse.SQLite.Queryable
{
    /// <summary>
    /// The rows of an SQLite table as a query: the table is read from its file when the query is
    /// run, and LINQ operators then work on the rows read.
    /// </summary>
    public class QueryableSQLite : IQueryable<Row>
    {
        private readonly DocumentTableInfo tableInfo;
        private readonly TableExchangeFileCoreSupport support;
        private readonly IQueryable<Row> rows;

        public QueryableSQLite(DocumentTableInfo tableInfo, TableExchangeFileCoreSupport support)
        {
            this.tableInfo = tableInfo;
            this.support = support;
            this.rows = ReadRows().AsQueryable();
        }

        private IEnumerable<Row> ReadRows()
        {
            DocumentTable table = support.GetObject(tableInfo);
            if (table == null)
                yield break;
            foreach (Row row in table.Rows)
                yield return row;
        }

        public Type ElementType
        {
            get { return typeof(Row); }
        }

        public Expression Expression
        {
            get { return rows.Expression; }
        }

        public IQueryProvider Provider
        {
            get { return rows.Provider; }
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
