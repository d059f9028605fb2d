/*
 * Serves pages and the row count of a local table kept as a serialized XML DocumentTable file. The
 * file is deserialized on first use and cached until Dispose. A missing file yields no rows.
 */
using System.IO;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.Xml;
namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class LocalXMLFileTableDataPageRetriever : LocalFileTableDataPageRetriever
    {
        private DocumentTable _table;
        /// <summary>
        /// Caches the table after the first successful load. While the file is absent this stays
        /// null and the file check repeats on every access.
        /// </summary>
        private DocumentTable TableObject
        {
            get
            {
                if (_table != null)
                    return _table;
                if (File.Exists(TableFileName))
                    _table = Serializer.DeserializeFile(TableFileName) as DocumentTable;
                return _table;
            }
        }

        public LocalXMLFileTableDataPageRetriever(DocumentTableInfo tableInfo, string fileName, XmlSerializer serializer)
            : base(tableInfo, fileName, serializer) { }

        public override object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            if (TableObject == null || lowerPageBoundary >= TableObject.Rows.Count || rowsPerPage == 0)
                return new object[0];
            // The upper bound is inclusive and clamped to the last row. With 10 rows,
            // lowerPageBoundary 8 and rowsPerPage 5: 8+5-1=12, clamped to 9, so rows 8 and 9 are
            // copied into slots 0 and 1.
            int upperBound = lowerPageBoundary + rowsPerPage - 1;
            upperBound = upperBound >= TableObject.Rows.Count ? TableObject.Rows.Count - 1 : upperBound;
            // The array always has rowsPerPage slots; slots past the last copied row stay null.
            var rows = new Row[rowsPerPage];
            for (int i = lowerPageBoundary; i <= upperBound; i++)
                rows[i - lowerPageBoundary] = TableObject.Rows[i];
            return rows;
        }

        public override int GetCount()
        {
            if (TableObject == null) return 0;
            return TableObject.Rows.Count;
        }

        /// <summary>
        /// Dropping the cache makes the next access read the file again.
        /// </summary>
        public override void Dispose()
        {
            _table = null;
        }
    }
}
