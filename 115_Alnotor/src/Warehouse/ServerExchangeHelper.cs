using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Threading;
using MultiLang;


namespace Alnotor.Warehouse
{
	/// <summary>
	/// Обработчик связи с сервером потоков данных, по умолчанию используется через com компоненту, но при наследовании возможен вариант через web
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ServerExchangeHelper : ServerExchangerBase, ICommonExchanger
	{
		private bool overwriteProductsBook = true;
		private bool useFullTextSearch = true;

        /// <summary>
        /// Список потоков, загружающих данные
        /// </summary>
        private List<Thread> uploadThreads = new List<Thread>();

        /// <summary>
        /// Объект блокировки для асинхронной загрузки
        /// </summary>
        private object asyncUploadLock = new object();
        
        /// <summary>
        /// Количество вызовов асинхронной загрузки
        /// </summary>
        private int asyncCallsCount = 0;

        /// <summary>
        /// Признак того, что асинхронную загрузку экстренно остановили
        /// </summary>
        private bool asyncUploadBreak = false;

        /// <summary>
        /// Исключение, брошенное при асинхронной загрузке
        /// </summary>
        private Exception asyncUploadException = null;

		#region Constructors

		/// <summary>
		/// Инициализация класса <see cref="ServerExchangeHelper"/>.
		/// </summary>
		/// <param name="strServerUrl">Адрес сервера потоков данных.</param>
		/// <param name="storageConnector">Объект задействованный как обработчик истоков данных</param>
		public ServerExchangeHelper(string strServerUrl, StorageConnector storageConnector)
			: base(strServerUrl, storageConnector)
		{

		}

		/// <summary>
		/// Инициализация класса <see cref="ServerExchangeHelper"/>.
		/// </summary>
		/// <param name="currentApp">Исполняемый модуль для обмена</param>
		/// <param name="storageConnector">Объект задействованный как обработчик истоков данных</param>
		public ServerExchangeHelper(Alnotor.Infrastructure.AppInstance currentApp, StorageConnector storageConnector)
			: base(currentApp, storageConnector)
		{
		}

		#endregion

		#region ICommonExchanger Members

		/// <summary>
		/// Тип данного обработчика
		/// </summary>
		public Alnotor.Infrastructure.AppInstanceMode Mode
		{
			get { return Alnotor.Infrastructure.AppInstanceMode.Server; }
		}


		/// <summary>
		/// Признак обновления существующих продуктов при загрузке
		/// </summary>
		public bool OverwriteProductsBook
		{
			get { return overwriteProductsBook; }
			set { overwriteProductsBook = value; }
		}

		/// <summary>
		/// Признак необходимости обращаться к таблице поиска при поиске товаров. Обычно при больших количествах товаров на фоне проигрывает лобовой выборке.
		/// </summary>
		public bool UseFullTextSearch
		{
			get { return useFullTextSearch; }
			set { useFullTextSearch = value; }
		}

		
		/// <summary>
		/// Подготовка к транзакции обмена с сервером
		/// </summary>
		private void BeginExchange ()
		{
		}

        /// <summary>
        /// Загружает весь список товаров, то есть подключается к ERP-системе, запрашивает полный список товаров и помещает его в ProductsBook и в локальную базу данных
        /// </summary>
	    public void PreloadProducts()
	    {
            // Returns without resetting the list when products are already searchable, so a
            // repeated call keeps the list set the first time.
            if (ProductsBook.ProductsSearchAvaible) return;
            ProductsBook.SetLocalProducts(new ServerProductsList(this.storageConnector, 100));
	    }

        /// <summary>
        /// Подготовка к асинхронной загрузке новых товаров на сервер. При этом, асинхронная загрузка будет идти до вызова
        /// EndUploadProducts(), будут использоваться несколько потоков выполнения. Время действия справочника товаров безразмерно
        /// </summary>
        public void BeginUploadProducts(bool anyway, bool overwriteExisting, bool generateFullTextSearch)
		{
			// The flags are stored before the upload starts because EndUploadProducts passes these
			// stored values, not the arguments, to the storage.
			this.BeginExchange();
			this.overwriteProductsBook = overwriteExisting;
			this.useFullTextSearch = generateFullTextSearch;
            this.BeginAsyncUploadProducts(anyway, overwriteExisting, generateFullTextSearch);
		}

        /// <summary>
        /// Асинхронная загрузка товаров на сервер без блокировки
        /// </summary>
        public void UploadProducts(ProductCollection products)
        {
            // AsyncUploadProducts returns false only after a stop or a failed batch; the stored
            // exception is rethrown when there is one, otherwise a bare Exception is thrown.
            if (!AsyncUploadProducts(products))
            {
                if (asyncUploadException != null) throw asyncUploadException;
                throw new Exception();
            }
        }

        /// <summary>
        /// Завершить процесс асинхронной загрузки, очистить онтологии
        /// </summary>
        public void EndUploadProducts()
        {
            // Upload threads remove themselves from uploadThreads when they finish, so polling
            // every 500 ms until the list is empty waits for all batches started so far.
            while (uploadThreads.Count > 0) // осталось хоть чего грузить
            {
                Thread.Sleep(500);
                // A failed batch ends the wait at once and its exception is thrown to the caller,
                // even while other batches are still running.
                if (this.asyncUploadBreak || this.asyncUploadException != null)
                {
                    if (this.asyncUploadException != null) throw this.asyncUploadException;
                    return;
                }
            }
		
            // The flags are checked again under the lock because a batch that was running during
            // the last poll may have failed just before the list emptied.
            lock (asyncUploadLock)
            {
                if (this.asyncUploadBreak || this.asyncUploadException != null)
                {
                    if (this.asyncUploadException != null) throw this.asyncUploadException;
                    return;
                }
                
                // Commits the upload on the storage side with the stored flags, and does so only
                // when no batch failed.
                this.DataStorage.EndUploadProducts(
                    this.overwriteProductsBook,
                    this.useFullTextSearch);
            }
        }

        /// <summary>
        /// Удалить один товар, заданный по идентификатору
        /// </summary>
        public void RemoveProduct(string strProductId)
        {
            this.DataStorage.RemoveProduct(strProductId);
        }

        /// <summary>
        /// Удалить товары, заданные по идентификаторам
        /// </summary>
        public void RemoveProducts(ProductCollection products)
        {
            // A null or empty collection makes no call to the storage at all.
            if (products == null || products.Count == 0) return;
            StringCollection strColl = new StringCollection();
            foreach (Product prod in products)
                strColl.Add(prod.Id);
            // The whole set of ids goes to RemoveProduct as one XML string, the same method
            // RemoveProduct(string) calls with a single id.
            this.DataStorage.RemoveProduct(this.storageConnector.ToXml(strColl));
        }

        /// <summary>
        /// Удалить все товары
        /// </summary>
        public void ClearProducts()
        {
            this.DataStorage.RemoveProducts();
        }

        /// <summary>
        /// Получает справочник товаров, работает очень долго!
        /// </summary>
        public ProductsBook GetProducts()
        {
            string prodBookSource = this.DataStorage.GetProductsBook();
            ProductsBook retval = this.storageConnector.LoadObjectFromString(prodBookSource) as ProductsBook;
            bool loaded = retval != null;
            if (retval == null)
                retval = new ProductsBook();
            // Replaces the shared product list with the loaded products (reading the book fills the static one),
            // and with an empty list when the load failed and an empty book was created.
            ProductsBook.InternalProducts = new ServerProductsList(loaded ? ProductsBook.Products : new ProductCollection());

            return retval;
        }

        /// <summary>
        /// Получить часть справочника товаров
        /// </summary>
        public ProductCollection GetProducts(int nIndex, int nCount)
        {
            string cont = this.DataStorage.GetProducts(nIndex, nCount);
            return this.storageConnector.LoadObjectFromString(cont) as ProductCollection;
        }

        /// <summary>
        /// Получить число товаров в базе
        /// </summary>
        public int GetProductsCount()
        {
            return this.DataStorage.GetProductsCount();
        }


        /// <summary>
        /// Получить версию справочника товаров
        /// </summary>
        public string GetProductsVersion()
        {
            return this.DataStorage.GetProductsVersion();
        }

        /// <summary>
        /// Возвращает товар из справочника по id, или если id не заполнен, по штрих коду
        /// </summary>
        public Product GetProductById(string id, string docId)
        {
            DataSearchModeCollection coll = new DataSearchModeCollection();
            coll.Add(DataSearchMode.Server);
            // The server is always searched; the ERP system is added only when the product schema
            // lists it in its search order.
            if (Environment.Instance.ProductSchema.SearchOrder.Contains(DataSearchMode.Erp)) coll.Add(DataSearchMode.Erp);

            InvokeArgs args = new InvokeArgs();
            args.AddArg("productId", id);
            args.AddArg("searchMode", coll.ToString());
            string invokeStr = this.storageConnector.SaveObjectToString(args);
            var productStr = DataStorage.GetProductByIdExtended(invokeStr, docId, null);
            return this.storageConnector.LoadObjectFromString(productStr) as Product;
        }

        /// <summary>
        /// Найти позицию товара в справочнике
        /// </summary>
        /// <param name="productId">Идентификатор товара</param>
        public int GetProductIndexById(string productId)
        {
            return this.DataStorage.GetProductIndexById(productId);
        }

        /// <summary>
        /// Возвращает товар из справочника по его индексу в списке
        /// </summary>
        /// <param name="index">Индекс элемента в справочнике</param>
        public Product GetProductByIndex(int index)
        {
            string prod = this.DataStorage.GetProductByIndex(index);
            return this.storageConnector.LoadObjectFromString(prod) as Product;
        }

        /// <summary>
        /// Возвращает список товаров найденных в справочнике по имени
        /// </summary>
        /// <param name="name">Имя товара</param>
        public IList FindProductsByName(string name)
        {
            string sr = this.DataStorage.FindProductsPacked(name, string.Empty);
            // The search has already run on the server when name is empty; only its result is
            // dropped, and null is returned.
            if (string.IsNullOrEmpty(name)) return null;
            var cb = storageConnector.LoadObjectFromString(sr) as PackedProductCollection;
            // A remote proxy collection holds only part of the data, so it gets a page retriever
            // to fetch further pages from DataStorage on demand.
            if (cb != null && cb.IsRemoteProxyCollection)
            {

                Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever rt = new Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever(cb, this.DataStorage, storageConnector);
                cb.Init(rt, false);
            }

            return cb;
        }

        /// <summary>
        /// Возвращает список товаров найденных в справочнике по штриху или его части
        /// </summary>
        /// <param name="marking">Штрих-код или его часть</param>
        public IList FindProductsByMarking(string marking)
        {
            string res = this.DataStorage.GetProductFindByMarkingAndId(marking, true, "");
            if (string.IsNullOrEmpty(res)) return null;
            var obj = storageConnector.LoadObjectFromString(res);
            if (obj == null) return null;
            PackedProductCollection pc;
            // The server may return either a bare PackedProductCollection or one wrapped in an
            // InvokeResult; both shapes are accepted.
            if (obj is InvokeResult)
            {
                InvokeResult invRes = obj as InvokeResult;
                pc = invRes.Result as PackedProductCollection;
            }
            else pc = obj as PackedProductCollection;
            if (pc == null) return new PackedProductCollection(); // так как этом надо вернуть коллекцию и в случае не попадания или ошибки, а не NULL
            if (pc.IsRemoteProxyCollection)
            {

                Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever rt = new Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever(pc, this.DataStorage, storageConnector);
                pc.Init(rt, false);
            }

            return pc;
        }

        /// <summary>
        /// Возвращает список товаров найденных в справочнике по штриху или его части
        /// </summary>
        /// <param name="barcode">Штрих-код или его часть</param>
        public IList FindProductsByBarcode(string barcode)
        {
            string res = this.DataStorage.GetProductsByIdentity(barcode, false, false, "", "", "");
            if (string.IsNullOrEmpty(res)) return null;
            var obj = storageConnector.LoadObjectFromString(res);

            if (obj == null) return null;

            PackedProductCollection pc = null;
            // After unwrapping, three result shapes are brought to one PackedProductCollection: a
            // ProductCollection is packed product by product, a single PackedProduct is wrapped,
            // and a packed collection is passed through. Any other type gives null.
            if (obj is InvokeResult)
            {
                obj = (obj as InvokeResult).Result;
                if (obj == null) return null;
            }
            if (obj is ProductCollection)
            {
                pc = new PackedProductCollection();
                ProductCollection prodCollection = obj as ProductCollection;

                foreach (Product prod in prodCollection)
                    Compact.AdvancedOps.PackProduct(prod, pc, true, false);
            }
            else if (obj is PackedProduct)
            {
                pc = new PackedProductCollection();
                pc.Add(obj as PackedProduct);
            }
            else if (obj is PackedProductCollection)
                pc = obj as PackedProductCollection;

            return pc;
        }

        /// <summary>
        /// Never returns null: an empty or unreadable answer becomes an empty collection, and a
        /// proxy collection is given a page retriever.
        /// </summary>
        private ProductCollection GerProductCollectionFromStr(string strRes)
        {
            if (string.IsNullOrEmpty(strRes)) return new ProductCollection(); // так как этом надо вернуть коллекцию и в случае не попадания или ошибки, а не NULL
            var productCollection = storageConnector.LoadObjectFromString(strRes) as ProductCollection;
            if (productCollection == null) return new ProductCollection(); // так как этом надо вернуть коллекцию и в случае не попадания или ошибки, а не NULL
            if (productCollection.IsRemoteProxyCollection)
            {

                Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever rt = new Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever(productCollection, this.DataStorage, storageConnector);
                productCollection.Init(rt, false);
            }

            return productCollection;
        }

        /// <summary>
        /// Возвращает список товаров, имеющих любой реквизит, содержащий слово word
        /// </summary>
        /// <param name="word">Слово для поиска в строковых реквизитах</param>
        public ProductCollection FindProductsAnyPropContainsWord(string word)
        {
            string strRes = this.DataStorage.FindProductsAnyPropContainsWord(word, "");
            return GerProductCollectionFromStr(strRes);
        }

        /// <summary>
        /// Возвращает список записей, имеющих указанное значение указанного реквизита (сравниваются строковые представления)
        /// </summary>
        /// <param name="propName">Имя поля таблицы. Можно указывать заведомо существующие реквизиты справочника, а также Id, или, если документ - то Code, DocumentNumber и т.д. без префикса товара или документа.</param>
        /// <param name="value">Значение поля, должно точно соответствовать значению. Для поиска по подстроке используется метод FindProductsAnyPropContainsWord().</param>
        public ProductCollection FindProductsByProp(string propName, object value)
        {
            string strVal = this.storageConnector.SaveObjectToString(value);
            var strRes = this.DataStorage.FindProductsByProp(propName, strVal);
            return GerProductCollectionFromStr(strRes);
        }

        /// <summary>
        /// Если строка слишком длинная, кодирует её gzipom для обеспечения совместимости с сервером
        /// </summary>
        /// <param name="res">Строка, которую следует проверить на длину и зажать при необходимости</param>
        private string CheckStringForCompress(string res)
        {
            if (string.IsNullOrEmpty(res)) return res;
            // A string starting with "H4s" is taken as already compressed: that is the Base64 form
            // of the gzip header, so it is not packed a second time.
            if (res.StartsWith("H4s")) return res; // Уже закодирована
            // For example, a 500-character string is sent as it is, since gzip headers and Base64
            // growth of about a third can make short text bigger.
            if (res.Length < 1024) return res; // Короткого нет смысла кодировать, иначе появляется риск увеличения размера
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            using (ICSharpCode.SharpZipLib.GZip.GZipOutputStream zip = new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(ms))
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(zip, System.Text.Encoding.UTF8))
            {
                writer.Write(res);
                writer.Flush();
                // Finish writes the gzip trailer while the MemoryStream is still open. Reading ms
                // before that would give an incomplete archive.
                zip.Finish();
                byte[] bytes = ms.ToArray();
                return Convert.ToBase64String(bytes);
            }
        }

