/*
 * Moves user-added barcodes and product catalogues between a host application's late-bound
 * objects, a terminal or exchange folder, and a storage server. The download path reads the
 * pending new products and copies every packing whose Id starts with "new_" into the caller's
 * table. The update path takes the barcodes the caller confirms and merges those packings into the
 * server products or the terminal catalogue, then rewrites the catalogue files and
 * NewProducts.xml. Catalogue upload is a three-call sequence: BeginUploadProducts builds the
 * column schema, AddProductToUpload runs once per row, and EndUploadProducts writes the result.
 * The newProducts field carries the pending products from a download into a later update, and most
 * public methods report failures through SetLastError and close the terminal connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;
using System.Xml;
using Alnotor.Warehouse;
using OpenNETCF.Desktop.Communication;

namespace Alnotor.InventoryChecking
{
	public partial class TerminalConnector: BusinessObject
	{
		/// <summary>
		/// Each of these file names is used under the same name in the local cache folder and in
		/// the exchange directory, so every upload copies a file to the identically named target.
		/// </summary>
		private const string PRODUCTS_TABLE_NAME = "Alnotor.Warehouse.ProductsBook.xml";
		private const string INDEX_FILE_NAME = "productsIndex.txt";
		private const string UPDATE_FILE_NAME = "products.ver";
		private const string NEW_PRODUCTS_FILE_NAME = "NewProducts.xml";

		#region Обновление штрихкодов

		/// <summary>
		/// Adds one row to DownloadTable for each packing whose Id starts with "new_", holding
		/// product Id, product name, packing name and barcode. When oneCVersion is "v8", each row
		/// object comes from "Добавить" and its columns are 0-based. Otherwise "НоваяСтрока"
		/// appends a row, and values are addressed by a 1-based row number and columns 1 to 4.
		/// </summary>
		private void LoadNewBarcodes(ProductCollection newProducts, Object DownloadTable)
		{
			// Runs before any row is written, so the table is prepared once for each call.
			AddColumnsToNewBarcodeTable(DownloadTable);
			// Counts the rows written in the non-v8 branch only. For example, the third new
			// packing written is addressed as row 3 (i + 1).
			int i = 0;
			foreach (Product product in newProducts)
			{
				foreach (Packing packing in product.Packings)
				{
					// Packings without the "new_" prefix were not added by the user on the
					// terminal and are not offered to the caller.
					if (!packing.Id.StartsWith("new_")) continue;
					//добавляем строку штрихкода
					Object NewBarcode;
					if (oneCVersion == "v8")
					{
						NewBarcode = InvokeExternalMethod(DownloadTable, "Добавить");
						//установить владельца штрихкода (product id)
						InvokeExternalMethod(NewBarcode, "Установить", new Object[] { 0, product.Id });
						//установить представление владельца (product name)
						InvokeExternalMethod(NewBarcode, "Установить", new Object[] { 1, product.Name });
						//установить представление связанной с товаром карточки (packing name)
						InvokeExternalMethod(NewBarcode, "Установить", new Object[] { 2, packing.Name });
						//установить штрихкод
						InvokeExternalMethod(NewBarcode, "Установить", new Object[] { 3, packing.Barcode });
					}
					else
					{
						InvokeExternalMethod(DownloadTable, "НоваяСтрока");
						//установить владельца штрихкода (product id)
						InvokeExternalMethod(DownloadTable, "УстановитьЗначение", new Object[] { i + 1, 1, product.Id });
						//установить представление владельца (product name)
						InvokeExternalMethod(DownloadTable, "УстановитьЗначение", new Object[] { i + 1, 2, product.Name });
						//установить представление связанной с товаром карточки (packing name)
						InvokeExternalMethod(DownloadTable, "УстановитьЗначение", new Object[] { i + 1, 3, packing.Name });
						//установить штрихкод
						InvokeExternalMethod(DownloadTable, "УстановитьЗначение", new Object[] { i + 1, 4, packing.Barcode });
						i++;
					}
				}
			}
		}

		/// <summary>
		/// Passes the Id replacement list straight to the storage connector; this is the same store
		/// that UpdateNewProductsOnServer reads from and writes back to.
		/// </summary>
		public void SetReplacementsForUserAddedProduct(IdReplacementCollection replacements)
		{
			storageConnector.SetReplacementsForUserAddedProduct(replacements);
		}

		/// <summary>
		/// For each pending packing whose barcode the caller confirmed, finds the server product.
		/// If a packing with the same name exists, the barcode is appended to it; otherwise the
		/// packing is added as a new one. An old-to-new Id replacement is recorded in either case.
		/// </summary>
		private void UpdateNewProductsOnServer(Object AddedBarcodes)
		{
			// newProducts is normally left by DownloadNewBarcodes. If this call arrives without
			// it, the pending products are read again, and nothing happens when none exist.
			if (newProducts == null)
			{
				newProducts = GetNewProducts();
				if (newProducts == null) return;
			}
			//преобразовать штрихкоды в обычную коллекцию
			if (newProducts.Count == 0) return;
			// Used only as a set of barcode strings for the ContainsKey test below.
			IDictionary<string, Object> dict = ConvertAddedBarcodes(AddedBarcodes);
			// The stored replacement list is extended in the loop and saved back whole at the end.
			IdReplacementCollection replacements = storageConnector.GetIdReplacementsForUserAddedProducts();

			ProductCollection changedProducts = new ProductCollection();

			for (int i = 0; i < newProducts.Count; i++)
			{
				Product prod = newProducts[i];
				for (int j = 0; j < prod.Packings.Count; j++)
				{
					Packing packing = prod.Packings[j];
					if (dict.ContainsKey(packing.Barcode))
					{
						//этот штрихкод был загружен на терминал, значит его нужно будет дозагрузить на сервер
						//находим товар на сервере
						Product productOnServer = storageConnector.GetProductById(prod.Id);
						// The KnownException aborts the whole update before SetProducts runs, so
						// no product from this call is saved.
						if (productOnServer == null)
							throw new KnownException("Не найден товар для нового штрихкода с Ид: " + prod.Id);

						IdReplacement replacement = new IdReplacement();
						replacement.IsPacking = true;
						// OldId is captured before packing.Id may be switched to the name below,
						// so the replacement maps the terminal's "new_" Id.
						replacement.OldId = packing.Id;

						//достаем добавляемую карточку по имени как ключу
						PackingCollection packingsByName = productOnServer.Packings.FindByName(packing.Name);
						// No server packing has this name. NewId is the packing name in this case,
						// but packing.Id is changed to the name only when no server packing
						// already uses that name as its Id.
						if (packingsByName.Count == 0)
						{
							//не нашли карточки в базе.сообщаем об этом, далее достаем карточки по штриху
							replacement.NewId = packing.Name;
							//если нужно – меняем ключ	
							if (productOnServer.Packings.FindById(packing.Name, true) == null)
								packing.Id = packing.Name;
							//добавляем новую карточку
							productOnServer.Packings.Add(packing);
						}
						else
						{
							//нашли карточку с такими параметрами в базе, добавляем туда штрихкод
							Packing packingOnServer = packingsByName[0];
							// Several barcodes on one packing are joined with "|". For example, an
							// existing "111" plus a new "222" becomes "111|222".
							replacement.NewId = packingOnServer.Id;
							if (String.IsNullOrEmpty(packingOnServer.Barcode))
								packingOnServer.Barcode = packing.Barcode;
							else
								packingOnServer.Barcode = packingOnServer.Barcode + "|" + packing.Barcode;
						}

						//если еще не было такого переименования, то запоминаем его
						if (replacements.FindByOldId(packing.Id).Count == 0)
							replacements.Add(replacement);

						//чтобы были сохранены изменения делаем явно
						if (!changedProducts.Contains(productOnServer))
						{
							// Each changed server product is listed once, even if several of its
							// packings were merged.
							changedProducts.Add(productOnServer);
						}
					}
				}
			}

			// All changed products are saved in one call after the loop, and the replacements are
			// saved after that.
			storageConnector.SetProducts(changedProducts);

			storageConnector.SetReplacementsForUserAddedProduct(replacements);
		}

		/// <summary>
		/// Reads the caller's list of barcodes into a dictionary with null values, used as a set.
		/// For "v8" it uses "Количество" and a 0-based "Получить" followed by "Значение" on each
		/// item; otherwise it uses "РазмерСписка" and a 1-based "ПолучитьЗначение".
		/// </summary>
		private IDictionary<string, Object> ConvertAddedBarcodes(Object AddedBarcodes)
		{
			int size;
			if (oneCVersion == "v8")
				size = Convert.ToInt32(InvokeExternalMethod(AddedBarcodes, "Количество"));
			else
				size = Convert.ToInt32(InvokeExternalMethod(AddedBarcodes, "РазмерСписка"));
			IDictionary<string, Object> dict = new Dictionary<string, Object>();
			for (int i = 0; i < size; i++)
			{
				String s;
				if (oneCVersion == "v8")
				{
					Object Row = InvokeExternalMethod(AddedBarcodes, "Получить", new Object[] { i });
					s = Convert.ToString(InvokeExternalMethod(Row, "Значение"));
				}
				else
				{
					s = Convert.ToString(InvokeExternalMethod(AddedBarcodes, "ПолучитьЗначение", new Object[] { i + 1 }));
				}
				// A barcode repeated in the list makes Dictionary.Add throw ArgumentException,
				// which fails the whole update call.
				dict.Add(s, null);
			}
			return dict;
		}

		/// <summary>
		/// Saves the catalogue into a local cache folder and copies its files to the exchange
		/// directory, on the device or in a local folder. It then writes or removes
		/// NewProducts.xml, and finally writes the update stamp file.
		/// </summary>
		private void WriteNewProductsToTerminal(ProductCollection book, ProductCollection newProducts)
		{
			string exchangeDir;
			string tempDir;
			// Without an exchange folder, the target is the documents folder under the application
			// path read from the device. An empty path means the device or its registration is
			// missing, and a KnownException stops the write.
			if (!UseExchangeFolder)
			{
				string remotePath = GetRemoteAppPath(terminal);
				if (remotePath == null || remotePath == string.Empty) throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

				// Вычисляем путь к каталогу на терминале для записи
				exchangeDir = GetTerminalDocumentsFolder(remotePath);
			}
			else
			{
				exchangeDir = exchangeFolder;
			}

			//локальный кэш на клиенте
			tempDir = GetConfigFolder();
			// The config folder is the preferred cache; when it is unset or does not exist, a temp
			// folder is used instead.
			if (tempDir == null || tempDir == string.Empty || !Directory.Exists(tempDir))
			{
				tempDir = GetTempFolder();
			}

			// Перезаписываем файл каталога
			SaveProducts(book, tempDir);
			// Marks the catalogue as written for other members of this class.
			productsLoaded = true;
			UploadFile(Path.Combine(tempDir,PRODUCTS_TABLE_NAME), Path.Combine(exchangeDir,PRODUCTS_TABLE_NAME));
			UploadFile(Path.Combine(tempDir,INDEX_FILE_NAME), Path.Combine(exchangeDir,INDEX_FILE_NAME));
			UploadFile(Path.Combine(tempDir,UPDATE_FILE_NAME), Path.Combine(exchangeDir,UPDATE_FILE_NAME));
			UploadFile(Path.Combine(tempDir, "products.trie"), Path.Combine(exchangeDir, "products.trie"));
			UploadFile(Path.Combine(tempDir, "products.trie.1"), Path.Combine(exchangeDir, "products.trie.1"));
			UploadFile(Path.Combine(tempDir, "products.trie.2"), Path.Combine(exchangeDir, "products.trie.2"));
			UploadFile(Path.Combine(tempDir, "products.trie.3"), Path.Combine(exchangeDir, "products.trie.3"));

			// Перезаписываем файл с новыми товарами
			string targetPath = Path.Combine(exchangeDir, NEW_PRODUCTS_FILE_NAME);
			string sourcePath = Path.Combine(tempDir, NEW_PRODUCTS_FILE_NAME);
			// With nothing pending, any NewProducts.xml left from an earlier run is deleted both
			// locally and at the target, so the terminal does not keep showing stale new products.
			if (newProducts == null || newProducts.Count == 0)
			{
				//нечего записывать, возможно на сервере нет новых товаров -- необходимо убрать старый файл, если он есть
				if (File.Exists(sourcePath))
					File.Delete(sourcePath);
				if (!UseExchangeFolder)
				{
					if (terminal.DeviceFileExists(targetPath))
						terminal.DeleteDeviceFile(targetPath);
				}
				else
				{
					if (File.Exists(targetPath))
						File.Delete(targetPath);
				}
			}
			else
			{
				//записываем во временный файл на компе, потом переносим на терминал
				string xmlCont = SaveObjectToString(this.newProducts);
				SaveXmlContent(sourcePath, xmlCont);
				UploadFile(sourcePath, targetPath);
			}

			//записываем файл с отметкой (дату, время обновления)
			WriteUpdateFile(tempDir, exchangeDir);
		}

		/// <summary>
		/// Merges pending new packings into the terminal catalogue curProducts, removes from the
		/// pending list what the caller has already taken or what is not user-added, and then
		/// rewrites the terminal files.
		/// </summary>
		private void UpdateNewProductsOnTerminal(Object AddedBarcodes)
		{
			if (newProducts == null)
			{
				newProducts = GetNewProducts();
				if (newProducts == null) return; //нет загруженных продуктов
			}
			//преобразуем в обычную коллекцию. используем как хэш сет
			if (curProducts == null) LoadProducts(true);
			IDictionary<string, Object> dict = ConvertAddedBarcodes(AddedBarcodes);
			// An empty barcode list returns before the terminal files are touched.
			if (dict.Count == 0) return;
			for (int i = 0; i < newProducts.Count; i++)
			{
				Product prod = newProducts[i];
				Product loadedProduct = curProducts.FindById(prod.Id);
				// A product missing from the catalogue is moved whole into curProducts and out of
				// the pending list. The i-- makes the next pass read the item that shifted into
				// index i.
				if (loadedProduct == null)
				{
					loadedProduct = prod;
					curProducts.Add(prod);
					newProducts.RemoveAt(i);
					i--;
				}
				else
				{
					// A packing is removed from the pending product when it is not user-added or
					// when its barcode is in the list. The local variable still holds it, so the
					// merge below runs for every packing whether or not it was removed.
					for (int j = 0; j < prod.Packings.Count; j++)
					{
						Packing packing = prod.Packings[j];
						//если пользователь сам не добавлял карточку по нажатии на кнопку Штрихкод, то удаляем
						if (!packing.Id.StartsWith("new_"))
						{
							prod.Packings.RemoveAt(j);
							j--;
						}
						else
						{
							//если такой штрихкод уже был добавлен, то удаляем
							if (dict.ContainsKey(packing.Barcode))
							{
								prod.Packings.RemoveAt(j);
								j--;
							}
						}
						
						//нужно присвоить если такой упаковки пакинга и штрихкода нет в базе терминала
						if (loadedProduct.Packings.FindById(packing.Id, true) == null)
						{
							//присваиваем штрихкоды одной карточки в разных продуктах: 
							PackingCollection ppp = loadedProduct.Packings.FindByName(packing.Name);
							// A catalogue packing with the same name receives the barcode, joined
							// with "|" when it already has one.
							if (ppp.Count > 0)
							{
								//нашли, добавляем штрихкод
								Packing packingOnServer = ppp[0];
								if (String.IsNullOrEmpty(packingOnServer.Barcode))
									packingOnServer.Barcode = packing.Barcode;
								else
									packingOnServer.Barcode = packingOnServer.Barcode + "|" + packing.Barcode;
							}
							else
							{
								//не нашли
								//ключом карточки делаем её имя, если такого ключа ещё нет, иначе подбираем свободный
								if (loadedProduct.Packings.FindById(packing.Name, true) == null)
									packing.Id = packing.Name;
								else
								{
									// Searches for a free numeric Id starting just above the
									// packing count. For example, with 4 packings and Ids "5" and
									// "6" taken, it tries "5", then "6", then "7", and uses "7".
									string sid;
									int suffix = 1;
									do
									{
										sid = (loadedProduct.Packings.Count + suffix).ToString();
										suffix++;
									} while (loadedProduct.Packings.FindById(sid, true) != null);

									packing.Id = sid;
								}
								//добавляем карточку
								loadedProduct.Packings.Add(packing);
								
								// When this is the product's only packing, it also becomes the
								// base packing.
								if (loadedProduct.Packings.Count == 1)
									loadedProduct.BasePackingId = packing.Id;
							}
						}
					}
				}
			}

			//удаляем продукты, которые не содержат новых карточек
			for (int i = 0; i < newProducts.Count; i++)
			{
				// Products left with no pending packings are dropped; the i-- keeps the index on
				// the shifted item.
				Product prod = newProducts[i];
				if (prod.Packings.Count == 0)
				{
					newProducts.RemoveAt(i);
					i--;
				}
			}

			// The pending list is kept only while some packing still has the "new_" prefix. Once
			// none does, newProducts becomes null, and WriteNewProductsToTerminal deletes
			// NewProducts.xml.
			bool newProductsAreUploaded = true;
			foreach (Product prod in newProducts)
			{
				foreach (Packing packing in prod.Packings)
				{
					//если найден хотя бы один элемент коллекции, несодержащий обработанные штрихкоды, то новые товары не были загружены на сервер
					if (packing.Id.StartsWith("new_"))
					{
						newProductsAreUploaded = false;
						break;
					}
				}
				//если один не содержит нормальных штрихкодов, то и все остальные тоже
				if (!newProductsAreUploaded) break;
			}
			//если все штрихкоды были загружены на сервер, то можно сбросить текущие товары
			if (newProductsAreUploaded)
				newProducts = null;

			// Writes the merged catalogue together with whatever is still pending.
			WriteNewProductsToTerminal(curProducts, newProducts);
		}

		/// <summary>
		/// Public entry that applies the caller's confirmed barcodes, to the server when
		/// workWithServer is set and to the terminal otherwise. It returns false and records the
		/// error on any failure.
		/// </summary>
		public bool UpdateNewProducts([MarshalAs(UnmanagedType.IDispatch)]Object AddedBarcodes)
		{
			ResetLastError();

			try
			{
				// A DBNull value coming from the late-bound caller is treated the same as null.
				if (AddedBarcodes == null || AddedBarcodes is DBNull)
					throw new ArgumentNullException("AddedBarcodes");

				if (!Connected)
				{
					Connect();
				}

				if (workWithServer)
					UpdateNewProductsOnServer(AddedBarcodes);
				else
					UpdateNewProductsOnTerminal(AddedBarcodes);
			}
			catch (Exception exception)
			{
				// On failure the connection is closed in both modes. On success it is closed only
				// in terminal mode, in the finally block.
				CloseTerminalConnection();
				SetLastError("Ошибка при обновлении штрихкодов. ", exception, true);
				return false;
			}
			finally
			{
				if (!workWithServer)
					CloseTerminalConnection();
			}

			return true;
		}

		/// <summary>
		/// In server mode returns the user-added products from storage. Otherwise copies
		/// NewProducts.xml from the exchange directory into the local cache and deserialises it,
		/// returning null when the file is absent.
		/// </summary>
		private ProductCollection GetNewProducts()
		{
			if (workWithServer)
				return storageConnector.GetUserAddedProducts();

			string exchangeDir;
			string tempDir;
			if (!UseExchangeFolder)
			{
				string remotePath = GetRemoteAppPath(terminal);
				if (remotePath == null || remotePath == string.Empty) throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
				
				// Вычисляем путь к каталогу на терминале для записи
				exchangeDir = GetTerminalDocumentsFolder(remotePath);
			}
			else
			{
				exchangeDir = exchangeFolder;
			}

			//локальный кэш на клиенте
			tempDir = GetConfigFolder();
			if (tempDir == null || tempDir == string.Empty || !Directory.Exists(tempDir))
			{
				tempDir = GetTempFolder();
			}
				
			//проверяем существует ли файл новых продуктов
			string targetFile = Path.Combine(exchangeDir, NEW_PRODUCTS_FILE_NAME);
			if (!UseExchangeFolder)
			{
				if (!terminal.DeviceFileExists(targetFile))
					return null;
			}
			else
			{
				if (!File.Exists(targetFile))
					return null;
			}
				
			ProductCollection newProducts = null;

			string localFile = Path.Combine(tempDir,NEW_PRODUCTS_FILE_NAME);
			if (!UseExchangeFolder)
			{
				terminal.CopyFileFromDevice(localFile, targetFile, true);
			}
			else
			{
				TryCopyFile(targetFile, localFile);
			}
			// The as cast yields null when the file deserialises to anything other than a
			// ProductCollection.
			newProducts = LoadObjectFromFile(localFile) as ProductCollection;

			return newProducts;
		}

		/// <summary>
		/// Keeps the server's user-added products in newProducts so that a later UpdateNewProducts
		/// can match the caller's confirmed barcodes against them.
		/// </summary>
		private void DownloadNewBarcodesFromServer(Object DownloadTable)
		{
			newProducts = storageConnector.GetUserAddedProducts();
			if (newProducts == null)
				return;
			//загружаем штрихкоды в таблицу
			LoadNewBarcodes(newProducts, DownloadTable);
		}

		/// <summary>
		/// Same as the server variant, but the pending products come from NewProducts.xml on the
		/// terminal or in the exchange folder.
		/// </summary>
		private void DownloadNewBarcodesFromTerminal(Object DownloadTable)
		{
			newProducts = GetNewProducts();
			if (newProducts == null)
				return;
			//загружаем штрихкоды в таблицу
			LoadNewBarcodes(newProducts, DownloadTable);
		}

		/// <summary>
		/// Public entry that fills the caller's table with user-added barcodes. On failure,
		/// newProducts is cleared so that a later update reads the pending products again.
		/// </summary>
		public bool DownloadNewBarcodes([MarshalAs(UnmanagedType.IDispatch)]Object DownloadTable)
		{
			ResetLastError();
			try
			{
				if (!Connected)
				{
					Connect();
				}

				if (workWithServer)
					DownloadNewBarcodesFromServer(DownloadTable);
				else
					DownloadNewBarcodesFromTerminal(DownloadTable);
			}
			catch (Exception exception)
			{
				newProducts = null;
				CloseTerminalConnection();
				SetLastError("Ошибка при загрузке новых штрихкодов. ", exception, true);
				return false;
			}
			finally
			{
				if (!workWithServer)
					CloseTerminalConnection();
			}

			return true;
		}

		#endregion

		#region Выгрузка данных на терминал

		/// <summary>
		/// Starts a catalogue upload by resetting the upload collections and reading the column
		/// schema. Each column name is translated, and the first columns that translate to
		/// "Product.Id" and "Packing.Id" (compared case-insensitively) are remembered. For example,
		/// if column 2 translates to "Product.Id", prodIdIndex becomes 2.
		/// </summary>
		public bool BeginUploadProducts([MarshalAs(UnmanagedType.IDispatch)]Object schema)
		{
			ResetLastError();

			try
			{
				uploadProducts = new ProductCollection();
				uploadUnits = new UnitsBook();

				product_schema = null;
				prodIdIndex = -1;
				packIdIndex = -1;

				//сформировали схему, построили дополнительные массивы
				int size = Convert.ToInt32(InvokeExternalMethod(schema, "Количество", null));
				product_schema = new string[size];
				for (int i = 0; i < size; i++)
				{
					product_schema[i] = Translate(InvokeGetValue(schema, i).ToString());
					
					if (prodIdIndex < 0 && String.Compare("Product.Id", product_schema[i], true) == 0) prodIdIndex = i;

					if (packIdIndex < 0 && String.Compare("Packing.Id", product_schema[i], true) == 0) packIdIndex = i;
				}

				if (prodIdIndex < 0)
					throw new System.Exception("Колонка кода товара не задана в схеме.");

				if (packIdIndex < 0)
					throw new System.Exception("Колонка кода упаковки не задана в схеме.");
			}
			catch (System.Exception e)
			{
				// A failed start clears the schema and both indexes, so AddProductToUpload refuses
				// rows until a later start succeeds.
				uploadProducts = null;
				product_schema = null;
				prodIdIndex = -1;
				packIdIndex = -1;

				SetLastError("Ошибка при начале выгрузки данных на терминал. ", e);
				return false;
			}

			// Reached only after the schema has been built successfully.
			ReleaseMemory();

			return true;
		}

		/// <summary>
		/// Converts the "Товар." and "Упаковка." prefixes to "Product." and "Packing.", then maps
		/// the field part through the alias table of the matching class. For example, "Товар.X"
		/// becomes "Product.X", and becomes "Product.Y" if the Product table maps "X" to "Y". A
		/// name with neither prefix is looked up as a Packing field, and an empty name throws.
		/// </summary>
		private string Translate(string schemaName)
		{
			if (String.IsNullOrEmpty(schemaName)) throw new System.Exception("Имя поля в схеме выгрузки товаров не может быть пустым.");

			schemaName = schemaName.Replace("Товар.", "Product.");
			schemaName = schemaName.Replace("Упаковка.", "Packing.");

			bool isProduct = false;
			string fieldName = "";
			if (schemaName.StartsWith("Product.", StringComparison.CurrentCultureIgnoreCase))
			{
				isProduct = true;
				fieldName = schemaName.Substring("Product.".Length);
			}
			else
			{
				if (schemaName.StartsWith("Packing.", StringComparison.CurrentCultureIgnoreCase))
					fieldName = schemaName.Substring("Packing.".Length);
				else
					fieldName = schemaName;
			}

			Hashtable table = null;
			if (isProduct)
				table = new Hashtable(ReflectionAliases.GetPropertiesTable(typeof(Product)));
			else
				table = new Hashtable(ReflectionAliases.GetPropertiesTable(typeof(Packing)));

			String alias = table[fieldName] as String;
			if (!String.IsNullOrEmpty(alias))
				schemaName = schemaName.Replace(fieldName, alias);
			
			return schemaName;
		}

		/// <summary>
		/// Adds one schema-shaped row to the upload. The value count must equal the schema length,
		/// and the product and packing Id cells must be non-empty strings. The first row for a
		/// product sets its fields and makes that row's packing the base packing. Later rows for
		/// the same product only add packings, and a repeated packing row sets no fields.
		/// </summary>
		public bool AddProductToUpload([MarshalAs(UnmanagedType.IDispatch)]Object row)
		{
			ResetLastError();

			try
			{
				if (product_schema == null || uploadProducts == null)
					throw new System.Exception("Перед непосредственно выгрузкой позиций Вы должны проинициализировать выгрузку функцией 'НачатьВыгрузкуИнвентарныхПозиций'.");

				int fieldsCnt = Convert.ToInt32(InvokeExternalMethod(row, "Количество", null));
				if (fieldsCnt != product_schema.Length)
					throw new System.Exception("Количество передаваемых значений не совпадает с заданной схемой выгрузки.");

				object[] rowValues = new object[fieldsCnt];

				//Считываем значения полей из таблицы значений
				for (int i = 0; i < fieldsCnt; i++)
					rowValues[i] = InvokeGetValue(row, i);

				// The as cast turns a non-string Id value into null, so such a row fails like an
				// empty one.
				string productId = rowValues[prodIdIndex] as string;
				if (String.IsNullOrEmpty(productId))
					throw new System.Exception("Код объекта в строке пустой или неопределенный.");

				string packId = rowValues[packIdIndex] as string;
				if (String.IsNullOrEmpty(packId))
					throw new System.Exception("Код упаковки объекта в строке пустой или неопределенный.");

				//Получаем объект товара, при необходимости создаем
				Product prod = uploadProducts.FindById(productId);
				bool oldProduct = true;
				if (prod == null)
				{
					oldProduct = false;
					prod = new Product();
					prod.Id = productId;
				}

				Packing pack = null;
				bool oldPacking = false;
				if (oldProduct)
				{
					pack = prod.Packings.FindById(packId, true);
					if (pack != null) oldPacking = true;
				}
				if (pack == null)
				{
					pack = new Packing();
					pack.Id = packId;
					prod.Packings.Add(pack);
				}

				//Загружаем скалярные поля
				for (int i = 0; i < fieldsCnt; i++)
				{
					// The two Id columns were already applied when the objects were looked up or
					// created.
					if (i == prodIdIndex || i == packIdIndex)
					{
						//эти поля заполнены
					}
					else
					{
						string fieldName = product_schema[i];
						if (fieldName.StartsWith("Product.", StringComparison.CurrentCultureIgnoreCase))
						{
							// Product fields are set only for a product created by this row, and
							// null values are skipped.
							if (!oldProduct && rowValues[i] != null)
							{
								//отрезаем имя класса
								fieldName = fieldName.Substring("Product.".Length);
								try
								{
									prod.SetField(fieldName, rowValues[i]);
								}
								catch (Exception e)
								{
									throw new Exception(String.Format("Ошибка заполнения поля товара {0} значением {1}!", product_schema[i], (rowValues[i] == null) ? "null" : rowValues[i].ToString()), e);
								}
							}
							//else продукт был просмотрен ранее
						}
						else
						{
							// Any column without the "Product." prefix is treated as a packing
							// field.
							if (!oldPacking && rowValues[i] != null)
							{
								//отрезаем имя класса если он есть и пытаемся отдать значение в поле упаковки
								if (fieldName.StartsWith("Packing.", StringComparison.CurrentCultureIgnoreCase))
									fieldName = fieldName.Substring("Packing.".Length);
								try
								{
									pack.SetField(fieldName, rowValues[i]);
								}
								catch (Exception e)
								{
									throw new Exception(String.Format("Ошибка заполнения поля упаковки {0} значением {1}!", product_schema[i], (rowValues[i] == null) ? "null" : rowValues[i].ToString()), e);
								}
							}
							//else упаковка была просмотрена ранее
						}
					}
				}

				// New products are added to the upload only after all their fields are set, so a
				// row that fails part-way adds no product.
				if (!oldProduct)
				{
					prod.BasePackingId = packId;
					uploadProducts.Add(prod);
				}
			}
			catch (System.Exception e)
			{
				SetLastError("Ошибка при выгрузке строки данных на терминал. ", e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Finishes the upload: it connects, checks the licence in terminal mode, fills any empty
		/// BasePackingId with the first packing's Id, and writes the products and units.
		/// </summary>
		public bool EndUploadProducts()
		{
			ResetLastError();

			try
			{
				if (!Connected)
				{
					Connect();
				}

				if (!workWithServer)
					CheckLicense();

				//заполняем BasePackingId у тех товаров, у которых он еще не заполнен
				foreach (Product prod in uploadProducts)
				{
					// Covers products whose base packing Id is still empty after the row loads; a
					// product with no packings keeps it empty.
					if (String.IsNullOrEmpty(prod.BasePackingId))
					{
						if (prod.Packings.Count > 0)
							prod.BasePackingId = prod.Packings[0].Id;
					}
				}

				WriteProductsAndUnits(uploadProducts, uploadUnits);
			}
			catch (Exception exception)
			{
				if (!workWithServer)
					CloseTerminalConnection();
				SetLastError("Ошибка при завершении выгрузки данных на терминал. ", exception, true);
				return false;
			}
			finally
			{
				if (!workWithServer)
					CloseTerminalConnection();
			}

			return true;
		}
		#endregion

		#region Работа с демо-режимом

		/// <summary>
		/// Returns 1 for demo, 0 otherwise (always 0 in server mode), and -1 when the check fails.
		/// </summary>
		public int IsDemo()
		{
			try
			{
				if (workWithServer)
					return 0;

				if (UseExchangeFolder)
				{
					string tempDir = GetConfigFolder();
					if (tempDir == null || tempDir == string.Empty || !Directory.Exists(tempDir))
					{
						tempDir = GetTempFolder();
					}

					string exchangeDir = exchangeFolder;
					// Only top-level *.xml files are read, and the licence is checked against each
					// document's device; the first document found in demo mode returns 1.
					string[] xmlFiles = System.IO.Directory.GetFiles(exchangeDir, "*.xml", System.IO.SearchOption.TopDirectoryOnly);
					IList docList = GetFolderDocuments(xmlFiles, tempDir, exchangeDir);

					foreach (Document doc in docList)
					{
						CheckLicense(doc.DeviceId);
						if (demo)
							return 1;
					}

					return 0;
				}

				// In terminal mode the licence of the connected device is checked, and the
				// connection is closed whether the check succeeds or throws.
				try
				{
					if (!Connected)
						Connect();

					CheckLicense();
					if (demo)
						return 1;

					return 0;
				}
				finally
				{
					CloseTerminalConnection();
				}
			}
			catch (Exception exception)
			{
				CloseTerminalConnection();
				SetLastError("Ошибка при проверке лицензии. ", exception);
				return -1;
			}
		}

		#endregion

		#region Работа с настройками на терминале
		
		/// <summary>
		/// Connects if needed and reads the device Id. On a failure, it returns an error message
		/// text instead of an Id and records nothing through SetLastError. An empty Id is logged
		/// and still returned.
		/// </summary>
		public string GetTerminalId()
		{
			if (terminal == null || !terminal.Connected)
				ConnectWithTerminal();

			string id = null;
			try
			{
				id = terminal.GetDeviceId();
			}
			catch (Exception exc)
			{
				Log.Write("Ошибка получения идентификатора", exc);
				CloseTerminalConnection();
				return ("Ошибка получения идентификатора");
			}
			finally
			{
				if (!workWithServer)
					CloseTerminalConnection();
			}

			if (String.IsNullOrEmpty(id))
				Log.Write("Пустой идентификатор терминала.");
			
			return id;
		}

		/// <summary>
		/// Copies the terminal's config file to the local temp path and returns the value attribute
		/// of the first element under the root's first child whose key attribute equals
		/// settingName. It returns null when no such key exists and also on any error, with the
		/// error recorded in the error case.
		/// </summary>
		public string GetTerminalSetting(string settingName)
		{
			ResetLastError();

			if (terminal == null || !terminal.Connected)
				ConnectWithTerminal();
			try
			{
				string remotePath = GetRemoteAppPath(terminal);
				if (remotePath == null || remotePath == string.Empty) throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

				string tempConfigFilePath = Path.Combine(Path.GetTempPath(),"ZalvaVik.exe.config");
				string configFilePath = Path.Combine(remotePath,"ZalvaVik.exe.config");

				terminal.CopyFileFromDevice(tempConfigFilePath, configFilePath, true);

				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, loading the config fetches no external DTDs or entities.
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(tempConfigFilePath);

				foreach (XmlElement xmlElem in xmlDocument.DocumentElement.FirstChild.ChildNodes)
				{
					XmlAttribute xmlValueAttr = xmlElem.Attributes["key"];
					if (xmlValueAttr != null  &&  xmlValueAttr.Value == settingName)
					{
						xmlValueAttr = xmlElem.Attributes["value"];
						if (xmlValueAttr != null )
							return xmlValueAttr.Value;
					}
				}
				return null;
			}
			catch (Exception exception)
			{
				SetLastError(exception);
				CloseTerminalConnection();
				return null;
			}
			finally
			{
				if (!workWithServer)
					CloseTerminalConnection();
			}
		}

		/// <summary>
		/// Updates the first matching key's value in a local copy of the terminal config, copies
		/// the file back, and restarts the terminal client. When the key is absent, the file is
		/// rewritten unchanged and the call still returns true.
		/// </summary>
		public bool SetTerminalSetting(string settingName, Object settingValue)
		{
			ResetLastError();

			if (terminal == null || !terminal.Connected)
				ConnectWithTerminal();
			try
			{
				string remotePath = GetRemoteAppPath(terminal);
				if (remotePath == null || remotePath == string.Empty) throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

				string tempConfigFilePath = Path.Combine(Path.GetTempPath(),"ZalvaVik.exe.config");
				string configFilePath = Path.Combine(remotePath, "ZalvaVik.exe.config");
				
				terminal.CopyFileFromDevice(tempConfigFilePath, configFilePath, true);

				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(tempConfigFilePath);
			
				foreach (XmlElement xmlElem in xmlDocument.DocumentElement.FirstChild.ChildNodes)
				{
					XmlAttribute xmlValueAttr = xmlElem.Attributes["key"];
					if (xmlValueAttr != null  &&  xmlValueAttr.Value == settingName)
					{
						xmlValueAttr = xmlElem.Attributes["value"];
						if (xmlValueAttr != null)
						{
							// A null settingValue throws here and makes the call return false.
							xmlValueAttr.Value = settingValue.ToString();
						    break;
						}    
					}
				}
				xmlDocument.Save(tempConfigFilePath);

				// The file is copied back before the restart, so the client starts with the new
				// value.
				terminal.CopyFileToDevice(tempConfigFilePath, configFilePath, true);
				try
				{
					// A restart failure is ignored, so the setting counts as saved even if the
					// client did not restart.
					RunClient(remotePath, true); //если нужно, перезапускаем клиент
				}
				catch {} //эта строчка не обязательная, а сообщения очень пугают пользователя. :(
				return true;
			}
			catch (Exception exception)
			{
				SetLastError(exception);
				CloseTerminalConnection();
				return false;
			}
			finally
			{
				if (!workWithServer)
					CloseTerminalConnection();
			}
		}

		#endregion

		#region Загрузка заказов с терминала

		/// <summary>
		/// Loads the order documents from the terminal or the exchange folder into a local copy and
		/// returns how many items will be downloaded. DownloadSource 0 selects the single document
		/// at the 1-based SourceNumber; any other value selects every non-empty document. In demo
		/// mode a document contributes at most 3 items; for example, 10 items returns 3.
		/// </summary>
		private int BeginDownloadFromTerminal(int DownloadSource, int SourceNumber)
		{
			selectDocument = (DownloadSource == 0);

			//выгружаем в локальную папку
			string tempDir = GetConfigFolder();
			if (tempDir == null || tempDir == string.Empty || !Directory.Exists(tempDir))
			{
				tempDir = GetTempFolder();
			}

			string exchangeDir;
			string[] xmlFiles;
			IList docList;

			if (!UseExchangeFolder)
			{
				string remotePath = GetRemoteAppPath(terminal);
				if (remotePath == null || remotePath == string.Empty) throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
				
				// Вычисляем путь к каталогу на терминале
				exchangeDir = GetTerminalDocumentsFolder(remotePath);

				xmlFiles = terminal.EnumFiles(exchangeDir,"*.xml");
				docList = GetTerminalDocuments(xmlFiles, tempDir, exchangeDir);
			}
			else
			{
				exchangeDir = exchangeFolder;
				xmlFiles = System.IO.Directory.GetFiles(exchangeDir, "*.xml", System.IO.SearchOption.TopDirectoryOnly);
				docList = GetFolderDocuments(xmlFiles, tempDir, exchangeDir);
			}

			//Создали локальную копию заказов
			if (fieldNameToIndex == null)
				LoadFieldsTable();

			demoDocs = new DocumentCollection();

			if (selectDocument)
			{
				if (SourceNumber < 1 || SourceNumber > docList.Count)
					throw new KnownException(String.Format("Не удалось загрузить документ. Документ с номером {0} не найден.", SourceNumber));

				Document doc = docList[SourceNumber - 1] as Document;
				downloadDocument = doc;

				// demo is read right after this licence check for the chosen document's device.
				CheckLicense(doc.DeviceId);

				if (demo)
				{
					demoDocs.Add(doc);
					return ((doc.CurrentItems.Count < 3) ? doc.CurrentItems.Count : 3);
				}
				else
					return doc.CurrentItems.Count;
			}
			else
			{
				// downloadDocuments is the same list object as docList, so removing empty
				// documents here also shortens docList for the count below.
				downloadDocuments = docList;

				//Проверяем позиции. Если какая-то позиция пустая — удаляем заказ из коллекции загружаемых заказов.
				for (int i = 0; i < downloadDocuments.Count; i++)
				{
					Document doc = downloadDocuments[i] as Document;
					if (doc.CurrentItems.Count == 0)
					{
						downloadDocuments.RemoveAt(i);
						i--;
					}
					else
					{
						CheckLicense(doc.DeviceId);

						if (demo)
							demoDocs.Add(doc);
					}
				}
				
				// In demo mode only the first remaining document is counted, capped at 3, using
				// demo as left by the last licence check. For example, documents with 5 and 2
				// items give 3. Otherwise the item counts of all remaining documents are summed,
				// giving 7 for the same two documents.
				int count = 0;
				if (demo)
				{
					if (docList.Count > 0)
					{
						Document doc = docList[0] as Document;
						count = ((doc.CurrentItems.Count < 3) ? doc.CurrentItems.Count : 3);
					}
					else
						count = 0;
				}
				else
				{
					foreach (object o in docList)
					{
						Document doc = (Document)o;
						count += doc.CurrentItems.Count;
					}
				}

				return count;
			}
		}

		/// <summary>
		/// Server counterpart of BeginDownloadFromTerminal, where a document's LicenseStatus of 1
		/// marks it as demo. When every document is selected, each demo document is capped at 3
		/// items separately; for example, demo documents with 5 and 2 items give 3 + 2 = 5.
		/// </summary>
		private int BeginDownloadFromServer(int DownloadSource, int SourceNumber)
		{
			selectDocument = (DownloadSource == 0);

			DocumentCollection docList = storageConnector.GetDocuments("",true);
			int count = 0;
			demoDocs = new DocumentCollection();

			if (selectDocument)
			{
				if (SourceNumber < 1 || SourceNumber > docList.Count)
					throw new KnownException(String.Format("Не удалось загрузить документ. Документ с номером {0} не найден.", SourceNumber));

				Document doc = docList[SourceNumber - 1];
				downloadDocument = doc;

				if (downloadDocument.LicenseStatus == 1)
				{
					demoDocs.Add(downloadDocument);
					count = ((downloadDocument.CurrentItems.Count < 3) ? downloadDocument.CurrentItems.Count : 3);
				}
				else
					count = downloadDocument.CurrentItems.Count;
			}
			else
			{
				downloadDocuments = docList;

				//Проверяем позиции. Если какая-то позиция пустая — удаляем заказ из коллекции загружаемых заказов.
				for (int i = 0; i < downloadDocuments.Count; i++)
				{
					Document doc = downloadDocuments[i] as Document;
					if (doc.CurrentItems.Count == 0)
					{
						downloadDocuments.RemoveAt(i);
						i--;
					}
					else if(doc.LicenseStatus == 1)
					{
						demoDocs.Add(doc);
						count += ((doc.CurrentItems.Count < 3) ? doc.CurrentItems.Count : 3);
					}
					else
						count += doc.CurrentItems.Count;
				}
			}

			return count;
		}
		#endregion
	}
}
