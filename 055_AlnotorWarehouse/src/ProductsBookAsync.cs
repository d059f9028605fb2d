/*
 * Rebuilds the product book in the background and publishes it as a zip for download. BeginPersist
 * starts a writer thread that serializes this type's static state, Products included, into tmp_
 * XML and trie files, plus a second thread for an incremental update when only changed products
 * need saving. AddProducts and RemoveProducts feed those collections from the caller's thread.
 * EndPersist ends the collections, joins the threads, merges carried-over products, renames tmp_
 * files to real names, zips them and copies the archive into a ticks-stamped download file. All
 * state is static and shared with the threads, so calls must run BeginPersist, then the Add and
 * Remove calls, then EndPersist, and no two loads may overlap.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System.Threading;
using Alnotor.DataCollection;
using Alnotor.Collections;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Parsing;
using System.Security.Cryptography;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
#region обновление 2DLib
	/// <summary>
	/// Асинхронное заполнение справочника товаров
	/// </summary>
	[EntityType( EntityTypeCode.ParsedDataCollection )]
	[EntityBind( "Alnotor.Warehouse.ProductsBookAsync" )]
	public class ProductsBookAsync
	{

		/// <summary>
		/// Runs once before the type is first used, so the serializer exists before any
		/// BeginPersist.
		/// </summary>
		static ProductsBookAsync()
		{
			InitializeSerializer();
		}

		/// <summary>
		/// Registers the assembly and fixed element names for this type, the product collection and
		/// string collections; EndPersist calls it again after every run so each load starts with a
		/// fresh serializer.
		/// </summary>
		private static void InitializeSerializer()
		{
			_serializer = new Alnotor.DataCollection.Xml.XmlSerializer();
			_serializer.TypeProvider.AddAssembly( typeof( ProductsBookAsync ).Assembly );
			_serializer.TypeProvider.Add( typeof( ProductsBookAsync ), "ProductsBook", true );
			_serializer.TypeProvider.Add( typeof( ProductCollectionAsync ), "Products", true );
			_serializer.TypeProvider.Add( typeof( StringCollection ), "StringCollection", true );
			_serializer.NotUseRefs = true;
		}

		/// <summary>
		/// The collection being filled by the current load; EndPersist replaces it with an empty
		/// one when it finishes.
		/// </summary>
		private static ProductCollectionAsync _products = new ProductCollectionAsync();

		/// <summary>
		/// Non-null only during an incremental load; it receives just the products whose checksum
		/// differs from the hash stored in the current book.
		/// </summary>
		private static ProductCollectionAsync _updateProducts = null;
		/// <summary>
		/// Taken from ProductsBook.Version at the start of a load and replaced with a new GUID when
		/// the load is a full rebuild.
		/// </summary>
		private static string _version = "";

		/// <summary>
		/// Cached path of the newest published book archive; the getter re-resolves it when it is
		/// empty or the file has gone.
		/// </summary>
		[NonSerialized]
		private static string _lastProductsBookFilePath = null;
		[NonSerialized]
		private static string _lastProductsUpdateFilePath = null;

		/// <summary>
		/// Serializes the queued cleanup jobs so two of them never scan and delete in the shared
		/// folder at the same time.
		/// </summary>
		private static object _removeOldDownloadingFilesLock = new object();

		public static string Version { get { return _version; } set { _version = value; } }
		#region file paths
		// The server's download zip, not the book's content (its field is [NonSerialized]): the book written without an
		// application instance (the 1C driver) does not ask for it.
		[XmlSerializable(XmlSerializationType.None)]
		public static string LastProductsBookFilePath
		{
			// Can return null when neither a ticks-stamped archive nor the older fixed-name
			// archive exists.
			get
			{
				if (string.IsNullOrEmpty(_lastProductsBookFilePath) || !File.Exists(_lastProductsBookFilePath))
				{
					_lastProductsBookFilePath = GetLastZipFilePath("ProductsBook");
				}
				return _lastProductsBookFilePath;
			}
			// Cleanup runs only when the path actually changes, and only for a non-empty path.
			set
			{
				if (_lastProductsBookFilePath != value)
				{
					_lastProductsBookFilePath = value;

					if (!string.IsNullOrEmpty(_lastProductsBookFilePath))
						RemoveOldDownloadingFiles(_lastProductsBookFilePath, "ProductsBook");
				}
			}
		}

		/// <summary>
		/// Same caching and cleanup scheme as the book path, for files named with the
		/// ProductsUpdate prefix.
		/// </summary>
		[XmlSerializable(XmlSerializationType.None)]
		public static string LastProductsUpdateFilePath
		{
			get
			{
				if (string.IsNullOrEmpty(_lastProductsUpdateFilePath) || !File.Exists(_lastProductsUpdateFilePath))
				{
					_lastProductsUpdateFilePath = GetLastZipFilePath("ProductsUpdate");
				}
				return _lastProductsUpdateFilePath;
			}
			set
			{
				if (_lastProductsUpdateFilePath != value)
				{
					_lastProductsUpdateFilePath = value;

					if (!string.IsNullOrEmpty(_lastProductsUpdateFilePath))
						RemoveOldDownloadingFiles(_lastProductsUpdateFilePath, "ProductsUpdate");
				}
			}
		}

		/// <summary>
		/// Copies the source into the shared folder under a name built from the current ticks, for
		/// example pattern "ProductsBook_{0}.zip" at ticks 1000 gives ProductsBook_1000.zip, and
		/// returns the new path.
		/// </summary>
		public static string SaveFileForDownloading(string sourceFilePath, string fileNamePattern)
		{
			// A book written with no application instance (097's 1C driver writes into its own folder) has no
			// connection data folder to publish a copy in.
			if (Main.AppInstance == null) return null;
			var directory = Main.AppInstance.Folders.GetConnectionDataFolder("Common");
			var destFilePath = Path.Combine(directory, string.Format(fileNamePattern, DateTime.Now.Ticks));

			// Two copies made within the same tick would share a name, so the loop waits 10 ms and
			// takes fresh ticks until the name is free, which keeps names unique and increasing.
			while (File.Exists(destFilePath))
			{
				Thread.Sleep(10);
				destFilePath = Path.Combine(directory, string.Format(fileNamePattern, DateTime.Now.Ticks));
			}

			File.Copy(sourceFilePath, destFilePath);
			return destFilePath;
		}

		/// <summary>
		/// Picks the file whose suffix has the highest ticks, e.g. ProductsBook_100.zip and
		/// ProductsBook_250.zip give the 250 file; names whose suffix is not a number are skipped.
		/// </summary>
		private static string GetLastZipFilePath(string fileNameConstPart)
		{
			var directory = Main.AppInstance.Folders.GetConnectionDataFolder("Common");
			var files = Directory.GetFiles(directory, fileNameConstPart + "_*.zip");

			long lastTicks = -1;
			string lastFileName = null;

			foreach (var file in files)
			{
				var nameOnly = Path.GetFileNameWithoutExtension(file);
				long ticks;
				if (long.TryParse(nameOnly.Substring((fileNameConstPart + "_").Length), out ticks))
				{
					if (ticks > lastTicks)
					{
						lastTicks = ticks;
						lastFileName = file;
					}
				}
			}

			if (lastFileName != null)
				return lastFileName;

			// When no load has set the folder yet, the configured documents path is used.
			if (string.IsNullOrEmpty(_strDocumentsPath))
				_strDocumentsPath = PathConfiguration.DocumentsPath;

			var oldFilePath = Path.Combine(_strDocumentsPath, fileNameConstPart + ".zip");

			if (File.Exists(oldFilePath))
			{
				// The fixed-name archive is copied into the shared folder, so later calls find it
				// by ticks.
				lastFileName = SaveFileForDownloading(oldFilePath, fileNameConstPart + "_{0}.zip");
			}

			return lastFileName;
		}

		/// <summary>
		/// Keeps the newest file plus the three most recent older ones; files with later ticks than
		/// lastFileName are left alone.
		/// </summary>
		private static void RemoveOldDownloadingFiles(string lastFileName, string fileNameConstPart)
		{
			long lastTick;

			if (string.IsNullOrEmpty(lastFileName))
				return;

			var nameOnly = Path.GetFileNameWithoutExtension(lastFileName);
			// A name without a numeric ticks suffix gives nothing to compare against, so no
			// cleanup happens.
			if (!long.TryParse(nameOnly.Substring((fileNameConstPart + "_").Length), out lastTick))
				return;

			// Scanning and deleting run on a pool thread, so the property setter returns at once.
			ThreadPool.QueueUserWorkItem(o =>
			{
				lock (_removeOldDownloadingFilesLock)
				{
					var directory = Main.AppInstance.Folders.GetConnectionDataFolder("Common");

					string[] oldFiles = Directory
						.GetFiles(directory, fileNameConstPart + "_*.zip")
						.Where(x =>
						{
							var nameOnly1 = Path.GetFileNameWithoutExtension(x);
							long ticks;
							if (!long.TryParse(nameOnly1.Substring((fileNameConstPart + "_").Length), out ticks))
								return false;

							return ticks < lastTick;
						}).ToArray();

					// сначала самые новые файлы (по тиках)
					Array.Sort(oldFiles, (f1, f2) =>
					{
						var n1 = Path.GetFileNameWithoutExtension(f1);
						var n2 = Path.GetFileNameWithoutExtension(f2);

						long t1 = -1;
						long t2 = -1;

						long.TryParse(n1.Substring((fileNameConstPart + "_").Length), out t1);
						long.TryParse(n2.Substring((fileNameConstPart + "_").Length), out t2);

						// Descending order by ticks: older files 100, 200, 300 and 400 sort as
						// 400, 300, 200, 100.
						if (t1 < t2)
							return 1;
						else if (t1 > t2)
							return -1;
						else
							return 0;
					});

					// оставляем 3 последних файла
					for (int i = 3; i < oldFiles.Length; i++)
					{
						// Continuing the example, index 3 onward is only file 100, so 400, 300 and
						// 200 stay beside the new file.
						var oldFilePath = oldFiles[i];

						// A failed delete is only logged; the remaining old files are still tried.
						try
						{
							File.Delete(oldFilePath);
						}
						catch (Exception ex)
						{
							Log.Write(string.Format("{0}.RemoveOldDownloadingFiles. Error while deleting file: '{1}'", "ProductsBookAsync", oldFilePath), ex);
						}
					}
				}

			});
		}
		#endregion file paths

		/// <summary>
		/// Folder of the current load; every tmp_ file and final file of the book is read and
		/// written there.
		/// </summary>
		[NonSerialized]
		private static string _strDocumentsPath = null;

		/// <summary>
		/// Copied into both collections at the start of a load; when true, a duplicate Id inside
		/// one load aborts it instead of restarting it.
		/// </summary>
		[XmlSerializable( XmlSerializationType.Field )]
		public static Boolean UnsafeWriting { get; set; }

		public static ProductCollectionAsync Products
		{
			get { return _products; }
		}

		/// <summary>
		/// The settings of the last BeginPersist are kept here so that a restart from AddProducts
		/// can reuse them.
		/// </summary>
		private static bool overwrite = true;
		private static bool generateFullTextSearch = true;
		/// <summary>
		/// True when the load writes an incremental update alongside the full book; it decides how
		/// AddProducts and EndPersist treat products.
		/// </summary>
		private static bool needSaveUpdate = false;
		private static bool needSaveFullData = false;


		[NonSerialized]
		private static System.Threading.Thread _thread;
		[NonSerialized]
		private static System.Threading.Thread _updthread;

		/// <summary>
		/// Shared so that a restart can close a writer the previous thread still holds.
		/// </summary>
		private static System.Xml.XmlTextWriter writer = null;
		/// <summary>
		/// Trie builders for the full book and the update: Finish on success, Undo on any abort or
		/// error.
		/// </summary>
		private static TriePersistCreator persCreator = null;
		private static TriePersistCreator updpersCreator = null;

		/// <summary>
		/// сериализатор
		/// </summary>
		[NonSerialized]
		private static Alnotor.DataCollection.Xml.XmlSerializer _serializer;

		[NonSerialized]
		private static ProductStatisticEvent statistic;

		/// <summary>
		/// Set by the writer thread on failure; AddProducts, RemoveProducts and EndPersist rethrow
		/// it, so a background failure surfaces on the caller's next call.
		/// </summary>
		private static Exception serializationError;

		/// <summary>
		/// A new version marks a full rebuild.
		/// </summary>
		public static void UpdateVersion()
		{
			_version = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Начать заполнение справочника
		/// </summary>
		/// <param name="strDocumentsPath">директория для сохранения результата</param>
		public static void BeginPersist( string strDocumentsPath, bool overwrite, bool generateFullTextSearch, bool fRestart = false, bool allowUpdateVersion = true )
		{
			// A restart keeps the running statistics and needSaveFullData; only a fresh start
			// replaces them.
			if( !fRestart )
			{
				if( statistic != null )
					statistic.Dispose();

				statistic = new ProductStatisticEvent( overwrite );
			}

			// The version carries over from the current book unless the full-rebuild branch below
			// replaces it.
			_version = ProductsBook.Version;
			ProductsBookAsync.overwrite = overwrite;
			ProductsBookAsync.generateFullTextSearch = generateFullTextSearch;
			_products.UnsafeWriting = UnsafeWriting;

			//Прерывание предыдущих заполнений
			if( _updthread != null )
			{
				// Each running collection is aborted before its thread is joined so the thread's
				// serialization can return, and its trie builder is then undone.
				if( _updateProducts != null )
					_updateProducts.Abort();

				_updthread.Join();

				if( updpersCreator != null )
				{
					updpersCreator.Undo();
					updpersCreator = null;
				}
			}

			if( _thread != null )
			{
				if( _products != null )
					_products.Abort();

				_thread.Join();

				if( persCreator != null )
				{
					persCreator.Undo();
					persCreator = null;
				}

				// Pairs with the increment made by the previous writer thread; if that thread
				// failed, its own handler already decremented and cleared _thread, so this branch
				// is skipped.
				Interlocked.Decrement( ref ProductsBook.nBusy );
			}

			if( !fRestart )
			{
				// A fresh start empties the collection; a restart only resets Index to 0 and keeps
				// the products gathered so far, including merged packings.
				if( _products != null )
					_products.Clear();
				else
					_products = new ProductCollectionAsync();
			}
			else
			{
				if( _products != null )
					_products.Index = 0;
				else
					_products = new ProductCollectionAsync();

				if( writer != null )
					writer.Close();
			}

			if( _updateProducts != null )
			{
				_updateProducts = null;
			}


			if( !fRestart )
				needSaveFullData = false;


			_strDocumentsPath = strDocumentsPath;

			// A full rebuild happens when overwriting, when ProductsBook reports that current data
			// needn't go into an update, when full data is forced, or when the book has no product
			// hashes; otherwise only changed products go into an update.
			if( overwrite || !ProductsBook.NeedSaveCurrentDataInUpdate() || needSaveFullData || !CurrentVersionContainsHashes() )
			{
				if( allowUpdateVersion )
					UpdateVersion();

				needSaveUpdate = false;
				ProductsBook.ClearCurrentProductsUpdate();
			}
			else
			{
				needSaveUpdate = true;
			}

			Exception exception = null;
			// The catch in EndPersist switches this mode back when overwriteExisting is true.
			if( overwrite )
				ProductsBook.ToSpecialUpload32xMode();

			_thread = new Thread
			  (
				( ) =>
				{
					try
					{
						// Counts this load as busy; every path that ends the load decrements the
						// counter once.
						Interlocked.Increment( ref ProductsBook.nBusy );

						serializationError = null;

						var tempTriePath = Path.Combine( _strDocumentsPath, "tmp_products.trie" );
						var tempIndexPath = Path.Combine( _strDocumentsPath, "tmp_productsIndex.txt" );

						// Temporary names keep the live book files untouched until
						// ConvertTmpToReal renames them after a successful end.
						persCreator = new TriePersistCreator( tempTriePath, tempIndexPath, _serializer, generateFullTextSearch, allowPartAdding: true );

						persCreator.Begin();

						var tempFilePath = Path.Combine( _strDocumentsPath, "tmp_Alnotor.Warehouse.ProductsBook.xml" );
						writer = new XmlTextWriter( tempFilePath, System.Text.Encoding.UTF8 );
						// Ensures a version is present before the serializer writes the type's
						// static state.
						if( string.IsNullOrEmpty( _version ) )
							UpdateVersion();

						_products.Begin();
						_serializer.Serialize( typeof( ProductsBookAsync ), writer );
					}
					catch( Exception ex )
					{

						// The error goes into the local exception for BeginPersist to rethrow if
						// its startup wait fails, and into serializationError for later calls;
						// clearing _thread stops outer code from decrementing nBusy a second time.
						if( persCreator != null )
						{
							persCreator.Undo();
							persCreator = null;
						}

						exception = ex;
						serializationError = ex;
						_products.Abort();

						Interlocked.Decrement( ref ProductsBook.nBusy );

						_thread = null;
					}
					finally
					{
						// The XML writer is closed on both success and failure.
						if( writer != null )
						{
							writer.Close();
							writer = null;
						}
					}
				} );

			_thread.Name = "ProductsBookAsync";
			_thread.IsBackground = true;
			_thread.Start();

			if( needSaveUpdate )
			{
				_updateProducts = new ProductCollectionAsync();
				_updateProducts.UnsafeWriting = UnsafeWriting;

				_updthread = new Thread
				  (
					( ) =>
					{
						try
						{
							// This serializer writes the update collection object itself to its
							// own tmp_ file, with no index file for its trie.
							var serializer = new Alnotor.DataCollection.Xml.XmlSerializer();
							serializer.TypeProvider.AddAssembly( typeof( ProductsBookAsync ).Assembly );
							serializer.TypeProvider.Add( typeof( ProductCollectionAsync ), "Products", true );
							serializer.TypeProvider.Add( typeof( StringCollection ), "StringCollection", true );
							serializer.NotUseRefs = true;

							var tempTriePath = Path.Combine( _strDocumentsPath, "tmp_ProductsUpdate.trie" );
							updpersCreator = new TriePersistCreator( tempTriePath, "", serializer, generateFullTextSearch, allowPartAdding: true );

							updpersCreator.Begin();

							serializer.Serialize( _updateProducts, Path.Combine( _strDocumentsPath, "tmp_ProductsUpdate.xml" ) );
						}
						catch( Exception ex )
						{
							if( updpersCreator != null )
							{
								updpersCreator.Undo();
								updpersCreator = null;
							}
							exception = ex;
							_updateProducts.Abort();

							_updthread = null;
						}
					} );

				_updthread.Name = "WriteUpdateAsync";
				_updthread.IsBackground = true;
				_updthread.Start();
			}

			// Waits up to 10 * 1000 ms for the collection to signal that writing has started; on
			// timeout it cleans up and throws the thread's error if one was caught, else a generic
			// one.
			if( !_products.StartedEvent.WaitOne( 10 * 1000 ) )
			{
				// The writer thread may already have cleaned up and cleared _thread, in which case
				// nothing is undone twice.
				if( _thread != null )
				{
					if( persCreator != null )
					{
						persCreator.Undo();
						persCreator = null;
					}

					_products.Abort();
					Interlocked.Decrement( ref ProductsBook.nBusy );

					_thread = null;
				}

				if( exception != null )
					throw exception;
				else
					throw new Exception( "ProductsBookAsync::BeginPersist failed" );
			}

			// The same wait for the update thread; on timeout only its reference is dropped before
			// throwing.
			if( _updateProducts != null && !_updateProducts.StartedEvent.WaitOne( 10 * 1000 ) )
			{
				_updthread = null;
				if( exception != null )
					throw exception;
				else
					throw new Exception( "ProductsBookAsync::WriteUpdateAsync failed" );
			}
		}

		/// <summary>
		/// Checks only the first product of the current book: an empty book or a zero hash counts
		/// as no hashes, which forces a full rebuild.
		/// </summary>
		private static bool CurrentVersionContainsHashes()
		{
			if( ProductsBook.Products.Count == 0 )
				return false;

			var sampleProductId = ProductsBook.Products[ 0 ].Id;

			var samplePorductHash = ProductsBook.Products.GetProductHashById( sampleProductId );

			if( samplePorductHash == 0 )
				return false;

			return true;
		}

		/// <summary>
		/// Добавить товары из коллекции. Если во время заполнения выяснится, что
		/// данный товар уже существует, будет вызвано перезаполнение с учетом
		/// упаковок
		/// </summary>
		public static void AddProducts( ProductCollection products )
		{
			// A background serialization failure is raised here so the caller stops feeding
			// products.
			if( serializationError != null )
				throw serializationError;

			// Reading statistic once keeps the whole batch working on one object even if a later
			// call replaces the field.
			var st = statistic;
			try
			{
				if( st != null )
					st.AddIteration();
				bool fRestart = false;

				foreach( Product prod in products )
				{
					//Если товар не добавлен ранее
					if( !_products.Hashes.ContainsKey( prod.Id ) )
					{
						// In incremental mode a product whose checksum matches the book's stored
						// hash is skipped in both collections; EndPersist later carries it over
						// from the old book.
						if( needSaveUpdate )
						{
							if( !compareWithProductBook( prod ) )
							{
								_products.Add( prod );
								_updateProducts.Add( prod );

								if( st != null )
									st.AddUpdateProduct( prod );
							}
						}
						else
						{
							_products.Add( prod );

							if( st != null )
								st.AddProduct( prod );
						}
					}
					else
					{
						// A duplicate Id either aborts the load or has its packings merged into
						// the stored product, and the whole load then restarts.
						if( UnsafeWriting )
						{
							throw new Exception( string.Format( "Обнаружена повторная выгрузка товара в пределах одной выгрузки: Id='{0}', Name='{1}'\n" +
								"Выгрузка справочника отменена.", prod.Id, prod.Name ) );
						}
						else
						{
							//Получаем из списка
							Product product = _products.Hashes[ prod.Id ];
							//Если товар получен
							if( product != null )
							{
								//Добавляем упаковки
								addPackingIfNotExists( product, prod );

								//Делаем перезаполнение (вряд ли часто будет срабатывать)
								Log.Write( string.Format( "Обнаружена повторная выгрузка товара в пределах одной выгрузки: Id='{0}', Name='{1}'\n" +
									"Выгрузка справочника начнется заново.", prod.Id, prod.Name ) );
								// The restart runs only after the whole batch, so every duplicate
								// in the batch is merged first.
								fRestart = true;
							}
							else
							{
								if( st != null )
									st.AddProduct( prod );
								_products.Add( prod );
							}
						}
					}
				}

				if( fRestart )
				{
					// Restart mode keeps the statistics, and resets the collection index instead
					// of clearing it.
					BeginPersist( _strDocumentsPath, overwrite, generateFullTextSearch, fRestart: true, allowUpdateVersion: true );
				}
			}
			catch( Exception )
			{
				// Any failure aborts both collections and undoes both trie builders before
				// rethrowing, so the load must start again with BeginPersist.
				if( st != null )
					st.AddOnAddError();


				_products.Abort();

				if( persCreator != null )
					persCreator.Undo();

				if( _updateProducts != null )
					_updateProducts.Abort();

				if( updpersCreator != null )
					updpersCreator.Undo();

				throw;
			}
		}

		/// <summary>
		/// A packing with the same Id is replaced by the new one and others are appended: existing
		/// A and B merged with B' and C give A, B', C.
		/// </summary>
		private static void addPackingIfNotExists( Product productExisting, Product product )
		{
			foreach( Packing packing in product.Packings )
			{
				Packing packingExisting = productExisting.Packings.FindById( packing.Id, true );
				if( packingExisting != null )
					productExisting.Packings.Remove( packingExisting );

				productExisting.Packings.Add( packing );
			}
		}

		/// <summary>
		/// True when the product's checksum hash equals the hash stored for its Id in the current
		/// book, meaning the product is unchanged.
		/// </summary>
		private static bool compareWithProductBook( Product product )
		{
			var pacack = ProductsBook.Products.GetProductHashById( product.Id );
			return product.GetCheckSum().GetHashCodeInt64() == pacack;
		}

		/// <summary>
		/// Removed Ids are only marked on the collection being written.
		/// </summary>
		public static void RemoveProducts( IEnumerable<string> productsIds )
		{
			if( serializationError != null )
				throw serializationError;

			_products.MarkAsRemoved( productsIds );
		}

		/// <summary>
		/// Завершить заполнение справочника
		/// </summary>
		public static void EndPersist( bool overwriteExisting, bool fullTextSearch )
		{
			// Order matters: finish the update, carry over old products, end the collection, join
			// the writer, check its error, finish the trie, rename tmp_ files, zip, then update
			// ProductsBook.
			var st = statistic;
			try
			{
				// With nothing changed and no overwrite, the load is discarded and the current
				// book stays as it is; the finally block still stops the statistics, resets state
				// and releases the busy count.
				if( !overwriteExisting && !_products.HasChanges )
				{
					_products.Abort();
					_thread.Join();
					if( persCreator != null )
					{
						persCreator.Undo();
						persCreator = null;
					}

					if( _updateProducts != null )
					{
						_updateProducts.Abort();
						if( _updthread != null )
							_updthread.Join();


						if( updpersCreator != null )
						{
							updpersCreator.Undo();
							updpersCreator = null;
						}
					}

					RemoveTmpFiles( _strDocumentsPath );
					return;
				}

				// Stays empty when no update is written and is passed that way to the trie Finish.
				string lastUpdateVersion = "";

				if( needSaveUpdate )
				{
					lastUpdateVersion = FinishCreatingUpdate();
				}

				// Old products that were not sent again are copied in, e.g. with a book of 1, 2, 3
				// and a load that sent only 2, products 1 and 3 come from the old book.
				if( !overwriteExisting )
				{

					if( !ProductsBook.TrieMode )
					{
						ProductCollection oldProds = ProductsBook.Products;
						foreach( Product prod in oldProds )
						{
							if( !_products.Hashes.ContainsKey( prod.Id ) )
							{
								_products.Add( prod );
							}
						}
					}
					else
					{
						ProductsBook.LoadAllProductsAndProcessAction( ( prod ) =>
						{
							if( prod != null && !_products.Hashes.ContainsKey( prod.Id ) )
							{
								_products.Add( prod );
							}
						} );
					}
				}

				// The collection is ended before the join so the writer thread can finish its
				// serialization.
				_products.End();

				if( _thread != null )
					_thread.Join();

				// Checked after the join because the writer can still fail while finishing.
				if( serializationError != null )
				{
					RemoveTmpFiles( _strDocumentsPath );
					throw serializationError;
				}

				if( persCreator != null )
					persCreator.Finish( _version, lastUpdateVersion );

				persCreator = null;

				// Throws before moving anything if any tmp_ file is missing.
				ConvertTmpToReal( _strDocumentsPath );

				DateTime dt = DateTime.Now;
				// Timed and logged as the archive packing step.
				SaveZippedProducts();
				TimeSpan ts = DateTime.Now - dt;
				Log.Write( string.Format( "Упаковка в архив: {0}", ts ), Log.LogType.Operation );

				ProductsBook.Update( _version, _products );
			}
			catch( Exception ex )
			{
				// On failure both trie builders are undone, the collection is aborted, the special
				// upload mode is reverted when overwriting, and the error is logged and rethrown.
				if( persCreator != null )
				{
					persCreator.Undo();
				}

				if( updpersCreator != null )
				{
					updpersCreator.Undo();
				}

				if( _products != null )
				{
					_products.Abort();
				}

				if( overwriteExisting )
					ProductsBook.FromSpecialUpload32xMode();

				Log.Write( "ProductsBookAsync::EndPersist failed", ex );

				throw;
			}
			finally
			{
				// The statistics count the load's products, so they are sent before the state is reset.
				if( st != null )
					st.Stop();

				// Resets every shared field and rebuilds the serializer so the next BeginPersist
				// starts clean.
				_products = null;
				_products = new ProductCollectionAsync();
				persCreator = null;
				_thread = null;
				_updateProducts = null;
				_updthread = null;
				updpersCreator = null;

				InitializeSerializer();

				GC.Collect();
				GC.WaitForPendingFinalizers();
				ProductsBook.Products.ValidateInsertion = true;

				// This decrement pairs with the increment made in the writer thread at start,
				// unless the writer thread's own error handling has already made it.
				if( serializationError == null )
					Interlocked.Decrement( ref ProductsBook.nBusy );
			}
		}

		/// <summary>
		/// Adds products from the previous update that this run did not change, so the new update
		/// keeps earlier changes; it then ends the update, joins its thread, finishes its trie and
		/// moves its five tmp_ files into place.
		/// </summary>
		private static string FinishCreatingUpdate()
		{
			if( !ProductsBook.TrieMode )
			{
				ProductCollection oldUpdProds = ProductsBook.LastUpdateProducts;
				foreach( Product prod in oldUpdProds )
				{
					if( !_updateProducts.Hashes.ContainsKey( prod.Id ) )
					{
						_updateProducts.Add( prod );
					}
				}
			}
			else
			{
				ProductsBook.LoadUpdateProductsAndProcessAction( ( prod ) =>
				{
					if( prod != null && !_updateProducts.Hashes.ContainsKey( prod.Id ) )
					{
						_updateProducts.Add( prod );
					}
				} );
			}

			_updateProducts.End();

			if( _updthread != null )
				_updthread.Join();

			var lastUpdateVersion = ProductsBook.GetNextLastUpdateVersion();

			if( updpersCreator != null )
				updpersCreator.Finish( _version, lastUpdateVersion );

			updpersCreator = null;

			var destDir = _strDocumentsPath;
			// The non-short-circuit & tries every move even after one fails, and the exception
			// below reports any failure.
			var success = ProductsBook.MoveWithRemove( Path.Combine( destDir, "tmp_ProductsUpdate.xml" ), Path.Combine( destDir, "ProductsUpdate.xml" ) ) &
							   ProductsBook.MoveWithRemove( Path.Combine( destDir, "tmp_ProductsUpdate.trie" ), Path.Combine( destDir, "ProductsUpdate.trie" ) ) &
							   ProductsBook.MoveWithRemove( Path.Combine( destDir, "tmp_ProductsUpdate.trie.1" ), Path.Combine( destDir, "ProductsUpdate.trie.1" ) ) &
							   ProductsBook.MoveWithRemove( Path.Combine( destDir, "tmp_ProductsUpdate.trie.2" ), Path.Combine( destDir, "ProductsUpdate.trie.2" ) ) &
							   ProductsBook.MoveWithRemove( Path.Combine( destDir, "tmp_ProductsUpdate.trie.3" ), Path.Combine( destDir, "ProductsUpdate.trie.3" ) );

			if( !success )
				throw new Exception( "Ошибка переноса из tmp в реальные файлы." );

			ProductsBook.SaveZippedUpdateProducts();

			// Outside trie mode ProductsBook refreshes its last update; in trie mode only the
			// update file version is recorded.
			if( !ProductsBook.TrieMode )
			{
				ProductsBook.UpdateLastUpdate( false );
			}
			else
			{
				ProductsBook.UpdateFileVersion = lastUpdateVersion;
			}

			return lastUpdateVersion;
		}

		/// <summary>
		/// All seven tmp_ files are checked before any is moved, so a missing file leaves the live
		/// book untouched; each target is then deleted and replaced.
		/// </summary>
		private static void ConvertTmpToReal( string dir, string newPrefix = "" )
		{
			var listFiles = new string[] { "Alnotor.Warehouse.ProductsBook.xml", "products.trie", "products.trie.1", "products.trie.2", "products.trie.3", "productsIndex.txt", "products.ver" };
			foreach( var fileName in listFiles )
			{
				var currentPath = Path.Combine( dir, "tmp_" + fileName );
				var newPath = Path.Combine( dir, newPrefix + fileName );
				if( !File.Exists( currentPath ) )
					throw new Exception( string.Format( "'{0}' not found during saving products.", currentPath ) );
			}

			foreach( var fileName in listFiles )
			{
				var currentPath = Path.Combine( dir, "tmp_" + fileName );
				var newPath = Path.Combine( dir, newPrefix + fileName );
				if( File.Exists( newPath ) )
				{
					File.Delete( newPath );
				}

				File.Move( currentPath, newPath );
			}
		}

		/// <summary>
		/// Deletes the prefixed files of both the full book and the update set; names that do not
		/// exist are ignored.
		/// </summary>
		private static void RemoveTmpFiles( string dir, string prefix = "tmp_" )
		{
			var listFiles = new string[] { "Alnotor.Warehouse.ProductsBook.xml",
											"products.trie", "products.trie.1", "products.trie.2", "products.trie.3",
											"productsIndex.txt", "products.ver",
											"ProductsUpdate.xml", "ProductsUpdate.trie", "ProductsUpdate.trie.1", "ProductsUpdate.trie.2", "ProductsUpdate.trie.3"
										 };
			foreach( var fileName in listFiles )
			{
				var currentPath = Path.Combine( dir, prefix + fileName );
				var newPath = Path.Combine( dir, fileName );

				if( File.Exists( currentPath ) )
				{
					File.Delete( currentPath );
				}
			}
		}

		/// <summary>
		/// Drops older gzip files, packs the XML, trie and version files into a temporary .zi_
		/// archive, renames it to ProductsBook.zip and publishes a ticks-stamped copy, whose setter
		/// then triggers cleanup.
		/// </summary>
		private static void SaveZippedProducts()
		{
			#region Удаляем старые файлы
			if( File.Exists( Path.Combine( _strDocumentsPath, "Alnotor.Warehouse.ProductsBook.xml.gzip" ) ) )
				File.Delete( Path.Combine( _strDocumentsPath, "Alnotor.Warehouse.ProductsBook.xml.gzip" ) );

			if( File.Exists( Path.Combine( _strDocumentsPath, "products.trie.gzip" ) ) )
				File.Delete( Path.Combine( _strDocumentsPath, "products.trie.gzip" ) );

			if( File.Exists( Path.Combine( _strDocumentsPath, "productsIndex.txt.gzip" ) ) )
				File.Delete( Path.Combine( _strDocumentsPath, "productsIndex.txt.gzip" ) );

			if( File.Exists( Path.Combine( _strDocumentsPath, "products.trie.3.gzip" ) ) )
				File.Delete( Path.Combine( _strDocumentsPath, "products.trie.3.gzip" ) );
			#endregion Удаляем старые файлы

			#region Создаем новый
			var zipper = new ICSharpCode.SharpZipLib.Zip.FastZip();
			zipper.CompressionLevel = ModelOptions.CompressionLevel;

			// Packing under a temporary name means ProductsBook.zip is replaced only by an archive
			// that was fully written.
			var zipPath = Path.Combine( _strDocumentsPath, "ProductsBook.zi_" );

			const string Filter = "Alnotor.Warehouse.ProductsBook.xml;products.trie;products.ver";
			zipper.CreateZip( zipPath, _strDocumentsPath, false, Filter );

			var st = statistic;
			if( st != null )
				st.AddSize( _strDocumentsPath, Filter );

			// A missing temporary archive after packing is treated as a failed pack.
			if( !File.Exists( zipPath ) )
			{
				throw new Exception( "Неизвестная ошибка упаковки справочника товаров." );
			}

			var zipFinalPath = Path.Combine( _strDocumentsPath, "ProductsBook.zip" );
			try
			{
				if( File.Exists( zipFinalPath ) )
					File.Delete( zipFinalPath );
				File.Move( zipPath, zipFinalPath );

				LastProductsBookFilePath = SaveFileForDownloading( zipFinalPath, "ProductsBook_{0}.zip" );
			}
			catch( IOException )
			{
				//При сохранении возможно произойдет ошибка доступа, если файл будет скачиваться в настоящий момент, но в файловой системе
				//он будет переименован. В таком случае сохраняем его по другому имени в файловой системе.
				var delayFinalFilePath = Path.Combine( _strDocumentsPath, string.Format( "delay_ProductsBook_{0}.zip", DateTime.Now.Ticks ) );
				// The fallback name carries the current ticks, and that copy is still published
				// for download, so the load completes even while the fixed name is busy.
				if( File.Exists( delayFinalFilePath ) )
					File.Delete( delayFinalFilePath );
				File.Move( zipPath, delayFinalFilePath );

				// и копируем в папку поставки
				LastProductsBookFilePath = SaveFileForDownloading( delayFinalFilePath, "ProductsBook_{0}.zip" );
			}
			#endregion Создаем новый
		}
	}
#endregion обновление
}