        /// <summary>
        /// Загрузить на сервер новые документы
        /// </summary>
        public void SetDocuments(DocumentCollection documents)
        {
            BeginExchange();
			foreach (Document document in documents)
			{
				if (document.Attachments.Count > 0)
					foreach (DocumentAttachment att in document.Attachments)
					{
						// Attachment files that are missing on disk are skipped without an error,
						// and the document is still sent.
						if (System.IO.File.Exists(att.AttachmentPath))
						{
							byte[] attData = System.IO.File.ReadAllBytes(att.AttachmentPath);
							this.DataStorage.SetDocumentAttachment(document.Id, att.Filename, attData);
						}

					}
			}
            var strXml = storageConnector.SaveObjectToString(documents);
            // The string is compressed here only when the HTTP layer does not already compress
            // requests.
            if (!DataStorage.UseHttpWebRequestCompressed) strXml = CheckStringForCompress(strXml);
			this.DataStorage.SetDocuments(strXml);
        }

        /// <summary>
        /// Устанавливает строку документа, которая на данный момент временно обработана другим клиентом. 
        /// </summary>
        public void SetInProcessDocument(Document document)
        {
            var strDocument = storageConnector.SaveObjectToString(document);
            if (!DataStorage.UseHttpWebRequestCompressed) strDocument = CheckStringForCompress(strDocument);

            DeviceInfo deviceInfo = new DeviceInfo();

            // The device id is the machine hardware id with a "CP-" prefix.
            deviceInfo.DeviceId = "CP-" + Alnotor.WinMachineHardwareId.Value();
            deviceInfo.AppInstanceId = storageConnector.CurrentAppId;
            deviceInfo.DocumentId = document.Id;

            var strDevInfo = storageConnector.ToXml(deviceInfo);

            this.DataStorage.SetInProcessDocument(strDocument, strDevInfo);
        }

