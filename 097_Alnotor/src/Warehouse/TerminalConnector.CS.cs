/*
 * Loads warehouse documents and user-added barcodes from a handheld terminal or a server into a
 * table or collection supplied by the caller, and merges barcodes the caller has accepted back
 * into the product catalogue. Each public entry point clears the last error, connects if needed,
 * and sends work down either the server branch (workWithServer) or the terminal branch. The
 * terminal branch reads files over the device connection, or from a local exchange folder when
 * UseExchangeFolder is set, and closes the terminal connection in finally. The newProducts,
 * newPacks and newBarcodePos fields are shared state. They carry user-added products from a
 * download call to a later update call, and they back the Begin/Get/End barcode cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml.Serialization;
using System.Xml.XPath;
using Alnotor.Collections;
using System.Xml.Schema;

namespace Alnotor.Warehouse
{
    public partial class TerminalConnector : BusinessObject
    {
        #region Демо

        /// <summary>
        /// Получение документов с терминала
        /// </summary>
        [ComVisible(false)]
        public IList GetDocumentsFromTerminal(object DocumentsIdList)
        {
            // The documents folder is found on the device through the remote application path, or
            // is the configured exchange folder when files are swapped through a plain directory.
            string exchangeFolderFull;
            if (!UseExchangeFolder)
            {
                string RemoteAppFolder = GetRemoteAppPath(terminal);
                exchangeFolderFull = GetTerminalDocumentsFolder(RemoteAppFolder);
            }
            else
            {
                exchangeFolderFull = exchangeFolder;
                // In folder mode the license files are copied from the exchange folder before any
                // document is read, because the license checks below depend on them.
                CopyLicensesFromExchangeFolder();
            }
            string localConfigFolder = GetConfigFolder();

            // The field table is loaded lazily, once per instance, before any document XML is
            // parsed.
            if (fieldNameToIndex == null) LoadFieldsTable();
            IList terminalDocs = null;
            IList Documents = null;
            string[] XMLFiles;
            if (!UseExchangeFolder)
            {
                // On the device only *.xml files directly in the documents folder are listed; the
                // folder branch below uses TopDirectoryOnly to match that.
                XMLFiles = terminal.EnumFiles(exchangeFolderFull, "*.xml");
                terminalDocs = GetTerminalDocuments(XMLFiles, localConfigFolder, exchangeFolderFull);
            }
            else
            {
                XMLFiles = Directory.GetFiles(exchangeFolderFull, "*.xml", SearchOption.TopDirectoryOnly);
                terminalDocs = GetFolderDocuments(XMLFiles, localConfigFolder, exchangeFolderFull);
            }

            // A null or DBNull id list means every document found is returned, unfiltered.
            if (DocumentsIdList == null || DocumentsIdList is DBNull)
                Documents = terminalDocs;
            else
            {
                Documents = new DocumentCollection();

                //  Если передан список документов идентифицируем документ по его ID
                int DocumentsCount = 0;

                // The id list is an external object whose count method has a different name in the
                // "v8" host than in the other host version.
                if (oneCVersion == "v8")
                    DocumentsCount = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "Количество"));
                else
                    DocumentsCount = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "РазмерСписка"));

                // Ids are read in list order and each adds at most one document, the first whose
                // trimmed Id matches. Ids with no matching document are skipped. An id that
                // appears twice adds the same document twice.
                for (int N = 0; N < DocumentsCount; N++)
                {
                    // DocumentsIdList(N + 1) в 1С v8 содержит ссылку на ValueListItem, 
                    //  из которого нужно получить значение
                    Object DocId;
                    // The v8 list is indexed from 0 and returns an item whose "Значение" holds the
                    // id; the other host returns the value directly from a 1-based index, hence N
                    // + 1.
                    if (oneCVersion == "v8")
                    {
                        Object DocRef = InvokeExternalMethod(DocumentsIdList, "Получить", N);
                        DocId = Convert.ToString(InvokeExternalMethod(DocRef, "Значение"));
                    }
                    else
                    {
                        DocId = Convert.ToString(InvokeExternalMethod(DocumentsIdList, "ПолучитьЗначение", N + 1));
                    }

                    foreach (Document Doc in terminalDocs)
                    {
                        // Both sides are trimmed, so an id of " 12 " from the host matches a
                        // document Id of "12".
                        if (((string)DocId).Trim() == Doc.Id.Trim())
                        {
                            ((DocumentCollection)Documents).Add(Doc);
                            break;
                        }
                    }
                }
            }
            if (Documents != null)
            {
                foreach (Document doc in Documents)
                {
                    // A backup is saved for every returned document before the license check, so
                    // the full copy is kept even when the items are cut down below.
                    SaveBackupForTerminal(doc);
                    // A document with items but no device id is only logged; it skips the license
                    // check and goes straight to the trimming below.
                    if (doc.CurrentItems.Count > 0 && string.IsNullOrEmpty(doc.DeviceId))
                        Alnotor.Log.Write("В документе " + doc.Id + ", " + doc.Name + " пустой ид. терминала.");
                    else
                    {
                        // When SafeCheckLicense returns true the document is left whole; otherwise
                        // its item lists are cut down below.
                        if (SafeCheckLicense(doc.DeviceId)) continue;
                    }
                    // Items are removed from the end until three remain, so with 5 current items
                    // the items at index 4 and 3 are dropped and the status becomes
                    // ItemsAmountTooLarge. A list with three or fewer items keeps its status
                    // unchanged.
                    while (doc.CurrentItems.Count > 3)
                    {
                        doc.CurrentItems.RemoveAt(doc.CurrentItems.Count - 1);
                        doc.LicenseStatus = (int)Document.LicenseStatusEnum.ItemsAmountTooLarge;
                    }
                    // The declared items are trimmed to three by the same rule, separately from
                    // the current items.
                    while (doc.DeclaredItems.Count > 3)
                    {
                        doc.DeclaredItems.RemoveAt(doc.DeclaredItems.Count - 1);
                        doc.LicenseStatus = (int)Document.LicenseStatusEnum.ItemsAmountTooLarge;
                    }
                }
            }
            return Documents;
        }

        /// <summary>
        /// Writes each document returned by the terminal path into the host table, one LoadDocument
        /// call per document, in the order GetDocumentsFromTerminal returns them.
        /// </summary>
        void DownloadDocumentsFromTerminal(object DocumentsIdList, object DownloadTable)
        {
            IList docs = GetDocumentsFromTerminal(DocumentsIdList);
            foreach (Document doc in docs)
                LoadDocument(DownloadTable, doc);
        }


        // Основная процедура обмена.
        //
        // Параметры :
        //  DocumentsIdList - список идентификаторов документов,
        //     которые необходимо загрузить с терминала
        //
        //  DownloadTable - таблица значений, в которую будут загружены все документы.

        public bool DownloadDocuments([MarshalAs(UnmanagedType.IDispatch)] object DocumentsIdList, [MarshalAs(UnmanagedType.IDispatch)] object DownloadTable)
        {
            // Main exchange procedure: fills DownloadTable with the documents whose ids are in
            // DocumentsIdList. Returns false and records the error text on any failure; unlike
            // GetDocuments, a null argument is rejected here.
            ResetLastError();
            try
            {
                if (DocumentsIdList == null) throw new ArgumentNullException("DocumentsIdList");
                if (DownloadTable == null) throw new ArgumentNullException("DownloadTable");
                if (!Connected) { Connect(); }
                // The license is checked only for direct terminal access; the server branch skips
                // it.
                if (!workWithServer)
                    CheckLicense();

                // demoDocs is reset, and the column map is cleared before AddDefaultColumns so
                // that it is rebuilt for this table and no column index from an earlier table is
                // reused.
                demoDocs = null;
                columnNameToIndex.Clear();
                AddDefaultColumns(DownloadTable);

                if (workWithServer)
                    DownloadDocumentsFromServer(DocumentsIdList, DownloadTable);
                else
                    DownloadDocumentsFromTerminal(DocumentsIdList, DownloadTable);

            }
            catch (Exception e)
            {
                // The connection is closed on failure regardless of mode; in terminal mode the
                // finally block below closes it again.
                CloseTerminalConnection();
                SetLastError("Ошибка при загрузке данных с терминала. ", e, true);
                return false;
            }
            finally
            {
                // In terminal mode the device connection is released after every call, so the next
                // call reconnects through Connected/Connect.
                if (!workWithServer)
                    CloseTerminalConnection();
            }
            return true;
        }

        /// <summary>
        /// Returns the documents as a collection instead of writing them into a host table; returns
        /// null on failure with the error recorded. In terminal mode a null DocumentsIdList returns
        /// all documents.
        /// </summary>
        public DocumentCollection GetDocuments([MarshalAs(UnmanagedType.IDispatch)] object DocumentsIdList)
        {
            ResetLastError();
            IList newDocs;
            try
            {
                if (!Connected) { Connect(); }
                if (!workWithServer)
                    CheckLicense();

                demoDocs = null;

                if (workWithServer)
                    newDocs = GetDocumentsFromServer(DocumentsIdList);
                else
                    newDocs = GetDocumentsFromTerminal(DocumentsIdList);
            }
            catch (Exception e)
            {
                CloseTerminalConnection();
                SetLastError("Ошибка при загрузке документов. ", e, true);
                return null;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }
            // The list from either branch is wrapped in a new DocumentCollection for the caller.
            return new DocumentCollection(newDocs);
        }

        /// <summary>
        /// Adds the six columns of the new-barcode table. Their order is fixed, because
        /// LoadNewBarcodes writes by position: 0 to 5 in v8 and 1 to 6 in the other host.
        /// </summary>
        void AddColumnsToNewBarcodeTable(object DownloadTable)
        {
            object Columns;
            if (oneCVersion == "v8")
            {
                Columns = InvokeExternalMethod(DownloadTable, "Колонки");
                InvokeExternalMethod(Columns, "Добавить", "КодТовара");
                InvokeExternalMethod(Columns, "Добавить", "НаименованиеТовара");
                InvokeExternalMethod(Columns, "Добавить", "НаименованиеУпаковки");
                InvokeExternalMethod(Columns, "Добавить", "Штрихкод");
                InvokeExternalMethod(Columns, "Добавить", "Характеристика");
                InvokeExternalMethod(Columns, "Добавить", "СерияНоменклатуры");
            }
            else
            {
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "КодТовара");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "НаименованиеТовара");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "НаименованиеУпаковки");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "Штрихкод");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "Характеристика");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "СерияНоменклатуры");
            }
        }


        /// <summary>
        /// Builds the in-memory newPacks rows that back the BeginDownloadNewBarcodes/GetNewBarcode
        /// cursor. Only packings whose Id starts with "new_" count as new barcodes. newPacks is
        /// replaced, never appended to.
        /// </summary>
        void LoadNewBarcodes(ProductCollection newProducts)
        {
            newPacks = new RowCollection();
            foreach (Product p in newProducts)
            {
                foreach (Packing pk in p.Packings)
                {
                    if (!pk.Id.StartsWith("new_")) continue;
                    Row newPack = new Row();
                    newPack.SetField("ProductId", p.Id);
                    newPack.SetField("ProductName", p.Name);
                    newPack.SetField("PackingName", pk.Name);
                    newPack.SetField("Barcode", pk.Barcode);
                    // descr and serial are copied only when the packing has them, so GetNewBarcode
                    // can tell an absent value from an empty one.
                    if (pk.Fields.ContainsField("descr")) newPack.SetField("descr", pk.GetField("descr"));
                    if (pk.Fields.ContainsField("serial")) newPack.SetField("serial", pk.GetField("serial"));
                    newPacks.Add(newPack);
                }
            }
        }

        /// <summary>
        /// Writes the same "new_" packings straight into the host table, one row per packing, after
        /// adding the columns.
        /// </summary>
        void LoadNewBarcodes(ProductCollection newProducts, object DownloadTable)
        {
            AddColumnsToNewBarcodeTable(DownloadTable);

            // Count is the 1-based row number the non-v8 host expects; it starts at 0, so this
            // branch assumes the table has no rows yet.
            int Count = 0;
            foreach (Product p in newProducts)
            {
                foreach (Packing pk in p.Packings)
                {
                    if (!pk.Id.StartsWith("new_")) continue;
                    object newRow;
                    if (oneCVersion == "v8")
                    {
                        // In v8 "Добавить" returns the new row object and values are set on it by
                        // 0-based column index.
                        newRow = InvokeExternalMethod(DownloadTable, "Добавить");
                        InvokeExternalMethod(newRow, "Установить", 0, p.Id);
                        InvokeExternalMethod(newRow, "Установить", 1, p.Name);
                        InvokeExternalMethod(newRow, "Установить", 2, pk.Name);
                        InvokeExternalMethod(newRow, "Установить", 3, pk.Barcode);
                        if (pk.Fields.ContainsField("descr")) InvokeExternalMethod(newRow, "Установить", 4, pk.GetField("descr"));
                        if (pk.Fields.ContainsField("serial")) InvokeExternalMethod(newRow, "Установить", 5, pk.GetField("serial"));
                    }
                    else
                    {
                        // The other host adds a row and then addresses cells by row and column
                        // number. With Count = 0 the first packing fills row 1, columns 1 to 6.
                        InvokeExternalMethod(DownloadTable, "НоваяСтрока");

                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", Count + 1, 1, p.Id);
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", Count + 1, 2, p.Name);
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", Count + 1, 3, pk.Name);
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", Count + 1, 4, pk.Barcode);
                        if (pk.Fields.ContainsField("descr")) InvokeExternalMethod(DownloadTable, "УстановитьЗначение", Count + 1, 5, pk.GetField("descr"));
                        if (pk.Fields.ContainsField("serial")) InvokeExternalMethod(DownloadTable, "УстановитьЗначение", Count + 1, 6, pk.GetField("serial"));
                        Count++;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes the id replacement records straight to the storage connector.
        /// </summary>
        public void SetReplacementsForUserAddedProduct(IdReplacementCollection replacements)
        {
            storageConnector.SetReplacementsForUserAddedProduct(replacements);
        }

        /// <summary>
        /// Server-side merge of accepted user-added barcodes into the stored products. newProducts
        /// is reused if an earlier download left it set; otherwise it is fetched, and nothing
        /// happens when there is none.
        /// </summary>
        void UpdateNewProductsOnServer(object AddedBarcodes)
        {
            if (newProducts == null)
            {
                newProducts = GetNewProducts();
                if (newProducts == null) return;
            }
            if (newProducts.Count == 0) return;
            // Only packings whose barcode is in the accepted set are merged; other packings are
            // left as they are.
            IDictionary<string, object> barcodes = ConvertAddedBarcodes(AddedBarcodes);
            IdReplacementCollection oldReplacements = storageConnector.GetIdReplacementsForUserAddedProducts();
            ProductCollection resultProducts = new ProductCollection();
            IdReplacementCollection resultReplacements = new IdReplacementCollection();
            for (int i = 0; i < newProducts.Count; i++)
            {
                Product p = newProducts[i];
                for (int j = 0; j < p.Packings.Count; j++)
                {
                    Packing pk = p.Packings[j];
                    if (barcodes.ContainsKey(pk.Barcode))
                    {
                        // The stored version of the product is preferred; if the server has no
                        // product with this id, the user-added product itself becomes the target.
                        Product resP = storageConnector.GetProductById(p.Id);
                        if (resP == null) resP = p;
                        // Each merged packing produces a replacement from its temporary Id to the
                        // Id it ends up with, so documents that used the temporary Id can be
                        // remapped.
                        IdReplacement repl = new IdReplacement();
                        repl.IsPacking = true;
                        repl.OldId = pk.Id;
                        PackingCollection pkOfs = resP.Packings.FindByName(pk.Name);
                        // With no packing of the same name, the packing is added under an Id taken
                        // from its name. If that Id is taken, a numeric suffix is tried from 2
                        // upward: name "box" with "box" and "box_2" already present becomes
                        // "box_3".
                        if (pkOfs.Count == 0)
                        {
                            if (resP.Packings.FindById(pk.Name, true) == null)
                                pk.Id = pk.Name;
                            else
                            {
                                int partN = 2;
                                while (true)
                                {
                                    if (resP.Packings.FindById(pk.Name + "_" + partN, true) == null)
                                    {
                                        pk.Id = pk.Name + "_" + partN;
                                        break;
                                    }
                                    partN++;
                                }
                            }
                            resP.Packings.Add(pk);
                            repl.NewId = pk.Id;
                        }
                        else
                        {
                            Packing pkOf = null;
                            // Among the packings with the same name, the first one with equal
                            // UnitsQuantity whose fields equal every field of the new packing is
                            // chosen. A null on either side compares as an empty string.
                            foreach (Packing pkof in pkOfs)
                            {
                                if (pkof.UnitsQuantity != pk.UnitsQuantity) continue;
                                bool mismatch = false;
                                foreach (FieldValue fv in pk.Fields)
                                {
                                    object a = pkof.GetField(fv.FieldName);
                                    object b = fv.Value;
                                    if (a == null) a = "";
                                    if (b == null) b = "";
                                    if (!object.Equals(a, b))
                                    {
                                        mismatch = true;
                                        break;
                                    }
                                }
                                if (mismatch) continue;
                                pkOf = pkof;
                                break;
                            }
                            // If no same-name packing matches fully, the first one by name is used
                            // anyway.
                            if (pkOf == null)
                                pkOf = pkOfs[0];
                            // Barcodes are joined with "|": an existing "111" plus a new "222"
                            // gives "111|222".
                            if (string.IsNullOrEmpty(pkOf.Barcode))
                                pkOf.Barcode = pk.Barcode;
                            else
                                pkOf.Barcode = pkOf.Barcode + "|" + pk.Barcode;
                            repl.NewId = pkOf.Id;

                        }
                        // A replacement is skipped when the server already has one for the same
                        // old Id, so repeating the update does not add duplicates.
                        if (oldReplacements.FindByOldId(repl.OldId).Count == 0)
                            resultReplacements.Add(repl);
                        // A product that gains several packings is added to the result only once,
                        // matched by Id.
                        if (resultProducts.FindById(resP.Id) == null)
                            resultProducts.Add(resP);
                    }
                }
            }
            // Products are stored before the replacements that refer to their new packing Ids.
            storageConnector.SetProducts(resultProducts);
            storageConnector.SetReplacementsForUserAddedProduct(resultReplacements);
        }

        /// <summary>
        /// Turns the host list of accepted barcodes into a set: dictionary keys with null values.
        /// Duplicates collapse to one key. Indexing follows the same v8 (0-based) versus other-host
        /// (1-based) rule as the document id list.
        /// </summary>
        IDictionary<string, object> ConvertAddedBarcodes(object AddedBarcodes)
        {
            int Count = 0;
            if (oneCVersion == "v8")
                Count = Convert.ToInt32(InvokeExternalMethod(AddedBarcodes, "Количество"));
            else
                Count = Convert.ToInt32(InvokeExternalMethod(AddedBarcodes, "РазмерСписка"));
            IDictionary<string, object> ret = new Dictionary<string, object>();
            for (int N = 0; N < Count; N++)
            {
                String BarCode;
                if (oneCVersion == "v8")
                {
                    object ref_barcode = InvokeExternalMethod(AddedBarcodes, "Получить", N);
                    BarCode = Convert.ToString(InvokeExternalMethod(ref_barcode, "Значение"));
                }
                else
                {
                    BarCode = Convert.ToString(InvokeExternalMethod(AddedBarcodes, "ПолучитьЗначение", N + 1));
                }
                if (!ret.ContainsKey(BarCode))
                    ret.Add(BarCode, null);
            }
            return ret;
        }

        /// <summary>
        /// Saves the product book into the local config folder and uploads the whole group of
        /// catalogue files, then updates or removes NewProducts.xml on both sides.
        /// </summary>
        void WriteNewProductsToTerminal(ProductsBook book, ProductCollection newProducts)
        {
            string exchangeFolderFull;
            if (!UseExchangeFolder)
            {
                string RemoteAppFolder = GetRemoteAppPath(terminal);
                exchangeFolderFull = GetTerminalDocumentsFolder(RemoteAppFolder);
            }
            else
                exchangeFolderFull = exchangeFolder;
            string localConfigFolder = GetConfigFolder();
            SaveProducts(book, localConfigFolder);

            // Each file is uploaded under the same name into the exchange folder. The book, the
            // index, the version file and the three numbered trie parts are all sent on every
            // call.
            UploadFile(Path.Combine(localConfigFolder, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(exchangeFolderFull, "Alnotor.Warehouse.ProductsBook.xml"));
            UploadFile(Path.Combine(localConfigFolder, "productsIndex.txt"), Path.Combine(exchangeFolderFull, "productsIndex.txt"));
            UploadFile(Path.Combine(localConfigFolder, "products.ver"), Path.Combine(exchangeFolderFull, "products.ver"));
            UploadFile(Path.Combine(localConfigFolder, "products.trie"), Path.Combine(exchangeFolderFull, "products.trie"));
            UploadFile(Path.Combine(localConfigFolder, "products.trie.1"), Path.Combine(exchangeFolderFull, "products.trie.1"));
            UploadFile(Path.Combine(localConfigFolder, "products.trie.2"), Path.Combine(exchangeFolderFull, "products.trie.2"));
            UploadFile(Path.Combine(localConfigFolder, "products.trie.3"), Path.Combine(exchangeFolderFull, "products.trie.3"));
            string remoteFileName = Path.Combine(exchangeFolderFull, "NewProducts.xml");
            string localFileName = Path.Combine(localConfigFolder, "NewProducts.xml");
            // When nothing is left pending, NewProducts.xml is deleted locally and on the device
            // or exchange folder, so GetNewProducts returns null next time.
            if (newProducts == null || newProducts.Count == 0)
            {
                if (File.Exists(localFileName))
                    File.Delete(localFileName);
                if (!UseExchangeFolder)
                {
                    if (terminal.DeviceFileExists(remoteFileName))
                        terminal.DeleteDeviceFile(remoteFileName);
                }
                else
                {
                    if (File.Exists(remoteFileName))
                        File.Delete(remoteFileName);
                }
            }
            else
            {
                // The pending products are serialized from the newProducts field, written locally
                // and then uploaded.
                string docData = SaveObjectToString(this.newProducts);
                SaveXmlContent(localFileName, docData);
                UploadFile(localFileName, remoteFileName);
            }
            // The update file is written after every other file has been uploaded or removed.
            WriteUpdateFile(localConfigFolder, exchangeFolderFull);
        }

        /// <summary>
        /// Terminal-side merge. Accepted packings and packings without the "new_" prefix are moved
        /// from the user-added products into the product book. Packings that are still new and not
        /// accepted stay pending on the terminal.
        /// </summary>
        void UpdateNewProductsOnTerminal(object AddedBarcodes)
        {
            if (newProducts == null)
            {
                newProducts = GetNewProducts();
                if (newProducts == null) return;
            }
            // The product book is loaded when not yet in memory, because the merge below changes
            // it.
            if (products == null)
                LoadProducts(true, true);
            IDictionary<string, object> barcodes = ConvertAddedBarcodes(AddedBarcodes);
            // An empty accepted set changes nothing and writes nothing back.
            if (barcodes.Count == 0) return;
            for (int i = 0; i < newProducts.Count; i++)
            {
                Product p = newProducts[i];
                Product baseP = ProductsBook.Products.FindById(p.Id);
                // A product unknown to the book is added whole, with all its packings, and drops
                // out of the pending list. i is decremented because RemoveAt shifts the next item
                // into index i.
                if (baseP == null)
                {
                    baseP = p;
                    ProductsBook.Products.Add(p);
                    newProducts.RemoveAt(i);
                    i--;
                    continue;
                }
                for (int j = 0; j < p.Packings.Count; j++)
                {
                    Packing pk = p.Packings[j];
                    // A packing without the "new_" prefix, or a new packing whose barcode was
                    // accepted, is removed from the pending product and then merged below. Any
                    // other packing stays pending.
                    if (!pk.Id.StartsWith("new_"))
                    {
                        p.Packings.RemoveAt(j);
                        j--;
                    }
                    else if (barcodes.ContainsKey(pk.Barcode))
                    {
                        p.Packings.RemoveAt(j);
                        j--;
                    }
                    else
                        continue;
                    // A packing whose Id the book product already has is dropped from pending
                    // without changing the book.
                    if (baseP.Packings.FindById(pk.Id, true) != null)
                        continue;
                    PackingCollection pkOfs = baseP.Packings.FindByName(pk.Name);
                    // A packing with a name not yet used gets a name-based Id, with the same
                    // suffix rule as the server merge. If it is the product's only packing, it
                    // also becomes the base packing.
                    if (pkOfs.Count == 0)
                    {
                        if (baseP.Packings.FindById(pk.Name, true) == null)
                            pk.Id = pk.Name;
                        else
                        {
                            int partN = 2;
                            while (true)
                            {
                                if (baseP.Packings.FindById(pk.Name + "_" + partN, true) == null)
                                {
                                    pk.Id = pk.Name + "_" + partN;
                                    break;
                                }
                                partN++;
                            }
                        }
                        baseP.Packings.Add(pk);
                        if (baseP.Packings.Count == 1)
                            baseP.BasePackingId = pk.Id;
                        continue;
                    }
                    // Otherwise the barcode is appended with "|" to the best-matching same-name
                    // packing, found by the same quantity and field comparison as the server
                    // merge.
                    Packing pkOf = null;
                    foreach (Packing pkof in pkOfs)
                    {
                        if (pkof.UnitsQuantity != pk.UnitsQuantity) continue;
                        bool mismatch = false;
                        foreach (FieldValue fv in pk.Fields)
                        {
                            object a = pkof.GetField(fv.FieldName);
                            object b = fv.Value;
                            if (a == null) a = "";
                            if (b == null) b = "";
                            if (!object.Equals(a, b))
                            {
                                mismatch = true;
                                break;
                            }
                        }
                        if (mismatch) continue;
                        pkOf = pkof;
                        break;
                    }
                    if (pkOf == null)
                        pkOf = pkOfs[0];
                    if (string.IsNullOrEmpty(pkOf.Barcode))
                        pkOf.Barcode = pk.Barcode;
                    else
                        pkOf.Barcode = pkOf.Barcode + "|" + pk.Barcode;
                }
            }
            // Products left with no pending packings are removed, again stepping i back after each
            // removal.
            for (int i = 0; i < newProducts.Count; i++)
            {
                Product p = newProducts[i];
                if (p.Packings.Count == 0)
                {
                    newProducts.RemoveAt(i);
                    i--;
                }
            }
            // hasNew stays true only when no remaining packing still has a "new_" Id. In that case
            // newProducts is set to null, so the write below deletes NewProducts.xml instead of
            // uploading it.
            bool hasNew = true;
            foreach (Product p in newProducts)
            {
                foreach (Packing pk in p.Packings)
                {
                    if (pk.Id.StartsWith("new_"))
                    {
                        hasNew = false;
                        break;
                    }
                }
                if (!hasNew) break;
            }
            if (hasNew)
                newProducts = null;
            WriteNewProductsToTerminal(products, newProducts);
        }

        /// <summary>
        /// Applies the host's list of accepted barcodes. A null or DBNull list is an error. Returns
        /// false with the error recorded on failure.
        /// </summary>
        public bool UpdateNewProducts([MarshalAs(UnmanagedType.IDispatch)]object AddedBarcodes)
        {
            ResetLastError();
            try
            {
                if (AddedBarcodes == null || AddedBarcodes is DBNull) throw new ArgumentNullException("AddedBarcodes");
                if (!Connected) { Connect(); }
                if (workWithServer)
                    UpdateNewProductsOnServer(AddedBarcodes);
                else
                    UpdateNewProductsOnTerminal(AddedBarcodes);
            }
            catch (Exception e)
            {
                CloseTerminalConnection();
                SetLastError("Ошибка при обновлении штрихкодов. ", e, true);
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
        /// Reads the pending user-added products. The server branch asks the storage connector. The
        /// terminal branch returns null when NewProducts.xml is missing; otherwise it copies the
        /// file into the local config folder and deserializes it.
        /// </summary>
        ProductCollection GetNewProducts()
        {
            if (workWithServer)
                return storageConnector.GetUserAddedProducts();


            string exchangeFolderFull;
            if (!UseExchangeFolder)
            {
                string RemoteAppFolder = GetRemoteAppPath(terminal);
                exchangeFolderFull = GetTerminalDocumentsFolder(RemoteAppFolder);
            }
            else
                exchangeFolderFull = exchangeFolder;

            string localConfigFolder = GetConfigFolder();

            string remoteFileName = Path.Combine(exchangeFolderFull, "NewProducts.xml");

            if (!UseExchangeFolder)
            {
                if (!terminal.DeviceFileExists(remoteFileName))
                    return null;
            }
            else
            {
                if (!File.Exists(remoteFileName))
                    return null;
            }

            ProductCollection newProducts = null;
            string localFileName = Path.Combine(localConfigFolder, "NewProducts.xml");
            // The file is copied from the device with overwrite, or copied from the exchange
            // folder, before being read, so the local copy is always the one parsed.
            if (!UseExchangeFolder)
                terminal.CopyFileFromDevice(localFileName, remoteFileName, true);
            else
                TryCopyFile(remoteFileName, localFileName);

            // The "as" cast returns null when the file holds something other than a
            // ProductCollection, and callers treat that as having nothing pending.
            newProducts = LoadObjectFromFile(localFileName) as ProductCollection;
            return newProducts;
        }

        void DownloadNewBarcodesFromServer(object DownloadTable)
        {
            // The fetched products stay in newProducts, so a later UpdateNewProducts merges this
            // same set without reading it again.
            newProducts = storageConnector.GetUserAddedProducts();
            if (newProducts == null) return;
            LoadNewBarcodes(newProducts, DownloadTable);
        }

        void DownloadNewBarcodesFromTerminal(object DownloadTable)
        {
            newProducts = GetNewProducts();
            if (newProducts == null) return;
            LoadNewBarcodes(newProducts, DownloadTable);
        }

        /// <summary>
        /// Starts the cursor on the server branch and returns how many new packings the cursor
        /// holds, or 0 when there are none.
        /// </summary>
        int BeginDownloadNewBarcodesFromServer()
        {
            newProducts = storageConnector.GetUserAddedProducts();
            if (newProducts == null) return 0;
            LoadNewBarcodes(newProducts);
            if (newPacks == null) return 0;
            return newPacks.Count;
        }

        int BeginDownloadNewBarcodesFromTerminal()
        {
            newProducts = GetNewProducts();
            if (newProducts == null) return 0;
            LoadNewBarcodes(newProducts);
            if (newPacks == null) return 0;
            return newPacks.Count;
        }

        /// <summary>
        /// Cursor protocol: call this first, then GetNewBarcode up to the returned count times,
        /// then EndDownloadNewBarcodes. Returns -1 on failure, after clearing the cursor state.
        /// </summary>
        public int BeginDownloadNewBarcodes()
        {
            ResetLastError();
            try
            {
                if (!Connected) { Connect(); }
                newProducts = null;
                newPacks = null;
                // The position is reset here, so each Begin call starts the cursor from the first
                // packing again.
                newBarcodePos = 0;
                if (workWithServer)
                    return BeginDownloadNewBarcodesFromServer();
                return BeginDownloadNewBarcodesFromTerminal();
            }
            catch (Exception e)
            {
                newProducts = null;
                newPacks = null;
                newBarcodePos = 0;
                CloseTerminalConnection();
                SetLastError("Ошибка при загрузке новых штрихкодов. ", e, true);
                return -1;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }
        }

        /// <summary>
        /// Returns the next new barcode through the ref parameters and advances the cursor. descr
        /// and serial keep the caller's values when the packing has no such field. Reading past the
        /// end, or calling before Begin, fails and resets the cursor, so Begin must be called
        /// again.
        /// </summary>
        public bool GetNewBarcode(ref string barcode, ref string productId, ref string productName, ref string packingName, ref string descr, ref string serial)
        {
            try
            {
                if (!Connected) { Connect(); }
                if (newPacks == null)
                {
                    throw new KnownException("Не получены новые штрихкоды!");
                }
                // newBarcodePos equal to the count means every packing has been returned.
                if (newBarcodePos >= newPacks.Count)
                    throw new KnownException("Достигнут конец списка новых штрихкодов!");
                Row newPack = newPacks[newBarcodePos];
                newBarcodePos++;
                productId = newPack.GetField("ProductId") as string;
                productName = newPack.GetField("ProductName") as string;
                packingName = newPack.GetField("PackingName") as string;
                barcode = newPack.GetField("Barcode") as string;
                if (newPack.Fields.ContainsField("descr")) descr = newPack.GetField("descr") as string;
                if (newPack.Fields.ContainsField("serial")) serial = newPack.GetField("serial") as string;

                return true;
            }
            catch (Exception e)
            {
                newProducts = null;
                newPacks = null;
                newBarcodePos = 0;
                CloseTerminalConnection();
                SetLastError("Ошибка при загрузке новых штрихкодов. ", e, true);
                return false;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }

        }

        /// <summary>
        /// Clears the cursor and the cached user-added products, so a later UpdateNewProducts reads
        /// them from their source again.
        /// </summary>
        public bool EndDownloadNewBarcodes()
        {
            try
            {
                newProducts = null;
                newPacks = null;
                newBarcodePos = 0;
                return false;
            }
            catch (Exception e)
            {
                CloseTerminalConnection();
                SetLastError("Ошибка при загрузке новых штрихкодов. ", e, true);
                return false;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }

        }

        /// <summary>
        /// Fills the host table with all new barcodes at once, as an alternative to the cursor. On
        /// failure only the cached products are cleared.
        /// </summary>
        public bool DownloadNewBarcodes([MarshalAs(UnmanagedType.IDispatch)]object DownloadTable)
        {
            ResetLastError();

            try
            {
                if (!Connected) { Connect(); }
                if (workWithServer)
                    DownloadNewBarcodesFromServer(DownloadTable);
                else
                    DownloadNewBarcodesFromTerminal(DownloadTable);
            }
            catch (Exception e)
            {
                newProducts = null;
                CloseTerminalConnection();
                SetLastError("Ошибка при загрузке новых штрихкодов. ", e, true);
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
        /// Prepares an upload to the terminal with empty product and unit collections to be filled
        /// by later calls. The server branch starts an asynchronous product upload; the terminal
        /// branch starts persisting the product book into the local config folder with the rewrite
        /// and full-text flags.
        /// </summary>
        public bool BeginUpload()
        {
            ResetLastError();
            
            try
            {
                uploadProducts = new ProductCollection();
                uploadUnits = new UnitsBook();
                if (workWithServer)
                {
                    BeginAsyncUploadProducts();
                }
                else
                {
                    string localConfigFolder = GetConfigFolder();
                    ProductsBookAsync.BeginPersist(localConfigFolder, rewriteProductsBook, useFullTextSearch, false);
                }
            }
            catch (Exception e)
            {
                // Unlike the download methods, a failure here does not close the terminal
                // connection; it only records the error and returns false.
                SetLastError("Ошибка при начале выгрузки данных на терминал. ", e);
                return false;
            }
            return true;
        }
    }
}
