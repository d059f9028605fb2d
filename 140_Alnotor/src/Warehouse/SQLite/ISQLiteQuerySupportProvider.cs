/*
 * Query support for one SQLite table: file, table name and info, record count, field lookup and
 * default select list; it is disposable.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.SQLite
{
    public interface ISQLiteQuerySupportProvider : IDisposable
    {
        int TotalRecordCount { get; }
        bool IsStorageExists { get; }
        List<SQLiteField> GetStdSelectFieldList();
        SQLiteFile File { get; }
        string TableName { get; }
        DocumentTableInfo TableInfo { get; }
        SQLiteField GetFieldByName(string fieldName);
    }
}
