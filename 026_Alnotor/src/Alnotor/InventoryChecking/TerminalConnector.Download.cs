/*
 * Moves inventory documents, taken either from a storage server or from terminal XML files, into
 * an external table object driven through InvokeExternalMethod. There is one code path for the
 * "v8" table flavour and another for every other value of oneCVersion. The public entry points
 * DownloadTable, DownloadDocuments and GetDocuments connect, check licensing in terminal mode, and
 * reset the shared demoDocs and columnNameToIndex state. They then pick a server or terminal
 * source, and each collected Document ends in LoadDocument, which writes one table row per item.
 * Failures are reported through SetLastError and a false or null return, not by exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;

using Alnotor.Warehouse;

namespace Alnotor.InventoryChecking
{
	public partial class TerminalConnector : BusinessObject
	{
        /// <summary>
        /// Appends one table row per document item, with a fixed set of standard columns followed
        /// by any extra item fields whose names are in columnNameToIndex. It works out a single
        /// product code per item through a chain of fallbacks. In terminal mode with demo set, it
        /// writes at most three rows per document.
        /// </summary>
        private void LoadDocument(object DownloadTable, Document document)
        {
            // For non-v8 tables this starts at the table's existing row count, so rows from
            // several documents are appended one after another instead of overwriting earlier
            // ones.
            int curDocRowNum = 0;
            AddTableColumns(DownloadTable, document);
            if (oneCVersion != "v8")
                curDocRowNum = Convert.ToInt32(InvokeExternalMethod(DownloadTable, "КоличествоСтрок"));
            // firstRowNum fixes where this document started, so the demo limit below counts only
            // this document's rows, not rows left by earlier documents.
            int firstRowNum = curDocRowNum;
            if (this.UseExchangeFolder)
                CheckLicense(document.DeviceId);
            // loadDeclared selects which item list is exported: declared items or current items.
            DocumentItemCollection docItems = loadDeclared ? document.DeclaredItems : document.CurrentItems;
            foreach (DocumentItem docItem in docItems)
            {
                if (!workWithServer)
                {
                    // Demo cap: once three rows of this document have been written (curDocRowNum -
                    // firstRowNum == 3), the remaining items are dropped without an error. With
                    // the server, licensing is handled elsewhere, so the cap does not apply.
                    if (demo && curDocRowNum - firstRowNum == 3)
                    {
                        break;
                    }
                }
                // Products are loaded lazily on the first item, so the Product and Packing lookups
                // below have data to resolve against.
                if (!this.productsLoaded)
                    this.LoadProducts(false);
                object row = null;
                // In v8 mode a row object is created and later filled by zero-based column index.
                // In the other mode the table gets a new row, which is addressed afterwards as
                // curDocRowNum + 1 because that API counts rows from 1.
                if (oneCVersion == "v8")
                    row = InvokeExternalMethod(DownloadTable, "Добавить");
                else
                    InvokeExternalMethod(DownloadTable, "НоваяСтрока");
                string code = ((Expandable)docItem).Fields["code"] as string;
                // A code that is null, empty, "00000000", "0" or contains '{' is treated as
                // unusable, and the item's "barcode" field is tried in its place.
                if (code == null || code == string.Empty || code == "00000000" || code == "0" || code.IndexOf('{') > -1)
                    code = ((Expandable)docItem).Fields["barcode"] as string;
                // Last-resort fallbacks take the base packing barcode, then the product marking,
                // then the product's "advCode" field. Any exception in this chain is swallowed, so
                // code can stay null and is then written as null.
                if (code == null || code == string.Empty)
                {
                    try
                    {
                        if (docItem.Product != null)
                        {
                            if (docItem.Product.BasePacking != null)
                            {
                                code = docItem.Product.BasePacking.Barcode;
                            }
                            else
                            {
                                if (docItem.Product.Marking != null && docItem.Product.Marking != String.Empty)
                                    code = docItem.Product.Marking;
                                else
                                {
                                    if (((Expandable)docItem.Product).Fields.ContainsField("advCode"))
                                        code = ((Expandable)docItem.Product).Fields["advCode"] as string;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (code != null)
                {
                    // Only the part before the first '|' is kept: "12345|7" becomes "12345". A '|'
                    // at position 0 leaves the string unchanged, because sepPos must be greater
                    // than 0.
                    int sepPos = code.IndexOf('|');
                    if (sepPos > 0)
                        code = code.Substring(0, sepPos);
                }
                if (oneCVersion == "v8")
                {
                    // v8 standard columns 0 to 14 are written in this fixed order. Columns 1 and 2
                    // both receive CurrentQuantity, and the declared quantity goes to column 3.
                    InvokeExternalMethod(row, "Установить", 0, code);
                    InvokeExternalMethod(row, "Установить", 1, docItem.CurrentQuantity);
                    InvokeExternalMethod(row, "Установить", 2, docItem.CurrentQuantity);
                    InvokeExternalMethod(row, "Установить", 3, docItem.DeclaredQuantity);
                    // Dates are written as text with the format "dd.MM.yyyy mm:ss", where mm and
                    // ss are minutes and seconds in .NET format strings.
                    InvokeExternalMethod(row, "Установить", 4, docItem.ExpiredDate.ToString("dd.MM.yyyy mm:ss"));
                    InvokeExternalMethod(row, "Установить", 5, docItem.FirstCellId);
                    InvokeExternalMethod(row, "Установить", 6, docItem.FirstStorageBarcode);
                    InvokeExternalMethod(row, "Установить", 7, docItem.PackingId);
                    // Reading Packing.Name is guarded, so a failure while resolving the packing
                    // yields a null cell instead of aborting the whole download.
                    try
                    {
                        if (docItem.Packing != null)
                            InvokeExternalMethod(row, "Установить", 8, docItem.Packing.Name);
                        else
                            InvokeExternalMethod(row, "Установить", 8, null);
                    }
                    catch
                    {
                        InvokeExternalMethod(row, "Установить", 8, null);
                    }
                    InvokeExternalMethod(row, "Установить", 9, docItem.ProductId);
                    try
                    {
                        if (docItem.Product != null)
                            InvokeExternalMethod(row, "Установить", 10, docItem.Product.Name);
                        else
                            InvokeExternalMethod(row, "Установить", 10, null);
                    }
                    catch
                    {
                        InvokeExternalMethod(row, "Установить", 10, null);
                    }
                    InvokeExternalMethod(row, "Установить", 11, docItem.RegisteredDate.ToString("dd.MM.yyyy mm:ss"));
                    InvokeExternalMethod(row, "Установить", 12, docItem.SecondCellId);
                    InvokeExternalMethod(row, "Установить", 13, docItem.SecondStorageBarcode);
                    InvokeExternalMethod(row, "Установить", 14, docItem.SSCC);
                    // Extra item fields are copied only when columnNameToIndex knows their name.
                    // The stored index is used directly here as a zero-based column number.
                    foreach (FieldValue fv in ((Expandable)docItem).Fields)
                    {
                        if (columnNameToIndex.ContainsKey(fv.FieldName))
                        {
                            int columnNum = (int)columnNameToIndex[fv.FieldName];
                            InvokeExternalMethod(row, "Установить", columnNum, fv.Value);
                        }
                    }
                }
                else
                {
                    // The non-v8 path writes the same values as the v8 block, shifted by one:
                    // columns 1 to 15 instead of 0 to 14, and the row is curDocRowNum + 1.
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 1, code);
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 2, docItem.CurrentQuantity);
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 3, docItem.CurrentQuantity);
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 4, docItem.DeclaredQuantity);
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 5, docItem.ExpiredDate.ToString("dd.MM.yyyy mm:ss"));
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 6, docItem.FirstCellId);
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 7, docItem.FirstStorageBarcode);
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 8, docItem.PackingId);
                    try
                    {
                        if (docItem.Packing != null)
                            InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 9, docItem.Packing.Name);
                        else
                            InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 9, null);
                    }
                    catch
                    {
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 9, null);
                    }
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 10, docItem.ProductId);
                    try
                    {
                        if (docItem.Product != null)
                            InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 11, docItem.Product.Name);
                        else
                            InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 11, null);
                    }
                    catch
                    {
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 11, null);
                    }
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 12, docItem.RegisteredDate.ToString("dd.MM.yyyy mm:ss"));
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 13, docItem.SecondCellId);
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 14, docItem.SecondStorageBarcode);
                    InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, 15, docItem.SSCC);
                    foreach (FieldValue fv in ((Expandable)docItem).Fields)
                    {
                        if (columnNameToIndex.ContainsKey(fv.FieldName))
                        {
                            int columnNum = (int)columnNameToIndex[fv.FieldName];
                            object value = fv.Value;
                            // Only this path turns decimal field values into double before writing
                            // them. The v8 path passes field values through as they are.
                            if (value != null && value.GetType() == typeof(decimal))
                                value = Convert.ToDouble(value);
                            // columnNameToIndex holds zero-based positions, so 1 is added here to
                            // match this table's one-based columns.
                            InvokeExternalMethod(DownloadTable, "УстановитьЗначение", curDocRowNum + 1, columnNum + 1, value);
                        }
                    }
                }
                // Advances the row cursor. Both the non-v8 row address and the demo cap depend on
                // it.
                curDocRowNum++;
            }
        }

        /// <summary>
        /// Loads documents from the terminal, or from the local exchange folder when
        /// UseExchangeFolder is set. Either it loads one document chosen by a one-based
        /// SourceNumber (DownloadSource == 0), or it loads every XML file except those the name
        /// filter skips.
        /// </summary>
        private void DownloadFromTerminal(string DeviceID, int DownloadSource, int SourceNumber, object DownloadTable)
        {
            bool downloadSingleDoc = (DownloadSource == 0);
            string docsFolder;
            // When the configured folder is missing or does not exist on disk, the temp folder is
            // used as the local working folder.
            string exchFolder = GetConfigFolder();
            if (exchFolder == null || exchFolder == string.Empty || !Directory.Exists(exchFolder))
            {
                exchFolder = GetTempFolder();
            }

            // The field table is loaded once, on first use, and reused by later downloads.
            if (fieldNameToIndex == null)
                LoadFieldsTable();

            if (!UseExchangeFolder)
            {
                string remotePath = GetRemoteAppPath(terminal);
                // Without a remote application path the terminal folder cannot be found, so the
                // download stops with a KnownException whose message is meant for the user.
                if (remotePath == null || remotePath == string.Empty)
                    throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
                docsFolder = GetTerminalDocumentsFolder(remotePath);
                string[] termFileNames = terminal.EnumFiles(docsFolder, "*.xml");
                if (downloadSingleDoc)
                {
                    IList docs = GetTerminalDocuments(termFileNames, exchFolder, docsFolder);
                    // SourceNumber is one-based: 1 selects docs[0]. Values below 1 or above the
                    // document count raise a KnownException instead of an index error.
                    if (SourceNumber < 1 || SourceNumber > docs.Count)
                        throw new KnownException($"Не удалось загрузить документ. Документ с номером {SourceNumber} не найден.");
                    Document doc = docs[SourceNumber - 1] as Document;
                    // A backup of the selected document is saved before its rows are written to
                    // the table.
                    SaveBackupForTerminal(doc);
                    LoadDocument(DownloadTable, doc);
                }
                else
                {
                    foreach (string fileName in termFileNames)
                    {
                        string loadFile = Path.GetFileName(fileName);
                        // Files whose names start with "Alnotor." or "d_" are skipped when loading
                        // all documents.
                        if (loadFile.StartsWith("Alnotor.") || loadFile.StartsWith("d_"))
                            continue;
                        // This call uses the file-name overload of LoadDocument and passes only
                        // the bare file name plus both folders. The exchange-folder branch below
                        // passes the full local path instead.
                        this.LoadDocument(DownloadTable, loadFile, exchFolder, docsFolder);
                    }
                }
            }
            else
            {
                // In exchange-folder mode the XML files are read straight from exchangeFolder, top
                // level only.
                docsFolder = this.exchangeFolder;
                string[] localFileNames = Directory.GetFiles(docsFolder, "*.xml", SearchOption.TopDirectoryOnly);
                if (downloadSingleDoc)
                {
                    IList docs = GetFolderDocuments(localFileNames, exchFolder, docsFolder);
                    if (SourceNumber < 1 || SourceNumber > docs.Count)
                        throw new KnownException($"Не удалось загрузить документ. Документ с номером {SourceNumber} не найден.");
                    Document doc = docs[SourceNumber - 1] as Document;
                    SaveBackupForTerminal(doc);
                    LoadDocument(DownloadTable, doc);
                }
                else
                {
                    foreach (string filePath in localFileNames)
                    {
                        string loadFile = Path.GetFileName(filePath);
                        if (loadFile.StartsWith("Alnotor.") || loadFile.StartsWith("d_"))
                            continue;
                        this.LoadDocument(DownloadTable, filePath, exchFolder, docsFolder);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the license message for a document. The message differs for an empty device id
        /// and for a device id with no license, and the result is never null.
        /// </summary>
        private string GetDocumentLicenseErrorText(Document doc)
        {
            if (doc.DeviceId == null || doc.DeviceId == string.Empty)
                return "В документе '" + doc.Name + "' пустой идентификатор терминала!";
            else
                return "Не найдена лицензия для термнала с идентификатором " + doc.DeviceId;
        }

        /// <summary>
        /// Fills DownloadTable with one row per document in demoDocs, holding the device id, the
        /// document name and a license error text. Null strings are written as "". It returns true
        /// with nothing written when demoDocs is null, or when neither the server nor the exchange
        /// folder is in use. It returns false after SetLastError if any step throws.
        /// </summary>
        public bool GetDemoDocumentsInfo([MarshalAs(UnmanagedType.IDispatch)] object DownloadTable)
        {
            if (demoDocs == null || (!workWithServer && !UseExchangeFolder))
                return true;

            ResetLastError();
            try
            {
                if (DownloadTable == null)
                    throw new ArgumentNullException("DownloadTable");
                int rowNum = 1;
                string licenseError;
                foreach (Document doc in demoDocs)
                {
                    // This test checks for "v7", while the rest of the file checks for "v8". Any
                    // other oneCVersion value therefore takes the row-object branch here.
                    if (oneCVersion == "v7")
                    {
                        InvokeExternalMethod(DownloadTable, "НоваяСтрока");
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", rowNum, 1, doc.DeviceId == null ? "" : doc.DeviceId);
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", rowNum, 2, doc.Name == null ? "" : doc.Name);
                        // With the server, the license text comes from the storage connector for
                        // that device. Otherwise the locally built message is used, so every demo
                        // row gets a non-empty error text in that case.
                        if (workWithServer)
                            licenseError = storageConnector.CheckLicenseForDevice(doc.DeviceId);
                        else
                            licenseError = GetDocumentLicenseErrorText(doc);
                        InvokeExternalMethod(DownloadTable, "УстановитьЗначение", rowNum, 3, licenseError == null ? "" : licenseError);
                    }
                    else
                    {
                        object row = InvokeExternalMethod(DownloadTable, "Добавить");
                        InvokeExternalMethod(row, "Установить", 0, doc.DeviceId == null ? "" : doc.DeviceId);
                        InvokeExternalMethod(row, "Установить", 1, doc.Name == null ? "" : doc.Name);
                        if (workWithServer)
                            licenseError = storageConnector.CheckLicenseForDevice(doc.DeviceId);
                        else
                            licenseError = GetDocumentLicenseErrorText(doc);
                        InvokeExternalMethod(row, "Установить", 2, licenseError == null ? "" : licenseError);
                    }
                    // rowNum is one-based and is used only by the v7 branch, which addresses cells
                    // by row number.
                    rowNum++;
                }
            }
            catch (Exception ex)
            {
                SetLastError("Ошибка при получении списка демо-документов. ", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fetches every server document and backs up each one, even when only one will be loaded.
        /// It then loads either all documents or only the one at index SourceNumber - 1. An
        /// out-of-range SourceNumber loads nothing and raises no error.
        /// </summary>
        private void DownloadFromServer(string DeviceID, int DownloadSource, int SourceNumber, object DownloadTable)
        {
            bool downloadSingleDoc = (DownloadSource == 0);
            DocumentCollection docs = storageConnector.GetDocuments("", true);
            foreach (Document doc in docs)
                SaveBackupForServer(doc);
            // demoDocs is rebuilt on each call from the documents actually loaded whose
            // LicenseStatus is 1. GetDemoDocumentsInfo later reports on these.
            demoDocs = new DocumentCollection();
            for (int i = 0; i < docs.Count; i++)
            {
                Document document = docs[i];
                if (downloadSingleDoc)
                {
                    if (i == SourceNumber - 1)
                    {
                        if (document.LicenseStatus == 1)
                            demoDocs.Add(document);
                        LoadDocument(DownloadTable, document);
                        break;
                    }
                }
                else
                {
                    if (document.LicenseStatus == 1)
                        demoDocs.Add(document);
                    LoadDocument(DownloadTable, document);
                }
            }
        }

        /// <summary>
        /// Raises the stored exchange counter by one, only when license info exists and has
        /// UseMaxExchanges set.
        /// </summary>
        private void UpdateExchangesCount()
        {
            if (licInfo == null)
                return;
            try
            {
                if (licInfo.UseMaxExchanges)
                {
                    int exchangesCount = GetExchangesCount();
                    SetExchangesCount(exchangesCount + 1);
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or writing the counter is rethrown as a KnownException
                // carrying the original exception.
                throw new KnownException("Ошибка при записи количества обменов в реестр.", ex);
            }
        }

        /// <summary>
        /// COM-facing entry point that fills DownloadTable in one call. On success it returns true.
        /// On any exception it closes the terminal connection, records the error and returns false.
        /// Arguments are checked before any connection is made.
        /// </summary>
        public bool DownloadTable(string DeviceID, int DownloadSource, int SourceNumber, [MarshalAs(UnmanagedType.IDispatch)] object DownloadTable)
        {
            ResetLastError();
            try
            {
                try
                {
                    if (DownloadTable == null)
                        throw new ArgumentNullException("DownloadTable");
                    if (!Connected)
                    {
                        Connect();
                    }
                    if (!workWithServer)
                    {
                        // Terminal mode checks the license and counts the exchange before any data
                        // is read. A license failure aborts the download through the catch below.
                        CheckLicense();
                        UpdateExchangesCount();
                    }
                    // Per-download state is reset, so demo documents and extra-column mappings
                    // from an earlier call cannot leak into this one. Default columns are added
                    // before any rows are written.
                    demoDocs = null;
                    columnNameToIndex.Clear();
                    AddDefaultColumns(DownloadTable);
                    if (workWithServer)
                        DownloadFromServer(DeviceID, DownloadSource, SourceNumber, DownloadTable);
                    else
                        DownloadFromTerminal(DeviceID, DownloadSource, SourceNumber, DownloadTable);
                }
                catch (Exception ex)
                {
                    CloseTerminalConnection();
                    SetLastError("Ошибка при загрузке данных с терминала. ", ex, true);
                    return false;
                }
            }
            finally
            {
                // The finally block also runs after the catch, so on a terminal-mode failure
                // CloseTerminalConnection is called twice.
                if (!workWithServer)
                    CloseTerminalConnection();
            }
            return true;
        }

        /// <summary>
        /// Returns the server documents to export. A null or DBNull id list means all documents.
        /// Otherwise the documents named in the list are returned, in list order. Every returned
        /// document is backed up, and a missing id raises a KnownException.
        /// </summary>
        private IList GetDocumentsFromServer(object DocumentsIdList)
        {
            if (DocumentsIdList == null || DocumentsIdList is DBNull)
            {
                // The all-documents path returns before demoDocs is rebuilt, so demoDocs keeps
                // whatever value the caller set.
                DocumentCollection allDocs = storageConnector.GetDocuments("", true);
                foreach (Document doc in allDocs)
                    SaveBackupForServer(doc);
                return allDocs;
            }

            DocumentCollection docs = new DocumentCollection();
            int count = 0;
            // The list length is read by a different method per version. v8 items are then fetched
            // zero-based with Получить followed by Значение, and other versions one-based with
            // ПолучитьЗначение(i + 1).
            if (oneCVersion == "v8")
                count = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "Количество"));
            else
                count = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "РазмерСписка"));
            demoDocs = new DocumentCollection();
            for (int i = 0; i < count; i++)
            {
                string docId;
                if (oneCVersion == "v8")
                {
                    object item = InvokeExternalMethod(DocumentsIdList, "Получить", i);
                    docId = Convert.ToString(InvokeExternalMethod(item, "Значение"));
                }
                else
                {
                    docId = Convert.ToString(InvokeExternalMethod(DocumentsIdList, "ПолучитьЗначение", i + 1));
                }
                // The lookup is retried with a trimmed id, so an id padded with spaces by the
                // caller still matches. An id repeated in the list adds the same document twice.
                Document document = storageConnector.GetDocument(docId);
                if (document == null)
                {
                    docId = docId.Trim();
                    document = storageConnector.GetDocument(docId);
                    if (document == null)
                        throw new KnownException(string.Format("Документ c id {0} не загружен.", docId));
                }
                SaveBackupForServer(document);
                if (document.LicenseStatus == 1)
                {
                    demoDocs.Add(document);
                }
                docs.Add(document);
            }
            return docs;
        }

        /// <summary>
        /// Resolves the requested server documents and writes all of their items into the table,
        /// one document after another.
        /// </summary>
        private void DownloadDocumentsFromServer(object DocumentsIdList, object DownloadTable)
        {
            IList docs = GetDocumentsFromServer(DocumentsIdList);
            foreach (Document doc in docs)
            {
                LoadDocument(DownloadTable, doc);
            }
        }

        /// <summary>
        /// Returns the terminal or exchange-folder documents. With a null or DBNull list it returns
        /// all of them; otherwise it returns those whose trimmed Id matches an id in the list.
        /// Unlicensed documents are cut down to three current and three declared items and get
        /// LicenseStatus 1. Requested ids that match no file are skipped without an error, unlike
        /// the server path.
        /// </summary>
        private IList GetDocumentsFromTerminal(object DocumentsIdList)
        {
            string docsFolder;
            if (!UseExchangeFolder)
            {
                string remotePath = GetRemoteAppPath(terminal);
                if (remotePath == null || remotePath == string.Empty)
                    throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
                docsFolder = GetTerminalDocumentsFolder(remotePath);
            }
            else
            {
                docsFolder = exchangeFolder;
                // In exchange-folder mode, license files are copied from that folder before any
                // license check below.
                CopyLicensesFromExchangeFolder();
            }

            string exchFolder = GetConfigFolder();
            if (exchFolder == null || exchFolder == string.Empty || !Directory.Exists(exchFolder))
            {
                exchFolder = GetTempFolder();
            }

            if (fieldNameToIndex == null)
                LoadFieldsTable();

            IList allDocs = null;
            IList result = null;
            string[] fileNames;
            if (!UseExchangeFolder)
            {
                fileNames = terminal.EnumFiles(docsFolder, "*.xml");
                allDocs = GetTerminalDocuments(fileNames, exchFolder, docsFolder);
            }
            else
            {
                fileNames = Directory.GetFiles(docsFolder, "*.xml", SearchOption.TopDirectoryOnly);
                allDocs = GetFolderDocuments(fileNames, exchFolder, docsFolder);
            }

            if (DocumentsIdList == null || DocumentsIdList is DBNull)
            {
                result = allDocs;
            }
            else
            {
                result = new DocumentCollection();
                int count = 0;
                if (oneCVersion == "v8")
                    count = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "Количество"));
                else
                    count = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "РазмерСписка"));
                for (int i = 0; i < count; i++)
                {
                    string docId;
                    if (oneCVersion == "v8")
                    {
                        object item = InvokeExternalMethod(DocumentsIdList, "Получить", i);
                        docId = Convert.ToString(InvokeExternalMethod(item, "Значение"));
                    }
                    else
                    {
                        docId = Convert.ToString(InvokeExternalMethod(DocumentsIdList, "ПолучитьЗначение", i + 1));
                    }
                    // Only the first document with a matching id is added per requested id, and
                    // ids are compared after trimming both sides.
                    foreach (Document doc in allDocs)
                    {
                        if (docId.Trim() == doc.Id.Trim())
                        {
                            result.Add(doc);
                            break;
                        }
                    }
                }
            }

            if (result != null)
            {
                foreach (Document doc in result)
                {
                    // A document that has items but no device id is logged and then always
                    // trimmed. Otherwise a successful SafeCheckLicense keeps the document whole,
                    // and a failed check trims it.
                    if (doc.CurrentItems.Count > 0 && string.IsNullOrEmpty(doc.DeviceId))
                    {
                        Log.Write("В документе " + doc.Id + ", " + doc.Name + " пустой ид. терминала.");
                    }
                    else
                    {
                        if (SafeCheckLicense(doc.DeviceId))
                            continue;
                    }
                    // Trimming removes items from the end. With 5 current items, two are removed
                    // and the first three are kept. LicenseStatus becomes 1 only when at least one
                    // item was removed.
                    while (doc.CurrentItems.Count > 3)
                    {
                        doc.CurrentItems.RemoveAt(doc.CurrentItems.Count - 1);
                        doc.LicenseStatus = 1;
                    }
                    while (doc.DeclaredItems.Count > 3)
                    {
                        doc.DeclaredItems.RemoveAt(doc.DeclaredItems.Count - 1);
                        doc.LicenseStatus = 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves the requested terminal documents, already trimmed where unlicensed, and writes
        /// all of their items into the table.
        /// </summary>
        private void DownloadDocumentsFromTerminal(object DocumentsIdList, object DownloadTable)
        {
            IList docs = GetDocumentsFromTerminal(DocumentsIdList);
            foreach (Document doc in docs)
            {
                LoadDocument(DownloadTable, doc);
            }
        }

        /// <summary>
        /// Same flow as DownloadTable, but the documents come from an id list. A null list is
        /// rejected here, while a DBNull list still selects all documents further down.
        /// </summary>
        public bool DownloadDocuments([MarshalAs(UnmanagedType.IDispatch)] object DocumentsIdList, [MarshalAs(UnmanagedType.IDispatch)] object DownloadTable)
        {
            ResetLastError();
            try
            {
                try
                {
                    if (DocumentsIdList == null)
                        throw new ArgumentNullException("DocumentsIdList");
                    if (DownloadTable == null)
                        throw new ArgumentNullException("DownloadTable");
                    if (!Connected)
                    {
                        Connect();
                    }
                    if (!workWithServer)
                    {
                        CheckLicense();
                        UpdateExchangesCount();
                    }
                    demoDocs = null;
                    columnNameToIndex.Clear();
                    AddDefaultColumns(DownloadTable);
                    if (workWithServer)
                        DownloadDocumentsFromServer(DocumentsIdList, DownloadTable);
                    else
                        DownloadDocumentsFromTerminal(DocumentsIdList, DownloadTable);
                }
                catch (Exception ex)
                {
                    CloseTerminalConnection();
                    SetLastError("Ошибка при загрузке данных с терминала. ", ex, true);
                    return false;
                }
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }
            return true;
        }

        /// <summary>
        /// Returns the selected documents as a new DocumentCollection instead of writing them to a
        /// table. Column state is left untouched. On any failure it records the error and returns
        /// null. A null id list is not rejected here and is treated as a request for all documents.
        /// </summary>
        public DocumentCollection GetDocuments([MarshalAs(UnmanagedType.IDispatch)] object DocumentsIdList)
        {
            ResetLastError();
            IList docs = null;
            try
            {
                try
                {
                    if (!Connected)
                    {
                        Connect();
                    }
                    if (!workWithServer)
                    {
                        CheckLicense();
                        UpdateExchangesCount();
                    }
                    demoDocs = null;
                    if (workWithServer)
                        docs = GetDocumentsFromServer(DocumentsIdList);
                    else
                        docs = GetDocumentsFromTerminal(DocumentsIdList);
                }
                catch (Exception ex)
                {
                    CloseTerminalConnection();
                    SetLastError("Ошибка при загрузке документов. ", ex, true);
                    return null;
                }
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }
            // The result is wrapped in a new DocumentCollection built from the list, so callers
            // get this collection type from either source.
            return new DocumentCollection((ICollection)docs);
        }

        /// <summary>
        /// Adds four columns to a barcode table in a fixed order: product code, product name,
        /// packing name and barcode. v8 tables add them through their column collection, and other
        /// tables add them directly on the table.
        /// </summary>
        private void AddColumnsToNewBarcodeTable(object DownloadTable)
        {
            if (oneCVersion == "v8")
            {
                object columns = InvokeExternalMethod(DownloadTable, "Колонки");
                InvokeExternalMethod(columns, "Добавить", "КодТовара");
                InvokeExternalMethod(columns, "Добавить", "НаименованиеТовара");
                InvokeExternalMethod(columns, "Добавить", "НаименованиеУпаковки");
                InvokeExternalMethod(columns, "Добавить", "Штрихкод");
            }
            else
            {
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "КодТовара");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "НаименованиеТовара");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "НаименованиеУпаковки");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "Штрихкод");
            }
        }
	}
}
