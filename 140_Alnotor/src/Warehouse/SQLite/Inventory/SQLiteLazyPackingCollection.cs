using System.Collections;
using System.Collections.Generic;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.SQLite.Inventory
{
    /// <summary>
    /// Represent SQLite lazy packing collection
    /// </summary>
    public class SQLiteLazyPackingCollection : PackingCollection, IEnumerable<Packing>, IEnumerable
    {
        /// <summary>
        /// Represent lazy packing collection enumerator
        /// </summary>
        private class SQLiteLazyPackingCollectionEnumerator : IEnumerator<Packing>
        {
            /// <summary>
            /// Represent SQLite lazy packing collection enumerator
            /// </summary>
            /// <param name="packings">SQLite lazy packing collection</param>
            /// <param name="count">count of packings</param>
            public SQLiteLazyPackingCollectionEnumerator(SQLiteLazyPackingCollection packings, int count)
            {
                this.packings = packings;
                this.count = count;
            }

            #region IEnumerator<Packing> Members

            public void Dispose()
            {
                packings = null;
                currentPosition = -1;
                count = 0;
            }

            /// <summary>
            /// Get current element
            /// </summary>
            public Packing Current
            {
                get
                {
                    // Before the first MoveNext or after the end, Current returns null instead of
                    // throwing.
                    if (currentPosition >= 0 && currentPosition < count)
                    {
                        // Each read of Current fetches by index again, so reading it twice at the
                        // same position costs two lookups.
                        return packings.FindByIndex(currentPosition);
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            #endregion

            #region IEnumerator Members

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                currentPosition++;
                // MoveNext never checks for changes to the collection; once the position passes
                // count, it keeps returning false.
                return currentPosition < count ? true : false;
            }

            public void Reset()
            {
                currentPosition = -1;
            }

            #endregion

            private SQLiteLazyPackingCollection packings;
            private int count;
            private int currentPosition = -1;

        }

        #region Constructors

        /// <summary>
        /// Constructor for search packing by index
        /// </summary>
        /// <param name="product">reference to main product</param>
        /// <param name="count">count of packings</param>
        /// <param name="onlyBasePackingsForSearchByIndex">If this collection used for search packing by index and in packings only with base packing id can be</param>
        /// <param name="productsManager">reference to SQLiteBaseProductsManager for search packings in db</param>
        public SQLiteLazyPackingCollection(Product product, int count, bool onlyBasePackingsForSearchByIndex, SQLiteBaseProductsManager productsManager)
        {
            this.onlyBasePackingsForSearchByIndex = onlyBasePackingsForSearchByIndex;
            Initialize(product, count, productsManager);
        }

        /// <summary>
        /// Construct for search packings by barcode
        /// </summary>
        /// <param name="product">reference to main product</param>
        /// <param name="count">count of packings</param>
        /// <param name="barcodeForSearchByIndex">barcode for search packings</param>
        /// <param name="productsManager">reference to SQLiteBaseProductsManager for search packings in db</param>
        public SQLiteLazyPackingCollection(Product product, int count, string barcodeForSearchByIndex, SQLiteBaseProductsManager productsManager)
        {
            this.barcodeForSearchByIndex = barcodeForSearchByIndex;
            Initialize(product, count, productsManager);
        }

        private void Initialize(Product product, int count, SQLiteBaseProductsManager productsManager)
        {
            Product = product;
            this.count = count;
            this.productsManager = productsManager;
            // When onlyBasePackingsForSearchByIndex is set, the key also fixes the packing id to
            // the product's base packing id, so index lookups see only base packings; otherwise
            // the packing id stays null and does not narrow the query.
            PackingKey key = new PackingKey(product.Id, onlyBasePackingsForSearchByIndex ? Product.BasePackingId : null, barcodeForSearchByIndex);
            packingPageDataRetriever = new SQLitePackingPageDataRetriever(key);
        }

        #endregion

        /// <summary>
        /// Keys for find packings
        /// </summary>
        public List<PackingKey> PackingKeys { get; private set; }

        /// <summary>
        /// Count of packings
        /// </summary>
        public override int Count
        {
            get
            {
                // A negative count passed to a constructor means "unknown" and is fetched from the
                // database once, on first read; zero or more is trusted as given.
                if (count < 0)
                {
                    count = packingPageDataRetriever.GetCount();
                }

                return count;
            }
        }

        /// <summary>
        /// Get packing by index
        /// </summary>
        /// <param name="index">index in collection</param>
        /// <returns>packing with index in collection</returns>
        public override Packing this[int index] { get { return FindByIndex(index); } }

        /// <summary>
        /// Find packing by packingId
        /// </summary>
        /// <param name="packingId">checking id</param>
        /// <param name="onlyLocal">if true then search only local products</param>
        /// <param name="inNewProductsToo">if true then search new products from NewProductBook</param>
        /// <returns>found packing or null if it not found</returns>
        public override Packing FindById(string packingId, bool onlyLocal, bool inNewProductsToo)
        {
            // find only in new products 
            if (inNewProductsToo)
            {
                Packing packingNew = FindNewById(packingId);
                if (packingNew != null)
                {
                    return packingNew;
                }
            }

            LazyInitializationLoadedPackings();
            // The cache also stores null for ids already looked up and not found, so a null hit
            // falls through to GetPacking and queries again.
            Packing packing = loadedCommonPackings[packingId];
            if (packing != null)
            {
                return packing;
            }

            // get packing
            return GetPacking(packingId);
        }

        /// <summary>
        /// Check if packings contain packing with packingId
        /// </summary>
        /// <param name="packingId">checking packing id</param>
        /// <returns>true if packrings contain packing with packingId</returns>
        public override bool Contains(string packingId)
        {
            // contain in loadedCommonPackings
            if (loadedCommonPackings != null && loadedCommonPackings.ContainsKey(packingId))
            {
                // A cached null records an earlier miss, so it answers false here without another
                // query.
                return loadedCommonPackings[packingId] != null ? true : false;
            }

            // get packing
            return GetPacking(packingId) != null;
        }

        private Packing GetPacking(string packingId)
        {
            // With more than one packing the common packing is searched; with one or none, the
            // first packing that is not fake is taken instead.
            Packing packing = Count > 1 ? productsManager.FindCommonPacking(Product.Id, packingId) : productsManager.FindFirstNotFakePacking(Product.Id, packingId);
            if (packing != null)
            {
                packing.InternalSetProduct(Product);
                LazyInitializationLoadedPackings();
                // Misses are cached as null too, so Contains can answer repeated checks for a
                // missing id from memory.
                loadedCommonPackings[packingId] = packing;
            }
            else // searching is failed
            {
                LazyInitializationLoadedPackings();
                loadedCommonPackings[packingId] = null;
            }

            return packing;
        }

        private Packing FindByIndex(int index)
        {
            Packing packing;
            // PackingKeys has a private setter that is never assigned in this class, so here it
            // stays null and lookups go through the page retriever.
            if (PackingKeys != null)
            {
                PackingKey packingKey = PackingKeys[index];
                packing = productsManager.FindPacking(packingKey.ProductId, packingKey.PackingId, packingKey.Barcode, -1);
            }
            else
            {
                packing = packingPageDataRetriever.FindPacking(index);
            }

            if (packing != null)
            {
                packing.InternalSetProduct(Product);
            }

            return packing;
        }

        private void LazyInitializationLoadedPackings()
        {
            if (loadedCommonPackings == null)
            {
                // Created only on first use, so collections that are never searched by id hold no
                // cache.
                loadedCommonPackings = new Cache<string, Packing>(15, 8);
            }
        }

        private Cache<string, Packing> loadedCommonPackings;
        private SQLiteBaseProductsManager productsManager;
        private SQLitePackingPageDataRetriever packingPageDataRetriever;
        private int count;
        private readonly bool onlyBasePackingsForSearchByIndex;
        private readonly string barcodeForSearchByIndex;
        #region IEnumerable<Packing> Members

        IEnumerator<Packing> IEnumerable<Packing>.GetEnumerator()
        {
            // Count is read once here; the enumerator walks indexes from 0 to that count even if
            // the table changes meanwhile.
            return new SQLiteLazyPackingCollectionEnumerator(this, Count);
        }

        #endregion

        #region IEnumerable Members

        public override IEnumerator<Packing> GetEnumerator()
        {
            return new SQLiteLazyPackingCollectionEnumerator(this, Count);
        }

        #endregion
    }
}
