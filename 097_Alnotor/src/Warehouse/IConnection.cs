/*
 * Declares the interfaces, all hidden from COM, through which a connection exposes an application
 * object. That object offers metadata, connection string and directory queries, creation of named
 * objects typed by the caller, and release. It also exposes value tables with columns and rows,
 * where rows are addressed by column index or name and link back to their owner, and indexed value
 * lists whose entries carry a presentation string.
 */
using System;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IValueTable
    {
        int ColumnsCount { get; }
        int Count { get; }

        void AddColumn(string strName);
        void AddColumn(string strName, Type type);
        IValueTableRow AddRow();
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IValueTableRow
    {
        IValueTable Owner { get; }

        object Get(int nColumn);
        object Get(string colName);

        void Set(int nColumn, object objValue);
        void Set(string colNAmename, object objValue);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IValueList
    {
        int Count { get; }

        void Add(object objValue, string strPresentation);

        object Get(int nIndex);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IMetadata
    {
        string Name { get; }
        string Version { get; }
        string AuthorShortInfo { get; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ISystemInfo
    {
        string AppVersion { get; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IAppDispatch
    {
        IMetadata Metadata { get; }

        string InfoBaseConnectionString();
        string IBDir();

        T NewObject<T>(string strName);
        int Release();
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IConnection
    {
        IAppDispatch AppDispatch { get; }
    }
}
