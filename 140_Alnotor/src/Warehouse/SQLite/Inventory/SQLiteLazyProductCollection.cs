/*
 * Presents a fixed number of products as an indexed, enumerable collection without holding any of
 * them. The indexer and the enumerator both turn an index into a call to the products manager's
 * FindProduct(index), so every access goes back to the manager. The count is set in the
 * constructor and never read again from the database, so it stays as given even if the products
 * change later.
 */
using System.Collections;
using System.Collections.Generic;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.SQLite.Inventory
{
    public class SQLiteLazyProductCollection : ProductCollection, IEnumerable<Product>, IEnumerable
    {
        /// <summary>
        /// Represent collection enumerator
        /// </summary>
        private class SQLiteLazyProductCollectionEnumerator : IEnumerator<Product>
        {
            /// <summary>
            /// Represent SQLite lazy product collection enumerator
            /// </summary>
            /// <param name="products">SQLite lazy product collection</param>
            /// <param name="count">count of products</param>
            public SQLiteLazyProductCollectionEnumerator(SQLiteLazyProductCollection products, int count)
            {
                this.products = products;
                // The count is copied when GetEnumerator runs, so one enumeration always runs over
                // that many positions, whatever Count later becomes.
                this.count = count;
            }

            #region IEnumerator<Product> Members

            public void Dispose()
            {
                products = null;
                // Dispose also sets count to 0, so a later read of Current returns null at once
                // and never touches the released collection reference.
                currentPosition = -1;
                count = 0;
            }

            /// <summary>
            /// Get current element
            /// </summary>
            public Product Current
            {
                get
                {
                    // Before the first MoveNext (position -1) and after the last valid position,
                    // Current yields null instead of throwing.
                    if (currentPosition >= 0 && currentPosition < count)
                    {
                        // The enumerator keeps nothing, so reading Current twice at the same
                        // position asks the manager twice.
                        return products.FindByIndex(currentPosition);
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
                // The position keeps growing on every call, even past the end. With count 3, the
                // first three calls return true and the fourth and any later call return false.
                return currentPosition < count ? true : false;
            }

            public void Reset()
            {
                currentPosition = -1;
            }

            #endregion

            private SQLiteLazyProductCollection products;
            private int count;
            private int currentPosition = -1;

        }

        private readonly SQLiteBaseProductsManager productsManager;
        /// <summary>
        /// This value is never refreshed; Count returns exactly the number passed to the
        /// constructor.
        /// </summary>
        private readonly int count;

        public SQLiteLazyProductCollection(int count, SQLiteBaseProductsManager productsManager)
        {
            this.count = count;
            this.productsManager = productsManager;
        }

        /// <summary>
        /// Count of products
        /// </summary>
        public override int Count { get { return count; } }

        /// <summary>
        /// Get product by index
        /// </summary>
        /// <param name="index">index in collection</param>
        /// <returns>product with index</returns>
        public override Product this[int index] { get { return FindByIndex(index); } }

        private Product FindByIndex(int index)
        {
            // Any range check or exception for a bad index comes from the manager, not from this
            // class.
            return productsManager.FindProduct(index);
        }

        #region IEnumerable<Product> Members

        IEnumerator<Product> IEnumerable<Product>.GetEnumerator()
        {
            return new SQLiteLazyProductCollectionEnumerator(this, Count);
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// This returns the same enumerator type as the generic GetEnumerator, so both forms go
        /// through FindProduct.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return new SQLiteLazyProductCollectionEnumerator(this, Count);
        }

        #endregion
    }
}
