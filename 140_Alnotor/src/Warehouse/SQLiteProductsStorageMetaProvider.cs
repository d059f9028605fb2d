/*
 * Supplies query metadata for the products database table named "Inventory", backed by an
 * SQLiteBaseProductsManager. The read-only product table is opened once, at construction, and only
 * if the database file exists then; File and Dispose work through that table. Record count and
 * storage existence are read live from the manager on each access.
 */
using Alnotor.Warehouse.SQLite;
using Alnotor.Warehouse.SQLite.Inventory;
using Alnotor.Warehouse.SQLite.Inventory.Tables;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    public class SQLiteProductsStorageMetaProvider : ISQLiteQuerySupportProvider
    {
        /// <summary>
        /// Stays null if the file was missing when the provider was built, so File is usable only
        /// when the file existed at that moment.
        /// </summary>
        private ProductTable _productTable;
        private SQLiteBaseProductsManager _productsManager;

        public SQLiteProductsStorageMetaProvider(SQLiteBaseProductsManager productsManager)
        {
            _productsManager = productsManager;
            // The file is checked once here; a file created later is not opened by this instance.
            if (productsManager.IsFileExists)
                _productTable = productsManager.CreateProductTableInternal(SQLiteFile.OpenType.ReadOnly);
        }

        public int TotalRecordCount
        {
            get { return _productsManager.ProductCount; }
        }

        public bool IsStorageExists
        {
            get { return _productsManager.IsFileExists; }
        }

        public SQLiteFile File
        {
            get { return _productTable.File; }
        }

        public string TableName
        {
            get { return "Inventory"; }
        }

        public DocumentTableInfo TableInfo
        {
            // Comes from ProductTable's static description, so it is available even when no file
            // exists.
            get { return ProductTable.GetTableInfo(); }
        }

        /// <summary>
        /// Setting the field to null turns a second call into a no-op.
        /// </summary>
        public void Dispose()
        {
            if (_productTable != null)
                _productTable.Dispose();
            _productTable = null;
        }

        /// <summary>
        /// Текущеий запрос дополнительных полей не имеет в мобильной базе
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public SQLiteField GetFieldByName(string fieldName)
        {
            // Returns null for every name, so no mapped extra field is offered for queries.
            return null;
        }

        /// <summary>
        /// Принудительно отдаем список из запрошенных атрибутов
        /// </summary>
        /// <returns></returns>
        public List<SQLiteField> GetStdSelectFieldList()
        {
            // ничего не возвращаем, т.к. проблемы возможны только с замапленными полями
            return new List<SQLiteField>();
        }    
    }
}
