/*
 * Keeps a process-wide cache of product collections, one per document, loaded from that document's
 * products folder under a main data directory. An entry stays until it is removed by document id
 * or the whole cache is cleared.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace Alnotor.Warehouse
{
    using Log = Alnotor.Log;

    [ComVisible(false)]
    class DocumentProductsManager
    {
        /// <summary>
        /// Keyed by document id and shared by every caller in the process.
        /// </summary>
        static Dictionary<string, ProductCollection> _docProducts = new Dictionary<string, ProductCollection>();

        public static ProductCollection GetDocumnetProductsBook(string mainDataDir, string docId)
        {
            if (string.IsNullOrEmpty(docId))
                return null;

            ProductCollection res = null;
            // A cached collection is returned without touching the disk, even if the folder has
            // changed since it was loaded.
            if (_docProducts.TryGetValue(docId, out res))
                return res;

            string productsDir = GetDocumentProductsDir(mainDataDir, docId);
            if (Directory.Exists(productsDir))
            {
                res = ProductsBook.LoadProducts(productsDir);
                // A null load result is not cached, so a later call tries loading from disk again.
                if (res != null)
                    _docProducts[docId] = res;
            }

            return res;
        }

        /// <summary>
        /// Checking first makes removing an uncached id a no-op.
        /// </summary>
        public static void RemoveProductsFromCache(string docId)
        {
            if (_docProducts.ContainsKey(docId))
                _docProducts.Remove(docId);
        }

        public static void ClearProductsCache()
        {
            _docProducts.Clear();
        }

        private static string GetDocumentProductsDir(string mainDataDir, string docId)
        {
            return Path.Combine(mainDataDir, DocumentProductsHelper.GetDocumentProductsDir(docId));
        }
    }
}
