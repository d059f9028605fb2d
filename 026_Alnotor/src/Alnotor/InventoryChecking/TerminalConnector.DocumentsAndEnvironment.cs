/*
 * Moves documents, document descriptions, extra tables, global variables, environment settings and
 * license files between the driver and one of three places: a terminal device, the folder named by
 * exchangeFolder, or a storage server reached through storageConnector. Most public entry points
 * follow the same steps. They reset the last error, call Connect when not Connected, and choose
 * the server path or the terminal path from workWithServer. On failure they report through
 * SetLastError and return false or null instead of throwing. Terminal-side transfers stage each
 * file in the local config folder, or the temp folder when that folder is missing, and
 * UseExchangeFolder switches the remote side from the device to exchangeFolder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using Alnotor.Warehouse;

namespace Alnotor.InventoryChecking
{
	public partial class TerminalConnector : BusinessObject
	{
		/// <summary>
		/// Turns the XML files listed in files into Document objects and sorts them with
		/// DocumentsComparer. Each file is copied into configFolder, deserialized with
		/// LoadObjectFromFile, and its local copy is deleted once loading returns. Files that load
		/// as anything other than a Document are skipped silently. A file whose name starts with
		/// "license" stops the whole call with a KnownException that asks the user to remove it
		/// from the exchange folder.
		/// </summary>
		IList GetFolderDocuments(string[] files, string configFolder, string docsFolder)
		{
			ArrayList retVal = new ArrayList();
			foreach (string file in files)
			{
				string fileName = Path.GetFileName(file);
				// StartsWith with a single string argument is case-sensitive, so a name such as
				// "License.xml" does not raise this error.
				if (fileName.StartsWith("license")) 
					throw new KnownException("В папке обмена '" + docsFolder + "' обнаружен файл '" + file + "'. " +
					 "Файл лицензии не нужно копировать в папку обмена (и на терминал), удалите указанный файл из папки обмена (и с терминала, если Вы его туда скопировали). " +
					 "Подробнее см. раздел документации 'Получение кода терминала и лицензии на драйвер'.");
				
				// Files named "Alnotor.*" are configuration books such as products, environment
				// and global vars. Files named "d_*" are document descriptions. Neither is a
				// document.
				if (fileName.StartsWith("Alnotor.") || fileName.StartsWith("d_")) continue;
				// The local copy keeps only the bare file name, so files with the same name reuse
				// one staging path in configFolder.
				string localFileName = Path.Combine(configFolder, Path.GetFileName(file));
				// Path.Combine returns its second argument when that argument is rooted. For full
				// paths such as those from Directory.GetFiles, remoteFileName is therefore the
				// listed path itself.
				string remoteFileName = Path.Combine(docsFolder, file);
				TryCopyFile(remoteFileName, localFileName);
				object loaded = LoadObjectFromFile(localFileName);
				File.Delete(localFileName);
				if (loaded == null || !(loaded is Document)) continue;
				Document doc = loaded as Document;
				if (doc == null) continue;
				retVal.Add(doc);
			}

			retVal.Sort(new DocumentsComparer());
			return retVal;
		}

		/// <summary>
		/// Counterpart of GetFolderDocuments for the "d_" description files that
		/// UploadDocumentToTerminal writes next to each document. Only names starting with "d_" are
		/// loaded, each through a temporary copy in configFolder. Results that are not
		/// DocumentDescription objects are dropped before sorting with DocumentDescriptionComparer.
		/// </summary>
		IList GetFolderDocumentDescriptions(string[] files, string configFolder, string docsFolder)
		{
			ArrayList retVal = new ArrayList();
			foreach (string file in files)
			{
				string fileName = Path.GetFileName(file);
				if (!fileName.StartsWith("d_")) continue;
				string localFileName = Path.Combine(configFolder, Path.GetFileName(file));
				string remoteFileName = Path.Combine(docsFolder, file);
				TryCopyFile(remoteFileName, localFileName);
				object loaded = LoadObjectFromFile(localFileName);
				File.Delete(localFileName);
				if (loaded == null || !(loaded is DocumentDescription)) continue;
				DocumentDescription doc = loaded as DocumentDescription;
				if (doc == null) continue;
				retVal.Add(doc);
			}

			retVal.Sort(new DocumentDescriptionComparer());
			return retVal;
		}

		/// <summary>
		/// Lists the documents held on the terminal or in the exchange folder and adds one
		/// pipe-separated line per document to the external DocumentsList object. The remote folder
		/// is the terminal documents folder under the app path found on the device, or
		/// exchangeFolder when UseExchangeFolder is set.
		/// </summary>
		void GetDocumentsListFromTerminal(string DeviceID, object DocumentsList)
		{
			string docsFolder;

			if (!UseExchangeFolder)
			{
				string remoteAppPath = GetRemoteAppPath(terminal);
				// A null or empty app path is reported as a KnownException before any file is
				// touched.
				if (remoteAppPath == null || remoteAppPath == String.Empty)
					throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

				docsFolder = GetTerminalDocumentsFolder(remoteAppPath);
			}
			else docsFolder = exchangeFolder;

			string configFolder = GetConfigFolder();
			if (configFolder == null || configFolder == String.Empty || !Directory.Exists(configFolder))
			{
				configFolder = GetTempFolder();
			}
			
			IList documents = null;
			if (!UseExchangeFolder)
			{
				// Only *.xml files are listed. The device listing goes through
				// GetTerminalDocuments, while the exchange folder is searched in its top directory
				// only and goes through GetFolderDocuments.
				string[] remoteFileNames = terminal.EnumFiles(docsFolder, "*.xml");
			    documents = GetTerminalDocuments(remoteFileNames, configFolder, docsFolder);

			}
			else
			{
				string[] files = Directory.GetFiles(docsFolder, "*.xml", SearchOption.TopDirectoryOnly);
			    documents = GetFolderDocuments(files, configFolder, docsFolder);
			}

            for (int i = 0; i < documents.Count; i++)
            {
                Document doc = documents[i] as Document;
                string strLine = doc.Name;
                if (!doc.Finished) strLine += " (незавершен)";

                strLine += "|" + doc.Id + "|" + doc.DeviceName + "|" + doc.DeviceId + "|" + doc.DeviceIP + "|" + doc.DocumentTypeName;

                // The external list is filled through late-bound calls. It uses "Добавить" when
                // oneCVersion is "v8" and "ДобавитьЗначение" otherwise, each time passing a
                // 1-based position (i + 1) and the line.
                if (oneCVersion == "v8") InvokeExternalMethod(DocumentsList, "Добавить", i+1, strLine);
                else InvokeExternalMethod(DocumentsList, "ДобавитьЗначение", i+1, strLine);
            }

		}

		/// <summary>
		/// Server-mode listing: takes the documents returned by storageConnector.GetDocuments and
		/// formats them like the terminal listing. The difference is that no unfinished marker is
		/// appended to the name.
		/// </summary>
		void GetDocumentsListFromServer(string DeviceID, object DocumentsList)
		{
			DocumentCollection documents = 
				storageConnector.GetDocuments("", true);

			for (int i = 0; i < documents.Count; i++)
			{
                Document doc = documents[i];
                string strLine = doc.Name + "|" + doc.Id + "|" + doc.DeviceName + "|" + doc.DeviceId + "|" + doc.DeviceIP + "|" + doc.DocumentTypeName;
                if (oneCVersion == "v8") InvokeExternalMethod(DocumentsList, "Добавить", i + 1, strLine);
                else InvokeExternalMethod(DocumentsList, "ДобавитьЗначение", i + 1, strLine);
			}
		}

		/// <summary>
		/// Самая новая версия function.xml с точки зрения функции получения документов
		/// </summary>
		public bool GetDocumentsList(String DeviceID, [MarshalAs(UnmanagedType.IDispatch)] object DocumentsList)
		{
			// Clearing the last error first means a false return carries only the message set by
			// the catch below.
			ResetLastError();
			try
			{
                if (!Connected) Connect();

                // workWithServer selects the storage server; otherwise the terminal or exchange
                // folder path is used.
                if (workWithServer) GetDocumentsListFromServer(DeviceID, DocumentsList);
                else GetDocumentsListFromTerminal(DeviceID, DocumentsList);

				return true;
			}
			catch(Exception ex)
			{
				// The catch closes the terminal connection in either mode before recording the
				// error. It returns false instead of rethrowing, so callers must check both the
				// result and the last error.
				CloseTerminalConnection();
				
				SetLastError("Ошибка при получении списка документов. ", ex);
				return false;
			}
			finally
			{
                // In terminal mode the connection is closed after every call, whether it succeeded
                // or not.
                if (!workWithServer) CloseTerminalConnection();
			}
		}

		/// <summary>
		/// Wraps the single document in a DocumentCollection because storageConnector.SetDocuments
		/// takes a collection.
		/// </summary>
		void UploadDocumentToServer(Document document)
		{
			DocumentCollection documents = new DocumentCollection();
			documents.Add(document);
            storageConnector.SetDocuments(documents);
		}

		/// <summary>
		/// Writes the document and a DocumentDescription built from it as two XML files and uploads
		/// both to the terminal documents folder or to the exchange folder. It then calls
		/// WriteUpdateFile and, for a device, starts the client. The remote folder is created first
		/// when it does not exist.
		/// </summary>
		void UploadDocumentToTerminal(Document document)
		{
			string configFolder = GetConfigFolder();
			if (configFolder == null || configFolder == String.Empty || !Directory.Exists(configFolder))
			{
				configFolder = GetTempFolder();
			}

			string remoteAppPath = null;
			string remoteDocsFolder;

			bool exists;
			if (!UseExchangeFolder)
			{
				remoteAppPath = GetRemoteAppPath(terminal);
				if (remoteAppPath == null || remoteAppPath == String.Empty)
					throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

				remoteDocsFolder = GetTerminalDocumentsFolder(remoteAppPath);
				exists = terminal.DeviceFileExists(remoteDocsFolder);
				if (!exists)
				{
					terminal.CreateDeviceDirectory(remoteDocsFolder);
				}
			}
			else
			{
				remoteDocsFolder = exchangeFolder;
				if (!Directory.Exists(remoteDocsFolder))
					Directory.CreateDirectory(remoteDocsFolder);
			}
			// документ
			string documentXML = SaveObjectToString(document);
			// Example: type "Inventory" and Id "42" give "Inventory42.xml" and the description
			// file "d_Inventory42.xml". The "d_" prefix is what GetFolderDocuments skips and
			// GetFolderDocumentDescriptions picks up. Two documents of one type that share an Id
			// map to the same file name.
			string shortLocalFileName = document.DocumentTypeName + document.Id + ".xml";
			string localFileName = Path.Combine(configFolder, shortLocalFileName);

			SaveXmlContent(localFileName, documentXML);

			// дополнительное описание документа
			DocumentDescription docDescription = new DocumentDescription(document);
			string docDescriptionXML = SaveObjectToString(docDescription);
			string shortDocDescrLocalFileName = "d_" + document.DocumentTypeName + document.Id + ".xml";
			string docDescrLocalFileName = Path.Combine(configFolder, shortDocDescrLocalFileName);
			
			SaveXmlContent(docDescrLocalFileName, docDescriptionXML);

			// в локальном каталоге Configuration

			UploadFile(localFileName, Path.Combine(remoteDocsFolder, shortLocalFileName));
			UploadFile(docDescrLocalFileName, Path.Combine(remoteDocsFolder, shortDocDescrLocalFileName));

			WriteUpdateFile(configFolder, remoteDocsFolder);

			if (!UseExchangeFolder)
			{
				try
				{
					// A failure to start the client on the device is swallowed, so the upload
					// still counts as successful once the files are copied.
					RunClient(remoteAppPath);
				}
				catch (Exception)
				{
				}
			}

		}

		/// <summary>
		/// Looks up a product by id in the products index. The key is "\id" followed by the id, and
		/// the stored value is an offset into productsPath from which a single object is
		/// deserialized. Returns null when the key is absent or when the object read there is not a
		/// Product.
		/// </summary>
		Product GetProductFromTrie(FileBasedTrie2 productsTrie, string productsPath, string id)
		{
			if (productsTrie.Contains("\\id" + id))
			{
				// The stored value is unboxed as int and then widened to long, so the index must
				// hold Int32 values or this cast throws InvalidCastException.
				long offset = (int)productsTrie["\\id" + id];
				return TerminalConnector.Serializer.DeserializeFilePartially(productsPath, offset) as Product;
			}
			else return null;
		}
		/// <summary>
		/// Необходимо для случаев, когда в 1С отбирают из ТЧ документа на основании других, например, из заказа покупателя формируют документ реализации товаров.
		/// Даже если продажную упаковку можно было указать, она теряется, т.к. Alnotor.Warehouse.WarehouseDocument.ColumnMatchingConstants.WarehouseObjectId
		/// там нет, потому ее черед другие документы просто не передается.
		/// </summary>
		private void PrepareDocumentItems(DocumentItemCollection items, FileBasedTrie2 productsTrie, string productsXmlFile)
		{
            // i is the 1-based row number used in error messages. The catch also uses it to find
            // the item that was being processed.
            int i = 1;
            try
            {
                foreach (DocumentItem item in items)
                {
                    // Rows with no product id, with the "*" id, or with no packing id are left
                    // unchanged. For every other row the incoming PackingId is treated as a
                    // packing name and is replaced by the Id of the packing chosen below.
                    if (!String.IsNullOrEmpty(item.ProductId) && item.ProductId != "*")
                    {
                        item.ProductId = item.ProductId.Trim();
                        if (!String.IsNullOrEmpty(item.PackingId))
                        {
                            item.PackingId = item.PackingId.Trim();
                            Product prod = null;
                            if (prod == null)
                            {
                                // In terminal mode the product is read from the local index and
                                // products book. With a server it is fetched by id through
                                // storageConnector, and productsTrie is null.
                                if (!workWithServer)
                                    prod = GetProductFromTrie(productsTrie, productsXmlFile, item.ProductId);
                                else prod = storageConnector.GetProductById(item.ProductId);
                            }

                            if (prod == null)
                                throw new KnownException("В строке " + i + " документа выгружается позиция c ид. " + item.ProductId + ". Позиция с таким ид. не найден в справочнике ОС. Выгрузите позиции ОС и попробуйте снова.");
                            // FindByName may return several packings with the same name. The
                            // serial and description fields below are what tell them apart.
                            PackingCollection productPackings = prod.Packings.FindByName(item.PackingId);
                            if (productPackings.Count == 0)
                                throw new KnownException("В строке " + i + " документа выгружается позиция " + prod.Name + " с упаковкой " + item.PackingId + ". Эта упаковка отсутствует в справочнике, выгруженном на ТСД. Перевыгрузите позиции ОС и попробуйте снова.");
                            Packing packing = null;

                            string serial = null;
                            string descr = null;
                            // For the item, the "serial" and "descr" fields take priority over
                            // "GoodsSeries" and "GoodsDescription". Packings are read only through
                            // "serial" and "descr". Missing values become empty strings and every
                            // value is trimmed before comparison, so " A1 " equals "A1".
                            if (item.Fields.ContainsField("serial")) serial = item.Fields["serial"] as string;
                            else if (item.Fields.ContainsField("GoodsSeries"))
                                serial = item.Fields["GoodsSeries"] as string;

                            if (item.Fields.ContainsField("descr")) descr = item.Fields["descr"] as string;
                            else if (item.Fields.ContainsField("GoodsDescription"))
                                descr = item.Fields["GoodsDescription"] as string;

                            if (serial == null) serial = "";
                            serial = serial.Trim();

                            if (descr == null) descr = "";
                            descr = descr.Trim();

                            // First pass: the first packing whose serial and description both
                            // equal the item's is chosen.
                            foreach (Packing pack in productPackings)
                            {
                                string serialPack = null;
                                string descrPack = null;
                                if (pack.Fields.ContainsField("serial")) serialPack = pack.Fields["serial"] as string;
                                if (pack.Fields.ContainsField("descr")) descrPack = pack.Fields["descr"] as string;

                                if (serialPack == null) serialPack = "";
                                serialPack = serialPack.Trim();

                                if (descrPack == null) descrPack = "";
                                descrPack = descrPack.Trim();

                                if (serial == serialPack && descr == descrPack)
                                {
                                    packing = pack;
                                    break;
                                }
                            }

                            // Fallbacks when no exact match was found. If both item values are
                            // empty, the first packing is taken. If only a serial is set, the
                            // first packing with that serial is taken; if only a description is
                            // set, the first with that description. Anything still unmatched,
                            // including items with both values set, gets the first packing.
                            // Example: item serial "A1" and descr "", with packings P1 (serial "")
                            // and P2 (serial "A1", descr "red"). The first pass fails on P2's
                            // descr, and the serial-only pass picks P2.
                            if (packing == null)
                            {
                                if (serial == "" && descr == "")
                                    packing = productPackings[0];
                                else
                                    if (serial != "" && descr == "")
                                    {
                                        foreach (Packing pack in productPackings)
                                        {
                                            string serialPack = null;
                                            if (pack.Fields.ContainsField("serial")) serialPack = pack.Fields["serial"] as string;
                                            if (serialPack == null) serialPack = "";
                                            serialPack = serialPack.Trim();

                                            if (serial == serialPack)
                                            {
                                                packing = pack;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                        if (serial == "" && descr != "")
                                        {
                                            foreach (Packing pack in productPackings)
                                            {
                                                string descrPack = null;
                                                if (pack.Fields.ContainsField("descr")) descrPack = pack.Fields["descr"] as string;
                                                if (descrPack == null) descrPack = "";
                                                descrPack = descrPack.Trim();

                                                if (descr == descrPack)
                                                {
                                                    packing = pack;
                                                    break;
                                                }
                                            }
                                        }

                                if (packing == null) packing = productPackings[0];
                            }

                            // From here on the item holds a packing Id rather than the name used
                            // for the lookup above.
                            item.PackingId = packing.Id;

                        }
                    }
                    i++;
                }
            }
            catch
            {
                // On any failure the current row, at index i - 1, is serialized into errorInfo and
                // the original exception is rethrown. The bounds check skips the row when the
                // failure came after the last one, and a failure while serializing is ignored.
                if (i - 1 < items.Count)
                {
                    DocumentItem item = items[i - 1];
                    try
                    {
                        errorInfo = SaveObjectToString(item);
                    }
                    catch
                    {
                    }
                }
                throw;
            }
		}

		/// <summary>
		/// Validates the document, checks its item packings against the product catalogue when
		/// checkDocumentItems is set, and sends it to the server or the terminal. A missing Id is
		/// replaced by a new GUID string before any file name is built from it. Returns false, with
		/// the last error set, on any failure.
		/// </summary>
		public bool UploadDocument(Document document)
		{
			ResetLastError();
			try
			{
				if (document == null) throw new ArgumentNullException("document");
				if (document.DocumentTypeName == null || document.DocumentTypeName == String.Empty) throw new ArgumentException("Не заполнено имя типа документа (DocumentTypeName)");
				if (document.Id == null || document.Id == String.Empty) document.Id = Guid.NewGuid().ToString();

                if (!Connected) Connect();

				FileBasedTrie2 productsTrie = null;
				string productsXmlFile = null;
				if (!workWithServer)
				{
					string configFolder;
                    if (!UseExchangeFolder)
                    {
                        configFolder = GetConfigFolder();
                        if (configFolder == null || configFolder == String.Empty || !Directory.Exists(configFolder))
                            throw new KnownException(String.Format("Не найдена рабочая папка драйвера {0}. Переустановите приложение.", configFolder));
                    }
                    else
                    {
                        configFolder = exchangeFolder;
                        // In exchange folder mode the products book is taken from the exchange
                        // folder when it is there, and otherwise from the config folder. The
                        // existence checks below then raise a KnownException if either the book or
                        // its index is missing.
                        if(!File.Exists(Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml")))
                            configFolder = GetConfigFolder();
                    }
					productsXmlFile = Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml");
					if (!File.Exists(productsXmlFile)) throw new KnownException("Не найден файл справочника номенклатуры по пути: " + productsXmlFile + ". Выгрузите номенклатуру.");
					string productsIndx = Path.Combine(configFolder, "products.trie");
					if (!File.Exists(productsIndx)) throw new KnownException("Не найден файл индекса номенклатуры по пути: " + productsIndx + ". Выгрузите номенклатуру.");

					productsTrie = new FileBasedTrie2(productsIndx, false);
				}
				// Both declared and current items are checked. The first bad row in either list
				// stops the upload before anything is written.
				if (checkDocumentItems) PrepareDocumentItems(document.DeclaredItems, productsTrie, productsXmlFile);
				if (checkDocumentItems) PrepareDocumentItems(document.CurrentItems, productsTrie, productsXmlFile);

                if (workWithServer) UploadDocumentToServer(document);
                else UploadDocumentToTerminal(document);

				return true;
			}
			catch(Exception ex)
			{
				CloseTerminalConnection();
				
				SetLastError("Ошибка при выгрузке документа. ", ex, true);
				return false;
			}
			finally
			{
                if (!workWithServer) CloseTerminalConnection();
			}
		}

		void UploadDocumentTableToServer(DocumentTable docTable)
		{
            storageConnector.SetTable(docTable);
		}

		/// <summary>
		/// Saves each table as its Name plus ".xml" in the local config or temp folder and uploads
		/// it to the remote folder that documents use. WriteUpdateFile then runs once for the whole
		/// batch, followed by an attempt to start the client on a device. Tables that share a Name
		/// map to the same file name. An empty collection still reaches WriteUpdateFile and the
		/// client start.
		/// </summary>
		void UploadDocumentTablesToTerminal(DocumentTableCollection docTables)
		{
			string configFolder = GetConfigFolder();
			if (configFolder == null || configFolder == String.Empty || !Directory.Exists(configFolder))
			{
				configFolder = GetTempFolder();
			}

			string remoteAppPath = null;
			string remoteDocsFolder;
			bool exists;
			if (!UseExchangeFolder)
			{
				remoteAppPath = GetRemoteAppPath(terminal);
				if (remoteAppPath == null || remoteAppPath == String.Empty)
					throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

				remoteDocsFolder = GetTerminalDocumentsFolder(remoteAppPath);
				exists = terminal.DeviceFileExists(remoteDocsFolder);
				if (!exists)
				{
					terminal.CreateDeviceDirectory(remoteDocsFolder);
				}
			}
			else
			{
				remoteDocsFolder = exchangeFolder;
				if (!Directory.Exists(remoteDocsFolder)) Directory.CreateDirectory(remoteDocsFolder);
			}

			foreach (DocumentTable docTable in docTables)
			{
				// документ
				string documentXML = SaveObjectToString(docTable);
				string shortLocalFileName = docTable.Name + ".xml";
				string localFileName = Path.Combine(configFolder, shortLocalFileName);

				SaveXmlContent(localFileName, documentXML);

				// в локальном каталоге Configuration
				UploadFile(localFileName, Path.Combine(remoteDocsFolder, shortLocalFileName));
			}

			WriteUpdateFile(configFolder, remoteDocsFolder);

			if (!UseExchangeFolder)
			{
				try
				{
					// As in UploadDocumentToTerminal, a failure to start the client is ignored.
					RunClient(remoteAppPath);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Single-table terminal upload reuses the batch path with a one-element collection.
		/// </summary>
		void UploadDocumentTableToTerminal(DocumentTable docTable)
		{
			DocumentTableCollection tables = new DocumentTableCollection();
			tables.Add(docTable);

			UploadDocumentTablesToTerminal(tables);
		}

		/// <summary>
		/// Same error handling as UploadDocument: null is rejected, and any failure closes the
		/// terminal connection and returns false with the last error set.
		/// </summary>
		public bool UploadDocumentTable(DocumentTable docTable)
		{
			ResetLastError();
			try
			{
				if (docTable == null) throw new ArgumentNullException("docTable");

                if (!Connected) Connect();

				if (workWithServer) UploadDocumentTableToServer(docTable);
				else UploadDocumentTableToTerminal(docTable);

				return true;
			}
			catch (Exception ex)
			{
				CloseTerminalConnection();

				SetLastError("Ошибка при выгрузке дополнительной таблицы. ", ex, true);
				return false;
			}
			finally
			{
                if (!workWithServer) CloseTerminalConnection();
			}
		}

		void UploadDocumentTablesToServer(DocumentTableCollection docTables)
		{
			storageConnector.SetTables(docTables, true);
		}

		/// <summary>
		/// Batch form of UploadDocumentTable. The server path sends the whole collection in one
		/// SetTables call.
		/// </summary>
		public bool UploadDocumentTables(DocumentTableCollection docTables)
		{
			ResetLastError();
			try
			{
				if (docTables == null) throw new ArgumentNullException("docTables");

				if (!Connected) Connect();

				if (workWithServer) UploadDocumentTablesToServer(docTables);
				else UploadDocumentTablesToTerminal(docTables);

				return true;
			}
			catch (Exception ex)
			{
				CloseTerminalConnection();

				SetLastError("Ошибка при выгрузке дополнительной таблицы. ", ex, true);
				return false;
			}
			finally
			{
				if (!workWithServer) CloseTerminalConnection();
			}
		}

		/// <summary>
		/// Reads Alnotor.Warehouse.GlobalVars.xml from the terminal documents folder or the
		/// exchange folder, and is refused when connected to a server. It returns null in three
		/// cases: the file does not exist, it does not load as GlobalVars, or an error occurs. Only
		/// the error case sets the last error.
		/// </summary>
		public GlobalVars GetTerminalGlobalVars()
		{
			ResetLastError();
			GlobalVars globalVars = null;
			try
			{
				if (workWithServer) 
					throw new KnownException("При подключении к серверу терминалов получение глобальных переменных с терминала не возможно.");

                if (!Connected) Connect();

                string remoteDocsFolder;

                if (!UseExchangeFolder)
                {
                    string remoteAppPath = GetRemoteAppPath(terminal);
                    if (remoteAppPath == null || remoteAppPath == String.Empty)
                        throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
                    remoteDocsFolder = GetTerminalDocumentsFolder(remoteAppPath);
                }
                else remoteDocsFolder = exchangeFolder;

				string empConfigFolder = GetConfigFolder();
				if (empConfigFolder == null || empConfigFolder == String.Empty || !Directory.Exists(empConfigFolder))
				{
					empConfigFolder = GetTempFolder();
				}
				string shortFileName = "Alnotor.Warehouse.GlobalVars.xml";
				string remoteFileName = Path.Combine(remoteDocsFolder, shortFileName);
				string localFileName = Path.Combine(empConfigFolder, shortFileName);

                if (!UseExchangeFolder)
                {
                    // Returning inside try still runs the finally block, so the terminal
                    // connection is closed on this path too.
                    if (!terminal.DeviceFileExists(remoteFileName)) return null;
                }
                else
                {
                    if (!File.Exists(remoteFileName)) return null;
                }

                if (!UseExchangeFolder)
                {
                    terminal.CopyFileFromDevice(localFileName, remoteFileName, true);
                }
                else TryCopyFile(remoteFileName, localFileName);

				object loaded = null;
				try
				{
					loaded = LoadObjectFromFile(localFileName);
				}
				finally
				{
					// The local copy is removed even when loading throws.
					TryDeleteFile(localFileName);
				}

				if (loaded == null || loaded != null && !(loaded is GlobalVars)) return null;
				globalVars = loaded as GlobalVars;
			}
			catch (Exception ex)
			{
				CloseTerminalConnection();

				SetLastError("Ошибка при получении глобальных переменных с терминала. ", ex, true);
				return null;
			}
			finally
			{
				if (!workWithServer) CloseTerminalConnection();
			}

			return globalVars;
		}

		/// <summary>
		/// Writes the global variables file to the terminal documents folder or the exchange
		/// folder, then calls WriteUpdateFile and deletes the local copy. In exchange mode, passing
		/// null deletes the remote file instead of writing one. The call is refused with a server
		/// connection and returns false, with the last error set, on failure.
		/// </summary>
		public bool SetTerminalGlobalVars(GlobalVars gvars)
		{
			ResetLastError();
			try
			{
				if (workWithServer)
					throw new KnownException("При подключении к серверу терминалов получение глобальных переменных с терминала не возможно.");

				if (!Connected) Connect();

				string remoteDocsFolder;
				if (!UseExchangeFolder)
				{
					string remoteAppPath = GetRemoteAppPath(terminal);
					if (remoteAppPath == null || remoteAppPath == String.Empty)
						throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

					remoteDocsFolder = GetTerminalDocumentsFolder(remoteAppPath);
				}
				else remoteDocsFolder = exchangeFolder;

				string empConfigFolder = GetConfigFolder();
				if (empConfigFolder == null || empConfigFolder == String.Empty || !Directory.Exists(empConfigFolder))
				{
					empConfigFolder = GetTempFolder();
				}

				string shortFileName = "Alnotor.Warehouse.GlobalVars.xml";
				string remoteFileName = Path.Combine(remoteDocsFolder, shortFileName);
				string localFileName = Path.Combine(empConfigFolder, shortFileName);

				if (gvars == null)
				{
					if (!UseExchangeFolder)
					{
						terminal.DeviceFileExists(remoteFileName);
					}
					else File.Delete(remoteFileName);
				}
				else
				{ 
					string documentXML = SaveObjectToString(gvars);
					SaveXmlContent(localFileName, documentXML);

					UploadFile(localFileName, remoteFileName);
				}

				WriteUpdateFile(empConfigFolder, remoteDocsFolder);

				// Only the non-null branch creates localFileName. File.Delete does nothing for a
				// file that does not exist, so the null case passes here without error.
				File.Delete(localFileName);
			}
			catch (Exception ex)
			{
				CloseTerminalConnection();

				SetLastError("Ошибка при записи глобальных переменных на терминал. ", ex, true);
				return false;
			}
			finally
			{
				if (!workWithServer) CloseTerminalConnection();
			}

			return true;
		}

		#region cfgfile_transfer
		/// <summary>
		/// Copies every lic*.xml file from the app folder on the device into the driver's app data
		/// license folder. A file whose local copy already exists with the same length is left
		/// alone. A copy failure is rethrown as an Exception naming both paths, which stops the
		/// remaining files.
		/// </summary>
		[ComVisible(false)]
		void CopyLicensesFromTerminal()
		{ 
			string remoteAppPath = GetRemoteAppPath(terminal);
			if (remoteAppPath == null || remoteAppPath == String.Empty)
				throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

			// скопируем все файлы лицензий c ТСД
			string localLicensePath = GetDriverAppDataLicenseFolder();

			string[] deviceFiles = terminal.EnumFiles(remoteAppPath, "lic*.xml");
			foreach (string deviceFileName in deviceFiles)
			{
				string fName = Path.GetFileName(deviceFileName);
				// remoteDocsFolder holds the full device path of the current license file, not a
				// folder.
				string remoteDocsFolder = Path.Combine(remoteAppPath, fName);
				string localFile = Path.Combine(localLicensePath, fName);
				if (File.Exists(localFile))
				{
					long sz = terminal.GetDeviceFileSize(remoteDocsFolder);
					FileInfo fi = new FileInfo(localFile);
					if (fi.Length == sz) continue; // если длина тойже, то файл пускай лежит
				}
				try
				{
					terminal.CopyFileFromDevice(localFile, remoteDocsFolder, true);
				}
				catch (Exception e)
				{
					throw new Exception(String.Format("Не удалось скопировать файл лицензии {0} в  локальный файл {1}", remoteDocsFolder, localFile), e);
				}
			}
		}

		/// <summary>
		/// Imports lic*.xml files from a fixed subfolder of exchangeFolder into the driver's app
		/// data license folder. Existing licenses are gathered from both the license folder and the
		/// driver folder. A device file is skipped when a file with the same name, ignoring case,
		/// and the same length exists in either folder. This method never throws: per-file failures
		/// and any other failure are written to the log.
		/// </summary>
		[ComVisible(false)]
		void CopyLicensesFromExchangeFolder()
		{
			try
			{
				string deviceLicensePath = Path.Combine(exchangeFolder, "33F3CDFA-D096-4008-A967-98598B7A8971");
				if (!Directory.Exists(deviceLicensePath)) return;

				// скопируем все файлы лицензий c ТСД
				string[] deviceFiles = Directory.GetFiles(deviceLicensePath, "lic*.xml");
				if (deviceFiles.Length == 0) return;

				string localLicensePath = GetLicenseFolder();
				string driverLicensePath = GetDriverAppDataLicenseFolder();

				string[] licensesFolder = new string[] { localLicensePath, driverLicensePath };
				List<string> existingLicenseFiles = new List<string>();

				foreach(string licFolder in licensesFolder)
				{
					if (!Directory.Exists(licFolder)) continue;

					string[] lics = Directory.GetFiles(licFolder, "lic*.xml");
					existingLicenseFiles.AddRange(lics);
				}

				foreach (string deviceFileName in deviceFiles)
				{
					string remotefName = Path.GetFileName(deviceFileName);
					string localFileName = Path.Combine(driverLicensePath, remotefName);

					try
					{
						// Example: a device file "LIC1.xml" of 500 bytes next to an existing
						// "lic1.XML" of 500 bytes is skipped. At 600 bytes it is copied into the
						// driver folder, even when the match was found in the other license
						// folder.
						string existingFileName = existingLicenseFiles.Find(delegate(string f) { return remotefName.Equals(Path.GetFileName(f), StringComparison.OrdinalIgnoreCase); });
						if (!String.IsNullOrEmpty(existingFileName))
						{
							FileInfo remoteFile = new FileInfo(deviceFileName);
							FileInfo existingFile = new FileInfo(existingFileName);
							if (remoteFile.Length == existingFile.Length) continue; // если длина тойже, то файл пускай лежит
						}
						TryCopyFile(deviceFileName, localFileName);
					}
					catch (Exception e)
					{
						Log.Write(String.Format("Не удалось скопировать файл {0} в {1}", deviceFileName, localFileName), e);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write(String.Format("Ошибка переноса лицензий из папки обмена {0}", exchangeFolder), ex);
			}
		}
		#endregion

		/// <summary>
		/// Reads Alnotor.Warehouse.Environment.xml from the Configuration folder under the device
		/// app path, or from exchangeFolder, through a temporary local copy. It does not reset the
		/// last error, connect or close the connection; GetEnvironment does that around it. Returns
		/// null when the file is absent or does not load as an Environment, and lets other failures
		/// throw.
		/// </summary>
		public Alnotor.Warehouse.Environment GetEnvironmentFromTerminal()
		{ 
			string remoteDocsFolder;

			if (!UseExchangeFolder)
			{
				string remoteAppPath = GetRemoteAppPath(terminal);
				if (remoteAppPath == null || remoteAppPath == String.Empty)
					throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

				// On the device the environment is read from Configuration, not from the documents
				// folder used by the other transfers.
				remoteDocsFolder = Path.Combine(remoteAppPath, "Configuration");
			}
			else remoteDocsFolder = exchangeFolder;

			string empConfigFolder = GetConfigFolder();
			if (empConfigFolder == null || empConfigFolder == String.Empty || !Directory.Exists(empConfigFolder))
			{
				empConfigFolder = GetTempFolder();
			}

			string shortFileName = "Alnotor.Warehouse.Environment.xml";
			string remoteFileName = Path.Combine(remoteDocsFolder, shortFileName);
			string localFileName = Path.Combine(empConfigFolder, shortFileName);

			if (!UseExchangeFolder)
			{
				if (!terminal.DeviceFileExists(remoteFileName)) 
					return null;
			}
			else
			{
				if (!File.Exists(remoteFileName)) return null;
			}

			if (!UseExchangeFolder)
			{
				terminal.CopyFileFromDevice(localFileName, remoteFileName, true);
			}
			else TryCopyFile(remoteFileName, localFileName);

			object loaded = null;
			try
			{
				loaded = LoadObjectFromFile(localFileName);
			}
			finally
			{
				File.Delete(localFileName);
			}

			if (loaded == null || (loaded != null && !(loaded is Alnotor.Warehouse.Environment))) return null;
			return loaded as Alnotor.Warehouse.Environment;
		}
		/// <summary>
		/// Returns null both on failure, with the last error set, and when no environment file
		/// exists.
		/// </summary>
		public Alnotor.Warehouse.Environment GetEnvironment() 
		{
			ResetLastError();
			Alnotor.Warehouse.Environment env = null;
			try
			{
                if (!Connected) Connect();

				if (workWithServer)
					env = storageConnector.GetEnvironment();
				else
					env = GetEnvironmentFromTerminal();
			}
			catch (Exception ex)
			{
				CloseTerminalConnection();

				SetLastError("Ошибка при получении объекта среды. ", ex, true);
				return null;
			}
			finally
			{
                if (!workWithServer) CloseTerminalConnection();
			}

			return env;
		}

		/// <summary>
		/// Serializes env into Alnotor.Warehouse.Environment.xml and uploads it to the
		/// Configuration folder on the device or to exchangeFolder. WriteUpdateFile then runs
		/// against the documents folder, which in exchange mode is the same folder. Like
		/// GetEnvironmentFromTerminal, it does no connection or error handling of its own.
		/// </summary>
		public void SetEnvironmentToTerminal(Alnotor.Warehouse.Environment env)
		{ 
			string remoteConfigFolder;
			string remoteDocsFolder;

			if (!UseExchangeFolder)
			{
				string remoteAppPath = GetRemoteAppPath(terminal);
				if (remoteAppPath == null || remoteAppPath == String.Empty)
					throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

				remoteConfigFolder = Path.Combine(remoteAppPath, "Configuration");
				remoteDocsFolder = GetTerminalDocumentsFolder(remoteAppPath);
			}
			else
			{
				remoteConfigFolder = exchangeFolder;
				remoteDocsFolder = remoteConfigFolder;
			}
			
			string empConfigFolder = GetConfigFolder();
			if (empConfigFolder == null || empConfigFolder == String.Empty || !Directory.Exists(empConfigFolder))
			{
				empConfigFolder = GetTempFolder();
			}

			string shortFileName = "Alnotor.Warehouse.Environment.xml";
			string remoteFileName = Path.Combine(remoteConfigFolder, shortFileName);
			string localFileName = Path.Combine(empConfigFolder, shortFileName);

			string documentXML = SaveObjectToString(env);
			SaveXmlContent(localFileName, documentXML);

			UploadFile(localFileName, remoteFileName);

			WriteUpdateFile(empConfigFolder, remoteDocsFolder);
		}

		/// <summary>
		/// Rejects a null env, then writes through storageConnector or to the terminal, returning
		/// false with the last error set on failure.
		/// </summary>
		public bool SetEnvironment(Alnotor.Warehouse.Environment env)
		{
			ResetLastError();
			try
			{
				if (env == null) throw new ArgumentNullException("env");
                if (!Connected) Connect();

				if (workWithServer) storageConnector.SetEnvironment(env);
				else SetEnvironmentToTerminal(env);
			}
			catch (Exception ex)
			{
				CloseTerminalConnection();

				SetLastError("Ошибка при установке объекта среды. ", ex, true);
				return false;
			}
			finally
			{
                if (!workWithServer) CloseTerminalConnection();
			}

			return true;
		}

		/// <summary>
		/// Both label methods pass InventoryLabelFileName to the print utility helpers and return
		/// their result.
		/// </summary>
		public bool OpenLabelEditor()
		{
			return CallPrintUtilityObject("OpenLabelEditor", new object[] { InventoryLabelFileName });
		}

		public bool PrintLabels([MarshalAs(UnmanagedType.IDispatch)] object InventoryTable, bool preview)
		{
			return PrintLabelsExt(InventoryLabelFileName, InventoryTable, preview);
		}
	}
}
