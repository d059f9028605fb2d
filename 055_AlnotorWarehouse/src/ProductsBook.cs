/*
 * Keeps the product catalogue in static state and moves it between memory and the documents
 * folder. It loads the book through a serialization reader and saves it as XML plus trie, index
 * and version files, which are written under tmp_ names, renamed into place, then zipped for
 * download. In trie mode the products are served by a TrieProductCollection over those files
 * instead of a full in-memory collection. A separate ProductsUpdate.* file set carries incremental
 * changes, tagged "version#n". The private deserialization constructor is where loaded data lands,
 * and the flags refresh, loadAllAnyway and inUpdate decide whether it fills tmp_products, streams
 * products to a callback, or replaces products. Most writers take the products collection's writer
 * lock and, if the lock times out, log it and go on without it.
 */
namespace Alnotor.Warehouse
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Xml.Schema;
	using System.Collections;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Collections.Generic;

	using Alnotor.Collections;
	using Alnotor.DataCollection;
	using Alnotor.DataCollection.Xml;
	using Alnotor.DataCollection.DataAccess;
	using Alnotor.Parsing;

	using ICSharpCode.SharpZipLib.Zip;

	/// <summary>
	/// Справочник товаров
	/// </summary>
	[EntityType(EntityTypeCode.Catalog)]
	[EntityBind("Alnotor.Warehouse.ProductsBook")]
	[Summary("Справочник номенклатуры", "")]
	[Guid("17d97865-ddc2-4d53-a77e-f8a2b2c14c5b")]
	[ProgId("Alnotor.Warehouse.ProductsBook")]
	public class ProductsBook : IXmlSelfSerializable
	{
		/// <summary>
		/// Name of the update-set trie file. UpdateLastUpdate, PersistLastUpdate and
		/// RepairErrorsWithUpdateFile all use it, so they read, write and move aside the same file.
		/// </summary>
		private const string _productsUpdateTrieFileName = "ProductsUpdate.trie";

		/// <summary>
		/// A collection that stores nothing: each product passed to Add or met during
		/// deserialization goes to the static methodForInsert callback. This lets a large book be
		/// processed one product at a time. It is registered as the Products type by
		/// LoadUpdateProductsAndProcessAction and by the trie-mode loadAllAnyway branch of the
		/// book's deserialization constructor.
		/// </summary>
		public class UnsafeProductCollection : ProductCollection, IXmlSelfSerializable
		{
			/// <summary>
			/// Counts Add calls. It is the position handed to OnInsert, not a count of stored
			/// items.
			/// </summary>
			private int index = 0;

			/// <summary>
			/// Static, so every instance shares one callback. Callers set it just before a read and
			/// reset it to null in their finally blocks.
			/// </summary>
			public static Action<Product> methodForInsert = null;

			public UnsafeProductCollection()
			{
				
			}

			/// <summary>
			/// Returns the count after this call rather than a zero-based index, e.g. the first Add
			/// returns 1 and the second returns 2.
			/// </summary>
			public override int Add(Product obj)
			{
				var tmpIndex = index;
				OnInsert(tmpIndex, obj);
				index++;
				return index;
			}

			/// <summary>
			/// Replaces the base insertion, so when no callback is set the product is dropped.
			/// </summary>
			protected override void OnInsert(int index, Product obj)
			{
				if (methodForInsert != null)
				{
					methodForInsert(obj);
				}
			}

			/// <summary>
			/// Only reading is supported for this collection.
			/// </summary>
			public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Deserialization constructor. It maps both the Product and the Products tags to
			/// Product, then reads child nodes until ReadNode reports there are none left, passing
			/// each to the callback. A node that is not a Product reaches the callback as null; the
			/// lambda installed by GetAllProductsAnyway skips such nulls.
			/// </summary>
			public UnsafeProductCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
			{
				schema.AddEntry("Product", typeof(Product));
				schema.AddEntry("Products", typeof(Product));
				while (true)
				{
					string tag;
					object value;
					if (!formater.ReadNode(this, schema, out tag, out value)) break;
					if (methodForInsert != null)
					{
						methodForInsert(value as Product);
					}
				}
			}
		}

		/// <summary>
		/// Количество нитей, обращающихся к модели
		/// </summary>
		[NonSerialized]
		public static int nBusy = 0;

		/// <summary>
		/// Признак работы со справочником в кустовом режиме
		/// </summary>
		public static bool TrieMode = false;

		/// <summary>
		/// Reader for the book's singleton data, obtained once in the static constructor. Many
		/// methods cast it to XmlSerializationReader to get DocumentsRoot, so it must be that type.
		/// </summary>
		[NonSerialized]
		private static ISerializationReader dataReader;
		/// <summary>
		/// Set by Update when trie mode is missing files. It makes the deserialization constructor
		/// read Products into tmp_products so a trie can be rebuilt. Update resets it in its
		/// finally block.
		/// </summary>
		private static bool refresh = false;

		/// <summary>
		/// One-shot switch for the next trie-mode deserialization: products are streamed through
		/// UnsafeProductCollection. The constructor clears it as soon as it uses it.
		/// </summary>
		private static bool loadAllAnyway = false;

		/// <summary>
		/// Находится ли модель в состоянии обновления.
		/// </summary>
		public static bool IsBusy
		{
			get
			{
				// nBusy is raised and lowered with Interlocked by RemoveProduct and
				// RemoveProductWithoutSaving, so this is true while either of them is running.
				return nBusy > 0;
			}
		}

		/// <summary>
		/// Находится ли модель в состоянии обновления.
		/// </summary>
		[XmlSerializable(XmlSerializationType.Bookmark)]
		public static bool Updating
		{
			// Update sets this at the start and clears it in its finally block.
			get; set;
		}

		/// <summary>
		/// Была ли модель, хоть раз проинициализирована
		/// </summary>
		[XmlSerializable(XmlSerializationType.Bookmark)]
		public static bool Initialized
		{
			// Set at the end of Update, both on the normal path and on the lock-timeout path.
			get; set;
		}

		/// <summary>
		/// то же, что и Persist, но только перезаписывает xml товаров в папку backup
		/// </summary>
		/// <param name="backupFolder"></param>
		public static void Backup(string backupFolder)
		{
			try
			{
				// Copies the book XML as it last reached disk, not the in-memory collection. A
				// missing source is skipped, and any exception, such as a missing backup folder,
				// is swallowed.
				var xmlBookFile = "Alnotor.Warehouse.ProductsBook.xml";
				
				string sourceFile = Path.Combine(((XmlSerializationReader)dataReader).DocumentsRoot, xmlBookFile);
				string destFile = Path.Combine(backupFolder, xmlBookFile);

				if (File.Exists(sourceFile))
				{
					File.Copy(sourceFile, destFile, true);
				}

			}
			catch (Exception)
			{}
		}

		static ProductsBook()
		{
			// Registers this assembly with the serialization context before the reader is
			// requested, so the book's types can be resolved. The Contains check avoids adding a
			// second entry if it is already registered.
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(ProductsBook).Assembly))
			{
				SerializationContext.RegisteredAssemblies.Add(typeof(ProductsBook).Assembly);
			}
			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.ProductsBook");
		
			
		}

		/// <summary>
		/// Сохранить справочник анализируя имеется ли полнотектовый поиск
		/// </summary>
		public static void Persist()
		{
			// Full-text search is on when a non-empty products.trie.1 exists, or when there is no
			// such file and the book is empty.
			Persist(IsSearchAvailable());
		}


		/// <summary>
		/// Сохранить справочник
		/// </summary>
		public static void Persist(bool fullTextSearch)
		{
			// Every save under this method gets a fresh version GUID before upload. If the lock
			// times out, the version still changes and the save still runs, without the lock.
			bool isblocked = false;
			try
			{
				// ReaderWriterLock throws ApplicationException on timeout. Any other
				// ApplicationException raised in this try also goes to the next handler, which
				// runs the save again.
				products.Locker.AcquireWriterLock(Lock.Timeout);
				isblocked = true;

				UpdateVersion();
				_PersistWithoutVersionUpdate(fullTextSearch);
				return;
			}
			catch (ApplicationException exceptionAquireLock)
			{
				Log.Write("ProductsBook.Persist: AcquireWriterLock timeout", exceptionAquireLock);

				UpdateVersion();
				_PersistWithoutVersionUpdate(fullTextSearch);
				return;
			}
			catch (Exception ex)
			{
				// Update reloads products from the files on disk, so in-memory changes that were
				// not saved are dropped before the exception propagates.
				Update(); // что бы вернуть в состояние до персиста.
				throw;
			}
			finally
			{
				// Released only if held, because the timeout path never acquired it.
				if (products.Locker.IsWriterLockHeld)
				{
					products.Locker.ReleaseWriterLock();
				}
			}
		}
		/// <summary>
		/// Сохранить справочник без обновления версии
		/// </summary>
		public static void PersistWithoutVersionUpdate(bool forceFullTextSearch = false)
		{
			// The flag can only switch search on; IsSearchAvailable may switch it on as well.
			bool fullTextSearch = forceFullTextSearch || IsSearchAvailable();

			bool isblocked = false;
			try
			{
				products.Locker.AcquireWriterLock(Lock.Timeout);
				isblocked = true;

				_PersistWithoutVersionUpdate(fullTextSearch);
				return;
			}
			catch (ApplicationException exceptionAquireLock)
			{
				Log.Write("ProductsBook.Persist: AcquireWriterLock timeout", exceptionAquireLock);

				_PersistWithoutVersionUpdate(fullTextSearch);
				return;
			}
			finally
			{
				if (products.Locker.IsWriterLockHeld)
				{
					products.Locker.ReleaseWriterLock();
				}
			}
		}


		/// <summary>
		/// Saves through the runtime context's ProductsExchange as BeginUpload, Upload, EndUpload.
		/// If any step throws, ResetUpload discards the partial upload and the exception is
		/// rethrown. The stack trace logged first shows which caller triggered the save.
		/// </summary>
		private static void _PersistWithoutVersionUpdate(bool fullTextSearch)
		{
			Log.Write("_PersistWithoutVersionUpdate: " + System.Environment.StackTrace, Log.LogType.Debug);

			BaseRuntimeContext.Current.ProductsExchange.BeginUpload("", true, false, fullTextSearch, false);
			try
			{
				BaseRuntimeContext.Current.ProductsExchange.Upload("", products);
				BaseRuntimeContext.Current.ProductsExchange.EndUpload("", true, fullTextSearch);
			}
			catch
			{
				BaseRuntimeContext.Current.ProductsExchange.ResetUpload("");
				throw;
			}
		}

		/// <summary>
		/// Targets the documents root with documentsRoot set, so the zip and the trie-collection
		/// refresh also run.
		/// </summary>
		public static void _PersistWithoutVersionUpdateForTrie(bool fullTextSearch)
		{
			PersistWithTrie(((XmlSerializationReader)dataReader).DocumentsRoot, fullTextSearch, true);
		}

		/// <summary>
		/// Writes the book (xml, trie, index and version files) into dir. Only the documents root's
		/// copy is also zipped and reloaded into the trie collection.
		/// </summary>
		public static void PersistWithTrie(string dir, bool fullTextSearch, bool documentsRoot = false)
		{
			TriePersistCreator persistCreator = null;
			try
			{

				//нужно записать во временные файлы и потом переносить.

				string productsTriePath = Path.Combine(dir, "tmp_products.trie");
				string productsIndexPath = Path.Combine(dir, "tmp_productsIndex.txt");
				string productsEntityPath = Path.Combine(dir, "tmp_Alnotor.Warehouse.ProductsBook.xml");

				// ProductsBookForSaveInTrieMode is registered under the name ProductsBook, so the
				// saved root carries the book's name while holding only Version and Products.
				var serializer = new XmlSerializer();
				serializer.TypeProvider.AddAssembly(typeof(ProductsBook).Assembly);
				serializer.TypeProvider.Add(typeof(ProductsBookForSaveInTrieMode), "ProductsBook", true);
				
				serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
				serializer.NotUseRefs = true;

				// Begin must come before SerializeWithIndex and Finish after it. The catch calls
				// Undo on a creator that was constructed.
				persistCreator = new TriePersistCreator(productsTriePath, productsIndexPath, serializer, fullTextSearch, true);
				// производим запись продуктов


				persistCreator.Begin();

				ProductsBookForSaveInTrieMode book = new ProductsBookForSaveInTrieMode();
				book.Version = Version;
				book.Products = products;
				serializer.SerializeWithIndex(book, productsEntityPath);

				// The empty second argument is the update version, which a full book save does not
				// have.
				persistCreator.Finish(Version, string.Empty);

				// The real files are replaced only after all tmp_ files exist. The early return
				// means copies written outside the documents root are neither zipped nor reloaded.
				ConvertTmpToReal(dir);
				if (!documentsRoot)
					return;

				// With no arguments this resolves to the parameterless private overload, which
				// builds ProductsBook.zip, not to the optional-parameter one.
				SaveZippedProducts();

				// Only a trie collection is told to pick up the new files; an ordinary in-memory
				// collection already holds the saved data.
				var pc = products as TrieProductCollection;
				if (pc != null)
				{
					pc.UpdateState();
				}
			}
			catch (Exception e)
			{
				// Null when the failure happened before the creator was built, so there is nothing
				// to undo.
				if (persistCreator != null)
				{
					persistCreator.Undo();
				}
				Log.Write("Не удалось сохранить справочник товаров.", e);
				throw;
			}
		}

		/// <summary>
		/// Works in two passes. The first throws before anything is touched if any of the seven
		/// tmp_ files is missing, so an incomplete save does not replace the existing set. The
		/// second deletes each existing target and moves its tmp_ file into place.
		/// </summary>
		private static void ConvertTmpToReal(string dir)
		{
			string[] files = new[] {"Alnotor.Warehouse.ProductsBook.xml", "products.trie", "products.trie.1", "products.trie.2", "products.trie.3",
				"productsIndex.txt", "products.ver"};
			// для начала нужно удостовериться, что все необходимые файлы созданы корректно.

			foreach (var file in files)
			{
				string tmpname = Path.Combine(dir, "tmp_" + file);
				string targetname = Path.Combine(dir, file);
				if (!File.Exists(tmpname))
				{
					throw new Exception(string.Format("'{0}' not found during saving products.", tmpname));
				}
			}

			foreach (var file in files)
			{
				string tmpname = Path.Combine(dir, "tmp_" + file);
				string targetname = Path.Combine(dir, file);
				if (File.Exists(targetname))
				{
					File.Delete(targetname);
				}
				File.Move(tmpname, targetname);
			}
		}


		/// <summary> Проверяет есть ли из чего делать полнотектовый поиск по названию </summary>
		public static bool IsSearchAvailable()
		{
			// products.trie.1 is the lookup file (tmp_products.trie.1 after renaming), and a
			// non-empty one means a search index exists. Without the file, search counts as
			// available only for an empty book: 0 products gives true, 5 products gives false.
			string trieResult = Path.Combine(((XmlSerializationReader)dataReader).DocumentsRoot, "products.trie.1");
			if (File.Exists(trieResult))
			{
				return new FileInfo(trieResult).Length > 0;
			}

			return Products.Count == 0;
		}

		/// <summary>
		/// Writes tmp_productsIndex.txt with the version on the first line, then one line per
		/// indexed product: the Id and its distinct codes joined by '|', a tab, and the product's
		/// offset from index. Products missing from index get no line. It also writes
		/// tmp_products.ver holding only the version.
		/// </summary>
		private static void SaveProductsIndex(IDictionary<object, uint> index)
		{
			if (index == null)
				throw new Exception("Индекс продуктов не может быть null.");

			string lookupFilePath = Path.Combine(((XmlSerializationReader)dataReader).DocumentsRoot, "tmp_productsIndex.txt");

			using (System.IO.StreamWriter sw = new StreamWriter(lookupFilePath, false, Encoding.UTF8))
			{
				sw.WriteLine("{0}", Version);
				foreach (Product product in Products)
				{
					//сокращаем, удаляя повторные шк.
					StringCollection addedValues = new StringCollection();

					// Example: Id "7", Marking " A1 ", Barcode "A1", one packing with empty
					// Marking and Barcode "B|B| C". A1 is added once, the product barcode is
					// skipped as a duplicate, and the packing yields B then C, giving "7|A1|B|C"
					// then a tab and the offset.
					if (index.ContainsKey(product))
					{
						long fileOffset = index[product];
						string offsets = product.Id;

						if (product.Marking != "")
						{
							offsets += "|" + product.Marking.Trim();
							addedValues.Add(product.Marking.Trim());
						}

						if (product.Barcode != "" && !addedValues.Contains(product.Barcode.Trim()))
						{
							offsets += "|" + product.Barcode.Trim();
							addedValues.Add(product.Barcode.Trim());
						}

						foreach (Packing packing in product.Packings)
						{
							if (packing.Marking != "" && !addedValues.Contains(packing.Marking.Trim()))
							{
								offsets += "|" + packing.Marking.Trim();
								addedValues.Add(packing.Marking.Trim());
							}

							if (packing.Barcode != "" && !addedValues.Contains(packing.Barcode.Trim()))
							{
								// A packing barcode field may hold several codes separated by '|'.
								// Each code is trimmed, and blank or already added ones are
								// skipped.
								foreach (string barcode in packing.Barcode.Split(new char[] {'|'}))
								{
									string newbarcode = barcode.Trim();
									if (newbarcode != "" && !addedValues.Contains(newbarcode))
									{
										offsets += "|" + newbarcode;
										addedValues.Add(newbarcode);
									}
								}
							}
						}

						sw.WriteLine("{0}\t{1}", offsets, fileOffset);
					}
				}

				sw.Flush();
			}


			// The version file goes next to the index, in the documents root.
			var verfilePath = Path.Combine(Path.GetDirectoryName(lookupFilePath), "tmp_products.ver");
			using (var updateVerFile = new StreamWriter(verfilePath, false, Encoding.UTF8))
			{
				updateVerFile.WriteLine("{0}", Version);
				updateVerFile.Flush();
			}
		}

		/// <summary>
		/// Writes the lookup into tmp_products.trie.1 inside folder, built from the whole book.
		/// </summary>
		private static void SaveLookup(IDictionary<object, uint> index, string folder)
		{
			SaveLookup(index, Path.Combine(folder, "tmp_products.trie.1"), Products);
		}

		/// <summary>
		/// Builds the full-text lookup. Each indexed product's Name and Marking are lower-cased,
		/// each followed by '\0', and appended to one text. indexes holds the product's offset once
		/// per character, so any position in the text maps back to its product. SAIS sorts the
		/// suffixes of that text, and the text, suffix array and position map are handed to
		/// FileBasedLookup with lookupPath.
		/// </summary>
		internal static void SaveLookup(IDictionary<object, uint> index, string lookupPath, System.Collections.IEnumerable products)
		{
			if (index == null)
				throw new Exception("SaveLookup: Индекс продуктов не может быть null.");

			List<char> data = new List<char>();
			List<int> indexes = new List<int>();
			foreach (Product product in products)
			{
				if (!index.ContainsKey(product))
					continue;

				// Offsets are uint; Convert.ToInt32 throws OverflowException above int.MaxValue.
				int value = Convert.ToInt32(index[product]);

				if (!string.IsNullOrEmpty(product.Name))
				{
					SaveLookup_AddIndex(data, indexes, product.Name, value);
				}

				if (!string.IsNullOrEmpty(product.Marking))
				{
					SaveLookup_AddIndex(data, indexes, product.Marking, value);
				}
			}

			char[] lookupData = data.ToArray();
			int[] suffixArray = new int[lookupData.Length];
			int[] localIndex = indexes.ToArray();

			SuffixArray.SAIS.sufsort(lookupData, suffixArray, suffixArray.Length);
			var newlook = new FileBasedLookup(lookupPath, lookupData, suffixArray, localIndex);
		}

		/// <summary>
		/// Pads indexes up to data's length with the product's offset, so the string and its
		/// terminator all point to the same product. Example: empty lists, "Ab" for offset 5 gives
		/// data a,b,\0 and indexes [5,5,5]. Then "Cd" for offset 9 adds c,d,\0 and [9,9,9].
		/// </summary>
		private static void SaveLookup_AddIndex(List<char> data, List<int> indexes, string str, int index)
		{
			// В модели лукапа все должно быть в одном регистре, по этому при записи, и при поиске - приводим к одному регистру.
			data.AddRange(str.ToLowerInvariant().ToCharArray());
			data.Add('\0'); // Конечный символ для обозначения конца.
			while (indexes.Count < data.Count)
			{
				indexes.Add(index);
			}
		}

		/// <summary>
		/// Packs five of the book files in place with AdvancedOps.Pack. products.trie.2 and
		/// products.ver are not in this list.
		/// </summary>
		private static void SaveGZippedProducts()
		{
			string documentsPath = ((XmlSerializationReader)dataReader).DocumentsRoot;


			AdvancedOps.Pack(Path.Combine(documentsPath, "Alnotor.Warehouse.ProductsBook.xml"));
			AdvancedOps.Pack(Path.Combine(documentsPath, "productsIndex.txt"));
			AdvancedOps.Pack(Path.Combine(documentsPath, "products.trie"));
			AdvancedOps.Pack(Path.Combine(documentsPath, "products.trie.1"));
			AdvancedOps.Pack(Path.Combine(documentsPath, "products.trie.3"));
		}

		/// <summary>
		/// Deletes leftover .gzip copies of the update files, then zips ProductsUpdate.xml and
		/// ProductsUpdate.trie from the documents folder into ProductsUpdate.zi_. The temp file is
		/// renamed to ProductsUpdate.zip and a download copy is registered in
		/// ProductsBookAsync.LastProductsUpdateFilePath.
		/// </summary>
		internal static void SaveZippedUpdateProducts()
		{
			string documentsPath = ((XmlSerializationReader)dataReader).DocumentsRoot;

			if (File.Exists(Path.Combine(documentsPath, "ProductsUpdate.xml.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "ProductsUpdate.xml.gzip"));
			}

			if (File.Exists(Path.Combine(documentsPath, "ProductsUpdate.trie.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "ProductsUpdate.trie.gzip"));
			}
			if (File.Exists(Path.Combine(documentsPath, "ProductsUpdate.trie.2.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "ProductsUpdate.trie.2.gzip"));
			}
			if (File.Exists(Path.Combine(documentsPath, "ProductsUpdateIndex.txt.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "ProductsUpdateIndex.txt.gzip"));
			}
			if (File.Exists(Path.Combine(documentsPath, "ProductsUpdate.trie.3.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "ProductsUpdate.trie.3.gzip"));
			}
			FastZip testZip = new FastZip();
			testZip.CompressionLevel = ModelOptions.CompressionLevel;
			var tmpulzfilepath = Path.Combine(documentsPath, "ProductsUpdate.zi_");
			// The filter is SharpZipLib's semicolon-separated list of regular expressions.
			// Recursion is off, so only the documents folder itself is scanned.
			testZip.CreateZip(tmpulzfilepath, documentsPath, false,
				"\\\\ProductsUpdate.xml;\\\\ProductsUpdate.trie"
				);

			// CreateZip leaving no temp file means the archive was not written at all.
			if (!File.Exists(tmpulzfilepath))
			{
				throw new Exception("Неизвестная ошибка упаковки справочника товаров.");
			}
			var ulzfilepath = Path.Combine(documentsPath, "ProductsUpdate.zip");

			try
			{
				if (File.Exists(ulzfilepath))
				{
					File.Delete(ulzfilepath);
				}

				// Building under .zi_ first and renaming means a partly written archive never
				// carries the .zip name.
				File.Move(tmpulzfilepath, ulzfilepath);

				ProductsBookAsync.LastProductsUpdateFilePath = ProductsBookAsync.SaveFileForDownloading(ulzfilepath, "ProductsUpdate_{0}.zip");
			}
			catch (IOException e)
			{
				// если выскочило исключение, то пути может и нет, как выход, переименовываем с тиком

				string errulzname = Path.Combine(documentsPath, String.Format("delay_ProductsUpdate_{0}.zip",DateTime.Now.Ticks));
				if (File.Exists(errulzname))
				{
					File.Delete(errulzname);
				}
				File.Move(tmpulzfilepath, errulzname);

				// The download copy is made from the delay_ file instead, so
				// LastProductsUpdateFilePath is still set when the rename to ProductsUpdate.zip
				// fails.
				ProductsBookAsync.LastProductsUpdateFilePath = ProductsBookAsync.SaveFileForDownloading(errulzname, "ProductsUpdate_{0}.zip");
			}
		}

		/// <summary>
		/// Only builds the path; the zip may not exist yet.
		/// </summary>
		public static string GetProductZipFilePath()
		{
			string documentsPath = ((XmlSerializationReader)dataReader).DocumentsRoot;
			var productBookZipFile = Path.Combine(documentsPath, "ProductsBook.zip");
			return productBookZipFile;
		}

		public static string GetProductUpdateZipFilePath()
		{
			string documentsPath = ((XmlSerializationReader)dataReader).DocumentsRoot;
			var productUpdateZipFile = Path.Combine(documentsPath, "ProductsUpdate.zip");
			return productUpdateZipFile;
		}


		/// <summary>
		/// Builds ProductsBook.zip from the book XML, products.trie and products.ver. These are the
		/// entries CheckVersionInZip reads back. Temp naming, renaming and the delay_ fallback work
		/// as in SaveZippedUpdateProducts.
		/// </summary>
		private static void SaveZippedProducts()
		{
			string documentsPath = ((XmlSerializationReader)dataReader).DocumentsRoot;

			if (File.Exists(Path.Combine(documentsPath, "Alnotor.Warehouse.ProductsBook.xml.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "Alnotor.Warehouse.ProductsBook.xml.gzip"));
			}

			if (File.Exists(Path.Combine(documentsPath, "products.trie.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "products.trie.gzip"));
			}

			if (File.Exists(Path.Combine(documentsPath, "productsIndex.txt.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "productsIndex.txt.gzip"));
			}
			if (File.Exists(Path.Combine(documentsPath, "products.trie.3.gzip")))
			{
				File.Delete(Path.Combine(documentsPath, "products.trie.3.gzip"));
			}

			FastZip testZip = new FastZip();
			testZip.CompressionLevel = ModelOptions.CompressionLevel;
			var tmpulzfilepath = Path.Combine(documentsPath, "ProductsBook.zi_");
			testZip.CreateZip(tmpulzfilepath, documentsPath, false,
				"\\\\Alnotor.Warehouse.ProductsBook.xml;" +
				"\\\\products.trie;" +
				"\\\\products.ver"
				);

			if (!File.Exists(tmpulzfilepath))
			{
				throw new Exception("Неизвестная ошибка упаковки справочника товаров.");
			}


			var ulzfilepath = Path.Combine(documentsPath, "ProductsBook.zip");

			try
			{
				if (File.Exists(ulzfilepath))
				{
					File.Delete(ulzfilepath);
				}

				File.Move(tmpulzfilepath, ulzfilepath);
				ProductsBookAsync.LastProductsBookFilePath = ProductsBookAsync.SaveFileForDownloading(ulzfilepath, "ProductsBook_{0}.zip");
			}
			catch (IOException e)
			{
				// если выскочило исключение, то пути может и нет, как выход, переименовываем с тиком

				string errulzname = Path.Combine(documentsPath, String.Format("delay_ProductsBook_{0}.zip", DateTime.Now.Ticks));
				if (File.Exists(errulzname))
				{
					File.Delete(errulzname);
				}
				File.Move(tmpulzfilepath, errulzname);
				ProductsBookAsync.LastProductsBookFilePath = ProductsBookAsync.SaveFileForDownloading(errulzname, "ProductsBook_{0}.zip");
			}
		}

		/// <summary>
		/// Turns a Hashtable into a multimap. The first offset for a key is stored bare, the second
		/// turns the entry into an ArrayList of both, and later ones are appended. Example: A→5,
		/// then A→7 gives [5,7], then A→9 gives [5,7,9]. A stored null, or a single value other
		/// than long, int or DualOffset, throws.
		/// </summary>
		private static void AddToHashWithCheck(Hashtable hash, string savingValue, object offset)
		{
			if (!hash.ContainsKey(savingValue))
			{
				hash.Add(savingValue, offset);
			}
			else
			{
				object oldchecksum = hash[savingValue];
				if (oldchecksum == null)
				{
					throw new Exception("Hash не удается вернуть значение по ключу " + savingValue);
				}

				if (oldchecksum is long || oldchecksum is int || oldchecksum is DualOffset)
				{
					ArrayList list = new ArrayList();
					list.Add(oldchecksum);
					list.Add(offset);
					hash[savingValue] = list;
				}
				else if (oldchecksum is ArrayList)
				{
					ArrayList list = oldchecksum as ArrayList;
					list.Add(offset);
					hash[savingValue] = list;
				}
				else
				{
					throw new Exception("Hash вернул неподдерживаемый тип данных.");
				}
			}
		}


		/// <summary>
		/// Обновить справочник из файла
		/// </summary>
		public static void Update()
		{
			bool isblocked = false;
			ProductCollection tmp = products; // специально для того, чтобы не вешать lock на products

			inUpdate = true;
			try
			{
				// The lock is taken on the collection captured in tmp, because products is
				// replaced further down and the finally block must release the same object it
				// locked.
				tmp.Locker.AcquireWriterLock(Lock.Timeout);
				isblocked = true;

				Updating = true;


				refresh = false;
				// если файлов не хватает, то сначала полностью загружаем

				if (TrieMode && !IsAllFilesAvailable())
				{
					refresh = true;
				}

				// Builds a book through the private deserialization constructor. Because inUpdate
				// is set, it leaves what it reads in tmp_products. In trie mode without refresh it
				// reads no products at all.
				dataReader.ReadSingletonData("Alnotor.Warehouse.ProductsBook", typeof(ProductsBook));


				if (!TrieMode || refresh)
				{   // что бы какой-то поток не пытался прочитать из этой коллекции во время прогрузки
					// создадим промежуточную копию.
					if (tmp_products == null)
					{
						// An empty read becomes an empty collection, so products is not set to
						// null here.
						tmp_products = new ProductCollection();
					}
					products = tmp_products;

				}

				//обновление файлов триемода или проверка наличия этих файлов
				CheckForAllFilesAvailable(TrieMode);

				// если уже в памяти есть модель какая-то, и сейчас refresh - то переносим это в trie
				if (refresh && products != null && !(products is TrieProductCollection))
				{
					CreateNewTrieCollection();
				}

				// In trie mode only updateVersion is taken from the update trie; otherwise the
				// whole ProductsUpdate.xml is loaded into lastUpdateProducts.
				UpdateLastUpdate(TrieMode);

				
				
				Initialized = true;
			}
			catch (ApplicationException exceptionAquireLock)
			{
				// Lock timeout: the book is read without the lock and, outside trie mode,
				// tmp_products is swapped in. File checks and update loading are skipped on this
				// path.
				Log.Write("ProductsBook.Update: AcquireWriterLock timeout", exceptionAquireLock);
				dataReader.ReadSingletonData("Alnotor.Warehouse.ProductsBook", typeof(ProductsBook));
				if (!TrieMode && tmp_products != null)
				{
					products = tmp_products;
				}
				Initialized = true;
				return;
			}
			finally
			{
				// Every exit clears the handoff collection and the read flags, so the next
				// deserialization starts with them off.
				tmp_products = null;
				if (tmp.Locker.IsWriterLockHeld)
				{
					tmp.Locker.ReleaseWriterLock();
				}
				Updating = false;
				refresh = false;
				inUpdate = false;
			}
		}

		/// <summary>
		/// Set while Update runs (its reads, the lock-timeout one too, keep their own handling of the products read).
		/// </summary>
		private static bool inUpdate = false;

		/// <summary>
		/// Обновить справочник из временной полной сопии и нового номера версии.
		/// Используется в режиме триемода для товаров из tmp
		/// </summary>
		/// <param name="version"></param>
		public static void Update(string version, ThreadSafeCollection<Product> fullCopyOfDiskProducts)
		{
			// Adopts a version and products prepared elsewhere without reading the book XML. Trie
			// mode reuses or rebuilds the trie collection over the files on disk and ignores
			// fullCopyOfDiskProducts; normal mode refills the current collection in place. No lock
			// is taken here.
			Version = version;
			if (TrieMode)
			{
				var colect = products as TrieProductCollection;
				if (colect != null)
				{   // всего то разыменовываем загруженную темповую коллекцию
					colect.UpdateState();
				}
				else
				{
					// почему-то не обнаружили, тогда обычным способом загружаем коллекцию
					CreateNewTrieCollection();
				}
			}
			else
			{
				// вставляем объекты в пустую коллекцию, не запуская каждый раз ValidateInsert
				Products.ValidateInsertion = false;
				Products.Clear();
				foreach (Product val in fullCopyOfDiskProducts)
				{
					Products.Add(val);
				}
				Products.ValidateInsertion = true;
			}
		}


		/// <summary>
		/// Проверка на наличие всех файлов
		/// </summary>
		/// <returns></returns>
		private static bool IsAllFilesAvailable()
		{
			// Trie mode needs all seven files; if any is missing, Update sets refresh and rebuilds
			// from a full read.
			var docpath = GetDocumentsPath();
			var prodBook = Path.Combine(docpath, "Alnotor.Warehouse.ProductsBook.xml");
			if (!File.Exists(prodBook)
				|| !File.Exists(Path.Combine(docpath, "products.trie"))
				|| !File.Exists(Path.Combine(docpath, "products.trie.1"))
				|| !File.Exists(Path.Combine(docpath, "products.trie.2"))
				|| !File.Exists(Path.Combine(docpath, "products.trie.3"))
				|| !File.Exists(Path.Combine(docpath, "products.ver"))
				|| !File.Exists(Path.Combine(docpath, "ProductsBook.zip"))
				)
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Проверить наличия всех файлов триемода
		/// </summary>
		public static void CheckForAllFilesAvailable(bool forceFullTextSearch = false)
		{
			// If the book XML exists but any of the six companion files is missing, the set is
			// saved again from memory, and a version is generated first if none is known. If all
			// exist but the zip's version differs, the set is saved again. With no book XML there
			// is nothing to repair. In trie mode products is then replaced by a fresh trie
			// collection over the files.
			var docpath = GetDocumentsPath();
			Log.Write("CheckForAllFilesAvailable path: " + docpath, Log.LogType.Debug);
			// если файла xmlbook нет, то это первое скачивание, и все нормально.
			var prodBook = Path.Combine(docpath, "Alnotor.Warehouse.ProductsBook.xml");
			Log.Write("CheckForAllFilesAvailable bookpath: " + prodBook, Log.LogType.Debug);
			if (File.Exists(prodBook))
			{

				Log.Write("CheckForAllFilesAvailable: 1", Log.LogType.Debug);
				Log.Write("CheckForAllFilesAvailable: products.trie " + File.Exists(Path.Combine(docpath, "products.trie")), Log.LogType.Debug);
				Log.Write("CheckForAllFilesAvailable: products.trie " + File.Exists(Path.Combine(docpath, "products.trie")), Log.LogType.Debug);
				Log.Write("CheckForAllFilesAvailable: products.trie.1 " + File.Exists(Path.Combine(docpath, "products.trie.1")), Log.LogType.Debug);
				Log.Write("CheckForAllFilesAvailable: products.trie.2 " + File.Exists(Path.Combine(docpath, "products.trie.2")), Log.LogType.Debug);
				Log.Write("CheckForAllFilesAvailable: products.trie.3 " + File.Exists(Path.Combine(docpath, "products.trie.3")), Log.LogType.Debug);
				Log.Write("CheckForAllFilesAvailable: products.ver " + File.Exists(Path.Combine(docpath, "products.ver")), Log.LogType.Debug);
				Log.Write("CheckForAllFilesAvailable: ProductsBook.zip " + File.Exists(Path.Combine(docpath, "ProductsBook.zip")), Log.LogType.Debug);

				if (   !File.Exists(Path.Combine(docpath, "products.trie"))
					|| !File.Exists(Path.Combine(docpath, "products.trie.1"))
				    || !File.Exists(Path.Combine(docpath, "products.trie.2"))
					|| !File.Exists(Path.Combine(docpath, "products.trie.3"))
					|| !File.Exists(Path.Combine(docpath, "products.ver"))
					|| !File.Exists(Path.Combine(docpath, "ProductsBook.zip")))
				{
					if (string.IsNullOrEmpty(Version))
					{
						UpdateVersion();
					}
					PersistWithoutVersionUpdate(forceFullTextSearch);
				}
				else
				{
					var zipfilepath = Path.Combine(docpath, "ProductsBook.zip");
					Log.Write("CheckForAllFilesAvailable zip path: " + zipfilepath, Log.LogType.Debug);
					if (File.Exists(zipfilepath)
						&& !CheckVersionInZip(Version, zipfilepath))
					{
						// версия данных не совпадает, пересохраняем
						Log.Write("CheckForAllFilesAvailable 2: ", Log.LogType.Debug);

						// This call takes the default false for forceFullTextSearch, unlike the
						// save above.
						PersistWithoutVersionUpdate();
					}
				}
			}
			if (TrieMode)
			{
				// убедились, что все на месте
				Log.Write("CheckForAllFilesAvailable: 55" + docpath, Log.LogType.Debug);
				CreateNewTrieCollection();
			}
		}

		/// <summary>
		/// Reads the zip and checks both products.ver and the book XML's version attribute against
		/// version. It returns true only when both entries were found and neither disagreed. Any
		/// exception, such as a damaged archive, gives false, which CheckForAllFilesAvailable
		/// treats as a mismatch and answers by saving again.
		/// </summary>
		private static bool CheckVersionInZip(string version, string pathtozip)
		{
			Log.Write( string.Format("CheckVersionInZip version='{0}', pathtozip='{1}'", version, pathtozip), Log.LogType.Debug);
			bool fnres1 = false;
			bool fnres2 = false;
			try
			{
				using (Stream fsOut = new FileStream(pathtozip, FileMode.Open, FileAccess.Read))
				{
					using (var foundedBookZip = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(fsOut))
					{
						ZipEntry zipEntry;
						// One Read call is made per entry into this shared buffer, so only what it
						// returns, at most 1000 bytes, is examined.
						byte[] buffer = new byte[1000];
						while ((zipEntry = foundedBookZip.GetNextEntry()) != null)
						{
							switch (zipEntry.Name)
							{
								case "products.ver":
									Log.Write("CheckVersionInZip case products.ver", Log.LogType.Debug);
									fnres1 = true;
									var readbytes = foundedBookZip.Read(buffer, 0, buffer.Length);
									var verfromfile = "";
									// StreamWriter with Encoding.UTF8 writes a byte-order mark, as
									// the version file writer does. Example: EF BB BF followed by
									// "abc\r\n" gives "abc".
									if (readbytes > 2 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF)
									{
										// есть байт-ордер-метка
										verfromfile = Encoding.UTF8.GetString(buffer, 3, readbytes - 3).TrimEnd('\r', '\n');
									}
									else
									{
										// НЕТ байт-ордер-метки
										verfromfile = Encoding.UTF8.GetString(buffer, 0, readbytes).TrimEnd('\r', '\n');
									}
									
									Log.Write(string.Format("CheckVersionInZip case products.ver ver from zip='{0}'", verfromfile), Log.LogType.Debug);
									// The two tests together reject only values that differ even
									// when case is ignored, so "ABC" matches "abc".
									if (!version.Equals(verfromfile, StringComparison.InvariantCultureIgnoreCase)
										&& (verfromfile != version))
									{
										Log.Write("CheckVersionInZip case products.ver return false", Log.LogType.Debug);
										return false;
									}
									break;
									
								case "Alnotor.Warehouse.ProductsBook.xml":
									Log.Write("CheckVersionInZip case Alnotor.Warehouse.ProductsBook.xml", Log.LogType.Debug);
									fnres2 = true;
									bool result = false;

									var readbytes2 = foundedBookZip.Read(buffer, 0, buffer.Length);

									MemoryStream ms = new MemoryStream(buffer);
									var reader = XmlReader.Create(ms);
									while (reader.Read())
									{
										// Looks for the root element and scans its attributes for
										// version, the attribute WriteObjectData writes. Unlike
										// the products.ver check, this comparison is
										// case-sensitive.
										if (reader.Name == "ProductsBook")
										{
											reader.MoveToFirstAttribute();
											bool findsuccessfull = false;
											do
											{
												if (reader.Name == "version")
												{
													string verfromxml = reader.Value;
													Log.Write(string.Format("CheckVersionInZip case Alnotor.Warehouse.ProductsBook.xml ver from zip='{0}'", verfromxml), Log.LogType.Debug);
													findsuccessfull = true;
													if (version != verfromxml)
													{
														Log.Write("CheckVersionInZip case Alnotor.Warehouse.ProductsBook.xml return false", Log.LogType.Debug);
														result = false;
														break;
													}
													else
													{
														result = true;
														break;

													}
												}
											} while (reader.MoveToNextAttribute());

											if (findsuccessfull)
											{
												break;
											}
										}
									}
									// When no version attribute was found, result stays false and
									// the check fails.
									if (!result)
									{
										Log.Write("CheckVersionInZip !result return", Log.LogType.Debug);
										return result;
									}
									break;
								default:
									// Other archive entries are skipped.
									continue;
							}
						}
					}

				}
				Log.Write(string.Format("CheckVersionInZip fnres1='{0}', fnres2='{1}', return fnres1&& fnres2", fnres1, fnres2), Log.LogType.Debug);

				return fnres1 && fnres2;
			}
			catch (Exception e)
			{
				Log.Write(LR.Get("Ошибка проверки зип файла продуктов! пересоздаем зип файл!"), e);
				return false;
			}
		}

		// updates products from the specified inner xml
		/// <summary>
		/// Обновить справочник из внутреннего xml.
		/// </summary>
		/// <param name="xml">Xml-документ</param>
		public static void Update(string xml)
		{
			// Reads the book from an XML string. inUpdate is false here, so outside trie mode the
			// constructor installs the read products directly.
			bool isblocked = false;
			try
			{
				products.Locker.AcquireWriterLock(Lock.Timeout);
				isblocked = true;
				dataReader.ReadSingletonData(xml);
			}
			catch (ApplicationException exceptionAquireLock)
			{
				Log.Write("ProductsBook.Update(string xml): AcquireWriterLock timeout", exceptionAquireLock);
				dataReader.ReadSingletonData(xml);
			}
			finally
			{
				if (products.Locker.IsWriterLockHeld)
				{
					products.Locker.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Загрузить все товары справочника, в том числе в кустовом режиме.
		/// </summary>
		public static ProductCollection GetAllProductsAnyway()
		{
			// Outside trie mode this returns the live collection itself, not a copy. In trie mode
			// it rereads the book with loadAllAnyway set, so each product is streamed into
			// allProducts and null entries are dropped.
			if (!TrieMode)
			{
				return products;
			}

			var allProducts = new ProductCollection();
			try
			{
				UnsafeProductCollection.methodForInsert = p => { if (p != null) allProducts.Add(p); };
				loadAllAnyway = true;
				dataReader.ReadSingletonData("Alnotor.Warehouse.ProductsBook", typeof(ProductsBook));
				if (tmp_products == null)
				{
					tmp_products = new ProductCollection();
				}
				return allProducts;
			}
			finally
			{
				// The callback and the handoff collection are cleared even if the read throws.
				UnsafeProductCollection.methodForInsert = null;
				tmp_products = null;
			}
		}

		/// <summary>
		/// Прочитать все товары справочника и выполнить действие для каждого (только в кустовом режиме).
		/// </summary>
		public static void LoadAllProductsAndProcessAction(Action<Product> funcForProducts)
		{
			// Uses a new reader over PathConfiguration.DocumentsPath rather than dataReader, so
			// the book is read from that configured path. Outside trie mode nothing happens.
			// funcForProducts receives null for nodes that are not products.
			if (!TrieMode)
			{
				return;
			}

			try
			{
				loadAllAnyway = true;
				var reader = new XmlSerializationReader(PathConfiguration.DocumentsPath);
				reader.SerializationService.TypeProvider.AddAssemblyTypes(typeof(Product).Assembly, new Type[] { typeof(ProgIdAttribute), typeof(EntityTypeAttribute) });
				reader.SerializationService.NotUseRefs = true;

				UnsafeProductCollection.methodForInsert = funcForProducts;
				reader.ReadSingletonData("Alnotor.Warehouse.ProductsBook", typeof(ProductsBook));
				UnsafeProductCollection.methodForInsert = null;
			}
			finally
			{
				UnsafeProductCollection.methodForInsert = null;
				tmp_products = null;
			}
		}

		/// <summary>
		/// Прочитать товары из файла обновлений и выполнить действие для каждого (только в кустовом режиме).
		/// </summary>
		public static void LoadUpdateProductsAndProcessAction(Action<Product> funcForProducts)
		{
			// The update file's Products root is mapped to UnsafeProductCollection, so
			// deserializing hands each product to funcForProducts. A missing ProductsUpdate.xml,
			// or a call outside trie mode, returns without invoking it.
			if (!TrieMode)
			{
				return;
			}

			try
			{
				var productsUpdateXml = Path.Combine(GetDocumentsPath(), "ProductsUpdate.xml");
				if (!File.Exists(productsUpdateXml))
				{
					return;
				}

				XmlSerializer serializer = new XmlSerializer();
				serializer.TypeProvider.AddAssembly(typeof(ProductsBook).Assembly);
				serializer.TypeProvider.Add(typeof(UnsafeProductCollection), "Products", true);
				serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
				serializer.NotUseRefs = true;

				UnsafeProductCollection.methodForInsert = funcForProducts;
				serializer.DeserializeFile(productsUpdateXml);
				UnsafeProductCollection.methodForInsert = null;
			}
			finally
			{
				UnsafeProductCollection.methodForInsert = null;
				tmp_products = null;
			}
		}



		
		/// <summary>
		/// Коллекция позиций номенклатуры в справочнике.
		/// </summary>
		[LocalizedName("Products", "ru-RU")]
		[LocalizedName("Products", "")]
		[Summary("Коллекция позиций номенклатуры в справочнике.", "")]
		[System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.ProductCollection()")]
		public static ProductCollection Products
		{
			get
			{
				return products;
			}
		}


		/// <summary>
		/// The live book. Update, the deserialization constructor and CreateNewTrieCollection
		/// replace it wholesale, so a reference obtained earlier keeps pointing at the old
		/// collection.
		/// </summary>
		private static ProductCollection products = new ProductCollection();
		/// <summary>
		/// Handoff slot between the deserialization constructor and the method that triggered the
		/// read; the callers null it afterwards.
		/// </summary>
		private static ProductCollection tmp_products = null;

		private static string version = "";
		/// <summary>
		/// Has the form "version#n" when it belongs to the current version, and "" when there are
		/// no updates.
		/// </summary>
		private static string updateVersion = "";
		/// <summary>
		/// Логический идентификатор каталога
		/// </summary>
		public static string Version
		{
			get
			{
				return version;
			}
			set
			{
				version = value;
			}
		}

		/// <summary>
		/// Example: version "abc" with updateVersion "abc#3" gives "abc_upd_abc#3"; an empty
		/// updateVersion gives just "abc".
		/// </summary>
		public static string GetProductsFullVersion()
		{
			if (string.IsNullOrEmpty(updateVersion))
			{
				return version;
			}
			else
			{
				return string.Format("{0}_upd_{1}", version, updateVersion);
			}
		}

		/// <summary>
		/// Актулизировать идентификатор версии каталога
		/// </summary>
		public static void UpdateVersion()
		{
			// A new GUID means the stored updateVersion no longer starts with version, so the next
			// update numbering restarts at #1.
			version = System.Guid.NewGuid().ToString();
		}


		/// <summary>
		/// Новые режящиеся позиции номенклатуры в текущей сессии.
		/// </summary>
		[XmlSerializable(XmlSerializationType.Bookmark)]
		public static ProductCollection NewProducts
		{
			get
			{
				// Comes from the active session, not from this book's collection.
				return ActionSession.ActiveSession.NewProducts;
			}
		}

		/// <summary>
		/// Returns "" when the file is missing. The reader lock makes the read wait while a writer
		/// holds the book's lock; after a timeout the file is read anyway.
		/// </summary>
		public static string GetXmlContent()
		{
			string xmlBookFile = dataReader.GetSingletonFilePath("Alnotor.Warehouse.ProductsBook");

			if (!File.Exists(xmlBookFile))
				return "";

		
			bool isblocked = false;
			try
			{
				//блокируемся, чтобы не возникло ошибки доступа к файлу с начента
				products.Locker.AcquireReaderLock(Lock.Timeout);
				isblocked = true;

				string xml_temp = "";
				using (StreamReader sr = new StreamReader(xmlBookFile))
					xml_temp = sr.ReadToEnd();

				return xml_temp;
			}
			catch (ApplicationException exceptionAquireLock)
			{
				Log.Write("ProductsBook.GetXmlContent: AcquireReaderLock timeout", exceptionAquireLock);

				string xml_temp = "";
				using (StreamReader sr = new StreamReader(xmlBookFile))
					xml_temp = sr.ReadToEnd();
				return xml_temp;
			}
			finally
			{
				if (products.Locker.IsReaderLockHeld)
				{
					products.Locker.ReleaseReaderLock();
				}
			}
		}

		
		/// <summary>
		/// Updates are off when UpdateMaxSize is 0, when there is no book XML, or when the book XML
		/// is below the size threshold. Example: threshold 1,000,000 bytes with a 400,000-byte book
		/// gives false.
		/// </summary>
		public static bool IsUpdatesCurrentlySupported()
		{
 			if (Environment.Instance.ProductSchema.UpdateMaxSize == 0)
			{
				return false;
			}

			var productsXml = Path.Combine(GetDocumentsPath(), "Alnotor.Warehouse.ProductsBook.xml");
			if (!File.Exists(productsXml))
				return false;

			// размер продуктов оказался достаточно мал для того чтобы обновляться??
			System.IO.FileInfo finfo = new System.IO.FileInfo(productsXml);
			if (finfo.Length < Environment.Instance.ProductSchema.ProductsXmlSizeForSupportUpdates)
				return false;

			return true;
		}

		/// <summary>
		/// Вычисляет, сохранять ли данные в updateFile
		/// </summary>
		/// <returns>
		/// true если сохранение необходимо
		/// false в противном случае
		/// </returns>
		public static bool NeedSaveCurrentDataInUpdate()
		{
			// True unless updates are unsupported or the existing ProductsUpdate.xml already
			// exceeds UpdateMaxSize. Example: max 500 with a 500-byte file gives true; 501 bytes
			// gives false.
			if (!IsUpdatesCurrentlySupported())
				return false;

			var updFile = Path.Combine(GetDocumentsPath(), "ProductsUpdate.xml");
			// получаем размер updateFile 
			if (File.Exists(updFile))
			{
				long updatesize = new FileInfo(updFile).Length;

				if (Environment.Instance.ProductSchema.UpdateMaxSize < updatesize)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Возвращает путь к папкам в которую была произведена загрузка 
		/// </summary>
		public static string GetDocumentsPath()
		{
			return ((XmlSerializationReader)dataReader).DocumentsRoot;
		}

		/// <summary>
		/// All five update files must be present. UpdateLastUpdate answers a missing one by moving
		/// the set aside and saving the book.
		/// </summary>
		public static bool CheckForAllUpdateFilesAvaible()
		{
			var docpath = GetDocumentsPath();
			if (!File.Exists(Path.Combine(docpath, "ProductsUpdate.xml"))
				|| !File.Exists(Path.Combine(docpath, "productsUpdate.trie"))
				|| !File.Exists(Path.Combine(docpath, "productsUpdate.trie.1"))
				|| !File.Exists(Path.Combine(docpath, "productsUpdate.trie.2"))
				|| !File.Exists(Path.Combine(docpath, "productsUpdate.trie.3"))
				)
			{
				return false;
			}

			return true;
		}
		

		/// <summary>
		/// Версия файла с обновлениями (только для режима триеМод, для обычного режима - "")
		/// </summary>
		[XmlSerializable(XmlSerializationType.Bookmark)]
		public static string UpdateFileVersion
		{
			get { return updateVersion; }
			internal set
			{
				updateVersion = value;
			}
		}

		internal static void UploadUpdVersion(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentNullException("fileName");

			string updFile = Path.Combine(GetDocumentsPath(), fileName);
			if (File.Exists(updFile))
			{
				FileBasedTrie2 trie = new FileBasedTrie2(updFile, false);
				if (trie["\\updversion"] == null)
				{
					throw new VersionException("Не удалось загрузить версию обновления справочника товаров.");
				}
				
				updateVersion = trie["\\updversion"].ToString();

				if (!updateVersion.StartsWith(version))
				{
					// обновление выпушено для другой версии.
					throw new VersionException("Обновление не подходит для данного справочника товаров, из-за различия версий '" + updateVersion + "' - '" + version + "'");
				}

			}
		}

		/// <summary>
		/// Null means not loaded. AddToUpdateAndPersist loads it on demand and sets it back to null
		/// after saving.
		/// </summary>
		private static ProductCollection lastUpdateProducts = null;
		/// <summary>
		/// Обновить посление обновления
		/// </summary>
		/// <param name="onlyVersion"></param>
		internal static void UpdateLastUpdate(bool onlyVersion)
		{
			// The version-only path, used in trie mode, treats a missing update trie as "no
			// updates".
			if (onlyVersion)
			{
				var productsUpdateFilename = Path.Combine(ProductsBook.GetDocumentsPath(), _productsUpdateTrieFileName);
				if (!File.Exists(productsUpdateFilename))
				{
					updateVersion = "";
					return;
				}

				UploadUpdVersion(_productsUpdateTrieFileName);
				return;
			}


			var productsUpdateXml = Path.Combine(ProductsBook.GetDocumentsPath(), "ProductsUpdate.xml");
			if (!File.Exists(productsUpdateXml))
			{
				lastUpdateProducts = new ProductCollection();
				return;
			}

			// An incomplete update set is moved aside to err_ names and the book is saved again
			// instead of being loaded.
			if (!CheckForAllUpdateFilesAvaible())
			{
				RepairErrorsWithUpdateFile();
				return;
			}

			

			// тогда начинаем грузить коллекцию
			XmlSerializer serializer = new XmlSerializer();
			serializer.TypeProvider.AddAssembly(typeof(ProductsBook).Assembly);
			serializer.TypeProvider.Add(typeof(ProductCollection), "Products", true);

			serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);

			bool isblocked = false;
			try
			{
				// The writer lock is held while the update XML is deserialized and its version
				// checked.
				products.Locker.AcquireWriterLock(Lock.Timeout);
				isblocked = true;

				lastUpdateProducts = serializer.DeserializeFile(productsUpdateXml) as ProductCollection;

				UploadUpdVersion(_productsUpdateTrieFileName);
			}

			catch (Exception e)
			{
				Log.Write("Не удалось загрузить файл с обновлениями товаров.", e);
				RepairErrorsWithUpdateFile();
			}
			finally
			{
				if (products.Locker.IsWriterLockHeld)
				{
					products.Locker.ReleaseWriterLock();
				}
			}

			// A file whose root is not a ProductCollection deserializes to null and is also
			// repaired. After a repair from the catch, lastUpdateProducts is already an empty
			// collection, so this branch does not repeat it.
			if (lastUpdateProducts == null)
			{
				RepairErrorsWithUpdateFile();
			}
		}
	

		/// <summary>
		/// Computes the number the next update would get. Example with version "abc": "" gives
		/// "abc#1", "abc#4" gives "abc#5", "abc#x" fails to parse and gives "abc#1".
		/// Substring(version.Length + 1) skips the '#'.
		/// </summary>
		internal static string GetNextLastUpdateVersion()
		{
			string newverupd;
			if ((string.IsNullOrEmpty(updateVersion)) || (!updateVersion.StartsWith(version)))
			{
				newverupd = version + "#1";
			}
			else
			{
				try
				{
					var verub = int.Parse(updateVersion.Substring(version.Length + 1));
					newverupd = string.Format("{0}#{1}", version, verub + 1);
				}
				catch
				{
					newverupd = version + "#1";
				}
			}
			return newverupd;
		}

		// persists last updates
		/// <summary>
		/// Сохранить последние обновления
		/// </summary>
		private static string PersistLastUpdate(bool changeVersion = true)
		{
			// Numbers the update as GetNextLastUpdateVersion does, except that with changeVersion
			// false an update already belonging to this version keeps its number.
			string newverupd;
			if ((string.IsNullOrEmpty(updateVersion)) || (!updateVersion.StartsWith(version)))
			{
				newverupd = version + "#1";
			}
			else
			{
				if (!changeVersion)
				{
					newverupd = updateVersion;
				}
				else
				{
					try
					{
						var verub = int.Parse(updateVersion.Substring(version.Length + 1));
						newverupd = string.Format("{0}#{1}", version, verub + 1);
					}
					catch
					{
						newverupd = version + "#1";
					}
				}
			}

			// получили версию для сохраняемых данных
			
			

			bool isblocked = false;
			TriePersistCreator trieCreator = null;
			try
			{
				var docpath = GetDocumentsPath();
				products.Locker.AcquireWriterLock(Lock.Timeout);
				isblocked = true;
				XmlSerializer serializer = new XmlSerializer();
				serializer.TypeProvider.AddAssembly(typeof(ProductsBook).Assembly);

				serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
			
				// The XML and trie are written under tmp_ names and moved into place only after
				// the creator's Finish succeeds.
				var updlieTrie = Path.Combine(docpath, "tmp_ProductsUpdate.trie");
				trieCreator = new TriePersistCreator(updlieTrie, "", serializer, IsSearchAvailable(), false);
				trieCreator.Begin();
				
				serializer.Serialize(lastUpdateProducts, Path.Combine(docpath, "tmp_ProductsUpdate.xml"));

				trieCreator.Finish(version, newverupd);
				// The non-short-circuit & attempts every move even after one fails. A source that
				// does not exist also counts as a failure.
				bool allok = true
					& MoveWithRemove(Path.Combine(docpath, "tmp_ProductsUpdate.xml"), Path.Combine(docpath, "ProductsUpdate.xml"))
					& MoveWithRemove(Path.Combine(docpath, "tmp_ProductsUpdate.trie"), Path.Combine(docpath, _productsUpdateTrieFileName))
					& MoveWithRemove(Path.Combine(docpath, "tmp_ProductsUpdate.trie.1"), Path.Combine(docpath, "ProductsUpdate.trie.1"))
					& MoveWithRemove(Path.Combine(docpath, "tmp_ProductsUpdate.trie.2"), Path.Combine(docpath, "ProductsUpdate.trie.2"))
					& MoveWithRemove(Path.Combine(docpath, "tmp_ProductsUpdate.trie.3"), Path.Combine(docpath, "ProductsUpdate.trie.3"));

				if (!allok)
				{
					throw new Exception("Ошибка переноса из tmp в реальные файлы.");
				}

				SaveZippedUpdateProducts();

				// updateVersion advances only after the files, the zip and the download copy are
				// all done. On failure the set is repaired and "" is returned.
				updateVersion = newverupd;
			}
			catch (Exception e)
			{
				if (trieCreator != null)
				{
					trieCreator.Undo();
				}
				Log.Write("Не удалось сохранить файл с обновлениями товаров.", e);

				RepairErrorsWithUpdateFile();
				return "";
			}
			finally
			{
				if (products.Locker.IsWriterLockHeld)
				{
					products.Locker.ReleaseWriterLock();
				}
			}
			return newverupd;
		}


		/// <summary>
		/// Сохраняет товары в поддиректорию
		/// </summary>
		public static void PersistProducts(ProductCollection products, string folderName, bool fullTextSearch)
		{
			// products here is the parameter, so the lock and the serialization use the given
			// collection, not the book. A relative folderName is placed under the documents root
			// and a rooted one is used as is; the file base name is the folder's own name.
			// Example: "Stock" gives <docs>\Stock\Stock.xml, Stock.trie and so on. Errors are
			// logged and not rethrown.
			bool isblocked = false;
			string filename = Path.GetFileNameWithoutExtension(folderName);

			string trieName = filename;

			TriePersistCreator trieCreator = null;
			try
			{
				var docpath = "";
				if (!Path.IsPathRooted(folderName))
				{
					docpath = GetDocumentsPath();
					docpath = Path.Combine(docpath, folderName);
				}
				else
				{
					docpath = folderName;
				}


				if (!Directory.Exists(docpath))
				{
					Directory.CreateDirectory(docpath);
				}
				
				products.Locker.AcquireWriterLock(Lock.Timeout);
				isblocked = true;


				XmlSerializer serializer = new XmlSerializer();
				serializer.TypeProvider.AddAssembly(typeof(ProductsBook).Assembly);

				serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);

				var tmptrie = Path.Combine(docpath, "tmp_" + trieName + ".trie");
				trieCreator = new TriePersistCreator(tmptrie, "", serializer, fullTextSearch, false);

				trieCreator.Begin();

				serializer.Serialize(products, Path.Combine(docpath, "tmp_" + filename + ".xml"));

				// Each saved folder gets a fresh GUID as its version.
				trieCreator.Finish(Guid.NewGuid().ToString(), "");
				bool allok = true
				             & MoveWithRemove(Path.Combine(docpath, "tmp_" + filename + ".xml"), Path.Combine(docpath, filename + ".xml"))
				             & MoveWithRemove(Path.Combine(docpath, "tmp_" + trieName + ".trie"), Path.Combine(docpath, trieName + ".trie"))
							 & MoveWithRemove(Path.Combine(docpath, "tmp_" + trieName + ".trie.1"), Path.Combine(docpath, trieName + ".trie.1"))
				             & MoveWithRemove(Path.Combine(docpath, "tmp_" + trieName + ".trie.2"), Path.Combine(docpath, trieName + ".trie.2"))
							 & MoveWithRemove(Path.Combine(docpath, "tmp_" + trieName + ".trie.3"), Path.Combine(docpath, trieName + ".trie.3"));

				if (!allok)
				{
					throw new Exception("Ошибка переноса из tmp в реальные файлы.");
				}

				// When folderName is rooted, Path.Combine inside SaveZippedProducts returns it
				// unchanged, so the zip lands beside these files.
				SaveZippedProducts(trieName, folderName);
				return;
			}
			catch (Exception e)
			{
				if (trieCreator != null)
				{
					trieCreator.Undo();
				}
				Log.Write("Не удалось сохранить файл товаров: " + filename, e);
				return;
			}
			finally
			{
				if (products.Locker.IsWriterLockHeld)
				{
					products.Locker.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Returns null when the folder is missing or reading fails; failures are logged.
		/// </summary>
		public static ProductCollection LoadProducts(string folderName)
		{
			string filename = Path.GetFileNameWithoutExtension(folderName);
			ProductCollection res = null;
			try
			{
				var docpath = "";
				if (!Path.IsPathRooted(folderName))
				{
					docpath = GetDocumentsPath();
					docpath = Path.Combine(docpath, folderName);
				}
				else
				{
					docpath = folderName;
				}

				if (!Directory.Exists(docpath))
				{
					return null;
				}


				XmlSerializer serializer = new XmlSerializer();
				serializer.TypeProvider.AddAssembly(typeof(ProductsBook).Assembly);

				serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);

				res = serializer.DeserializeFile(Path.Combine(docpath, filename + ".xml")) as ProductCollection;
			}
			catch (Exception e)
			{
				Log.Write("Не удалось загрузить файл товаров: " + filename, e);
			}
			return res;
		}

		/// <summary>
		/// True when the Id is unknown or the stored product's checksum differs.
		/// </summary>
		private static bool NotExistInProductsOrNotEquals(Product pp)
		{
			Product existedproduct = products.FindById(pp.Id);
			if (existedproduct == null)
				
				return true;
			if (existedproduct.GetCheckSum() == pp.GetCheckSum())
				return false;
			return true;
		}

		/// <summary>
		/// Merges with the last saved updates, with incoming products winning per Id. Example:
		/// saved {A1, B1} plus incoming {B2, C2} gives {B2, C2, A1}. Returns the new update
		/// version, or "" when saving failed. Afterwards lastUpdateProducts is null, so the next
		/// call reloads it from disk.
		/// </summary>
		public static string AddToUpdateAndPersist(IEnumerable<Product> updatedProducts)
		{
			if (lastUpdateProducts == null)
			{   // выполним загрузку последних обновлений.
				UpdateLastUpdate(false);
			}
			// начнем заполнять
			ProductCollection newProducts = new ProductCollection();
			newProducts.ValidateInsertion = false;

			foreach (var product in updatedProducts)
			{
				newProducts.Add(product);
			}

			foreach (var product in lastUpdateProducts)
			{
				if (newProducts.FindById(product.Id) == null)
				{
					newProducts.Add(product);
				}
			}

			newProducts.ValidateInsertion = true;

			lastUpdateProducts = newProducts;

			var updaterestr = PersistLastUpdate();
			// после сохранения - nul'им - что бы не хавать 
			// лишней памяти в нормальном режиме.
			lastUpdateProducts = null;

			return updaterestr;
		}

		/// <summary>
		/// Удаляет сохраненные обновления товаров
		/// </summary>
		public static void ClearCurrentProductsUpdate()
		{
			// Forgets in-memory updates and the update version, then deletes the update files.
			// File.Delete does not throw for a missing file, so only real errors, such as a locked
			// file, stop the sequence; the remaining deletions are then skipped silently.
			if (lastUpdateProducts != null)
			{
				lastUpdateProducts.Clear();
			}
			updateVersion = "";


			try
			{
				// удаляем файлы
				var docpath = GetDocumentsPath();
				
				File.Delete(Path.Combine(docpath, "ProductsUpdate.xml"));
				File.Delete(Path.Combine(docpath, "productsUpdate.trie"));
				File.Delete(Path.Combine(docpath, "productsUpdate.trie.1"));
				File.Delete(Path.Combine(docpath, "productsUpdate.trie.2"));
				File.Delete(Path.Combine(docpath, "productsUpdate.trie.3"));
				File.Delete(Path.Combine(docpath, "ProductsUpdate.zip"));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Zips {name}.xml and {name}.trie from the documents folder or its subfolder. Unlike the
		/// book and update zips, no download copy is registered. The fallback name delay_{name}.zip
		/// has no tick stamp, so it is overwritten by the next failure.
		/// </summary>
		internal static void SaveZippedProducts(string zipFileName = "ProductsUpdate", string folderName = "")
		{
			string documentsPath = GetDocumentsPath();

			if (!string.IsNullOrEmpty(folderName))
			{
				documentsPath = Path.Combine(documentsPath, folderName);
				if (!Directory.Exists(documentsPath))
				{
					Directory.CreateDirectory(documentsPath);
				}
			}

			FastZip testZip = new FastZip();
			testZip.CompressionLevel = ModelOptions.CompressionLevel;
			var tmpulzfilepath = Path.Combine(documentsPath, zipFileName + ".zi_");
			testZip.CreateZip(tmpulzfilepath, documentsPath, false,
				String.Format("\\\\{0}.xml;\\\\{0}.trie;", zipFileName));
			if (!File.Exists(tmpulzfilepath))
			{
				throw new Exception("Неизвестная ошибка упаковки справочника товаров.");
			}
			var ulzfilepath = Path.Combine(documentsPath, zipFileName + ".zip");

			try
			{
				if (File.Exists(ulzfilepath))
				{
					File.Delete(ulzfilepath);
				}

				File.Move(tmpulzfilepath, ulzfilepath);
			}
			catch (IOException e)
			{
				// если выскочило исключение, то пути может и нет, как выход, переименовываем с тиком

				string errulzname = Path.Combine(documentsPath, String.Format("delay_{0}.zip", zipFileName));
				if (File.Exists(errulzname))
				{
					File.Delete(errulzname);
				}
				File.Move(tmpulzfilepath, errulzname);
			}
		}


		/// <summary>
		/// Пытается восстановить ошибки в ProductsUpdate
		/// </summary>
		private static void RepairErrorsWithUpdateFile()
		{
			// Moves the five update files to err_ names; missing ones are skipped by
			// MoveWithRemove. lastUpdateProducts is reset to empty, and Persist saves the book
			// with a new version. The stored updateVersion then no longer matches, so the next
			// update is numbered #1.
			var docpath = GetDocumentsPath();

			MoveWithRemove(Path.Combine(docpath, "ProductsUpdate.xml"), Path.Combine(docpath, "err_ProductsUpdate.xml"));
			MoveWithRemove(Path.Combine(docpath, _productsUpdateTrieFileName), Path.Combine(docpath, "err_ProductsUpdate.trie"));
			MoveWithRemove(Path.Combine(docpath, "ProductsUpdate.trie.1"), Path.Combine(docpath, "err_ProductsUpdate.trie.1"));
			MoveWithRemove(Path.Combine(docpath, "ProductsUpdate.trie.2"), Path.Combine(docpath, "err_ProductsUpdate.trie.2"));
			MoveWithRemove(Path.Combine(docpath, "ProductsUpdate.trie.3"), Path.Combine(docpath, "err_ProductsUpdate.trie.3"));

			// после переименования файлов переинициализируем переменные
			lastUpdateProducts = new ProductCollection();

			Persist();
		}

		/// <summary>
		/// Overwrites dest. Returns false, without throwing, when source is missing or the move
		/// fails; failures are logged.
		/// </summary>
		internal static bool MoveWithRemove(string source, string dest)
		{
			try
			{
				if (File.Exists(source))
				{
					if (File.Exists(dest))
					{
						File.Delete(dest);
					}
					File.Move(source, dest);
					return true;
				}
			}
			catch (Exception e)
			{
				Log.Write(string.Format("Не удалось переместить файл '{0}'  по пути '{1}'", source, dest), e);
			}
			return false;
		}

		/// <summary>
		/// Последнии обновления
		/// </summary>
		[XmlSerializable(XmlSerializationType.Bookmark)]
		public static ProductCollection LastUpdateProducts
		{
			get { return lastUpdateProducts; }
		}



		/// <summary>
		/// Обновилять/добавляет указанную позицию номенклатуры
		/// </summary>
		/// <param name="product">Позиция номенклатуры</param>
		public static void SetProduct(Product product)
		{
			// Looks up the existing product through ProductsManager. An equal product is a no-op;
			// a changed one gets the old VersionNumber plus one (4 becomes 5) and replaces it.
			// Each effective change saves the whole book with a new version.
			if (product == null)
				return;

			CheckProduct(product);

			Product old = ProductsManager.FindById(product.Id);
			if (old != null)
			{
				if (old.Equals(product))
				{
					return;
				}
				product.VersionNumber = old.VersionNumber + 1;
				Products.Remove(old);
			}
			Products.Add(product);
			Persist();
		}

		/// <summary>
		/// Throws on an invalid quantity policy, a missing base packing, or a packing with zero
		/// units.
		/// </summary>
		private static void CheckProduct(Product product)
		{
			if (product == null)
				return;
			
			if (!CheckQuantityPolicy(product))
			{
				throw new Exception(string.Format("Ошибка в количественной политике для продукта c Id ={0}.", product.Id));
			}

			if (product.BasePacking == null)
			{
				throw new ArgumentException(string.Format("У товара '{0}' код '{1}' отсутствует базовая упаковка.", product.Name, product.Id), "product.BasePacking");
			}

			foreach (Packing p in product.Packings)
			{
				CheckPacking(p);
			}
		}

		/// <summary>
		/// No policy passes and an empty PackingIds fails. Every listed id must name one of this
		/// product's packings: ids {"p1","p9"} against packings p1 and p2 gives false.
		/// </summary>
		private static bool CheckQuantityPolicy(Product product)
		{
			if (product.QuantityPolicy == null)
				return true;

			if (product.QuantityPolicy.PackingIds.Count == 0)
				return false;

			foreach (string packid in product.QuantityPolicy.PackingIds)
			{
				Packing p = product.Packings.FindById(packid);
				if (p == null)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Обновилять/добавляет указанный список позиций номенклатуры
		/// </summary>
		/// <param name="products">Позиции номенклатуры</param>
		public static void CombineProductsToBook(ProductCollection products)
		{
			// Three passes with no save at the end. The first validates and records each changed
			// product with its old version and each new one with null; products equal to the
			// stored ones are left out. The second repoints quantity policies to equal instances
			// already in the book. The third replaces or inserts.
			Hashtable oldProducts = new Hashtable();

			//установим args - если остается это значение, то объект будет добавлен в проудкты,
			// если в args будет установлен товар, то объект будет на него заменен
			foreach (Product p in products)
			{
				CheckProduct(p);
				if (!CheckQuantityPolicy(p))
				{
					throw new Exception(string.Format("Ошибка в количественной политике для продукта c Id ={0}.", p.Id));
				}

				Product old = ProductsManager.FindById(p.Id);
				if (old != null)
				{
					if (!p.Equals(old))
					{
						oldProducts[p] = old;
					}
				}
				else
				{
					oldProducts[p] = null;
				}
			}

			//устанавливаем ссылки на существующие количественные политики
			
			Hashtable processedQuantityPolicies =  new Hashtable();
			// processedQuantityPolicies maps an incoming policy to the book's equal instance, or
			// to null when the book has none. The lookup is Hashtable equality, so an equal policy
			// on another incoming product reuses the result. With null it keeps its own instance.
			foreach (Product p in oldProducts.Keys)
			{
				if (p.QuantityPolicy != null)
				{
					if (processedQuantityPolicies.ContainsKey(p.QuantityPolicy))
					{
						QuantityPolicy qp = processedQuantityPolicies[p.QuantityPolicy] as QuantityPolicy;
						if (qp != null)
						{
							p.QuantityPolicy = qp;
						}
					}
					else
					{
						bool founded = false;
						foreach (Product pp in Products)
						{
							if (p.QuantityPolicy.Equals(pp.QuantityPolicy))
							{
                                founded = true;
								processedQuantityPolicies[p.QuantityPolicy] = pp.QuantityPolicy;
								p.QuantityPolicy = pp.QuantityPolicy;
								break;
							}
						}

						if (!founded)
						{
							processedQuantityPolicies[p.QuantityPolicy] = null;	
						}
					}
				}
			}

			//обновляем или вставляем в таблицу новые значения.
			foreach (Product p in oldProducts.Keys)
			{
				Product old = oldProducts[p] as Product;
				if (old != null)
				{
					try
					{
						// A failed Remove is logged and the new product is still added, carrying
						// the bumped version. New products start at 0.
						p.VersionNumber = old.VersionNumber + 1;
						Products.Remove(old);
					}
					catch (Exception exc)
					{
						Log.Write("", exc);
					}
				}
				else
				{
					p.VersionNumber = 0;
				}
				Products.Add(p);
			}
		}

		private static void CheckPacking(Packing packing)
		{
			if (packing == null)
				return;

			// Only zero is rejected; negative quantities pass.
			if (packing.UnitsQuantity == 0m)
			{
				throw new ArgumentException(String.Format("Для упаковки {0} количество = 0", packing.Name), "packing.UnitsQuantity");
			}
		}

		/// <summary>
		/// Удаляет указанную позицию номенклатуры
		/// </summary>
		/// <param name="product">Позиция номенклатуры</param>
		public static void RemoveProduct(Product product)
		{
			try
			{
				// The busy count is raised even for a null product and lowered in finally. A
				// removal saves the whole book with a new version.
				System.Threading.Interlocked.Increment(ref nBusy);
				if (product == null)
					return;
				Products.Remove(product);
				Persist();
			}
			finally
			{
				System.Threading.Interlocked.Decrement(ref nBusy);
			}
		}

		public static void RemoveProductWithoutSaving(Product product)
		{
			try
			{
				System.Threading.Interlocked.Increment(ref nBusy);
				if (product == null)
					return;
				Products.Remove(product);
			}
			finally
			{
				System.Threading.Interlocked.Decrement(ref nBusy);
			}
		}


		/// <summary>
		/// Acts only in a 32-bit process. It empties the book and forces a full collection so that
		/// memory is reclaimed before the caller goes on. In a 64-bit process it does nothing.
		/// </summary>
		public static void ToSpecialUpload32xMode()
		{
			if (IntPtr.Size == 4)
			{
				try
				{
					Products.Clear();
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Reloads the book from disk through Update, swallowing any failure, and only in a 32-bit
		/// process.
		/// </summary>
		public static void FromSpecialUpload32xMode()
		{
			// восстановим состояние
			if (IntPtr.Size == 4)
			{
				try
				{
					Update();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Deserialization constructor. It always takes the version attribute. In trie mode with
		/// loadAllAnyway, products stream through UnsafeProductCollection; with refresh they are
		/// read into tmp_products; otherwise the Products node is not read. Outside trie mode a
		/// full ProductCollection is read, and when no Update is running it becomes the book
		/// directly.
		/// </summary>
		private ProductsBook(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			string attrTag, attrValue;
			while (formater.ReadAttribute(out attrTag, out attrValue))
			{
				if (attrTag == "version")
				{
					Version = attrValue;
				}
			}

			if (TrieMode)
			{
				// если загружаем все, ...
				if (loadAllAnyway)
				{
					loadAllAnyway = false;

					schema.AddEntry("Products", typeof(UnsafeProductCollection));
					// UnsafeProductCollection stores nothing, so this collection stays empty; a
					// null result is replaced by an empty one.
					tmp_products = formater.ReadNode(this, schema, "Products", false)as ProductCollection;
					if (tmp_products == null)
					{
						tmp_products = new ProductCollection();
					}
				}
				else
				{
					// если нужно заново иницилизировать
					if (refresh)
					{
						tmp_products = formater.ReadNode(this, schema, "Products", false)as ProductCollection;
					}
				}
			}
			else
			{

				loadAllAnyway = false;
				schema.AddEntry("Products", typeof(ProductCollection));
				tmp_products = formater.ReadNode(this, schema, "Products",false) as ProductCollection;
				if (tmp_products == null)
				{
					tmp_products = new ProductCollection();
				}
				// A book object read from a file outside Update (the connector's exchangers): its
				// products are the book's.
				if (!inUpdate)
				{
					products = tmp_products;
					tmp_products = null;
				}
			}
		}

		/// <summary>
		/// A handle on the book, whose products and version are static (the connector's exchangers
		/// pass books around as objects).
		/// </summary>
		public ProductsBook()
		{
		}

		#region Local products (the connector's searches)

		/// <summary>
		/// The products held in memory for searches: a loaded book, or the server's paged list.
		/// </summary>
		public static ServerProductsList InternalProducts { get; set; }

		/// <summary>
		/// The trie over the local copy of the book that SetLocalProducts(folder) points at.
		/// </summary>
		public static TrieProductsWrapper TrieWrapper { get; private set; }

		/// <summary>
		/// Whether products can be searched without loading: a local trie or a product list is set.
		/// </summary>
		public static bool ProductsSearchAvaible
		{
			// True when either a local trie or a product list has been set.
			get { return TrieWrapper != null || InternalProducts != null; }
		}

		/// <summary>
		/// Whether the whole book is held in memory (a local list, not the server's).
		/// </summary>
		public static bool PreloadedInMemory
		{
			get { return InternalProducts != null && !InternalProducts.ProductsOnServer; }
		}

		public static void SetLocalProducts(ProductCollection localProducts)
		{
			InternalProducts = new ServerProductsList(localProducts);
		}

		public static void SetLocalProducts(ServerProductsList serverProducts)
		{
			InternalProducts = serverProducts;
		}

		/// <summary>
		/// Forgets the local book set before (the designer opens another database).
		/// </summary>
		public static void ResetLocalProducts()
		{
			InternalProducts = null;
			TrieWrapper = null;
		}

		/// <summary>
		/// Points the searches at the book copy in folder (book xml and products.trie).
		/// </summary>
		public static void SetLocalProducts(string folder)
		{
			SetLocalProducts(Path.Combine(folder, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(folder, "products.trie"));
		}

		/// <summary>
		/// Opens the trie over the given book; a missing file leaves the current trie as it is.
		/// </summary>
		public static void SetLocalProducts(string bookPath, string triePath)
		{
			// The new wrapper is installed before the old one is disposed, so TrieWrapper does not
			// refer to a disposed object in between.
			if (!File.Exists(bookPath) || !File.Exists(triePath))
				return;
			TrieProductsWrapper old = TrieWrapper;
			TrieWrapper = new TrieProductsWrapper(triePath, bookPath);
			if (old != null)
				old.Dispose();
		}

		/// <summary>
		/// The product from the list in memory, else from the local trie; null when neither has it.
		/// </summary>
		public static Product FindProductInLoadedById(string id, string docId = null)
		{
			// docId is passed only to the in-memory list; the trie lookup uses the id alone.
			Product product = null;
			if (InternalProducts != null)
				product = InternalProducts.FindById(id, docId);
			if (product == null && TrieWrapper != null)
				product = TrieWrapper.FindById(id);
			return product;
		}

		#endregion

		/// <summary>
		/// Plain holder serialized by PersistWithTrie under the name ProductsBook, carrying only
		/// Version and Products.
		/// </summary>
		internal class ProductsBookForSaveInTrieMode
		{
			public ProductCollection Products { get; set; }
			public string Version { get; set; }
		}

		private static void CreateNewTrieCollection()
		{
			// Builds the collection over the book XML and products.trie on disk and replaces
			// products without taking a lock.
			var persistXmlpath = Path.Combine(((XmlSerializationReader)dataReader).DocumentsRoot, "Alnotor.Warehouse.ProductsBook.xml");
			var productsPath = Path.Combine(((XmlSerializationReader)dataReader).DocumentsRoot, "products.trie");

			products = new TrieProductCollection(persistXmlpath, productsPath);		
		}
		




		/// <summary>
		/// Generates a version if none is set yet, then writes it as the version attribute that the
		/// deserialization constructor and CheckVersionInZip read, followed by the Products node.
		/// </summary>
		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			if (string.IsNullOrEmpty(version))
			{
				UpdateVersion();
			}


			formater.WriteAttribute(schema, "version", version, false);

			formater.WriteNode(schema,"Products",products);
		}
	}
}
