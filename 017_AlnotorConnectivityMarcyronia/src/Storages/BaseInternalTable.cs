/*
 * Keeps one SQLite table file per connector and provides the shared helpers for opening it. The
 * table name comes from the connector id, and the file sits under the connector's main data
 * folder. Open builds a writable SQLiteTableFile and hands it to a constructor supplied by the
 * caller. PrepareRow rewrites DateTime field values as formatted strings before a row is used.
 */
#nullable enable

using Alnotor.IO.Abstractions;
using System.Diagnostics.CodeAnalysis;

using Alnotor.Warehouse;
using Alnotor.Warehouse.SQLite;
using System.Data.SQLite;
using Alnotor.Connectivity.General;
using Alnotor.Platform.Core.Files.Access;
using Alnotor.Storage.Core;

namespace Alnotor.Connectivity.Marcyronia.Storages
{
    internal abstract class BaseInternalTable : SQLiteTableCommon
    {
        /// <summary>
        /// For connector id "42" the table name is "InternalCIS_42". GetEnvironmentTableFileName
        /// turns that name into a file name, and GetFullSourceFilePath places the file in
        /// MainDataFolder.
        /// </summary>
        public static string GetSourceFilePath(string connectorId) => GetFullSourceFilePath(GetTableName(connectorId));
        public static string GetTableName(string connectorId) => $"InternalCIS_{connectorId}";

        protected delegate object CreateTableDelegate(SQLiteTableFile tableFiel, DocumentTableInfo documentInfo);

        /// <summary>
        /// Returns null when tableCtor produces an object that is not a T. If tableCtor throws, the
        /// file opened here is disposed and the exception is rethrown. On success the created table
        /// owns the file.
        /// </summary>
        protected static T? Open<T>(DocumentTableInfo tableInfo, string connectorId, CreateTableDelegate tableCtor) where T : SQLiteTableCommon
        {
            var sourcePath = GetSourceFilePath(connectorId);

            var tableFile = new SQLiteTableFile(
                    MarcyroniaConnector.Static.ServiceProvider,
                    MarcyroniaConnector.Static.VersionGenerator,
                    GetScopedGlobals(),
                    new SimpleFileAccessor(sourcePath),
                    ModelStorageOpenType.Write,
                    tableInfo,
                    
                    false,
                    MarcyroniaConnector.Static.PathConfiguration);
            
            try
            {
                return tableCtor(tableFile, tableInfo) as T;
            }
            catch
            {
                tableFile.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Each call creates a new globals instance, so tables opened separately do not share one.
        /// </summary>
        protected static IModelStorageScopedGlobals GetScopedGlobals()
        {
            return new ModelStorageScopedGlobals();
        }

        protected static string GetFullSourceFilePath(string tableName)
        {
            var environmentTableFileName = SQLiteTableFile.GetEnvironmentTableFileName(tableName);

            return Path.Combine(
                MarcyroniaConnector.Static.PathConfiguration.MainDataFolder,

                environmentTableFileName);
        }

        /// <summary>
        /// Changes the row in place. Only values whose exact runtime type is DateTime are
        /// converted, and null values are skipped. Afterwards those fields hold strings rather than
        /// DateTime values.
        /// </summary>
        protected void PrepareRow(Row row)
        {
            foreach (var fieldValue in row.Fields)
            {
                //Заполняем временную дату, т.к. она скрипт ждет не пустой строки, а какую-то дату
                
                if (fieldValue.Value != null && fieldValue.Value.GetType() == typeof(DateTime))
                    fieldValue.Value = Alnotor.Marcyronia.Utils.FormatISMPDateTime((DateTime)fieldValue.Value);

            }
        }

        protected BaseInternalTable(SQLiteTableFile sqlFile, DocumentTableInfo dti)
        :base(sqlFile, dti,  MarcyroniaConnector.Static.VersionGenerator, MarcyroniaConnector.Static.PathConfiguration)
        { }

        /// <summary>
        /// The "{0}" format returns the input unchanged.
        /// </summary>
        public static string CreateName(string table) => string.Format("{0}", table);
    }
}
