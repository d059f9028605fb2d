namespace Alnotor.Connectivity.Marcyronia.DB
{
    using System;
    using System.IO;

    using Alnotor.Warehouse;
    using Alnotor.Warehouse.SQLite;
    using Alnotor.Marcyronia;
    using Alnotor.Marcyronia.ISMP.ISMPModel;

    /// <summary>
    /// Базовый класс для внутренней базы хранения данных
    /// </summary>
    internal abstract class BaseInternalTable : SQLiteTableCommon
    {

        protected BaseInternalTable(SQLiteTableFile sqlFile, DocumentTableInfo dti)
            : base(sqlFile, dti)
        {
        }

        protected delegate object CreateTableDelegate(SQLiteTableFile tableFiel, DocumentTableInfo documentInfo);

        protected static T Open<T>(DocumentTableInfo tableInfo, CreateTableDelegate tableCtor, ProductGroup pg) where T : SQLiteTableCommon
        {
            // A table name already registered in the shared environment is refused, so each
            // per-group table is opened here only once at a time.
            if (Alnotor.Warehouse.Environment.Instance.Tables.FindByName(tableInfo.Name) != null)
            {
                throw new InvalidOperationException("Таблица с именем " + tableInfo.Name + " уже существует в базе.");
            }

            // The file is created on first use, so a product group with no stored data still gets
            // an empty database.
            SQLiteTableFile file = new SQLiteTableFile(GetSourceFileName(pg), SQLiteFile.OpenType.ReadWrite, tableInfo);
            try
            {
                return tableCtor(file, tableInfo) as T;
            }
            catch
            {
                // If the table constructor throws, the file handle is released here because no
                // table object exists to own and dispose it.
                file.Dispose();
                throw;
            }
        }

        protected static string GetSourceFileName(string tableName)
        {
            string filename;
            // Without a running application instance the file name is used as is, relative to the
            // working directory.
            if (Main.AppInstance == null)
            {
                filename = SQLiteTableFile.GetEnvironmentTableFileName(tableName);
            }
            else
            {
                filename = Path.Combine(Main.AppInstance.Folders.MainDataFolder, SQLiteTableFile.GetEnvironmentTableFileName(tableName));
            }

            return filename;
        }

        /// <summary>
        /// Подготовка записи для вставки в базу (даты упаковываются DateTime --> ISO8601 )
        /// </summary>
        /// <param name="row">запиcь</param>
        protected void PrepareRow(Row row)
        {
            foreach (FieldValue field in row.Fields)
            {
                // Only non-null DateTime values are rewritten as ISO 8601 strings, because the
                // date columns are declared as text and are compared as strings.
                if (field.Value != null
                    && field.Value.GetType() == typeof(DateTime))
                {
                    field.Value = Utils.FormatISMPDateTime((DateTime)field.Value);
                }
            }
        }

        /// <summary>
        /// Получить имя файла сворса таблицы внутренней базы данных
        /// </summary>
        /// <param name="pg">группа продуктов</param>
        /// <returns>имя файла сврса таблицы</returns>
        public static string GetSourceFileName(ProductGroup pg)
        {
            // The code database file is named after the code table, so the order table of the same
            // group shares that file.
            return GetSourceFileName(GetTableName(pg));
        }

        /// <summary>
        /// Получить имя внутренней таблицы 
        /// </summary>
        /// <param name="pg">группа продуктов</param>
        /// <returns>имя внутренней таблицы</returns>
        public static string GetTableName(ProductGroup pg)
        {
            return CreateName("InternalCIS", pg);
        }

        /// <summary>
        /// Создание имени для внутренней таблицы
        /// </summary>
        /// <param name="table">Правильное (без грязи, валидное для создание имяни таблицы) имя таблицы</param>
        /// <param name="pg">группа товаров</param>
        /// <returns>валидное имя таблицы</returns>
        public static string CreateName(string table, ProductGroup? pg)
        {
            // A missing group or ProductGroup.none gives the bare name; any other group is
            // appended, for example "InternalCIS" becomes "InternalCIS_" followed by the enum
            // member name.
            if (pg == null || pg == ProductGroup.none)
            {
                return table;
            }

            return string.Format("{0}_{1}", table, pg.ToString());
        }
    }
}
