/*
 * Represents a SQLite file that holds one document table. The SQLiteTableCommon for that table is
 * created lazily on the first access to EnvironmentTable and is disposed after the base file in
 * Dispose. Until it exists, the cache reset does nothing and the connection accessor returns null.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.SQLite
{
    [ComVisible(false)]
    public class SQLiteTableFile : SQLiteFile, IDisposable
    {
        DocumentTableInfo _tableInfo;
        SQLiteTableCommon _envTable;

        public static string GetEnvironmentTableFileName(string tableName)
        {
            return String.Format("Alnotor.Warehouse.Table_{0}.sqlite", tableName);
        }

        /// <summary>
        /// File names follow Alnotor.Warehouse.Table_{name}.sqlite. This method just drops as many
        /// leading characters as the prefix has, so "Alnotor.Warehouse.Table_Orders.sqlite" gives
        /// "Orders.sqlite".
        /// </summary>
        public static string RemoveEnvironmentTablePrefix(string tableFileName)
        {
            return tableFileName.Substring("Alnotor.Warehouse.Table_".Length);
        }

        public SQLiteTableFile(string fileName, OpenType openType, DocumentTableInfo tableInfo)
            : base(fileName, openType, false)
        {
            _tableInfo = tableInfo;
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
                // Created on first use with this file and the stored table info; the constructor
                // throws for non-relational tables.
                if (_envTable == null)
                    _envTable = new SQLiteTableCommon(this, _tableInfo);
                return _envTable;
            }
        }

        public DocumentTableInfo TableInfo
        {
            get { return _tableInfo; }
        }

        public bool FileExists
        {
            get
            {
                return File.Exists(FileName);
            }
        }

        public void ResetTablePrecalcCache()
        {
            if (_envTable == null)
                return;
            _envTable.ResetCachedValues();
        }

        public SQLiteCustomConnection GetCurrentConnection()
        {
			if (_envTable != null)
				return _envTable.GetCurrentConnection();
			else
				return null;
        }
    }
}
