/*
 * Serves pages of rows, and the row count, for a local table stored in a SQLite file. Each public
 * call opens the file through a short-lived TableFileHolder and builds a
 * SQLiteQueryDataPageRetriever over the table's standard select fields. It then hands the work to
 * that retriever and turns each returned value list into a Row. Nothing is kept open between
 * calls. Any exception is logged and turned into an empty page or a count of zero, so callers
 * never see a failure directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.SQLite;
namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class LocalSQLiteFileTableDataPageRetriever : LocalFileTableDataPageRetriever
    {
        /// <summary>
        /// Opens the table file lazily, read-write, on the first TableFile access and returns the
        /// same instance on later accesses. Dispose only drops the reference, so a fresh holder is
        /// needed per call.
        /// </summary>
        private class TableFileHolder : IDisposable
        {
            private SQLiteTableFile _tableFile;
            private string _tableFileName;
            private DocumentTableInfo _tableInfo;

            public TableFileHolder(DocumentTableInfo tableInfo, string tableFileName)
            {
                _tableFileName = tableFileName;
                _tableInfo = tableInfo;
            }

            public SQLiteTableFile TableFile
            {
                get
                {
                    if (_tableFile != null)
                        return _tableFile;
                    _tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(_tableFileName, _tableInfo,
                                                                              SQLiteFile.OpenType.ReadWrite);
                    return _tableFile;
                }
            }

            public void Dispose()
            {
                if (_tableFile != null)
                {
                    _tableFile = null;
                }
            }
        }

        public LocalSQLiteFileTableDataPageRetriever(DocumentTableInfo tableInfo, string fileName, XmlSerializer serializer)
            : base(tableInfo, fileName, serializer) { }

        /// <summary>
        /// Opens its own holder, separate from the one given to GetQueryRetriever, just to read the
        /// table's standard select field list.
        /// </summary>
        private List<SQLiteField> GetFields()
        {
            using (TableFileHolder tableFile = new TableFileHolder(TableInfo, TableFileName))
            {
                return tableFile.TableFile.EnvironmentTable.GetStdSelectFieldList();
            }
        }

        /// <summary>
        /// Builds a query over this table's standard fields, passing the table name and "ROWID" to
        /// the retriever, with no filter arguments and an empty parameter list. A new retriever is
        /// created on every call.
        /// </summary>
        private SQLiteQueryDataPageRetriever GetQueryRetriever(TableFileHolder fileHolder)
        {
            SQLiteQueryDataPageRetriever retriever = new SQLiteQueryDataPageRetriever(
                fileHolder.TableFile, GetFields(),
                TableInfo.Name, "ROWID", "ROWID",
                TableInfo.Name, false, null, null, new List<DocumentQueryInternalParameter>());
            return retriever;
        }

        public override object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            try
            {
                using (TableFileHolder tableFile = new TableFileHolder(TableInfo, TableFileName))
                {
                    // A result that is not a List<SQLiteFieldValue>[] makes resultConverted null.
                    // The exception that follows is caught below, logged, and turned into an empty
                    // page.
                    var resultConverted = GetQueryRetriever(tableFile).SupplyPageOfData(lowerPageBoundary, rowsPerPage) as List<SQLiteFieldValue>[];
                    Row[] resultRows = new Row[resultConverted.Length];
                    for (int i = 0; i < resultRows.Length; i++)
                    {
                        resultRows[i] = SQLiteTableCommon.GetRowFromValues(TableInfo.Name, resultConverted[i]);
                        // OriginalIndex holds the absolute position in the table, not the position
                        // in the page: with lowerPageBoundary 40, the rows get 40, 41, 42 and so
                        // on.
                        resultRows[i].OriginalIndex = lowerPageBoundary + i;
                    }
                    return resultRows;
                }
            }
            catch (Exception ex)
            {
                Log.Write("LocalSQLiteFileTableDataPageRetriever.SupplyPageOfData error", ex);
                return new object[0];
            }
        }

        public override int GetCount()
        {
            try
            {
                using (TableFileHolder tableFile = new TableFileHolder(TableInfo, TableFileName))
                {
                    return GetQueryRetriever(tableFile).GetCount();
                }
            }
            catch (Exception ex)
            {
                Log.Write("LocalSQLiteFileTableDataPageRetriever.GetCount error", ex);
                return 0;
            }
        }

        /// <summary>
        /// Nothing is held between calls, so there is nothing to release.
        /// </summary>
        public override void Dispose() {  }
    }
}
