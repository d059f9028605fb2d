using System;
#if !X86
using System.Data.SQLite;
#else
using System.Data.SQLite;
#endif

namespace Alnotor.Warehouse
{
    public class ProductBookManager : IStorageUploadManager<ProductCollection>
    {
        private BaseRuntimeContext _context;

        #region Backup

        public static void Backup(string backupFolder)
        {
            lock (asyncUploadProductsLock)
            {
                if (uploadsCount != 0)
                {
                    throw new Exception("Начата выгрузка номенклатуры другим процессом.");
                }
                ProductsBook.Backup(backupFolder);
            }
        }

        #endregion

        public ProductBookManager(BaseRuntimeContext context)
        {
            BaseContext = context;
        }

        public BaseRuntimeContext BaseContext
        {
            get { return _context; }
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("BaseContext");
                }
                _context = value;
            }
        }

        #region IStorageUploadManager<ProductCollection> Members

        private static object asyncUploadProductsLock = new object();
        private static int uploadsCount = 0;

        public void BeginUpload(string collectionName, bool overwrite, bool anyway, bool generateFullTextSearch, bool allowVersionUpdate = true)
        {
            lock (asyncUploadProductsLock)
            {
                if ((uploadsCount != 0) && (!anyway))
                {
                    throw new Exception("Порционная выгрузка номенклатуры уже начата другим запросом.");
                }
                uploadsCount++;
                ProductsBookAsync.BeginPersist(PathConfiguration.DocumentsPath, overwrite, generateFullTextSearch, false);
            }
        }

        public void EndUpload(string collectionName, bool overwriteExisting, bool generateFullTextSearch)
        {
            lock (asyncUploadProductsLock)
            {
                if (uploadsCount == 0)
                {
                    throw new Exception("Порционная выгрузка номенклатуры еще не была начата.");
                }
                uploadsCount--;
                ProductsBookAsync.EndPersist(overwriteExisting, generateFullTextSearch);
            }
        }

        public void ResetUpload(string collectionName)
        {
            lock (asyncUploadProductsLock)
            {
                if (uploadsCount > 0)
                {
                    uploadsCount--;
                }
                if (uploadsCount == 0)
                {
                    ProductsBook.FromSpecialUpload32xMode();
                }
            }
        }

        public void Upload(string collectionName, ProductCollection rows)
        {
            lock (asyncUploadProductsLock)
            {
                if (uploadsCount == 0)
                {
                    throw new Exception("Порционная выгрузка номенклатуры еще не была начата.");
                }
                if (rows == null)
                {
                    return;
                }
                if (rows.Count == 0)
                {
                    return;
                }
                ProductsBookAsync.AddProducts(rows);
            }
        }

        #endregion
    }
}