        /// <summary>
        /// Получить Лоадер документа и установить у него ссылку на себя для ленивой загрузки выборок
        /// </summary>
        Document GetDocument(string id)
        {
            var strDocument = DataStorage.GetDocumentById(id);
            // Only an exact empty string is treated as not found; a null answer goes on to
            // deserialization.
            if (strDocument == "") return null;
            Document document = storageConnector.LoadObjectFromString(strDocument) as Document;
            if (document != null) document.SetDataStorage(DataStorage);
            return document;
        }

        /// <summary>
        /// Each document needs the DataStorage reference for lazy loading. For a proxy collection
        /// it is set on each page when the page arrives; otherwise it is set on every document at
        /// once.
        /// </summary>
        private void CheckIsProxyDocumentCollection(DocumentCollection resultlist)
        {
            if (resultlist != null && resultlist.IsRemoteProxyCollection)
            {
                Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever rt = new Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever(
                    resultlist, this.DataStorage, storageConnector);
                resultlist.Init(rt, false);
                resultlist.GetDataCache().OnRetriveList += list =>
                {
                    foreach (Document doc in list.OfType<Document>())
                    {
                        doc.SetDataStorage(this.DataStorage);
                    }
                };
            }
            else
            {
                if (resultlist != null)
                {
                    foreach (Document doc in resultlist.OfType<Document>())
                    {
                        doc.SetDataStorage(this.DataStorage);
                    }
                }
            }
        }

