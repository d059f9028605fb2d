/*
 * Runs one batch upload of products at a time across the whole process. BeginUpload starts an
 * asynchronous persist through ProductsBookAsync and counts the upload. Upload passes each batch
 * through optional server-event processing into that persist. EndUpload or ResetUpload closes the
 * upload and lowers the count. The lock, the counter and the remembered flags are static, so every
 * instance sees the same upload state, and Backup refuses to run while an upload is open.
 */
using System;

namespace Alnotor.Warehouse
{
    public class ProductsExchangeManager : IStorageUploadManager<ProductCollection>
    {
        /// <summary>
        /// Static lock shared by all instances, guarding the counter and both remembered flags so
        /// upload steps from different managers never interleave.
        /// </summary>
        private static object _asyncUploadProductsLock = new object();
        /// <summary>
        /// Number of begun uploads not yet ended or reset. It goes above 1 only when BeginUpload is
        /// called with anyway set while an upload is already active.
        /// </summary>
        private static int _uploadsCount = 0;
        /// <summary>
        /// Overwrite and full-text flags from the latest BeginUpload, handed to the per-product
        /// uploading event in Upload.
        /// </summary>
        private static bool _lastOverwrite = false;
        private static bool _lastFullSearch = false;

        /// <summary>
        /// Copies the products book under the upload lock and throws while any upload is counted,
        /// so the copy never overlaps an asynchronous persist.
        /// </summary>
        public static void Backup(string backupFolder)
        {
            lock (_asyncUploadProductsLock)
            {
                if (_uploadsCount != 0)
                    throw new Exception("Начата выгрузка номенклатуры другим процессом.");

                ProductsBook.Backup(backupFolder);
            }
        }

        private BaseRuntimeContext _context;
        public BaseRuntimeContext BaseContext
        {
            get { return _context; }
            private set
            {
                if (value == null)
                    throw new ArgumentNullException("BaseContext");
                _context = value;
            }
        }

        public ProductsExchangeManager(BaseRuntimeContext context)
        {
            this.BaseContext = context;
        }

        #region Порционная выгрузка номенклатуры

        /// <summary>
        /// With anyway false, a second begin throws while one is active; with anyway true the
        /// counter rises again (for example from 1 to 2) and a new persist starts. The begin event
        /// fires from finally, reporting successBegin false if anything threw, and the exception
        /// still propagates.
        /// </summary>
        public void BeginUpload(string collectionName, bool overwrite, bool anyway, bool generateFullTextSearch, bool allowVersionUpdate = true)
        {
            lock (_asyncUploadProductsLock)
            {
                var successBegin = false;
                try
                {
                    if (_uploadsCount != 0 && !anyway)
                        throw new Exception("Порционная выгрузка номенклатуры уже начата другим запросом.");

                    _uploadsCount++;
                    _lastOverwrite = overwrite;
                    _lastFullSearch = generateFullTextSearch;
                    // запустить асинхронное обновление
                    ProductsBookAsync.BeginPersist(PathConfiguration.DocumentsPath, overwrite, generateFullTextSearch, false, allowVersionUpdate);
                    successBegin = true;
                }
                finally
                {
                    BaseRuntimeContext.Current.ServerEvents?.InvokeBeginProductsUploading(successBegin, overwrite, generateFullTextSearch);
                }
            }
        }

        /// <summary>
        /// The uploaded event is raised only if an upload was counted on entry. The finally block
        /// lowers the counter even when EndPersist throws: with a count of 1 and a failing
        /// EndPersist, the event reports false, the count becomes 0, and the exception propagates.
        /// </summary>
        public void EndUpload(string collectionName, bool overwriteExisting, bool generateFullTextSearch)
        {
            var successEnd = false;
            var wasStarted = _uploadsCount > 0;
            try
            {
                lock (_asyncUploadProductsLock)
                {
                    if (_uploadsCount == 0)
                        throw new Exception(LR.Get("Порционная выгрузка номенклатуры еще не была начата."));

                    ProductsBookAsync.EndPersist(overwriteExisting, generateFullTextSearch);
                    successEnd = true;
                }
            }
            finally
            {
                if (wasStarted)
                {
                    BaseRuntimeContext.Current.ServerEvents?.InvokeProductsUploaded(successEnd, overwriteExisting, generateFullTextSearch);
                }

                // This decrement runs under the lock, after EndPersist has finished or failed.
                lock (_asyncUploadProductsLock)
                {
                    if (_uploadsCount > 0)
                        _uploadsCount--;
                }
            }
        }

        /// <summary>
        /// Lowers the counter without calling EndPersist and always reports the upload as failed.
        /// When the count reaches zero, the products book is switched back out of its special
        /// upload mode; from 2 it only drops to 1 and the mode stays.
        /// </summary>
        public void ResetUpload(string collectionName)
        {
            var wasStarted = _uploadsCount > 0;
            lock (_asyncUploadProductsLock)
            {
                if (_uploadsCount > 0)
                    _uploadsCount--;

                // если это был последний, то надо перейти
                // обратно в дефолтный режим
                if (_uploadsCount == 0)
                    ProductsBook.FromSpecialUpload32xMode();
            }
            if (wasStarted)
            {
                BaseRuntimeContext.Current.ServerEvents.InvokeProductsUploaded(false, true, false);
            }
        }

        /// <summary>
        /// The caller's collection is edited in place. With a product-uploading handler registered,
        /// null entries and products for which the handler returns null are removed, and returned
        /// replacements overwrite their slot; [A, null, B] with B dropped becomes [A'].
        /// </summary>
        public void Upload(string collectionName, ProductCollection rows)
        {
            lock (_asyncUploadProductsLock)
            {
                if (_uploadsCount == 0)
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

                if (BaseRuntimeContext.Current.ServerEvents.IsExistsProductUploadingEvent())
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        Product product = rows[i];
                        if (product == null)
                        {
                            rows.RemoveAt(i);
                            // After RemoveAt the next item shifts into slot i, so stepping back
                            // keeps it from being skipped.
                            i--;
                            continue;
                        }

                        Product processedProduct = BaseRuntimeContext.Current.ServerEvents.InvokeProductUploading(rows[i], _lastOverwrite, _lastFullSearch);
                        if (processedProduct == null)
                        {
                            rows.RemoveAt(i);
                            i--;
                            continue;
                        }
                        
                        if (processedProduct != product)
                        {
                            rows[i] = processedProduct;
                        }
                    }
                }

                // Filtering may have emptied the batch, in which case nothing is handed to the
                // persist.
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
