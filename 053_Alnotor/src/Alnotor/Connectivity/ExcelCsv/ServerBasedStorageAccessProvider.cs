/*
 * Connects the Excel/CSV upload machinery to the internal DataStorage. Warehouses, document types,
 * tables and products are read from the in-memory Environment and ProductsBook. Pallets,
 * environment, documents, users, cells and tables cross the storage boundary as XML strings
 * produced by one lazily created XmlSerializer. Uploads follow a begin/add/end sequence per kind
 * of data. Fields remember the overwrite flags or table name between the begin and end calls and
 * are cleared when the sequence ends or is reset.
 */
using System;
using System.Collections.Generic;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;


namespace Alnotor.Connectivity.ExcelCsv
{
    public class ServerBasedStorageAccessProvider : StorageAccessProviderBase, IStorageAccessProvider
    {
        XmlSerializer serializer;
        /// <summary>
        /// Created on first use and then reused for every serialize and deserialize call on this
        /// instance.
        /// </summary>
        XmlSerializer Serializer { get { if (serializer == null) { serializer = new XmlSerializer(); } return serializer; } }

        DataStorage dataStorage;
        public DataStorage Storage
        {
            get
            {
                // The storage is created on first access and shared by all later calls on this
                // provider.
                if (dataStorage == null)
                    dataStorage = DataStorage.CreateDataStorageForInternal();

                return dataStorage;
            }
        }

        public override WarehouseCollection GetWarehouses()
        {
            return Warehouse.Environment.Warehouses;
        }


        /// <summary>
        /// Collects the id of each loaded warehouse, or an empty array when none are loaded.
        /// </summary>
        protected override string[] GetWarehousesIds()
        {
            if (Warehouse.Environment.Warehouses != null)
            {
                List<string> result = new List<string>();
                foreach (var wh in Warehouse.Environment.Warehouses)
                {
                    result.Add(wh.Id);
                }
                return result.ToArray();
            }
            return new string[] { };
        }

        public Warehouse.Environment GetEnvironment()
        {
            // The storage hands back the environment as XML, which is deserialized here; a
            // non-Environment result makes the cast throw.
            string input = Storage.GetEnvironment(null);
            return (Warehouse.Environment)Serializer.Deserialize(input);
        }

        /// <summary>
        /// A single document is wrapped in a collection because the storage accepts serialized
        /// document collections.
        /// </summary>
        public override void UploadDocument(Document document) {
            var docs = new DocumentCollection();
            docs.Add(document);

            string input = Serializer.Serialize(docs);
            Storage.SetDocuments(input);
        }

        public override DocumentTypeCollection GetDocumentTypes()
        {
            return Warehouse.Environment.DocumentTypes;
        }

        public override DocumentTableInfoCollection GetTableInfos()
        {
            return Warehouse.Environment.Tables;
        }


        public override ProductCollection GetProducts()
        {
            return ProductsBook.Products;
        }

        public override PalletCollection GetPallets()
        {
            string input = Storage.GetPallets();
            // Returns null if the deserialized object is not a PalletCollection.
            return Serializer.Deserialize(input) as PalletCollection;
        }

        public override void SetPallets(PalletCollection pallets)
        {
            string input = Serializer.Serialize(pallets);
            Storage.SetPallets(input);
        }


        /// <summary>
        /// Merges incoming users into the stored list by Id, incoming ones replacing existing
        /// entries, and writes the whole list back.
        /// </summary>
        public void SetUsers(UserCollection users, bool overwriteAllExisting)
        {
            UserCollection result = new UserCollection();
            // Without overwrite, the current users are kept and only those with matching ids are
            // replaced; with overwrite, the stored list becomes exactly the incoming users.
            if (!overwriteAllExisting)
            {
                foreach (User u in Authorization.Users)
                    result.Add(u);
            }
            foreach (User u in users)
            {
                User user = result.FindById(u.Id);
                if (user != null)
                    result.Remove(user);

                result.Add(u);
            }
            Storage.SetUsers(Serializer.Serialize(result));
        }


        //-- Uploading cells to server

        protected override void BeginUploadCells(string warehouseId, bool overWrite) {
            Storage.BeginUploadCells(warehouseId, overWrite);
        }

        protected override void AddCellsToUpload(CellCollection cells) {

            // Each batch of cells is serialized and sent on its own between the begin and end
            // calls.
            string strCol = Serializer.Serialize(cells);
            Storage.UploadCells(strCol);
        }

        protected override void EndUploadCells() {
            Storage.EndUploadCells();
        }


        //-- Uploading products to server

        bool uploadProductsOverwrite;
        /// <summary>
        /// The flags passed to the begin call are kept here because the end call must repeat them
        /// to the storage.
        /// </summary>
        bool uploadProductsFullTextSearch;
        public override void BeginUploadProducts(bool anyWay, bool overwriteProducts, bool fullTextSearch) {
            uploadProductsOverwrite = overwriteProducts;
            uploadProductsFullTextSearch = fullTextSearch;
            Storage.BeginUploadProducts(anyWay, overwriteProducts, fullTextSearch);
        }

        protected override void AddProductsToUpload(ProductCollection products) {
            // Unlike cells, product batches are passed to the storage as objects, not as XML.
            Storage.intUploadProducts(products);
        }

        protected override void EndUploadProducts() {
            // Flags are cleared after finishing so a later upload does not inherit them.
            Storage.EndUploadProducts(uploadProductsOverwrite, uploadProductsFullTextSearch);
            uploadProductsOverwrite = false;
            uploadProductsFullTextSearch = false;
        }
        // Explicit implementation of an extra method:
        void IStorageAccessProvider.ResetUploadProductsArr() {
            // Abandons a product upload in progress and clears the remembered flags, as finishing
            // does.
            Storage.ResetUploadProducts();
            uploadProductsOverwrite = false;
            uploadProductsFullTextSearch = false;
        }


        // Uploading tables

        string uploadTableName;
        /// <summary>
        /// Rows added later are sent under this remembered table name, so the begin call must come
        /// first.
        /// </summary>
        protected override void BeginUploadTable(string tableName, bool overwrite) {
            uploadTableName = tableName;
            Storage.BeginUploadTable(tableName, overwrite);
        }

        protected override void AddTableRowsToUpload(RowCollection rows) {
            Storage.intUploadTableRows(uploadTableName, rows);
        }

        public override int TableTransactionRowsCount {
            // Fixed at 100000 for this provider.
            get { return 100000; }
        }

        /// <summary>
        /// With reset the storage discards the pending upload for the table; otherwise it finishes
        /// it. The name is cleared in both cases.
        /// </summary>
        protected override void EndUploadTable(bool reset = false) {
            if (reset)
                Storage.ResetUploadTable(uploadTableName);
            else
                Storage.EndUploadTable(uploadTableName);
            uploadTableName = null;
        }
    }
}