        /// <summary>
        /// Получить список документов по условию
        /// </summary>
        public DocumentCollection FindDocuments(DocumentCollection list, DocumentQuery query)
        {
            string queryStr = storageConnector.SaveObjectToString(query);
            string resultlist = DataStorage.GetCollectionQuery(list.GuidCollection, null, queryStr);
            // A direct cast, so a non-null answer of another type throws InvalidCastException
            // here.
            if (resultlist == null) return null;

            DocumentCollection res = (DocumentCollection) storageConnector.LoadObjectFromString(resultlist);
            CheckIsProxyDocumentCollection(res);

            return res;
        }

        /// <summary>
        /// Получить список документов из общей базы по списку id
        /// </summary>
        /// <param name="idList">Список id для загрузки</param>
        public DocumentCollection GetDocuments(StringCollection idList, string docType, bool checkForFinish)
		{
            if (idList == null)
            {
                // With no id list, the filtering by type and finished state is left to the server.
                string str = this.DataStorage.GetAllDocumentsWithFinishedCheck(docType, checkForFinish);
                try
                {
                    var resultlist = storageConnector.LoadObjectFromString(str) as DocumentCollection;
                    if (resultlist != null && resultlist.IsRemoteProxyCollection)
                    {
                        Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever rt = new Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever(resultlist, this.DataStorage, storageConnector);
                        resultlist.Init(rt, false);
                        resultlist.GetDataCache().OnRetriveList += list =>
                        {
                            foreach (Document doc in list.OfType<Document>())
                            {
                                doc.SetDataStorage(this.DataStorage);
                            }
                        };
                    }
                    else
                    {
                        if (resultlist != null)
                        {
                            foreach (Document doc in resultlist.OfType<Document>())
                            {
                                doc.SetDataStorage(this.DataStorage);
                            }
                        }
                    }

                    return resultlist;
                }
                catch (Exception e)
                {
                    // The exception is passed to the handler first and then rethrown unchanged, so
                    // callers still receive it.
                    StorageConnector.ProcessException(e);
                    throw;
                }
            }
            else
            {
                DocumentCollection retval = new DocumentCollection();
                foreach (string documentId in idList)
                {
                    Document doc = GetDocument(documentId);
                    if (doc == null)
                    {
                        // The id is tried a second time with surrounding spaces trimmed before it
                        // is counted as missing and only logged.
                        string sUID = documentId.Trim();
                        doc = GetDocument(sUID);
                        if (doc == null)
                        {
                            Log.Write(string.Format(TR.Translate("AZ6tfA-225", "The document with ID {0} is not loaded."), documentId), 
                                Log.LogType.Info);
                            continue;
                        }
                    }
                    // In the id-list branch, filtering by type and finished state is done on the
                    // client.
                    if (!string.IsNullOrEmpty(docType))
                    {
                        if (doc.DocumentTypeName != docType) continue;
                    }
                    if (checkForFinish)
                    {
                        if (!doc.Finished) continue;
                    }
                    doc.SetDataStorage(this.DataStorage);
                    retval.Add(doc);
                }

                return retval;
            }
		}

        /// <summary>
        /// Возвращает полный список документов;
        /// Параметр docType можно задать значение null, тогда вернутся документы любого типа.
        /// </summary>
        /// <param name="docType">Тип документов для возврата</param>
        /// <param name="checkForFinish">Проверять документы 
        /// только с параметром Finished = false</param>
        public DocumentCollection GetDocuments(string docType, bool checkForFinish)
        {
            string str = this.DataStorage.GetAllDocumentsWithFinishedCheck(docType, checkForFinish);        
            try
            {
                var resultlist = storageConnector.LoadObjectFromString(str) as DocumentCollection;
                if (resultlist != null && resultlist.IsRemoteProxyCollection)
                {
                    resultlist.Init(
                        new Alnotor.Warehouse.Com.ExchangeHelpers.CollectionBaseDataPageRetriever(resultlist, this.DataStorage, storageConnector), false);
                    resultlist.GetDataCache().OnRetriveList += list2 =>
                    {
                        foreach (Document doc in list2.OfType<Document>())
                        {
                            doc.SetDataStorage(this.DataStorage);
                        }
                    };
                }
                else
                {
                    if (resultlist != null)
                    {
                        foreach (Document doc in resultlist.OfType<Document>())
                        {
                            doc.SetDataStorage(this.DataStorage);
                        }
                    }
                }

                return resultlist;
            }
            catch (Exception e)
            {
                StorageConnector.ProcessException(e);
                throw;
            }
        }

