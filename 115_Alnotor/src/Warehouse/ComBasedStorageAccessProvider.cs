/*
 * Implements the storage access provider on top of a StorageConnector by forwarding each upload
 * stage, download and lookup of the base class to the matching connector call. The connector is
 * held only through a weak reference, so every member resolves it again through the Connector
 * property. Product, cell and table uploads follow a begin, add, end sequence driven by the base
 * class. Table uploads also keep one TableAccessor for the table named at the begin step and
 * dispose it when that upload ends or is reset. Environment-based reads fetch the environment anew
 * on each call and return null when it cannot be obtained.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Provides an implementation that accesses server storage through StorageConnector objects using its API.
    /// </summary>
    [ComVisible(false)]
    public class ComBasedStorageAccessProvider : StorageAccessProviderBase, IStorageAccessProvider
    {
        /// <summary>
        /// Weak reference to the connector given to the constructor; the provider does not keep
        /// that connector alive, so once it has been collected Connector yields null.
        /// </summary>
        private WeakReference connectReference;

        /// <summary>
        /// Creates a provider using the given <see cref="StorageConnector"/>.
        /// </summary>
        /// <param name="connector"><see cref="StorageConnector"/> for accessing the server.</param>
        public ComBasedStorageAccessProvider(StorageConnector connector)
        {
            connectReference = new WeakReference(connector);
        }

        /// <summary>
        /// The provider's <see cref="StorageConnector"/>; may be <c>null</c> if the object was disconnected or not specified.
        /// </summary>
        public StorageConnector Connector {
            get
            {
                // Both checks lead to the same null result: a collected target gives null, and the
                // as cast returns the live connector otherwise.
                if (connectReference != null)
                {
                    if (connectReference.Target != null)
                    {
                        StorageConnector conn = connectReference.Target as StorageConnector;
                        return conn;
                    }
                }
                return null;
            }
        }

        /// <inheritdoc />
        public override void BeginUploadProducts(bool anyWay, bool overwriteProducts, bool fullTextSearch)
        {
            Connector.BeginUploadProducts(anyWay, overwriteProducts, fullTextSearch);
        }

        /// <inheritdoc />
        protected override void AddProductsToUpload(ProductCollection products)
        {
            Connector.UploadProducts(products);
        }
        
        /// <inheritdoc />
        protected override void EndUploadProducts()
        {
            Connector.EndUploadProducts();
            // Memory is released through the base class only after the connector has closed the
            // product upload, in the same way as the reset path below.
            ReleaseMemory();
        }

        /// <summary>
        /// Explicit interface member, reachable only through an IStorageAccessProvider reference;
        /// it discards the connector's pending product upload instead of closing it, then releases
        /// memory like the normal end step.
        /// </summary>
        void IStorageAccessProvider.ResetUploadProductsArr()
        {
            Connector.ResetUploadProducts();
            ReleaseMemory();
        }

        /// <inheritdoc />
        protected override void BeginUploadCells(string warehouseId, bool overWrite)
        {
            Connector.BeginUploadCells(warehouseId, overWrite);
        }

        /// <inheritdoc />
        protected override void AddCellsToUpload(CellCollection cells)
        {
            Connector.UploadCells(cells);
        }

        /// <inheritdoc />
        protected override void EndUploadCells()
        {
            Connector.EndUploadCells();
        }

        /// <summary>
        /// Accessor and table name of the table upload in progress; both are set by the begin step
        /// and stay set until EndUploadTable clears them.
        /// </summary>
        private TableAccessor uploadTableAccessor;
        private string uploadTableName;

        /// <summary>
        /// Returns the cached accessor when the requested name equals the cached one, otherwise
        /// asks the connector for a new accessor and caches it under that name. For example,
        /// BeginUploadTable("Orders") fetches an accessor, and the later add and end calls pass the
        /// same stored name, so they reuse it.
        /// </summary>
        private TableAccessor GetTableAccessor(string tableName)
        {
            if (uploadTableAccessor != null)
            {
                if (uploadTableName == tableName)
                {
                    return uploadTableAccessor;
                }
            }

            uploadTableName = tableName;
            uploadTableAccessor = Connector.GetTableAccessor(tableName);
            return uploadTableAccessor;
        }

        /// <inheritdoc />
        protected override void BeginUploadTable(string tableName, bool overwrite)
        {
            GetTableAccessor(tableName).BeginUpload(overwrite);
        }

        /// <inheritdoc />
        protected override void AddTableRowsToUpload(RowCollection rows)
        {
            // Relies on the table name stored by BeginUploadTable, so rows can be added only after
            // a begin step for that table.
            GetTableAccessor(uploadTableName).Upload(rows);
        }

        /// <inheritdoc />
        protected override void EndUploadTable(bool reset = false)
        {
            // A reset discards the accessor's pending upload instead of committing it. In either
            // case the finally block drops the cached name and disposes the accessor, even when
            // the end or reset call throws, so the next BeginUploadTable fetches a fresh accessor.
            try
            {
                if (!reset)
                {
                    GetTableAccessor(uploadTableName).EndUpload();
                }
                else 
                {
                    GetTableAccessor(uploadTableName).ResetUpload();
                }
            }
            finally
            {
                uploadTableName = null;
                if (uploadTableAccessor != null)
                {
                    uploadTableAccessor.Dispose();
                    uploadTableAccessor = null;
                }
            }
        }

        /// <inheritdoc />
        protected override string[] GetWarehousesIds()
        {
            // Collects the Id of each warehouse in the connector's environment; when no
            // environment is available the result is an empty array, not null.
            List<string> result = new List<string>();
            Alnotor.Warehouse.Environment environment = Connector.GetEnvironment();
            if (environment != null)
            {
                foreach (Alnotor.Warehouse.Warehouse warehouse in environment.Warehouses)
                {
                    result.Add(warehouse.Id);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Downloads the <see cref="Alnotor.Warehouse.Environment"/> from the server and returns it.
        /// </summary>
        /// <returns>The server's <see cref="Alnotor.Warehouse.Environment"/>, or <c>null</c> if it cannot be downloaded.</returns>
        public Alnotor.Warehouse.Environment GetEnvironment()
        {
            return Connector.GetEnvironment();
        }

        /// <inheritdoc />
        public override void UploadDocument(Document document)
        {
            Connector.SetDocument(document);
        }

        /// <inheritdoc />
        public override DocumentTypeCollection GetDocumentTypes()
        {
            // A separate environment fetch is made on every call, and GetTableInfos and
            // GetWarehouses follow the same pattern of passing null through when no environment
            // comes back.
            Alnotor.Warehouse.Environment env = GetEnvironment();
            if (env != null)
            {
                return env.DocumentTypes;
            }
            return null;
        }

        /// <inheritdoc />
        public override DocumentTableInfoCollection GetTableInfos()
        {
            Alnotor.Warehouse.Environment env = GetEnvironment();
            if (env != null)
            {
                return env.Tables;
            }
            return null;
        }

        /// <inheritdoc />
        public override ProductCollection GetProducts()
        {
            Alnotor.Warehouse.ProductsBook book = Connector.GetProducts();
            if (book != null)
            {
                return ProductsBook.Products;
            }
            return null;
        }

        /// <inheritdoc />
        public override PalletCollection GetPallets()
        {
            Alnotor.Warehouse.PalletsBook book = Connector.GetPallets();
            if (book == null)
                return null;
            return PalletsBook.Pallets;
        }

        /// <inheritdoc />
        public override void SetPallets(PalletCollection pallets)
        {
            Alnotor.Warehouse.PalletsBook book = new Alnotor.Warehouse.PalletsBook();
            PalletsBook.Pallets = pallets;
            Connector.SetPallets(book);
        }

        /// <summary>
        /// Uploads the given <see cref="UserCollection"/> to the server and
        /// optionally clears existing users.
        /// </summary>
        /// <param name="users">The users collection to upload.</param>
        /// <param name="overwriteAllExisting">If <c>true</c>, removes all users that already exist on the server.</param>
        public void SetUsers(UserCollection users, bool overwriteAllExisting)
        {
            Authorization authorization = Connector.GetAuthorization();
            // Users are merged by Id: with overwriteAllExisting the existing list is cleared
            // first, and otherwise an existing user with the same Id is removed before the
            // incoming one is added, so the incoming data wins.
            if (overwriteAllExisting)
                Authorization.Users.Clear();
            foreach (User user in users)
            {
                User existingUser = Authorization.Users.FindById(user.Id);
                if (existingUser != null)
                    Authorization.Users.Remove(existingUser);
                Authorization.Users.Add(user);
            }
            Connector.SetAuthorization(authorization);
        }

        /// <inheritdoc />
        public override WarehouseCollection GetWarehouses()
        {
            Alnotor.Warehouse.Environment env = GetEnvironment();
            if (env != null)
            {
                return env.Warehouses;
            }
            return null;
        }
    }
}
