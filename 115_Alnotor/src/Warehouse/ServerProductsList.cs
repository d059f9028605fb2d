/*
 * Presents a product catalogue as an IList in one of two modes, chosen by the constructor: a local
 * ProductCollection, or a server-backed view that pages rows through a StorageConnector. In server
 * mode, visible indexes run first over the server rows not marked removed, then over products
 * added through Add, then over DocumentProducts; the indexer, IndexOf, RemoveAt and Count all rely
 * on that order. Server rows come from a sliding window of up to Capacity products, with a
 * single-row dictionary and a by-Id dictionary as extra caches. Removals only hide real server
 * indexes and change nothing on the server. Lookups search local data first, then query the
 * connector and cache what it returns, showing the wait cursor during each server call.
 */
using System;
using System.Management;
using System.Collections;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class ServerProductsList : IList
    {
        StorageConnector connector;
        /// <summary>
        /// Server row count as last reported by the connector; each window load refreshes it, and
        /// Clear sets it to zero.
        /// </summary>
        int totalProducts;
        bool productsOnServer = false;
        /// <summary>
        /// Backing collection in local mode only; it stays null in server mode.
        /// </summary>
        ProductCollection products;
        /// <summary>
        /// Sliding window of server rows, where list[0] holds real index startIndex; it stays null
        /// in local mode.
        /// </summary>
        ArrayList list;
        /// <summary>
        /// Window size in server mode and also the entry limit for both dictionaries below; in
        /// local mode it keeps its default of 200.
        /// </summary>
        int capacity = 200;
        /// <summary>
        /// Extra cache of single server rows keyed by real index, filled by LoadProduct when a read
        /// falls outside the window.
        /// </summary>
        Dictionary<int, Product> indexToProduct;
        /// <summary>
        /// Products returned by server lookups, keyed by product Id; FindById consults it before
        /// any other source.
        /// </summary>
        Dictionary<string, Product> idToProduct;

        internal ServerProductsList(StorageConnector connector, int capacity)
        {
            if (connector == null)
                throw new ArgumentNullException("connector");

            productsOnServer = true;
            this.capacity = capacity;
            list = new ArrayList(capacity);
            indexToProduct = new Dictionary<int, Product>(this.capacity);
            idToProduct = new Dictionary<string, Product>(this.capacity);
            
            this.connector = connector;
            // Construction already contacts the server to learn the row count, under the wait
            // cursor.
            totalProducts = GetCount();
        }

        internal ServerProductsList(StorageConnector connector)
            : this(connector, 200)
        { }

        /// <summary>
        /// In local mode, list and the two dictionaries stay null, so this instance must never
        /// enter a server-mode branch.
        /// </summary>
        public ServerProductsList(ProductCollection products)
        {
            if (products == null)
                throw new ArgumentNullException("products");
            this.products = products;
            productsOnServer = false;
        }

        public int Capacity
        {
            get 
            {
                return capacity;
            }
        }

        public bool ProductsOnServer
        {
            get 
            {
                return productsOnServer;
            }
        }

        int GetCount()
        {
            // Unlike the other server calls in this class, this one restores the cursor that was
            // current before the call instead of resetting to the default cursor.
            System.Windows.Forms.Cursor cc = System.Windows.Forms.Cursor.Current;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                return connector.GetProductsCount();
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = cc;
            }
        }

        /// <summary>
        /// Products placed after all server and added rows; callers fill it through
        /// DocumentProducts, and IndexOf and Remove search it first.
        /// </summary>
        private ProductCollection docProducts = new ProductCollection();

        /// <summary>
        /// Real server index of list[0]; -1 means that no window has been loaded yet.
        /// </summary>
        int startIndex = -1;
        /// <summary>
        /// Counts single-row fetches since the last window load; once it reaches three, the next
        /// uncached read outside the window reloads the window instead.
        /// </summary>
        int mismatches = 0;

        /// <summary>
        /// Moves the window so that it covers the real index. It chooses between a first load, a
        /// recentring reload of a short window, a half-window shift forward or backward, and a full
        /// reload. The shift cases fetch only the missing half and reuse the overlapping half of
        /// the old window.
        /// </summary>
        void LoadProducts(int index)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                totalProducts = GetCount();

                // First load: the window simply starts at the requested index.
                if (startIndex == -1)
                {
                    ProductCollection products = connector.GetProducts(index, capacity);
                    list = new ArrayList(products);
                    startIndex = index;
                }
                else if (list.Count < capacity)
                {
                    // A window that came back short is reloaded with the index near its middle.
                    // With capacity 200 and index 350, start is 250 and rows 250 to 449 are
                    // requested; any index below 100 starts the window at 0.
                    int delta = capacity / 2;
                    int start =
                        (index >= delta)
                        ? index - delta
                        : 0;

                    ProductCollection products = connector.GetProducts(start, capacity);
                    list = new ArrayList(products);
                    startIndex = start;
                }
                else if (index > startIndex + capacity && index < startIndex + capacity + capacity / 2) // сдвиг вперед
                {
                    // The forward shift applies only when the index is strictly past the window
                    // end and less than half a window beyond it. With startIndex 200 and capacity
                    // 200 (rows 200 to 399), index 450 qualifies: rows 400 to 499 are fetched, old
                    // rows 300 to 399 move to slots 0 to 99 and the new rows fill slots 100 to
                    // 199. Index 400 itself falls through to the full reload.
                    int delta = capacity / 2;
                    int start = startIndex + delta + delta;

                    ProductCollection products = connector.GetProducts(start, capacity - delta);
                    ArrayList southList = new ArrayList(list);
                    for (int i = 0; i < delta; i++)
                    {
                        if (delta + i >= southList.Count)
                            break;
                        if (i < list.Count) list[i] = southList[delta + i];
                        else list.Add(southList[delta + i]);
                    }
                    for (int i = 0; i < products.Count; i++)
                    {
                        if (delta + i < list.Count) list[delta + i] = products[i];
                        else list.Add(products[i]);
                    }
                    // Window now starts delta rows after the old start. With capacity 200 and an
                    // old start of 200, startIndex becomes 300.
                    startIndex += delta;
                }
                else if (index < startIndex && index > startIndex - capacity / 2) // сдвиг назад
                {
                    // The backward shift applies when the index lies before the window start by
                    // less than half a window. With startIndex 300 and index 260, start is 200:
                    // rows 200 to 299 fill slots 0 to 99, old rows 300 to 399 follow, and
                    // startIndex becomes 200. With startIndex 50, start is clamped to 0, only 50
                    // rows are fetched, and the first 150 old rows follow them.
                    int delta = capacity / 2;
                    int start =
                        (startIndex >= delta)
                        ? startIndex - delta
                        : 0;

                    ProductCollection newProducts = connector.GetProducts(start, startIndex - start);
                    ArrayList northList = new ArrayList(list);
                    for (int i = 0; i < newProducts.Count; i++)
                    {
                        if (i < list.Count) list[i] = newProducts[i];
                        else list.Add(newProducts[i]);
                    }
                    for (int i = 0; i < capacity - newProducts.Count; i++)
                    {
                        if (i >= northList.Count)
                            break;
                        
                        if (newProducts.Count + i < list.Count) list[newProducts.Count + i] = northList[i];
                        else list.Add(northList[i]);
                    }
                    startIndex = start;
                }
                else
                {
                    // Any other jump reloads a whole window that starts exactly at the index.
                    ProductCollection products = connector.GetProducts(index, capacity);
                    list = new ArrayList(products);
                    startIndex = index;
                }
            }
            finally
            {
                // The cursor is reset here even when the connector call throws.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Fetches one server row into indexToProduct. At capacity, one entry is evicted first: the
        /// key that the dictionary enumerator yields first, which Dictionary does not tie to
        /// insertion order.
        /// </summary>
        void LoadProduct(int index)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Product product = connector.GetProductByIndex(index);
                if (indexToProduct.Count >= capacity)
                {
                    Dictionary<int, Product>.Enumerator firstItem = indexToProduct.GetEnumerator();
                    firstItem.MoveNext();
                    indexToProduct.Remove(firstItem.Current.Key);
                }
                indexToProduct[index] = product;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        public ProductCollection DocumentProducts
        {
            get 
            {
                return docProducts;
            }
        }

        #region IList Members

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Real server indexes hidden by removals, kept sorted so that GetRealIndex can walk them
        /// in ascending order; the values are unused nulls.
        /// </summary>
        SortedList<int, object> removedIndexes = new SortedList<int, object>();
        /// <summary>
        /// Largest removed real index, or -1 when there is none; it lets GetRealIndex skip the walk
        /// for indexes at or beyond it.
        /// </summary>
        int maxRemovedIndex = -1;

        /// <summary>
        /// Maps a visible server index to a real one by stepping over each removed real index that
        /// is not above the running result. With removed indexes {2, 5}: visible 1 stays 1, visible
        /// 2 becomes 3, visible 4 passes both and becomes 6, and visible 6, being at least 5,
        /// becomes 8 directly.
        /// </summary>
        int GetRealIndex(int index)
        {
            if (removedIndexes.Count == 0)
                return index;
            else if (index >= maxRemovedIndex)
                return index + removedIndexes.Count;
            else
            {
                foreach (int ind in removedIndexes.Keys)
                {
                    if (ind <= index)
                        index++;
                    else
                        break;
                }
                return index;
            }
        }

        /// <summary>
        /// Products added in server mode; they sit after the visible server rows and before
        /// DocumentProducts.
        /// </summary>
        ArrayList addedProducts = new ArrayList();

        object IList.this[int index]
        {
            get
            {
                // Local mode has no added region: indexes past the local collection go straight to
                // DocumentProducts.
                if (productsOnServer)
                {
                    int prodCount = totalProducts > removedIndexes.Count ? 
                        totalProducts - removedIndexes.Count : 
                        0;

                    if (index >= prodCount)
                    {
                        // Past the server rows, added products come first, then document products.
                        // IndexOf and RemoveAt use the same order.
                        if (index - prodCount < addedProducts.Count)
                            return addedProducts[index - prodCount];

                        return docProducts[index - prodCount - addedProducts.Count];
                    }

                    // From here on, the index is a real server index, compared with startIndex and
                    // used as the single-row cache key.
                    index = GetRealIndex(index);
                    
                    // Read order is: current window, first window load, single-row cache, up to
                    // three single-row fetches, then a window reload. For example, once a window
                    // is loaded, three uncached reads far outside it each fetch one row and raise
                    // mismatches to 3; a fourth reloads the window around its index and resets the
                    // count.
                    if (startIndex != -1 && index >= startIndex && index - startIndex < list.Count)
                        return list[index - startIndex];
                    else if (startIndex == -1)
                    {
                        totalProducts = GetCount();
                        LoadProducts(index);
                        return list[index - startIndex];
                    }
                    else if (indexToProduct.ContainsKey(index))
                        return indexToProduct[index];
                    else if (!indexToProduct.ContainsKey(index) && mismatches < 3)
                    {
                        LoadProduct(index);
                        mismatches++;
                        return indexToProduct[index];
                    }
                    else
                    {
                        LoadProducts(index);
                        mismatches = 0;
                        return list[index - startIndex];
                    }
                }
                else
                    return index < products.Count ? products[index] : docProducts[index - products.Count];
            }
            set
            {
                // Rows cannot be replaced by index in either mode.
                throw new NotSupportedException();
            }
        }

        public Product this[int index]
        {
            get
            {
                // Entries that are not Product objects come back as null because of the as cast.
                return (this as IList)[index] as Product;
            }
        }

        /// <summary>
        /// Records a real index as hidden and raises maxRemovedIndex when needed; marking the same
        /// index twice only overwrites the same SortedList key.
        /// </summary>
        private void SetRemoved(int realIndex)
        {
            if (realIndex > maxRemovedIndex)
                maxRemovedIndex = realIndex;
            removedIndexes[realIndex] = null;
        }

        /// <summary>
        /// Visible indexes past the server rows are treated as positions in addedProducts: with
        /// 1000 server rows and 3 removed, visible index 999 removes addedProducts[2]. Lower
        /// indexes are hidden through their real index, and nothing is sent to the server.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (productsOnServer)
            {
                if (index >= (totalProducts - removedIndexes.Count))
                {
                    int addedIndex = index - (totalProducts - removedIndexes.Count);
                    addedProducts.RemoveAt(addedIndex);
                }
                else
                {
                    int realIndex = GetRealIndex(index);
                    SetRemoved(realIndex);
                }
            }
            else
                products.RemoveAt(index);
        }

        public void Insert(int index, object value)
        {
            // Insertion at a position is not supported in either mode; Add appends instead.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Server mode tries addedProducts first, then DocumentProducts, then the server's index
        /// for the product; a product found in none of them raises InvalidOperationException.
        /// </summary>
        public void Remove(object value)
        {
            if (productsOnServer)
            {
                if (addedProducts.Contains(value))
                {
                    addedProducts.Remove(value);
                    return;
                }
                if (docProducts.Contains(value as Product))
                {
                    docProducts.Remove(value as Product);
                    return;
                }
                // IndexOf returns a server-side real index here, so it is marked as removed
                // without passing through GetRealIndex.
                int index = IndexOf(value);
                if (index == -1)
                    throw new InvalidOperationException();
                if (productsOnServer)
                {
                    SetRemoved(index);
                }
                else
                    RemoveAt(index);
            }
            else
            {
                products.Remove(value as Product);
            }
        }

        /// <summary>
        /// In server mode, a product that is not in DocumentProducts is looked up through IndexOf,
        /// which costs a server call.
        /// </summary>
        public bool Contains(object value)
        {
            if (productsOnServer)
            {
                int index = IndexOf(value);
                return index != -1;
            }
            else
            {
                return products.Contains(value as Product);
            }
        }

        /// <summary>
        /// Server mode only sets the cached server count to zero, which hides the server rows;
        /// added products, document products and removal marks remain. Local mode empties the local
        /// collection but leaves DocumentProducts intact.
        /// </summary>
        public void Clear()
        {
            if (productsOnServer)
                totalProducts = 0;
            else
                products.Clear();
        }

        public int IndexOf(object value)
        {
            // Only Product values can be found; anything else, including null, gives -1.
            Product prod = value as Product;
            if (prod == null) return -1;

            int index = docProducts.IndexOf(prod);

            // A document product's index is placed after server and added rows, as in the
            // indexer.
            if (index != -1)
            {
                // For example, 1000 server rows with 3 removed and 2 added put document product 0
                // at visible index 999.
                if (productsOnServer)
                    return (totalProducts - removedIndexes.Count + addedProducts.Count + index);
                  
                return (products.Count + index);
            }

            if (productsOnServer)
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    return connector.GetProductIndexById(prod.Id);
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                return products.IndexOf(prod);
            }
        }

        /// <summary>
        /// Server mode appends to addedProducts and returns the position within that list rather
        /// than the visible index; local mode returns the result of the collection's own Add.
        /// </summary>
        public int Add(object value)
        {
            if (productsOnServer)
                return addedProducts.Add(value);
            else
                return products.Add(value as Product);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        #endregion

        #region ICollection Members

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Sum of the three visible regions; for example, 1000 server rows with 3 removed, 2 added
        /// and 5 document products give 1004. The server part never drops below zero.
        /// </summary>
        public int Count
        {
            get
            {
                if (productsOnServer)
                    return Math.Max(totalProducts - removedIndexes.Count, 0) + addedProducts.Count + docProducts.Count;
                else
                    return products.Count + docProducts.Count;
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Local mode hands out the local collection's own enumerator, which covers that collection
        /// only.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (productsOnServer)
                return new ServerProductsListEnumerator(this);
            else
                return products.GetEnumerator();
        }

        #endregion

        static Product unknownProduct;

        /// <summary>
        /// Lazily built placeholder shared by all instances. Its Id "*" and its Name are matched in
        /// FindById, FindByName and FindProductsByName before any real search takes place. Its
        /// single packing holds one unit and is also its base packing.
        /// </summary>
        public static Product UnknownProduct
        {
            get
            {
                if (unknownProduct != null)
                    return unknownProduct;

                unknownProduct = new Product();
                unknownProduct.Id = "*";
                unknownProduct.Marking = "";
                unknownProduct.Barcode = "";
                unknownProduct.Name = "неизвестный товар";
                Packing unknownProductPacking = new Packing();
                unknownProductPacking.Id = "шт";
                unknownProductPacking.Name = "шт";
                unknownProductPacking.UnitsQuantity = 1;
                unknownProductPacking.Barcode = "";
                unknownProduct.Packings.Add(unknownProductPacking);
                unknownProduct.BasePackingId = "шт";

                return unknownProduct;
            }
        }

        /// <summary>
        /// Appends the product unless one with the same Id is already present, and creates the
        /// collection when it is null. Callers must keep the returned reference, since it may be a
        /// new collection.
        /// </summary>
        private ProductCollection AddProductToList(ProductCollection productCollection, Product product)
        {
            if (productCollection != null)
            {
                foreach (Product p in productCollection)
                {
                    if (p.Id == product.Id)
                    {
                        return productCollection;
                    }
                }
            }
            else
            {
                productCollection = new ProductCollection();
            }
            productCollection.Add(product);
            return productCollection;
        }

        /// <summary>
        /// Server mode starts from an empty collection, so it returns an empty result rather than
        /// null when nothing matches. Matches come from the loaded window, then added products,
        /// then the server. Because results are merged by Id, a server copy of a product already
        /// found locally is left out.
        /// </summary>
        public ProductCollection FindProductsByBarcode(string barcode)
        {
            ProductCollection result = null;
            if (productsOnServer)
            {
                result = new ProductCollection();

                foreach (Product p in list)
                {
                    if (p.Barcode == barcode)
                    {
                        result = AddProductToList(result, p);
                    }
                }

                foreach (Product p in addedProducts)
                {
                    if (p.Barcode == barcode)
                    {
                        result = AddProductToList(result, p);
                    }
                }

                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    ProductCollection prods = connector.FindProductsByBarcode(barcode);
                    if (prods != null)
                    {
                        if (prods.Count > 0)
                        {
                            foreach (Product p in prods)
                            {
                                // Each server hit is cached by Id; at capacity, the first key the
                                // dictionary enumerates is removed to make room. The other lookups
                                // below repeat this step.
                                if (idToProduct.Count >= capacity)
                                {
                                    Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                                    firstItem.MoveNext();
                                    idToProduct.Remove(firstItem.Current.Key);
                                }
                                idToProduct[p.Id] = p;
                                result = AddProductToList(result, p);
                            }
                        }
                    }
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                result = products.FindByBarcode(barcode);
            }
            
            return result;
        }

        /// <summary>
        /// Server mode returns the connector's collection as it is, without window or added
        /// products; collections flagged IsRemoteProxyCollection are returned but not copied into
        /// the Id cache.
        /// </summary>
        public ProductCollection FindProductsAnyPropContainsWord(string word)
        {
            if(productsOnServer)
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    ProductCollection prods = connector.FindProductsAnyPropContainsWord(word);
                    if (prods != null && !prods.IsRemoteProxyCollection)
                    {
                        if (prods.Count > 0)
                        {
                            foreach (Product p in prods)
                            {
                                if (idToProduct.Count >= capacity)
                                {
                                    Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                                    firstItem.MoveNext();
                                    idToProduct.Remove(firstItem.Current.Key);
                                }
                                idToProduct[p.Id] = p;
                            }
                        }
                    }

                    return prods;
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                return products.FindProductsAnyPropContainsWord(word);
            }
        }

        public ProductCollection FindProductsByProp(string propName, object value)
        {
            if (productsOnServer)
            {
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    ProductCollection prods = connector.FindProductsByProp(propName, value);
                    if (prods != null && !prods.IsRemoteProxyCollection)
                    {
                        if (prods.Count > 0)
                        {
                            foreach (Product p in prods)
                            {
                                if (idToProduct.Count >= capacity)
                                {
                                    Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                                    firstItem.MoveNext();
                                    idToProduct.Remove(firstItem.Current.Key);
                                }
                                idToProduct[p.Id] = p;
                            }
                        }
                    }
                    return prods;
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                // Local mode filters the local collection through FilterDocumentsForPropName
                // instead of querying anything.
                return FilterDocumentsForPropName.FilterProductsForProp(products, propName, value);
            }            
        }

        /// <summary>
        /// Returns the first match found. A local hit is wrapped in a PackedProduct with a null
        /// second argument, while a server hit is returned as the connector built it and its
        /// product is cached by Id.
        /// </summary>
        public PackedProduct FindByBarcode(string barcode)
        {
            if (productsOnServer)
            {
                foreach (Product p in list)
                {
                    if (p.Barcode == barcode) return new PackedProduct(p, null);
                }

                foreach (Product p in addedProducts)
                {
                    if (p.Barcode == barcode) return new PackedProduct(p, null);
                }
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    PackedProduct prod = connector.GetProductByBarcode(barcode);
                    if (prod != null)
                    {
                        if (idToProduct.Count >= capacity)
                        {
                            Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                            firstItem.MoveNext();
                            idToProduct.Remove(firstItem.Current.Key);
                        }
                        idToProduct[prod.Product.Id] = prod.Product;
                        return prod;
                    }
                    return null;
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                ProductCollection prods = products.FindByBarcode(barcode);
                if (prods != null)
                {
                    if (prods.Count > 0)
                    {
                        return new PackedProduct(prods[0], null);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Unlike FindProductsByBarcode, the result starts as null, so server mode returns null
        /// when neither local data nor the server has a match.
        /// </summary>
        public ProductCollection FindProductsByMarking(string marking)
        {
            ProductCollection result = null;
            if (productsOnServer)
            {
                foreach (Product p in list)
                {
                    if (p.Marking == marking)
                    {
                        result = AddProductToList(result, p);
                    }
                }

                foreach (Product p in addedProducts)
                {
                    if (p.Marking == marking)
                    {
                        result = AddProductToList(result, p);
                    }
                }

                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    ProductCollection prods = connector.FindProductsByMarking(marking);
                    if (prods != null)
                    {
                        if (prods.Count > 0)
                        {
                            foreach (Product p in prods)
                            {
                                if (idToProduct.Count >= capacity)
                                {
                                    Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                                    firstItem.MoveNext();
                                    idToProduct.Remove(firstItem.Current.Key);
                                }
                                idToProduct[p.Id] = p;
                                result = AddProductToList(result, p);
                            }
                        }
                    }
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                result = products.FindByMarking(marking);
            }

            return result;
        }

        /// <summary>
        /// The first match wins, in the order window, added products, server; only a server hit is
        /// added to the Id cache.
        /// </summary>
        public Product FindByMarking(string marking)
        {
            if (productsOnServer)
            {
                foreach (Product p in list)
                {
                    if (p.Marking == marking) return p;
                }

                foreach (Product p in addedProducts)
                {
                    if (p.Marking == marking) return p;
                }

                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    Product prod = connector.GetProductByMarking(marking);
                    if (prod != null)
                    {
                        if (idToProduct.Count >= capacity)
                        {
                            Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                            firstItem.MoveNext();
                            idToProduct.Remove(firstItem.Current.Key);
                        }
                        idToProduct[prod.Id] = prod;
                        return prod;
                    }
                    return null;
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                ProductCollection prods = products.FindByMarking(marking);
                if (prods != null)
                {
                    if (prods.Count > 0)
                    {
                        return prods[0];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The placeholder's name returns a one-item collection holding UnknownProduct without
        /// searching anywhere else.
        /// </summary>
        public ProductCollection FindProductsByName(string name)
        {
            ProductCollection result = null;
            if (name == UnknownProduct.Name)
            {
                result = AddProductToList(result, UnknownProduct);
            }
            else
            {
                if (productsOnServer)
                {
                    foreach (Product p in list)
                    {
                        if (p.Name == name)
                        {
                            result = AddProductToList(result, p);
                        }
                    }

                    foreach (Product p in addedProducts)
                    {
                        if (p.Name == name)
                        {
                            result = AddProductToList(result, p);
                        }
                    }

                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        ProductCollection prods = connector.FindProductsByName(name);
                        if (prods != null)
                        {
                            if (prods.Count > 0)
                            {
                                foreach (Product p in prods)
                                {
                                    if (idToProduct.Count >= capacity)
                                    {
                                        Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                                        firstItem.MoveNext();
                                        idToProduct.Remove(firstItem.Current.Key);
                                    }
                                    idToProduct[p.Id] = p;
                                    result = AddProductToList(result, p);
                                }
                            }
                        }
                    }
                    finally
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
                else
                {
                    result = products.FindByName(name);
                }
            }
            return result;
        }

        public Product FindByName(string name)
        {
            if (name == UnknownProduct.Name) return UnknownProduct;

            if (productsOnServer)
            {
                foreach (Product p in list)
                {
                    if (p.Name == name) return p;
                }

                foreach (Product p in addedProducts)
                {
                    if (p.Name == name) return p;
                }

                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    Product prod = connector.GetProductByName(name);
                    if (prod != null)
                    {
                        if (idToProduct.Count >= capacity)
                        {
                            Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                            firstItem.MoveNext();
                            idToProduct.Remove(firstItem.Current.Key);
                        }
                        idToProduct[prod.Id] = prod;
                        return prod;
                    }
                    return null;
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                ProductCollection prods = products.FindByName(name);
                if (prods != null)
                {
                    if (prods.Count > 0)
                    {
                        return prods[0];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The search order is the Id cache, the window, added products, then the server, which
        /// also receives the optional docId. Unlike the other lookups, the server answer is stored
        /// without a null check and keyed by the requested id, so a later call with the same id is
        /// answered from the cache.
        /// </summary>
        public Product FindById(string id, string docId = null)
        {
            if (id == UnknownProduct.Id) return UnknownProduct;

            if (productsOnServer)
            {
                if (this.idToProduct.ContainsKey(id))
                    return this.idToProduct[id];

                foreach (Product p in list)
                {
                    if (p.Id == id) return p;
                }

                foreach (Product p in addedProducts)
                {
                    if (p.Id == id) return p;
                }

                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    Product prod = connector.GetProductByIdExtended(id, docId);

                    if (idToProduct.Count >= capacity)
                    {
                        Dictionary<string, Product>.Enumerator firstItem = idToProduct.GetEnumerator();
                        firstItem.MoveNext();
                        idToProduct.Remove(firstItem.Current.Key);
                    }
                    idToProduct[id] = prod;
                    return prod;
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            else
            {
                return products.FindById(id);
            }
        }

        /// <summary>
        /// In server mode, drops pending additions and removal marks so that all server rows become
        /// visible again; DocumentProducts and the window stay as they are, and local mode is
        /// unaffected.
        /// </summary>
        public void ResetChanges()
        {
            if (productsOnServer)
            {
                addedProducts.Clear();
                removedIndexes.Clear();
                maxRemovedIndex = -1;
            }
        }

        /// <summary>
        /// Walks the list by visible index. It maps each visible index to a real server index
        /// before checking removedIndexes.
        /// </summary>
        internal class ServerProductsListEnumerator : IEnumerator
        {
            ServerProductsList list;
            /// <summary>
            /// Visible index of the current item; it is -1 before the first MoveNext.
            /// </summary>
            int currentIndex = -1;

            public ServerProductsListEnumerator(ServerProductsList list)
            {
                this.list = list;
                currentIndex = -1;
            }

            #region IEnumerator Members

            public void Reset()
            {
                this.currentIndex = -1;
            }

            public object Current
            {
                get
                {
                    // Reads through the typed indexer, so the list's paging and caches supply each
                    // item.
                    return list[currentIndex];
                }
            }

            /// <summary>
            /// Advances past every visible index whose real index is marked removed and reports
            /// false once the index reaches Count; after that, further calls return false at once.
            /// </summary>
            public bool MoveNext()
            {
                if (currentIndex >= list.Count)
                    return false;

                while (true)
                {
                    currentIndex++;
                    if (!list.removedIndexes.ContainsKey(list.GetRealIndex(currentIndex)))
                        break;
                }

                if (currentIndex >= list.Count)
                    return false;

                return true;
            }

            #endregion
        }
    }
}