        /// <summary>
        /// Удаляет документы из базы журнала документов.
        /// </summary>
        /// <param name="documentId">Id документа, который нужно удалить.</param>
        public void RemoveDocument (string documentId)
		{
            // A null or empty id is ignored without a call to the server.
            if (documentId == null || documentId == string.Empty) return;
			this.DataStorage.RemoveDocument(documentId);
		}

        /// <summary>
        /// Выгружает на сервер объект DocumentType (тип документа). Объект сериализуется в строку через XML и выгружается через DataStorage 
        /// на сервер в виде строки.
        /// </summary>
        public void SetDocumentType(DocumentType docType, string strDocTypeName)
        {
            string strXml = storageConnector.SaveObjectToString(docType);
            this.DataStorage.SetDocumentType(strXml, strDocTypeName);
        }

        /// <summary>
        /// Выгружает на сервер объект ProductSchema (схема товара). Объект сериализуется в строку через XML и выгружается через DataStorage 
        /// на сервер в виде строки. На сервере объект записывается в виде XML файла product_schema.
        /// </summary>
        public void SetProductSchema(ProductSchema productSchema)
        {
            string strXml = storageConnector.SaveObjectToString(productSchema);
            this.DataStorage.SetProductSchema(strXml);
        }

        /// <summary>
        /// Выгружает на сервер объект Operation. Объект сериализуется в строку через XML и выгружается через DataStorage 
        /// на сервер в виде строки.
        /// </summary>
        public void SetOperation(Operation operation, string strOperationName)
        {
            string strXml = storageConnector.SaveObjectToString(operation);
            this.DataStorage.SetOperation(strXml, strOperationName);
        }

        /// <summary>
        /// Выгружает коллекцию складов. Объект сериализуется в строку через XML и выгружается через DataStorage 
        /// на сервер в виде строки.
        /// </summary>
        public void SetWarehouses(WarehouseCollection warehouses)
        {
            string strXml = storageConnector.SaveObjectToString(warehouses);
            this.DataStorage.SetWarehouses(strXml);
        }

        /// <summary>
        /// Получить состояние коннектора задач
        /// </summary>
        public Alnotor.Connectivity.ConnectorState GetConnectorState(string strConnectorId)
        {
            return (Alnotor.Connectivity.ConnectorState)this.DataStorage.GetConnectorState(strConnectorId);
        }

        /// <summary>
        /// Получить таблицу документа
        /// </summary>
        public DocumentTable GetTable(string strTableName)
        {
            string str = this.DataStorage.GetTable(strTableName);
            DocumentTable retVal = this.storageConnector.LoadObjectFromString(str) as DocumentTable;
            if (retVal != null && retVal.Document != null)
                retVal.Document.SetDataStorage(this.DataStorage);
            return retVal;
        }

        /// <summary>
        /// Получить информацию о всех принтерах.
        /// </summary>
        public PrintersBook GetPrintersBook()
        {
            string str = this.DataStorage.GetPrintersBook();    
            PrintersBook retVal = this.storageConnector.LoadObjectFromString(str) as PrintersBook;
            return retVal;
        }

        /// <summary>
        /// Отправить информацию о принтерах
        /// </summary>
        public void SetPrintersBook(PrintersBook book)
        {
            string strXml = storageConnector.SaveObjectToString(book);
            this.DataStorage.SetPrintersBook(strXml);
        }

        /// <summary>
        /// Получить информацию о всех кассах.
        /// </summary>
        public CashRegistersBook GetCashRegistersBook()
        {
            string str = this.DataStorage.GetCashRegistersBook();    
            CashRegistersBook retVal = this.storageConnector.LoadObjectFromString(str) as CashRegistersBook;
            return retVal;
        }

        /// <summary>
        /// Отправить информацию о кассах
        /// </summary>
        public void SetCashRegistersBook(CashRegistersBook book)
        {
            string strXml = storageConnector.SaveObjectToString(book);
            this.DataStorage.SetCashRegistersBook(strXml);
        }


        /// <summary>
        /// Получить имена этикеток
        /// </summary>
        public StringCollection GetAvailableLabelNames()
        {
            string str = this.DataStorage.GetAvailableLabelNames();
            StringCollection retVal = this.storageConnector.LoadObjectFromString(str) as StringCollection;
            return retVal;
        }

        /// <summary>
        /// Получить шаблон этикетки
        /// </summary>
        public LabelTemplate GetLabelTemplate(string name)
        {
            string str = this.DataStorage.GetLabelTemplate(name);
            LabelTemplate retVal = this.storageConnector.LoadObjectFromString(str) as LabelTemplate;
            return retVal;
        }

        /// <summary>
        /// Установить коллекцию шаблонов этикеток
        /// </summary>
        public void SetLabelTemplates(LabelTemplateCollection templates, bool isFoolCollection)
        {
            var str = this.storageConnector.SaveObjectToString(templates);
            this.DataStorage.SetLabelTemplates(str, isFoolCollection);
        }

        /// <summary>
        /// Отправка информации о таблицах
        /// </summary>
        public void SetTablesInfo(DocumentTableInfoCollection infos)
        {
            var str = storageConnector.SaveObjectToString(infos);
            this.DataStorage.SetTablesInfo(str);
        }

