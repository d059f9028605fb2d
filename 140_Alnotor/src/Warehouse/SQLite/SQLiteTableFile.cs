/*
 * Wraps one SQLite file holding a single document table, and creates the SQLiteTableCommon for
 * that table on the first read of EnvironmentTable. That instance is then reused, reset by
 * ResetTablePrecalcCache and disposed along with the file. File names follow the
 * 'Alnotor.Warehouse.Table_<name>.sqlite' pattern, which the static helpers build and strip.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Data.Common;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor;
using System.Windows.Forms;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.SQLite
{
    [ComVisible(false)]
    public class SQLiteTableFile : SQLiteFile
    {
        private DocumentTableInfo _tableInfo;
        private SQLiteTableCommon _envTable;

        public SQLiteTableFile(string fileName, OpenType openType, DocumentTableInfo tableInfo)
            : base(fileName, openType, false)
        {
            _tableInfo = tableInfo;
        }

        public bool FileExists
        {
            get { return File.Exists(this.FileName); }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (_envTable != null)
            {
                _envTable.Dispose();
                _envTable = null;
            }
        }

        public SQLiteTableCommon EnvironmentTable
        {
            get
            {
                if (_envTable == null)
                    _envTable = new SQLiteTableCommon(this, _tableInfo);
                return _envTable;
            }
        }

        public DocumentTableInfo TableInfo { get { return _tableInfo; } }

        public static string GetEnvironmentTableFileName(string tableName)
        {
            return string.Format("Alnotor.Warehouse.Table_{0}.sqlite", tableName);
        }

        /// <summary>
        /// Strips the prefix by its length without checking that it is present; the extension
        /// stays, e.g. 'Alnotor.Warehouse.Table_Orders.sqlite' gives 'Orders.sqlite', and a name
        /// shorter than the prefix throws.
        /// </summary>
        public static string RemoveEnvironmentTablePrefix(string tableFileName)
        {
            return tableFileName.Substring("Alnotor.Warehouse.Table_".Length);
        }

        public void ResetTablePrecalcCache()
        {
            if (_envTable == null)
                return;
            _envTable.ResetCachedValues();
        }

        /// <summary>
        /// Returns null until EnvironmentTable has been read for the first time.
        /// </summary>
        public SQLiteCustomConnection GetCurrentConnection()
        {
            if (_envTable != null)
                return _envTable.GetCurrentConnection();
            return null;
        }
    }
}
