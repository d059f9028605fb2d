/*
 * Writes a product catalogue to temporary files while products are still being added, then moves
 * the finished files into the main data folder. BeginPersist resets the shared static collection,
 * starts a background thread that opens a TriePersistCreator and serializes the book, and waits
 * until the collection's WriteObjectData signals StartedEvent. AddProducts then feeds products in.
 * Unless there is nothing to save, EndPersist may merge in the old catalogue, signals End, joins
 * the thread, finishes the creator and moves the tmp_ files over; CancelAndWait and the failure
 * paths abort the collection and undo the creator instead. PersistProducts is a separate
 * synchronous path that serializes a given collection with an offset index and builds trie and
 * lookup files from that index, while ProductCollectionAsync either keeps products in its list and
 * writes them by position or, in UnsafeWriting mode, only records their Ids and writes them from a
 * queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace Alnotor.Warehouse
{
    /// <summary> Класс ProductsBook, который сохраняет через отдельный поток. </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    [Alnotor.DataCollection.EntityBind("Alnotor.Warehouse.ProductsBookAsync")]
    [Alnotor.DataCollection.EntityType(DataCollection.EntityTypeCode.Collection)]
    public class ProductsBookAsync
    {
        [NonSerialized]
        static bool generateFullTextSearch = true;
        /// <summary>
        /// Shared between BeginPersist's writer thread and the calling threads; every failure or
        /// cancel path undoes and clears it, and EndPersist finishes it.
        /// </summary>
        [NonSerialized]
        static TriePersistCreator persCreator = null;
        /// <summary>
        /// Configured once in the static constructor and used both by the background serialization
        /// and by PersistProducts.
        /// </summary>
        [NonSerialized]
        static DataCollection.Xml.XmlSerializer _serializer;
        [NonSerialized]
		static IDictionary<object, uint> _index;
        /// <summary>
        /// Background writer started by BeginPersist; EndPersist joins it and sets it back to null,
        /// and CancelAndWait does work only while it is set.
        /// </summary>
        [NonSerialized]
        static Thread _thread;
        /// <summary>
        /// Destination folder into which ConvertTmpToReal moves the finished files.
        /// </summary>
        [NonSerialized]
        static string _strMainDataFolder = null;
        /// <summary>
        /// Folder where the writer thread and the index writers put their tmp_ files.
        /// </summary>
        [NonSerialized]
        static string _strConnectionDataFolder = null;
        
        /// <summary>
        /// Set to a new GUID string by UpdateVersion at every BeginPersist; it is written into the
        /// index file, the .ver file, the trie and the creator's Finish call.
        /// </summary>
        static string _version = "";
        
        /// <summary>
        /// One static collection serves every persist run; BeginPersist clears or rewinds it rather
        /// than replacing it.
        /// </summary>
        static ProductCollectionAsync _products = new ProductCollectionAsync();

        public static string Version
        { 
            get { return _version; }
            set { _version = value; }
        }

        public static ProductCollectionAsync Products
        { 
            get { return _products; }
        }

        /// <summary>
        /// AddProducts reads this on every call, but the collection copies it only at BeginPersist,
        /// so the collection's mode stays fixed for the whole run.
        /// </summary>
        public static bool UnsafeWriting = true;


        /// <summary>
        /// True from a successful BeginPersist until EndPersist finishes or AddProducts fails.
        /// </summary>
        public static bool Uploading { get; set; }
        private static bool Mode32X
        {
            // True in a 32-bit process, where pointers are 4 bytes; the value is passed on to the
            // TriePersistCreator.
            get { return (IntPtr.Size == 4); }
        }         

        /// <summary>
        /// Registers this assembly's types plus the aliases "ProductsBook" and "StringCollection"
        /// with the serializer before any method uses it.
        /// </summary>
        static ProductsBookAsync()
		{
            _serializer = new DataCollection.Xml.XmlSerializer();
            _serializer.TypeProvider.AddAssembly(typeof(ProductsBookAsync).Assembly);
            _serializer.TypeProvider.Add(typeof(ProductsBookAsync), "ProductsBook", true);
            _serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
		}
        
        /// <summary> Обновляет версию ассортимента </summary>
        public static void UpdateVersion()
        {
            // Each call yields a different value, so every persist run stamps its files with its
            // own version.
            _version = Guid.NewGuid().ToString();
        }      
        
        /// <summary> Открывает ассортимент для асинхронного сохранения по указанному пути </summary>
        /// <param name="strMainDataFolder">Основной путь к ассортименту</param>
        /// <param name="strConnectionDataFolder">Дополнительный путь к ассортименту</param>
		/// <param name="generateFullTextSearch">Сохранять полнотекстовый поиск</param>
		/// <param name="fRestart">fRestart - перезапуск перезагрузки товаров (с Index=0)</param>
		public static void BeginPersist(string strMainDataFolder, string strConnectionDataFolder, bool generateFullTextSearch, bool fRestart = false)
		{
            // Stops and undoes any run still in progress before the shared state below is reset.
            CancelAndWait();
			// A normal start drops everything collected so far; a restart keeps the collected
			// products and rewinds Index to 0 so the writer serializes them again from the first
			// one. Unsafe writing keeps no products, so a restart there drops everything too.
			if (!fRestart || UnsafeWriting)
			{
				_products.Clear();
			}
			else {
				_products.Index = 0;
			}
			_products.UnsafeWriting = UnsafeWriting;
            _strMainDataFolder = strMainDataFolder;
            _strConnectionDataFolder = strConnectionDataFolder;
			UpdateVersion();

            // Holds a failure from the writer thread so that it can be rethrown here if startup
            // times out.
            Exception exception = null;
            _thread = new Thread(() =>
            {
                try
                {
                    // All output goes to tmp_ names in the connection folder; only
                    // ConvertTmpToReal gives the files their final names in the main folder.
                    string strProdsFileName = Path.Combine(_strConnectionDataFolder, "tmp_products.trie");
                    string strProdsIndxFileName = Path.Combine(_strConnectionDataFolder, "tmp_productsIndex.txt");
                    persCreator = new TriePersistCreator(strProdsFileName, strProdsIndxFileName, _serializer, generateFullTextSearch, true, Mode32X);
                    persCreator.Begin();

                    // Clears the stop signal before serialization starts, so the writer loop keeps
                    // running until End or Abort sets it again.
                    _products.Begin();

                    //serialize ProductsBook
                    string strProdsBookName = Path.Combine(_strConnectionDataFolder, "tmp_Alnotor.Warehouse.ProductsBook.xml");
                    // Serializes the type's static members into the tmp book file; the
                    // StartedEvent that BeginPersist waits for is set in the collection's
                    // WriteObjectData.
                    _serializer.Serialize(typeof(ProductsBookAsync), strProdsBookName);
                }
                catch (Exception e)
                {
                    // On failure the partial creator output is undone and the collection aborted;
                    // the exception is kept for BeginPersist to rethrow.
                    if (persCreator != null)
                    {
                        persCreator.Undo();
                        persCreator = null;
                    }
                    exception = e;                   
                    _products.Abort();
                }
             
            });
            // A background thread does not keep the process alive if a run is never ended.
            _thread.IsBackground = true;
            _thread.Name = "ProductsBookAsync";
            _thread.Start();
            // Waits up to 10 seconds for the writer to start. A failure on the thread before that
            // point leaves the event unset, so the wait runs out and the captured exception is
            // rethrown; with no captured exception a generic one is thrown.
            if (!_products.StartedEvent.WaitOne(10000, false))
            {
                if (persCreator != null)
                {
                    persCreator.Undo();
                    persCreator = null;
                }
                _products.Abort();

                if (exception != null)
                    throw exception;
                else
                    throw new Exception("ProductsBookAsync::BeginPersist failed");
            }
            // Set only once the writer is known to be running.
            Uploading = true;
        }

        /// <summary>
        /// Used before a new run and when adding fails: Abort makes the writer loop exit without
        /// draining, Join waits for the thread, and Undo discards what the creator had written.
        /// Nothing happens if no thread was started or EndPersist already cleared it.
        /// </summary>
        internal static void CancelAndWait()
        {
            if (_thread != null)
            {
                _products.Abort();
                _thread.Join();
                if (persCreator != null)
                {
                    persCreator.Undo();
                    persCreator = null;
                }
            }
        }

        /// <summary>
        /// Добавлет список товаров для асинхронного сохранения
        /// </summary>  
        public static void AddProducts(ProductCollection products)
        {
            try
            {
                var erroredProducts = new List<Product>();
                // A product with a new Id goes into the collection; a repeated Id is either fatal
                // or merged into the product already collected.
                foreach (Product product in products)
                {
                    Product erproduct;
                    if (!_products.Hashes.TryGetValue(product.Id, out erproduct))
                    {
                        _products.Add(product);
                    }
                    else
                    {
                        // In UnsafeWriting mode Hashes holds null for every Id, so there is no
                        // earlier product to merge into and the whole load is cancelled by the
                        // throw below.
                        if (UnsafeWriting || erproduct == null)
                            throw new Exception(string.Format(MultiLang.TR.Translate("Amrauw-399", "Repeated unloading of the product was detected within the same unloading: Id= '{0}', Name= '{1}'\nThe download of the directory was canceled."), product.Id, product.Name));

                        Log.Write(string.Format(MultiLang.TR.Translate("AZ6sAg-210", "Repeated product unloading was detected: Id={0}, Name={1}\nthe directory will start again."), product.Id, product.Name));
                        // Each packing of the repeated product is moved onto the earlier one; a
                        // clashing packing Id gets a suffix one higher than the number of existing
                        // Ids that start with it plus an underscore. With packings P1 and P1_1
                        // present, a new P1 finds one match and becomes P1_2.
                        foreach (Packing packing in product.Packings)
                        {
                            if (erproduct.Packings.FindById(packing.Id) != null)
                            {
                                int k = 0;
                                foreach (Packing p in erproduct.Packings)
                                {
                                    if (p.Id.StartsWith(packing.Id + "_")) k++;
                                }
                                packing.Id = packing.Id + "_" + (k + 1).ToString();
                            }
                            erproduct.Packings.Add(packing);
                        }

                        erroredProducts.Add(product);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure ends the upload: the writer is aborted, its output undone, and the
                // exception goes on to the caller.
                Uploading = false;
                CancelAndWait();

                throw;
            }            
        }


        /// <summary>
        /// Закрывает ассортимент после асинхронного сохранения
        /// </summary>
        /// <param name="overwriteExisting">Перезаписывать продукт с таким же Id?</param>
        public static void EndPersist(ProductsBook productsBook, bool overwriteExisting, bool fullTextSearch)
        {
            try
            {
                // With nothing uploaded or marked for removal and existing data kept, the run is
                // discarded: the writer is aborted and joined, the creator undone and the tmp_
                // files deleted, leaving the main folder untouched; the finally block still clears
                // Uploading and the thread.
                if (!overwriteExisting && !_products.HasChanges)
                {
                    //Если не перезаписывают, то и сохранять тут ничего не надо
                    _products.Abort();
                    _thread.Join();
                    if (persCreator != null)
                    {
                        persCreator.Undo();
                        persCreator = null;
                    }

                    RemoveTmpFiles(_strConnectionDataFolder, "tmp_");
                    return;
                }


                //Если не перезаписывают, то из основного witems/trie добавляем в временные данные
                if (!overwriteExisting)
                {
                    // Without overwrite, products of the current catalogue are appended unless
                    // their Id was uploaded in this run, so uploaded products replace older ones
                    // with the same Id and the rest are kept. The in-memory book is used when it
                    // has products, otherwise every product the trie wrapper returns by position.
                    if (productsBook != null && productsBook.Products.Count > 0)
                    {
                        foreach (Product product in productsBook.Products)
                        {
                            Product erproduct;
                            if (_products.Hashes.TryGetValue(product.Id, out erproduct))
                                continue;
                            _products.Add(product);
                        }
                    }
                    else if (ProductsBook.TrieWrapper != null)
                    {
                        //Грузим из trie, т.к. это более вероятный вариант. 
                        int c = ProductsBook.TrieWrapper.Count;
                        for (int i = 0; i < c; i++)
                        {
                            Product prod = ProductsBook.TrieWrapper.FindByIndex(i);
                            // Positions the wrapper can't resolve are skipped.
                            if (prod == null)
                                continue;

                            Product erproduct;
                            if (_products.Hashes.TryGetValue(prod.Id, out erproduct))
                                continue;
                            _products.Add(prod);
                        }
                    }
                }

                // End lets the writer drain what is left before its loop exits; the Join must come
                // before Finish so the creator is completed only after the last product is
                // written.
                _products.End();
                if (_thread != null)
                    _thread.Join();
                if (persCreator != null)
                    persCreator.Finish(_version, "");
                persCreator = null;

                // Runs last, so the main folder changes only after the whole tmp_ set was
                // produced.
                ConvertTmpToReal(_strMainDataFolder, _strConnectionDataFolder);
            }
            catch (Exception e)
            {
                Log.Write("ProductsBookAsync::EndPersist failed", e);
                throw e;
            }
            finally
            {
                // Runs on every path, including the early return, so a later BeginPersist starts
                // with no thread recorded.
                Uploading = false;
                _thread = null;
            }
        }

        /// <summary>
        /// Deletes the prefixed copy of each listed name in dir if it exists, leaving the
        /// unprefixed files in place; the list covers the update files as well as the book, trie,
        /// index and version files.
        /// </summary>
        private static void RemoveTmpFiles(string dir, string prefix = "tmp_")
        {
            string[] files = new string[]
            {
                "Alnotor.Warehouse.ProductsBook.xml",
                "products.trie", "products.trie.1", "products.trie.2", "products.trie.3",
                "productsIndex.txt", "products.ver",
                "ProductsUpdate.xml", "ProductsUpdate.trie",
                "ProductsUpdate.trie.1", "ProductsUpdate.trie.2", "ProductsUpdate.trie.3",
            };
            foreach (string file in files)
            {
                string from = Path.Combine(dir, prefix + file);
                string to = Path.Combine(dir, file);

                if (File.Exists(from))
                    File.Delete(from);
            }
        }

        /// <summary>
        /// Сохраняет список продуктов 
        /// </summary>
        /// <param name="products">Список товаров</param>
        /// <param name="folderName">Полное имя файла для сериализации</param>
        public static void PersistProducts(ProductCollection products, string folderName, bool fullTextSearch)
        {
            // folderName serves both as the target directory and, through its last segment, as the
            // base name of the files inside it: for a path ending in Update the files are
            // Update.xml, Update.trie and so on within that folder.
            string fileName = Path.GetFileNameWithoutExtension(folderName);
            string productFileName = fileName;
            try
            {
                //Сериализуем
                if (!Directory.Exists(folderName))
                    Directory.CreateDirectory(folderName);

                // The returned map gives the position of each serialized object in the tmp_ XML
                // file; SaveTrie and SaveLookup store these positions, and SaveTrie also needs
                // entries for the packings of products with three or more packings.
                IDictionary<object, uint> index = _serializer.SerializeWithIndex(products, Path.Combine(folderName, "tmp_" + fileName + ".xml"));
                SaveTrie(index, folderName, productFileName, products);
                // The .trie.1 lookup is built only when full text search is asked for.
                if(fullTextSearch)
                    SaveLookup(index, folderName, productFileName, products);

                // The non-short-circuit & tries every move even after one fails, and a move whose
                // source file is missing also counts as failure.
                bool success =
                    MoveWithRemove(Path.Combine(folderName, "tmp_" + fileName + ".xml"), Path.Combine(folderName, fileName + ".xml"))
                    & MoveWithRemove(Path.Combine(folderName, "tmp_" + productFileName + ".trie"), Path.Combine(folderName, productFileName + ".trie"))
                    & MoveWithRemove(Path.Combine(folderName, "tmp_" + productFileName + ".trie.1"), Path.Combine(folderName, productFileName + ".trie.1"))
                    & MoveWithRemove(Path.Combine(folderName, "tmp_" + productFileName + ".trie.2"), Path.Combine(folderName, productFileName + ".trie.2"))
                    & MoveWithRemove(Path.Combine(folderName, "tmp_" + productFileName + ".trie.3"), Path.Combine(folderName, productFileName + ".trie.3"));

                if (!success)
                    throw new Exception(MultiLang.TR.Translate("AZ6r_Q-209", "Error transferring from tmp to real files."));
            }
            catch (Exception ex)
            {
                // Failures here are logged and not rethrown, so the caller gets no exception.
                Log.Write(MultiLang.TR.Translate("AZ6r-w-207--1", "Couldn't save product file: ") + productFileName, ex);
            }
        }

        /// <summary>
        /// Replaces dest with source and returns true only when source existed and the delete and
        /// move succeeded; any error is logged and reported as false.
        /// </summary>
        private static bool MoveWithRemove(string source, string dest)
        {
            try
            {
                if (File.Exists(source))
                {
                    if (File.Exists(dest))
                        File.Delete(dest);
                    File.Move(source, dest);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Write(string.Format(MultiLang.TR.Translate("AZ6r-Q-205--1", "Failed to move file '{0}' to path '{1}'"), source, dest), ex);
            }
            return false;            
        }


        /// <summary>
        /// Checks that every tmp_ file exists in the connection folder before moving any, so a
        /// missing file throws while the main folder is still untouched.
        /// </summary>
        private static void ConvertTmpToReal(string strMainDataFolder, string strConnectionDataFolder)
        {
            string[] files = new string[] 
            {
                "Alnotor.Warehouse.ProductsBook.xml",
                "products.trie","products.trie.1","products.trie.2","products.trie.3",
                "productsIndex.txt", "products.ver",
            };
            foreach (string file in files)
            {
                string from = Path.Combine(strConnectionDataFolder, "tmp_" + file);
                if (!File.Exists(from))
                    throw new Exception(string.Format(MultiLang.TR.Translate("AZ6r9w-204", "\'{0}\' not found during saving products."), from));
            }
            // Each move first deletes an existing file of the same name in the main folder.
            foreach (string file in files)
            {
                string from = Path.Combine(strConnectionDataFolder, "tmp_" + file);
                string to = Path.Combine(strMainDataFolder, file);
                if (File.Exists(to))
                    File.Delete(to);
                File.Move(from, to);
            }
        }


        #region Методы работы с индексом товаров

        /// <summary> Сохраняет индекс продуктов </summary>
        /// <param name="index">Индекс продуктов</param>
        private static void SaveProductsIndex(IDictionary<object, uint> index)
        {
            if (index == null)
                throw new Exception(MultiLang.TR.Translate("AZ6r9Q-203", "The product index cannot be null."));

            string path = Path.Combine(_strConnectionDataFolder, "tmp_productsIndex.txt");

            //Сохраняем файл с Id'шниками
            using (StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8))
            {
                // The first line is the run's version; each later line holds a product's Id and
                // its search strings joined by '|', then a tab and the product's offset from the
                // index.
                sw.WriteLine("{0}", Version);

                foreach (Product p in _products)
                {
                    // Tracks the trimmed strings already written for this product so each appears
                    // once on its line.
                    StringCollection stringWrote = new StringCollection();

                    // Products without an offset in the index are left out of the file.
                    if (!index.ContainsKey(p))
                        continue;

                    long offset = index[p];

                    string strdata = p.Id;

                    if (p.Marking != "")
                    {
                        strdata += "|" + p.Marking.Trim();
                        stringWrote.Add(p.Marking.Trim());
                    }

                    if (p.Barcode != "")
                    {
                        if (!stringWrote.Contains(p.Barcode.Trim()))
                        {
                            strdata += "|" + p.Barcode.Trim();
                            stringWrote.Add(p.Barcode.Trim());
                        }
                    }
                    foreach (Packing pack in p.Packings)
                    {
                        if (pack.Marking != "" && !stringWrote.Contains(pack.Marking.Trim()))
                        {
                            strdata += "|" + pack.Marking.Trim();
                            stringWrote.Add(pack.Marking.Trim());
                        }
                        if (pack.Barcode != "" && !stringWrote.Contains(pack.Barcode.Trim()))
                        {
                            // A packing barcode may hold several values separated by '|', each
                            // added on its own: for Id A1, marking M, barcode B and a packing
                            // barcode "B|C", the line starts A1|M|B|C because B was already
                            // written.
                            string[] bcs = pack.Barcode.Split('|');
                            for (int i = 0; i < bcs.Length; i++)
                            {
                                string bc = bcs[i].Trim();
                                if (bc != "" && !stringWrote.Contains(bc))
                                {
                                    strdata += "|" + bc;
                                    stringWrote.Add(bc);
                                }
                            }
                        }
                    }

                    sw.WriteLine("{0}\t{1}", strdata, offset);
                }
                sw.Flush();
            }

            //Сохраняем файл версии
            string pathVersion = Path.Combine(Path.GetDirectoryName(path), "tmp_products.ver");
            using (StreamWriter sw = new StreamWriter(pathVersion, false, Encoding.UTF8))
            {
                sw.WriteLine("{0}", Version);
                sw.Flush();
            }
        }

        /// <summary>
        /// Сохраняет данные в FileBasedLookup
        /// </summary>
        /// <param name="index"></param>
        /// <param name="folder"></param>
        private static void SaveLookup(IDictionary<object, uint> index, string folder, string fileName = "products", System.Collections.IList products = null)
        {
            if (index == null)
                throw new Exception(MultiLang.TR.Translate("AZ6r8g-202", "SaveLookup: The product index cannot be null."));

            try
            {
                string trie1Path = Path.Combine(folder, "tmp_" + fileName + ".trie.1");

                // data receives each lower-cased name and marking followed by '\0', and indexes
                // holds, for every character of data, the offset of the product it came from.
                List<char> data = new List<char>();
                List<int> indexes = new List<int>();

                // Without an explicit list the shared async collection is indexed.
                if (products == null)
                    products = _products;

                //1. Пишем имена товаров
                foreach (Product p in products)
                {
                    if (!index.ContainsKey(p))
                        continue;

                    // Convert.ToInt32 throws OverflowException for an offset above int.MaxValue.
                    int itemDataStartPos = Convert.ToInt32(index[p]);

                    if (!string.IsNullOrEmpty(p.Name))
                        SaveLookup_AddIndex(data, indexes, p.Name, itemDataStartPos);

                    if (!string.IsNullOrEmpty(p.Marking))
                        SaveLookup_AddIndex(data, indexes, p.Marking, itemDataStartPos);
                }

                //2. Сохранить SuffixArray
                char[] inputData = data.ToArray();
                int[] suffixArray = new int[inputData.Length];
                int[] positions = indexes.ToArray();
                
                // SAIS.sufsort fills suffixArray with the start positions of all suffixes of
                // inputData in sorted order; it goes to FileBasedLookup with the text, the
                // per-character offsets and the .trie.1 path.
                SuffixArray.SAIS.sufsort(inputData, suffixArray, suffixArray.Length);

                var lookup = new FileBasedLookup(trie1Path, inputData, suffixArray, positions);
            }
            finally
            {
            }
        }

		/// <summary>
		/// Appends str in lower case plus a '\0' terminator and pads indexes to the same length
		/// with index, keeping both lists aligned. For a product at offset 100 named Ab, data gains
		/// a, b, \0 and indexes gains 100 three times.
		/// </summary>
		private static void SaveLookup_AddIndex(List<char> data, List<int> indexes, string str, int index)
		{
			data.AddRange(str.ToLowerInvariant().ToCharArray());
			data.Add('\0');
			while (indexes.Count < data.Count)
				indexes.Add(index);
		}


		/// <summary>
		/// Сохраняет индекс в FileBasedTrie(2)
		/// </summary>
		/// <param name="index"></param>
		/// <param name="folder"></param>
		/// <param name="fileName"></param>
		/// <param name="products"></param>
		private static void SaveTrie(IDictionary<object, uint> index, string folder, string fileName = "products", System.Collections.IList products = null)
		{
            // Search-key values are gathered in hash first because one key can belong to several
            // products or packings; they go into the trie only after all products are processed.
            IDisposable disp = null;
            Hashtable hash = new Hashtable();
			try
			{
				string trie1Path = Path.Combine(folder, "tmp_" + fileName + ".trie");

				FileBasedTrie2 t = new FileBasedTrie2();
				// The handle from OpenReadWrite is disposed in the finally block whether or not
				// saving succeeds.
				disp = t.OpenReadWrite();

				if (index == null)
					throw new Exception(MultiLang.TR.Translate("AZ6r8A-201", "SaveTrie: The product index cannot be null."));


				int prodcnt = 0;
				int prodcntWithPacks = 0;

                //Пишем строки ID-шек без .ToLower - для них нет индексации.

                if (products == null)
                    products = _products;

				foreach (Product p in products)
				{
					if (!index.ContainsKey(p))
						continue;

					StringCollection dataWrote = new StringCollection();

                    string normalId = p.Id.Trim();
                    string id = p.Id.Trim();
					int itemDataStartPos = Convert.ToInt32(index[p]);

                    // Every indexed product gets two keys pointing at its offset: \id plus its
                    // trimmed Id, and \ind plus its position among indexed products, counting from
                    // 0.
                    t.Add("\\id" + id, itemDataStartPos);

                    string prod_number = "\\ind" + prodcnt.ToString();
					t.Add(prod_number, itemDataStartPos);
					prodcnt++;

					// Counts packings of indexed products only; stored as \prodCntWithPacks.
					prodcntWithPacks += p.Packings.Count;

					// Product-level keys: the upper-cased marking after \mrk, and each
					// '|'-separated product barcode after \pb.
					if (p.Marking.Trim() != "")
					{
						string tmpMarking = p.Marking.Trim();
                        //Внимание! для всех #7 строк - используем верхний регистр, тк. case sensitive при поиске
						tmpMarking = "\\mrk" + tmpMarking.ToUpper();
						if (!dataWrote.Contains(tmpMarking))
							dataWrote.Add(tmpMarking);
					}

					if (p.Barcode.Trim() != "")
					{
						string[] barcodes = p.Barcode.Trim().Split('|');
						foreach (string barcode in barcodes)
						{
							string tmpBarcode = "\\pb" + barcode.Trim();
							if (!string.IsNullOrEmpty(tmpBarcode) && !dataWrote.Contains(tmpBarcode))
								dataWrote.Add(tmpBarcode);
						}
					}

					// Products with fewer than three packings get no \id or \ind keys of their own
					// for packings. If every packing has AllBarcodesInAttribute, its marking and
					// barcodes join the product keys and all point to the product offset.
					if (p.Packings.Count < 3)
					{
						bool allBarcodesInAttr = true;

						foreach (Packing pack in p.Packings)
						{
							if (!pack.AllBarcodesInAttribute)
							{
								allBarcodesInAttr = false;
								break;
							}
						}

						if (allBarcodesInAttr)
						{
							foreach (Packing pack in p.Packings)
							{
								if (pack.Marking.Trim() != "")
								{
									string tmpMarking = "\\mrk" + pack.Marking.Trim().ToUpper();
									if (!dataWrote.Contains(tmpMarking))
										dataWrote.Add(tmpMarking);
								}

								if (pack.Barcodes.Count > 0)
								{
									foreach (string barcode in pack.Barcodes)
									{
										string tmpBarcode = barcode.Trim();
										if (string.IsNullOrEmpty(tmpBarcode))
											continue;
										// Barcodes containing '{' get a \bcl prefix; others are
										// stored as they are.
										if (tmpBarcode.IndexOf("{") >= 0)
											tmpBarcode = "\\bcl" + tmpBarcode;
										if (dataWrote.Contains(tmpBarcode))
											continue;
										dataWrote.Add(tmpBarcode);
									}
								}
							}

							foreach (string savingValue in dataWrote)
								AddToHashWithCheck(hash, savingValue, itemDataStartPos);
						}
						else
						{
							// Otherwise the product keys are added on their own, and each
							// packing's keys point to a DualOffset of the product offset and the
							// packing's ordinal, counting from 0.
							foreach (string savingValue in dataWrote)
								AddToHashWithCheck(hash, savingValue, itemDataStartPos);

							int kPackNo = 0;
							foreach (Packing pack in p.Packings)
							{
								StringCollection packDataWrote = new StringCollection();


								if (pack.Marking.Trim() != "")
								{
									string tmpMarking = "\\mrk" + pack.Marking.Trim().ToUpper();
									if (!packDataWrote.Contains(tmpMarking))
										packDataWrote.Add(tmpMarking);
								}

								if (pack.Barcodes.Count > 0)
								{
									foreach (string barcode in pack.Barcodes)
									{
										string tmpBarcode = barcode.Trim();

										if (tmpBarcode.IndexOf("{") >= 0)
											tmpBarcode = "\\bcl" + tmpBarcode;

										if (packDataWrote.Contains(tmpBarcode))
											continue;

										packDataWrote.Add(tmpBarcode);
									}
								}

								var o = new DualOffset(itemDataStartPos, kPackNo);
								foreach (string savingValue in packDataWrote)
									AddToHashWithCheck(hash, savingValue, o);

								kPackNo++;
							}
						}
					}
					else
					{
						foreach (string savingValue in dataWrote)
							AddToHashWithCheck(hash, savingValue, itemDataStartPos);

						int kPackNo = 0;
						foreach (Packing pack in p.Packings)
						{
							// With three or more packings, each packing must have its own offset
							// in the index, else the save stops with an exception.
							if (!index.ContainsKey(pack))
								throw new Exception(string.Format(MultiLang.TR.Translate("AZ6r5w-200", "When saving, the \'{0}\' package was not found in the Trae build table. Product \'{1}\' - \'{2}\'"), pack.Id, p.Id, p.Name));

							StringCollection packDataWrote = new StringCollection();
							int itemPackStartPos = Convert.ToInt32(index[pack]);

							// For a product at offset 500 whose second packing has Id K at offset
							// 620, the keys \id500#K and \ind500#1 both map to 620.
							t.Add(string.Format("\\id{0}#{1}", itemDataStartPos, pack.Id), itemPackStartPos);

							string pack_number = string.Format("\\ind{0}#{1}", itemDataStartPos, kPackNo);
							t.Add(pack_number, itemPackStartPos);

							//Пишем штрихкод и маркировку упаковки
							if(pack.Marking.Trim() != "")
							{
								var tmpMarking = "\\mrk" + pack.Marking.Trim().ToUpper();

								// Keys already among the product's keys are skipped, so a marking
								// or barcode shared by product and packing is stored only for the
								// product.
								if (!dataWrote.Contains(tmpMarking) && !packDataWrote.Contains(tmpMarking))
									packDataWrote.Add(tmpMarking);
							}

							if (pack.Barcode != "")
							{							
								var barcodes = pack.Barcode.Trim().Split('|');
								foreach (string barcode in barcodes)
								{
									string tmpBarcode = barcode.Trim();

									if (string.IsNullOrEmpty(tmpBarcode))
										continue;

									if (tmpBarcode.IndexOf("{") >= 0)
										tmpBarcode = "\\bcl" + tmpBarcode;

									if (dataWrote.Contains(tmpBarcode) || packDataWrote.Contains(tmpBarcode))
										continue;

									packDataWrote.Add(tmpBarcode);
								}
							}							

							// Unlike the branch for fewer packings, the second value here is the
							// packing's offset, not its ordinal.
							var o = new DualOffset(itemDataStartPos, itemPackStartPos);
							foreach (string savingValue in packDataWrote)
								AddToHashWithCheck(hash, savingValue, o);

							kPackNo++;
						}
					}
				}

				// Summary keys follow the per-product ones: product count, packing count and the
				// run's version.
				t.Add("\\prodCnt", prodcnt);
				t.Add("\\prodCntWithPacks", prodcntWithPacks);

				t.Add("\\pbookversion", _version);

				//Значения BC
				foreach(string savingValue in hash.Keys)
					t.Add(savingValue, hash[savingValue]);

				// The trie is saved under the tmp_ name only after every key was added.
				t.SaveTo(trie1Path);
			}
			finally
			{
                if (disp != null)
                    disp.Dispose();
			}
		}

		/// <summary>
		/// The first offset for a key is stored as it is; a second turns the entry into an
		/// ArrayList of both, and later ones are appended. For offsets 10, 20 and 30 under one key
		/// the entry goes from 10 to [10, 20] to [10, 20, 30]; a null entry or any other stored
		/// type throws.
		/// </summary>
		private static void AddToHashWithCheck(Hashtable hash, string savingValue, object offset)
		{
			if (!hash.ContainsKey(savingValue))
				hash.Add(savingValue, offset);
			else
			{
				object o = hash[savingValue];

				if (o == null)
					throw new Exception(MultiLang.TR.Translate("AZ6r3w-199", "Hash cannot return value by key ") + savingValue);

				if ((o is long) || (o is int) || (o is DualOffset))
				{
                    // Convert single value to list
					var hashItemArray = new ArrayList();

					hashItemArray.Add(o);
					hashItemArray.Add(offset);

					hash[savingValue] = hashItemArray;
				}
				else if (o is ArrayList)
				{
					ArrayList hashItemArray = o as ArrayList;
					hashItemArray.Add(offset);
					hash[savingValue] = hashItemArray;
				}
				else
					throw new Exception(MultiLang.TR.Translate("AZ6r3Q-198", "Hash returned an unsupported data type."));
			}
		}

        #endregion         
		

    }

    
    /// <summary> Потокобезопасная коллекция, которая сохраняет асинхронно в потоке Thread </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    [Alnotor.DataCollection.EntityType(DataCollection.EntityTypeCode.BaseCollection)]
    public class ProductCollectionAsync : Collections.ThreadSafeCollection<Product>, DataCollection.Xml.IXmlSelfSerializable
    {
        /// <summary>
        /// Used only in UnsafeWriting mode for products waiting to be written; guarded by lock
        /// because producers and the writer thread touch it at once.
        /// </summary>
        Queue<Product> writingQueue = new Queue<Product>();
        [NonSerialized]
        ManualResetEvent _eventStop = new ManualResetEvent(false);
        [NonSerialized]
        ManualResetEvent _writingPause = new ManualResetEvent(false);
        [NonSerialized]
        public int Index = 0;
        [NonSerialized]
		public Dictionary<string, Product> Hashes = new Dictionary<string, Product>();

		[NonSerialized]
		public AutoResetEvent StartedEvent = new AutoResetEvent(false);

		/// <summary>
		/// Ids marked by MarkAsRemoved; products with these Ids are skipped by the writer and then
		/// removed.
		/// </summary>
		List<string> forRemove = new List<string>();
       
        public bool UnsafeWriting { get; set; }

        /// <summary> Добавляет товар в коллекцию </summary>
        public override int Add(Product obj)
        {
            // In UnsafeWriting mode the product is validated and queued through OnInsert but never
            // stored in the list, and 0 is returned as its index. When more than 10000 products
            // are waiting, the caller blocks up to 5 seconds for the writer to finish a pass.
            if (UnsafeWriting)
            {
                OnInsert(0, obj);
                OnInsertComplete(0, obj);

                if (writingQueue.Count > 10000)
                {
                    this._writingPause.WaitOne(5000);
                    this._writingPause.Reset();
                }

                return 0;
            }
            else
                return base.Add(obj);
        }

        /// <summary> Количество элементов в коллекции </summary>
        public override Int32 Count
        {
            get
            {
                // In UnsafeWriting mode the list stays empty, so the count comes from the recorded
                // Ids.
                if (UnsafeWriting)
                    return Hashes.Count;
                else
                    return base.Count;
            }
        }

        public bool HasChanges
        {
            get
            {
                // Pending removals count as changes even with no products, so EndPersist doesn't
                // discard a run that only removes.
                return Count > 0 || forRemove.Count > 0;
            }
        }

        /// <summary> Вызывает событие удаления </summary>
        protected override void OnRemoveComplete(int index, Product value)
        {
            // The writer removes products it has already passed, so lowering Index keeps it in
            // step with Count.
            Index--;
            Hashes.Remove(value.Id);
            base.OnRemoveComplete(index, value);
        }

        /// <summary> Вызывает событие очистки </summary>
        protected override void OnClearComplete()
        {
            // Clearing starts a fresh run: position, Ids, pending removals and queued products are
            // all dropped.
            Index = 0;
            Hashes.Clear();
			forRemove.Clear();
            lock (writingQueue)
            {
                writingQueue.Clear();
            }
            base.OnClearComplete();
        }

		/// <summary>
		/// Помечает набор товаров с указанными Id как удаляемых.
		/// Удаление будет выполнено во время сериализации.
		/// </summary>
		/// <param name="markForRemove"></param>
		public void MarkAsRemoved(IEnumerable<string> markForRemove)
		{
			forRemove.AddRange(markForRemove);
		}

        /// <summary> Вызывает событие вставки </summary>
        protected override void OnInsert(Int32 index, Product obj)
        {
            // Every product needs a non-empty Id not yet present; otherwise ArgumentException is
            // thrown before anything is stored.
            if (string.IsNullOrEmpty(obj.Id))
                throw new ArgumentException(MultiLang.TR.Translate("AmyOmw-467", "Product Id cannot be null or empty."));

            if (Hashes.ContainsKey(obj.Id))
                throw new ArgumentException(MultiLang.TR.Translate("AmyOmg-466", "ProductCollection already contains element with Id = '") + obj.Id.ToString() + "'.");

            if (UnsafeWriting)
            {
                Hashes.Add(obj.Id, null);
                lock (writingQueue)
                {
                    writingQueue.Enqueue(obj);
                }
            }
            else
            {
                Hashes.Add(obj.Id, obj);
            }

            base.OnInsert(index, obj);           
        }

        /// <summary> Сериализует товары коллекции по мере их добавления </summary>
        public void WriteObjectData(DataCollection.Xml.XmlSerializationSchema schema, DataCollection.Xml.XmlSerializationFormatter formater)
        {
            // Tells BeginPersist that the writer has started.
            StartedEvent.Set();
            // This local list, unlike the field of the same name, collects the skipped Product
            // objects so they can be removed after writing.
            List<Product> forRemove = new List<Product>();
            if (!UnsafeWriting)
            {
                // Polls the stop signal every 30 ms. Once stop is set the loop still runs until
                // Index reaches Count, so End lets the writer finish everything added, while Abort
                // sets Index to Count and the loop ends at once.
                while (!_eventStop.WaitOne(30, false) || Index != Count)
                {
                    if (Count == Index)
                        continue;

                    bool l = false;
                    try
                    {
                        // Products from Index up to Count are written under the reader lock; an
                        // ApplicationException, logged as a lock timeout, makes the loop try again
                        // on the next pass.
                        Locker.AcquireReaderLock(Collections.ThreadSafeLock.Timeout);
                        l = true;
                        while (Index < Count)
                        {
                            Product p = this[Index];
                            Index++;
							if (this.forRemove.Contains(p.Id))
							{
								forRemove.Add(p);
								continue;
							}
                            try
                            {
                                // A failure writing one product is logged with its Id and name and
                                // rethrown, ending the writer.
                                formater.WriteNode(schema, "Product", p, false);
							}
							catch (Exception e)
							{
								Log.Write(LR.GetLog(string.Format(MultiLang.TR.Translate("AmyOjQ-465", "Product serialization error ID= '{0}', Name= '{1}'"), p.Id, p.Name)), e);
								throw;
							}
                        }
                        Locker.ReleaseReaderLock(); l = false;
                    }
                    catch (ApplicationException e)
                    {
                        Log.Write("ProductCollectionAsync.WriteObjectData: AcquireReaderLock timeout", e);
                        continue;
                    }
                    finally
                    {
                        if (l)
                            Locker.ReleaseReaderLock();
                    }
                }
            }
            else
            {
                // This mode drains the queue until stop is set and the queue is empty; Abort
                // clears the queue so the loop ends promptly.
                _writingPause.Reset();
                while (!_eventStop.WaitOne(30, false) || writingQueue.Count > 0)
                {
                    bool l = false;
                    try
                    {
                        Locker.AcquireReaderLock(Collections.ThreadSafeLock.Timeout);
                        l = true;
                        while (writingQueue.Count > 0)
                        {
                            Product p = null;
                            // The lock is taken per item so producers can keep enqueueing while
                            // products are written.
                            lock (writingQueue)
                            {
                                if (writingQueue.Count > 0)
                                    p = writingQueue.Dequeue();
                            }
                            if (p == null)
                                continue;
                            if (this.forRemove.Contains(p.Id))
                            {
                                forRemove.Add(p);
                                continue;
                            }
                            try
                            {
                                formater.WriteNode(schema, "Product", p, false);
                            }
                            catch (Exception e)
                            {
                                Log.Write(LR.GetLog(string.Format(MultiLang.TR.Translate("AmyOjQ-465", "Product serialization error ID= '{0}', Name= '{1}'"), p.Id, p.Name)), e);
                                throw;
                            }
                            // Here Index counts written products only, since queued items have no
                            // list position.
                            Index++;
                        }
                        Locker.ReleaseReaderLock(); l = false;
                    }
                    catch (ApplicationException e)
                    {
                        Log.Write("ProductCollectionAsync.WriteObjectData: AcquireReaderLock timeout", e);
                        continue;
                    }
                    finally
                    {
                        if (l)
                            Locker.ReleaseReaderLock();
                        // Set after every pass, which wakes an Add waiting for the queue to
                        // shrink.
                        _writingPause.Set();
                    }
                }
            }

			// Skipped products are removed only after the loop, outside the reader lock.
			foreach (Product p in forRemove)
				Remove(p);

            // Cleared so a later run starts with no stop pending.
            _eventStop.Reset();
        }

        /// <summary> Закрытие потока сериализации </summary>
        public void End()
        {
            // Lets the writer finish what it still has and then leave its loop.
            _eventStop.Set();
        }

        public void Begin()
        {
            _eventStop.Reset();
        }

        /// <summary> Отмена сохранения </summary>
        public void Abort()
        {
            // Drops unwritten work: in UnsafeWriting mode the queue is emptied, otherwise Index
            // jumps to Count; then stop is set so the writer exits without writing more.
            if (UnsafeWriting)
            {
                lock (writingQueue)
                {
                    writingQueue.Clear();
                }
            }
            else
            {
                Index = Count;
            }
            _eventStop.Set();
        }
    }
}