        /// <summary>
        /// Получить список событий
        /// </summary>
        public ServerEvents GetServerEventsBook()
        {
            string str = this.DataStorage.GetServerEventsBook();
            ServerEvents retVal = this.storageConnector.LoadObjectFromString(str) as ServerEvents;
            return retVal;
        }

        /// <summary>
        /// Отправить список событий
        /// </summary>
        public void SetServerEventsBook(ServerEvents book)
        {
            string strXml = this.storageConnector.SaveObjectToString(book);
            this.DataStorage.SetServerEventsBook(strXml);
        }

        /// <summary>
        /// Получить список задач сервера
        /// </summary>
        public ServerTasks GetServerTasksBook()
        {
            string str = this.DataStorage.GetServerTasksBook();
            ServerTasks retVal = this.storageConnector.LoadObjectFromString(str) as ServerTasks;
            return retVal;
        }

        /// <summary>
        /// Отправить список задач сервера
        /// </summary>
        public void SetServerTasksBook(ServerTasks book)
        {
            string strXml = this.storageConnector.SaveObjectToString(book);
            this.DataStorage.SetServerTasksBook(strXml);
        }

        /// <summary>
        /// Получить имена логов событий клиентов
        /// </summary>
        public StringCollection GetClientLogNames()
        {
            string str = this.DataStorage.GetClientLogNames();
            StringCollection retVal = this.storageConnector.LoadObjectFromString(str) as StringCollection;
            return retVal;
        }

        /// <summary>
        /// Получить лог событий сервера
        /// </summary>
        public string GetServerErrorsLog()
        {
            string log = this.DataStorage.GetServerErrorsLog();
            return log;
        }

        /// <summary>
        /// Получить информацию об окружении
        /// </summary>
        public Environment GetEnvironment()
        {
            // Если есть закешированное окружение, и его версия не менялась, сразу берём локальную копию.
            if (Environment.InstanceOfNull != null)
            {
                var envUpdInfo = this.GetEnvironmentUpdateInfo();
                // The cached environment is reused only when the server reports the same version;
                // otherwise a full copy is downloaded.
                if (envUpdInfo != null && Environment.InstanceOfNull != null && envUpdInfo.Version == Environment.InstanceOfNull.Version)
                    return Environment.InstanceOfNull;
            }

            var str = this.DataStorage.GetEnvironment(null);
            var retVal = this.storageConnector.LoadObjectFromString(str) as Environment;
            if (retVal == null) retVal = new Environment();
            return retVal;
        }

        /// <summary>
        /// Установить информацию об окружении
        /// </summary>
        public void SetEnvironment(Environment environment)
        {
            var strXml = this.storageConnector.SaveObjectToString(environment);
            this.DataStorage.SetEnvironment(strXml);
            // восстанавливаем корректность версии между экземпляром окружения и версией в обновлении. 
            EnvironmentUpdateInfo iEUI = storageConnector.GetEnvironmentUpdateInfo();
            // The version and update time are copied back from the storage after saving, so a
            // later GetEnvironment version check matches this instance.
            environment.Version = iEUI.Version;
            environment.LastUpdate = iEUI.LastUpdate;
        }

        /// <summary>
        /// Получить информацию об обновлении окружения
        /// </summary>
        public EnvironmentUpdateInfo GetEnvironmentUpdateInfo()
        {
            var str = this.DataStorage.GetEnvironmentUpdateInfo();
            var retVal = this.storageConnector.LoadObjectFromString(str) as EnvironmentUpdateInfo;
            if (retVal == null) retVal = new EnvironmentUpdateInfo();
            return retVal;
        }

        public Authorization GetAuthorization()
        {
            var str = this.DataStorage.GetAuthorization(string.Empty);
            object oAuth = this.storageConnector.FromXml(str);
            // The model's Authorization is a singleton: reading it fills its static users and groups and gives back its type.
            if (oAuth == (object)typeof(Authorization)) return new Authorization();
            return oAuth as Authorization;
        }

        public void SetAuthorization(Authorization authorization)
        {
            var strXml = this.storageConnector.SaveObjectToString(authorization);
            this.DataStorage.SetAuthorization(strXml);
        }

		/// <summary>
		/// Получить справочник паллет из основной базы
		/// </summary>
		public PalletsBook GetPallets()
		{
            var str = this.DataStorage.GetPalletsBook(null);
			object oPallets = this.storageConnector.LoadObjectFromString(str);
			// The model's PalletsBook is a singleton: reading it fills its static pallets and gives back its type.
			if (oPallets == (object)typeof(PalletsBook)) return new PalletsBook();
			var retVal = oPallets as PalletsBook;
            if (retVal == null)
            {
                retVal = new PalletsBook();
                // An empty book created here is given a version right away.
                PalletsBook.UpdateVersion();
            }
			return retVal;
		}

		/// <summary>
		/// Отправить справочник паллет в основную базу в исходном и нетронутом виде
		/// </summary>
		public void SetPallets(PalletsBook palletsBook)
		{
            if (palletsBook == null) return;
            // The version is updated on every save, so a caller's book is changed by this call.
            PalletsBook.UpdateVersion();
			var strXml = this.storageConnector.SaveObjectToString(palletsBook);
			this.DataStorage.SetPalletsBook(strXml);
		}

        /// <summary>
        /// Получить справочник товаров, добавленных пользователями
        /// </summary>
        /// <param name="filterReplaced">Исключить из списка товары, упаковки которых используются в автозамене</param>
        public ProductCollection GetUserAddedProducts(bool filterReplaced)
        {
            string s = this.DataStorage.GetUserProducts(filterReplaced);
            ProductCollection list = this.storageConnector.LoadObjectFromString(s) as ProductCollection;
            if (list == null) return new ProductCollection();
            return list;
        }

