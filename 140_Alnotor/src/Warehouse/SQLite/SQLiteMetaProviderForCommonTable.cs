/*
 * Two adapters expose a table to SQLite query code through ISQLiteQuerySupportProvider. One wraps
 * an SQLiteTableCommon, which supplies its own table description. The other wraps an SQLiteTable
 * and takes the description from the caller. Both pass through field lookup, the standard select
 * list, the record count and the file, and both treat storage as existing when the table's version
 * string is non-empty. Each owns what it wraps: Dispose releases the table and then its file.
 */
using Alnotor.Platform.Metadata;
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.SQLite
{
	public class SQLiteMetaProviderForCommonTable : ISQLiteQuerySupportProvider, IDisposable
	{
		string _tableName = null;
		SQLiteTableCommon _tableCommon = null;

		public SQLiteMetaProviderForCommonTable(string tableName, SQLiteTableCommon tableCommon)
		{
			_tableName = tableName;
			_tableCommon = tableCommon;
		}

		public void Dispose()
		{
			if (_tableCommon == null)
				return;

			// The file is read before the table is disposed so it can still be released
			// afterwards.
			var file = _tableCommon.File;
			if (_tableCommon != null)
				_tableCommon.Dispose();
			if (file != null)
				file.Dispose();

			// Clearing the field makes a second Dispose return early. Other members must not be
			// used after this, since they dereference the cleared field.
			_tableCommon = null;
		}

		public SQLiteFile File
		{
			get
			{
				return _tableCommon.File;
			}
		}

		public string TableName
		{
			get
			{
				return _tableName;
			}
		}

		public DocumentTableInfo TableInfo
		{
			get
			{
				return _tableCommon.TableInfo;
			}
		}

		public int TotalRecordCount
		{
			get { return _tableCommon.Count; }
		}

		public bool IsStorageExists
		{
			get
			{
				// A non-empty version string is taken as the sign that the table has been stored.
				return !string.IsNullOrEmpty(_tableCommon.Version);
			}
		}

		public SQLiteField GetFieldByName(string fieldName)
		{
			SQLiteField field = null;
			// An unknown field name returns null instead of throwing.
			if (_tableCommon.Fields.TryGetValue(fieldName, out field))
				return field;

			return null;
		}

		public List<SQLiteField> GetStdSelectFieldList()
		{
			return _tableCommon.GetStdSelectFieldList();
		}
	}

	public class SQLiteMetaProviderForTable : ISQLiteQuerySupportProvider, IDisposable
	{
		string _tableName = null;
		SQLiteTable _table = null;
		DocumentTableInfo _tableInfo = null;

		/// <summary>
		/// The table description comes from the caller instead of from the table.
		/// </summary>
		public SQLiteMetaProviderForTable(string tableName, SQLiteTable table, DocumentTableInfo tableInfo)
		{
			_tableName = tableName;
			_table = table;
			_tableInfo = tableInfo;
		}

		public void Dispose()
		{
			if (_table == null)
				return;

			// The file is read before the table is disposed, so both can be released in that
			// order.
			var file = _table.File;
			if (_table != null)
				_table.Dispose();
			if (file != null)
				file.Dispose();

			_table = null;
		}

		public SQLiteFile File
		{
			get
			{
				return _table.File;
			}
		}

		public int TotalRecordCount
		{
			get { return _table.Count; }
		}

		public bool IsStorageExists
		{
			get
			{
				return !string.IsNullOrEmpty(_table.Version);
			}
		}

		#region ISQLiteQuerySupportProvider

		public string TableName
		{
			get
			{
				return _tableName;
			}
		}

		public DocumentTableInfo TableInfo
		{
			get
			{
				return _tableInfo;
			}
		}

		public SQLiteField GetFieldByName(string fieldName)
		{
			SQLiteField field = null;
			// An unknown field name returns null.
			if (_table.Fields.TryGetValue(fieldName, out field))
				return field;

			return null;
		}

		public List<SQLiteField> GetStdSelectFieldList()
		{
			return _table.GetStdSelectFieldList();
		}
		#endregion
	}
}