        /// <summary>
        /// Обновить список продуктов, добавленных пользователь с данными, полученными из справочника состава груза
        /// </summary>
        /// <param name="barcodes">Список ШК из состава груза</param>
        public void UpdateUserAddedProducts(StringCollection barcodes)
        {
            ProductCollection list = this.storageConnector.GetUserAddedProducts();
            if (list == null || list.Count == 0) return;
            IdReplacementCollection replacements = this.storageConnector.GetIdReplacementsForUserAddedProducts();            
            ProductCollection productsToUpload = new ProductCollection();
            IdReplacementCollection replacementsToAdd = new IdReplacementCollection();
            for (int i = 0; i < list.Count; i++)
            {
                Product iProduct = list[i];
                for (int j = 0; j < iProduct.Packings.Count; j++)
                {
                    Packing iPack = iProduct.Packings[j];
                    if (barcodes.Contains(iPack.Barcode))
                    {
                        Product product = this.storageConnector.GetProductById(iProduct.Id);
                        if (product == null) product = iProduct;

                        IdReplacement newIdReplacement = new IdReplacement();
                        newIdReplacement.IsPacking = true;
                        newIdReplacement.OldId = iPack.Id;

                        // If the product has no packing with this name, the packing is added with
                        // its name as its id. When that id is taken, a number is added, starting
                        // at 2: for example "Box", then "Box_2", then "Box_3".
                        PackingCollection packsByName = product.Packings.FindByName(iPack.Name);
                        if (packsByName.Count == 0)
                        {
                            if (product.Packings.FindById(iPack.Name) == null)
                                iPack.Id = iPack.Name;
                            else
                            {
                                int suffix = 2;
                                while (true)
                                {
                                    if (product.Packings.FindById(iPack.Name + "_" + suffix.ToString()) == null)
                                    {
                                        iPack.Id = iPack.Name + "_" + suffix.ToString();
                                        break;
                                    }
                                    suffix++;
                                }
                            }
                            product.Packings.Add(iPack);
                            newIdReplacement.NewId = iPack.Id;
                        }
                        else //по старой схеме, если такое имя есть, мы мёржим шк к первой подходящей
                        {
                            // Merges into the first packing with the same name, the same unit
                            // quantity and equal field values, treating null as "". If none
                            // matches, the first packing with that name is used.
                            Packing optimalPackingToMerge = null;
                            foreach (Packing p in packsByName)
                            {
                                if (p.UnitsQuantity != iPack.UnitsQuantity) continue;
                                bool foundDifferponce = false;
                                foreach (FieldValue fldValue in iPack.Fields)
                                {
                                    var p1 = p.GetField(fldValue.FieldName);
                                    var p2 = fldValue.Value;
                                    if (p1 == null) p1 = "";
                                    if (p2 == null) p2 = "";
                                    if (Equals(p1, p2)) continue;
                                    foundDifferponce = true;
                                    break;
                                }

                                if (foundDifferponce) continue;
                                optimalPackingToMerge = p;
                                break;
                            }
                            if (optimalPackingToMerge == null) optimalPackingToMerge = packsByName[0];

                            if (string.IsNullOrEmpty(optimalPackingToMerge.Barcode)) //во фронтах может быть пусто, для совместимости
                                optimalPackingToMerge.Barcode = iPack.Barcode;
                            else
                                optimalPackingToMerge.Barcode = optimalPackingToMerge.Barcode + "|" + iPack.Barcode;
                            newIdReplacement.NewId = optimalPackingToMerge.Id;
                        }

                        // A replacement is added only when none exists yet for the old packing id.
                        if (replacements.FindByOldId(newIdReplacement.OldId).Count == 0) //если уже есть замена, то её править больше не надо                        
                            replacementsToAdd.Add(newIdReplacement);
                        // Each product is uploaded only once, even when several of its packings
                        // matched.
                        if (productsToUpload.FindById(product.Id) == null) 
                            productsToUpload.Add(product);
                    }
                }
            }
            this.storageConnector.SetProducts(productsToUpload);
            this.storageConnector.SetReplacementsForUserAddedProduct(replacementsToAdd);
        }



        /// <summary>
        /// Получить список устройств, ранее подключившихся к серверу
        /// </summary>
        public DeviceInfoCollection GetDevices()
        {
            string str = this.DataStorage.GetDevices();
            DeviceInfoCollection res = null;
            try
            {
                res = this.storageConnector.LoadObjectFromString(str) as DeviceInfoCollection;
            }
            catch (Exception) { res = new DeviceInfoCollection(); }
            return res;
        }

        /// <summary>
        /// Получить список глобальных переменных
        /// </summary>
        public GlobalVars GetGlobalVars()
        {
            throw new NotImplementedException(TR.Translate("AZ6teQ-224", "This feature is only available in the ZalvaVik database mode without a server."));
        }

        /// <summary>
        /// Установить список глобальных переменных
        /// Позволяет как добавлять новые переменные, так и менять существующие
        /// Для удаления, укажите пустое значение переменной
        /// </summary>
        public void SetGlobalVars(GlobalVars globalVars)
        {
            throw new NotImplementedException(TR.Translate("AZ6teQ-224", "This feature is only available in the ZalvaVik database mode without a server."));
        }

        #region Методы асинхронной загрузки объектов
            
        /// <summary>
        /// Начать процедуру асинхронной загрузки товаров
        /// </summary>
        /// <param name="anyway">Признак загрузки полной выборки</param>
        /// <param name="overwriteExisting">Признак перезаписи существующих</param>
        /// <param name="generateFullTextSearch">Признак генерации таблицы полнотекстового поиска</param>
        private void BeginAsyncUploadProducts(bool anyway, bool overwriteExisting, bool generateFullTextSearch)
        {
            lock (this.asyncUploadLock)
            {
                this.asyncUploadBreak = false;
                this.asyncUploadException = null;
                // Clears the state left by the previous upload; threads that are still running
                // from that upload are no longer tracked.
                this.uploadThreads.Clear();

                this.DataStorage.BeginUploadProducts(anyway, overwriteExisting, generateFullTextSearch);
            }
        }

        /// <summary>
        /// Добавить в процесс асинхронной загрузки порцию данных
        /// </summary>
        /// <param name="bookPart">Значимая часть справочника</param>
        /// <returns>Признак успешного старта асинхронной загрузки</returns>
        private bool AsyncUploadProducts(ProductCollection bookPart)
        {
            if (this.asyncUploadBreak || this.asyncUploadException != null) return false;

            // The counter goes up twice per call, so the forced collection runs about every 40
            // batches, not every 80.
            this.asyncCallsCount++;
            Thread th = new Thread(new ParameterizedThreadStart(intAsyncUploadProducts));
            // The thread is registered before it starts, so EndUploadProducts cannot find the list
            // empty while this batch is still pending.
            lock (this.uploadThreads)
            {
                this.uploadThreads.Add(th);
            }
            th.Start(bookPart);

            asyncCallsCount++;
            // The forced GC limits memory held by many large batches that are waiting for the
            // lock.
            if (asyncCallsCount >= 80)
            {
                asyncCallsCount = 0;
                try
                {
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch { }
            }
            return true; 
        }

        /// <summary>
        /// Асинхронная загрузка блока товаров
        /// </summary>
        /// <param name="bookPart">Блок товаров</param>
        private void intAsyncUploadProducts(object bookPart)
        {
            ProductCollection resultList = bookPart as ProductCollection;
            // если базовая упаковка не задана, базовой становится первая упаковка товара
            foreach (Product product in resultList)
                if (String.IsNullOrEmpty(product.BasePackingId))
                    if (product.Packings.Count > 0)
                        product.BasePackingId = product.Packings[0].Id;

            // All batches are serialized and sent one at a time under this lock. The threads only
            // queue the work; the uploads do not run in parallel.
            lock (asyncUploadLock)
            {
                try
                {
                    // After a failure, later batches are dropped, and each thread still removes
                    // itself in finally so the wait can finish.
                    if (this.asyncUploadBreak) return;
                    try
                    {
                        StorageConnector.CheckProducts(resultList);
                        string str = this.storageConnector.SaveObjectToString(resultList);
                        this.DataStorage.UploadProducts(str);
                    }
                    catch (Exception exc)
                    {
                        this.asyncUploadBreak = true;
                        this.asyncUploadException = exc;
                    }
                }
                finally
                {
                    lock (this.uploadThreads)
                    {
                        this.uploadThreads.Remove(Thread.CurrentThread);
                    }
                }
            }
        }

        #endregion //методы асинхронной загрузки объектов

        #region обмен складами и ячейками

		/// <summary>
        /// Приступить к загрузке ячеек
		/// </summary>
        /// <param name="storageWarehouseId">Id склада владельца</param>
        /// <param name="overwrite">Стереть существующие</param>
		public void BeginUploadCells(string storageWarehouseId, bool overwrite)
		{
		}

        /// <summary>
        /// Отправить на сервер ячейку
        /// </summary>
        public void UploadCells(CellCollection cells)
        {
        }

		/// <summary>
		/// Закончить загрузку ячеек
		/// </summary>
		public void EndUploadCells ()
		{
		}

        /// <summary>
        /// Оновить лицензии для обработчика лицензирования, при необходимости
        /// </summary>
        public void UploadLicenses()
        {
            
        }

	    public void UploadProducts()
	    {
        }

        public void UploadBase()
        {
            throw new NotImplementedException();
        }

        public bool CheckConnection()
        {
            try
            {
                // Any exception while checking the connection is reported as false.
                return this.DataStorage.CheckConnection(string.Empty);
            }
            catch
            {
                return false;
            }
        }

	    #endregion

        /// <summary>
        /// Возвращает список документов, имеющих любой реквизит, содержащий слово word
        /// </summary>
        /// <param name="word">Слово для поиска в строковых реквизитах</param>
        /// <param name="list">Список документов по которому следует вести поиск</param>
        public DocumentCollection FindDocumentsByAnyPropContainsWord(DocumentCollection list, string word)
        {
            var strRes = this.DataStorage.FindDocumentsByAnyPropContainsWord(list.GuidCollection, word);
            if (string.IsNullOrEmpty(strRes)) return new DocumentCollection(); // так как этом надо вернуть коллекцию и в случае не попадания или ошибки, а не NULL
            var documentCollection = storageConnector.LoadObjectFromString(strRes) as DocumentCollection;
            if (documentCollection == null) return new DocumentCollection(); // так как этом надо вернуть коллекцию и в случае не попадания или ошибки, а не NULL
            CheckIsProxyDocumentCollection(documentCollection);

            return documentCollection;
        }

        /// <summary>
        /// Возвращает список документов, имеющих указанное значение указанного реквизита (сравниваются строковые представления)
        /// </summary>
        /// <param name="propName">Имя поля таблицы. Можно указывать заведомо существующие реквизиты справочника, а также Id, или, если документ - то Code, DocumentNumber и т.д. без префикса товара или документа.</param>
        /// <param name="value">Значение поля, должно точно соответствовать значению. Для поиска по подстроке используется метод FindProductsAnyPropContainsWord().</param>
        /// <param name="list">Список документов по которому следует вести поиск</param>
        public DocumentCollection FindDocumentsByProp(DocumentCollection list, string propName, object value)
        {
            string strVal = this.storageConnector.SaveObjectToString(
                new FieldValue()
                {
                    FieldName = propName,
                    Value = value
                });
            // The FieldValue is serialized and sent through the any-property word search, which
            // receives it in place of a plain word.
            return this.FindDocumentsByAnyPropContainsWord(list, strVal);
        }

        #endregion
    }
}
