/*
 * Downloads document rows and removes documents, working either through a storage server
 * (storageConnector) or with the handheld terminal, whose documents sit in its documents folder or
 * in a local exchange folder, depending on workWithServer and UseExchangeFolder. A download is one
 * session: BeginDownload resets the shared cursor fields (currentItemIndex, currentDocumentIndex,
 * currentDocumentItem), GetDataRow is then called repeatedly to advance them and return one
 * barcode and quantity per call, and EndDownload clears the selection and closes the terminal
 * connection. LoadProducts keeps a local copy of the product catalogue files and refetches them
 * only when the first line of products.ver differs from the remote one. The public entry points
 * share one pattern: clear the last error, connect if needed, dispatch on workWithServer, and on
 * an exception close the terminal connection, record the error and return a failure value instead
 * of throwing.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using OpenNETCF.Desktop.Communication;
using System.Security.Cryptography;

using Alnotor.Warehouse;

namespace Alnotor.InventoryChecking
{
    /// <summary>
    /// Обеспечивает связь с терминалом.
    /// </summary>
    public partial class TerminalConnector : Alnotor.Warehouse.BusinessObject
    {
        /// <summary>
        /// Подготавливает загрузку документов (ТЗ, накладных) с терминала.
        /// </summary>
        /// <param name="DownloadSource">Тип источника (0 - документы ТСД, 1 - БД 1С)</param>
        /// <param name="SourceNumber">Если DownloadSource=0, то передается номер документа, начиная с 1 (0 - все документы)
        /// Если DownloadSource=1, то передается номер выбранной БД, начиная с 1</param>
        /// <returns>При успешном выполнении возвращает количество строк в выбранном документе (при SourceNumber=0 - 0) или в базе данных.
        /// При невыполнении возвращает -1.</returns>
        public int BeginDownload(int DownloadSource, int SourceNumber)
        {
            ResetLastError(); // Сбрасываем предыдущую ошибку
            try
            {
                // Connects only when no connection is open yet, so a repeated BeginDownload reuses
                // the current one.
                if (!Connected)
                {
                    Connect();
                }
                
                // In terminal mode the license check and the exchange counter run before any
                // cursor state is reset; if either throws, the catch below closes the connection
                // and the caller gets -1.
                if (!workWithServer)
                {
                    CheckLicense();
                    UpdateExchangesCount();
                }
                
                // Clears cursors and caches left by an earlier session, so the first GetDataRow
                // after this starts at item 0 of document 0.
                this.demoDocs = null;
                columnNameToIndex.Clear();
                currentItemIndex = 0;
                currentDocumentIndex = 0;
                currentDocumentItem = null;

                // The row count or -1 comes straight from the chosen helper; only exceptions
                // escaping the helper are turned into -1 here.
                if (workWithServer)
                    return BeginDownloadFromServer(DownloadSource, SourceNumber);
                else
                    return BeginDownloadFromTerminal(DownloadSource, SourceNumber);
            }
            catch (Exception ep)
            {
                // The connection is closed here even in server mode, unlike the other catch
                // blocks, which close it only in terminal mode.
                CloseTerminalConnection();
                SetLastError("Ошибка при начале закрузки данных с терминала. ", ep);
                return -1;
            }
        }

        /// <summary>
        /// Makes the product catalogue usable: in server mode it asks the storage server, otherwise
        /// it syncs the catalogue files into the config folder and registers them with
        /// ProductsBook. loadInMemory also fills curProducts; GetDataRow calls this with false, so
        /// only the files are prepared.
        /// </summary>
        private void LoadProducts(bool loadInMemory)
        {
            if (workWithServer)
            {
                storageConnector.GetProductsList();
                productsLoaded = true;
            }
            else
            {
                // An unset or missing config folder is replaced by the temp folder, so the
                // catalogue files always have a local destination.
                string configFolder = GetConfigFolder();
                if (configFolder == null ||
                    configFolder == String.Empty ||
                    !Directory.Exists(configFolder))
                {
                    configFolder = GetTempFolder();
                }
                
                string docsFolder;
                // The source is either the documents folder under the application path read from
                // the terminal, or the exchange folder on this machine.
                if (!UseExchangeFolder)
                {
                    string path = GetRemoteAppPath(terminal);
                    if (path == null || path == String.Empty)
                        throw new KnownException(
                            "Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. " +
                            "Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

                    docsFolder = GetTerminalDocumentsFolder(path);
                }
                else
                    docsFolder = exchangeFolder;

                string remoteIndex = "";
                // When a catalogue is already in memory, an equal and non-empty remote version
                // means nothing needs doing; any other result drops the in-memory list so it is
                // reloaded below. The remote version is kept in remoteIndex so it is not fetched a
                // second time.
                if (loadInMemory && curProducts != null)
                {
                    remoteIndex = GetRemoteProductsVersion();
                    if (remoteIndex != "" && remoteIndex == ProductsBook.Version)
                        return;
                    else
                    {
                        curProducts = null;
                        productsLoaded = false;
                    }
                }

                bool needDownload = false;
                try
                {
                    // GetRemoteProductsVersion returns an empty string on every failure, so an
                    // empty value here means the version is unknown.
                    if (remoteIndex == "")
                        remoteIndex = GetRemoteProductsVersion();

                    // An unknown remote version forces the download branch; the folder checks
                    // matter only when the temp folder used as fallback is missing as well.
                    if (remoteIndex == "" ||
                        configFolder == null ||
                        configFolder == String.Empty ||
                        !Directory.Exists(configFolder))
                    {
                        needDownload = true;
                    }
                    else
                    {
                        // Local and remote versions are compared as whole first lines: local "17"
                        // and remote "17" skip the download, while "17" against "18" or "17 "
                        // forces it.
                        string localVerFile = Path.Combine(configFolder, "products.ver");
                        if (!File.Exists(localVerFile))
                        {
                            needDownload = true;
                        }
                        else
                        {
                            string localIndex = GetVersionFromFile(localVerFile);
                            if (localIndex == remoteIndex)
                                needDownload = false;
                            else
                                needDownload = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any error while comparing versions is logged and treated as a reason to
                    // download, never as a failure of the method.
                    Log.Write("LoadProducts сравнение локальной и удаленной версии справочника", e);
                    needDownload = true;
                }

                // если локальный справочник не отличается - не качаем
                if (!needDownload)
                {
                    if (loadInMemory)
                    {
                        // The loaded object is only checked for its type; curProducts is then
                        // taken from the static ProductsBook.Products, or becomes null when the
                        // file did not yield a ProductsBook.
                        curProducts = LoadObjectFromFile(Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml")) is Alnotor.Warehouse.ProductsBook ? Alnotor.Warehouse.ProductsBook.Products : null;
                        if (curProducts != null)
                            Alnotor.Warehouse.ProductsBook.SetLocalProducts(curProducts);
                    }
                    // The book and trie paths are registered whether or not the list was loaded
                    // into memory, so lookups can use the files.
                    Alnotor.Warehouse.ProductsBook.SetLocalProducts(Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(configFolder, "products.trie"));
                    productsLoaded = true;
                }
                else
                {
                    // A download is needed. Files are fetched when the remote version is known, or
                    // when one of the seven local files is missing. If the remote version is
                    // unknown and all seven exist, the existing local files are used as they are.
                    string termPBookFile = Path.Combine(docsFolder, "Alnotor.Warehouse.ProductsBook.xml");
                    // Destination of the book file, also used as the path the in-memory list is
                    // loaded from after the copy.
                    string localProductsBookFile = Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml");

                    if (remoteIndex != "" ||
                        !File.Exists(localProductsBookFile) ||
                        !File.Exists(Path.Combine(configFolder, "productsIndex.txt")) ||
                        !File.Exists(Path.Combine(configFolder, "products.trie")) ||
                        !File.Exists(Path.Combine(configFolder, "products.trie.1")) ||
                        !File.Exists(Path.Combine(configFolder, "products.trie.2")) ||
                        !File.Exists(Path.Combine(configFolder, "products.trie.3")) ||
                        !File.Exists(Path.Combine(configFolder, "products.ver")))
                    {
                        // The seven files are fetched in a fixed order and the && chain stops at
                        // the first DownloadFile that returns false, so files after it are not
                        // fetched and the method throws.
                        if (!UseExchangeFolder)
                        {
                            bool downloaded =
                                DownloadFile(
                                    Path.Combine(docsFolder, "Alnotor.Warehouse.ProductsBook.xml"),
                                    Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml")) &&
                                DownloadFile(
                                    Path.Combine(docsFolder, "productsIndex.txt"),
                                    Path.Combine(configFolder, "productsIndex.txt")) &&
                                DownloadFile(
                                    Path.Combine(docsFolder, "products.trie"),
                                    Path.Combine(configFolder, "products.trie")) &&
                                DownloadFile(
                                    Path.Combine(docsFolder, "products.trie.1"),
                                    Path.Combine(configFolder, "products.trie.1")) &&
                                DownloadFile(
                                    Path.Combine(docsFolder, "products.trie.2"),
                                    Path.Combine(configFolder, "products.trie.2")) &&
                                DownloadFile(
                                    Path.Combine(docsFolder, "products.trie.3"),
                                    Path.Combine(configFolder, "products.trie.3")) &&
                                DownloadFile(
                                    Path.Combine(docsFolder, "products.ver"),
                                    Path.Combine(configFolder, "products.ver"));

                            // The exception leaves LoadProducts, so GetDataRow or another caller
                            // reports it through its own catch.
                            if (!downloaded)
                                throw new KnownException("Не удалось загрузить все файлы справочника товаров. Перевыгрузите справочник.");
                        }
                        else
                        {
                            // In exchange-folder mode a ProductsBook.zip in the folder is used in
                            // place of the loose files.
                            if (File.Exists(Path.Combine(docsFolder, "ProductsBook.zip")))
                            {
                                UnpackProductsFromZip(docsFolder, configFolder);
                            }
                            else
                            {
                                // The book file and the other six files are all checked before
                                // anything is copied, so a missing file stops the method while the
                                // local catalogue is still unchanged.
                                if (!File.Exists(termPBookFile))
                                    throw new KnownException(
                                        "Не найден справочник товаров (Alnotor.Warehouse.ProductsBook.xml) по пути: " + termPBookFile);

                                if (!File.Exists(Path.Combine(docsFolder, "productsIndex.txt")) ||
                                    !File.Exists(Path.Combine(docsFolder, "products.trie")) ||
                                    !File.Exists(Path.Combine(docsFolder, "products.trie.1")) ||
                                    !File.Exists(Path.Combine(docsFolder, "products.trie.2")) ||
                                    !File.Exists(Path.Combine(docsFolder, "products.trie.3")) ||
                                    !File.Exists(Path.Combine(docsFolder, "products.ver")))
                                    throw new KnownException(
                                        "Не найден один из файлов Trie товаров по пути: " + termPBookFile);

                                // Each TryCopyFile retries once after two seconds and throws when
                                // the copy is missing or its length differs from the source.
                                TryCopyFile(termPBookFile, localProductsBookFile);
                                TryCopyFile(
                                    Path.Combine(docsFolder, "productsIndex.txt"),
                                    Path.Combine(configFolder, "productsIndex.txt"));
                                TryCopyFile(
                                    Path.Combine(docsFolder, "products.trie"),
                                    Path.Combine(configFolder, "products.trie"));
                                TryCopyFile(
                                    Path.Combine(docsFolder, "products.trie.1"),
                                    Path.Combine(configFolder, "products.trie.1"));
                                TryCopyFile(
                                    Path.Combine(docsFolder, "products.trie.2"),
                                    Path.Combine(configFolder, "products.trie.2"));
                                TryCopyFile(
                                    Path.Combine(docsFolder, "products.trie.3"),
                                    Path.Combine(configFolder, "products.trie.3"));
                                TryCopyFile(
                                    Path.Combine(docsFolder, "products.ver"),
                                    Path.Combine(configFolder, "products.ver"));
                            }
                        }
                    }

                    // The same loading and registration as the no-download branch, now run on the
                    // freshly copied files.
                    if (loadInMemory)
                    {
                        curProducts = LoadObjectFromFile(localProductsBookFile) is Alnotor.Warehouse.ProductsBook ? Alnotor.Warehouse.ProductsBook.Products : null;
                        // Записываем этот список товаров в статический список справочника товаров.
                        if (curProducts != null)
                            Alnotor.Warehouse.ProductsBook.SetLocalProducts(curProducts);
                    }
                    Alnotor.Warehouse.ProductsBook.SetLocalProducts(
                        localProductsBookFile,
                        Path.Combine(configFolder, "products.trie"));
                    productsLoaded = true;
                }
            }
        }

        /// <summary>
        /// Reads the remote catalogue version by copying the remote products.ver to the temp folder
        /// and reading its first line. Returns an empty string when the file is absent in the
        /// exchange folder, when the terminal download fails, or on any exception, which is logged.
        /// </summary>
        private string GetRemoteProductsVersion()
        {
            try
            {
                string configFolder = GetConfigFolder();
                string tempFolder = GetTempFolder();
                // The remote version file always lands at the same temp path and replaces the copy
                // left by the previous call.
                string tempVerFile = Path.Combine(tempFolder, "products.ver");
                string remoteVerFile;
                if (UseExchangeFolder)
                {
                    remoteVerFile = Path.Combine(exchangeFolder, "products.ver");
                    if (!File.Exists(remoteVerFile))
                        return "";
                    TryCopyFile(remoteVerFile, tempVerFile);
                    string remoteProductsVersion = GetVersionFromFile(tempVerFile);

                    return remoteProductsVersion;
                }
                else
                {
                    // Reconnects when the terminal object is missing or reports no connection,
                    // because this may be reached before Connect has run.
                    if (terminal == null || !terminal.Connected)
                        Connect();

                    string path = GetRemoteAppPath(terminal);
                    if (path == null || path == String.Empty)
                        throw new KnownException(
                            "Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. " +
                            "Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");

                    string docsFolder = GetTerminalDocumentsFolder(path);
                    remoteVerFile = Path.Combine(docsFolder, "products.ver");
                    // A failed download yields an empty version, which makes LoadProducts download
                    // the whole catalogue.
                    bool downloaded = DownloadFile(remoteVerFile, tempVerFile);
                    if (!downloaded)
                        return "";

                    string remoteIndex = GetVersionFromFile(tempVerFile);

                    return remoteIndex;
                }
            }
            catch (Exception e)
            {
                Log.Write("GetRemoteProductsVersion", e);
                return "";
            }
        }

        /// <summary>
        /// Returns the first line of the file, or null when the file is empty; a missing file makes
        /// StreamReader throw, which the callers catch.
        /// </summary>
        private string GetVersionFromFile(string tempVerFile)
        {
            
            using (StreamReader streamReader = new StreamReader(tempVerFile))
            {
                string remoteIndex = streamReader.ReadLine();
                return remoteIndex;
            }
        }


        /// <summary>
        /// Opens the local products.trie from the config folder, or returns null when that folder
        /// is unset, missing or has no trie file; unlike LoadProducts it does not fall back to the
        /// temp folder.
        /// </summary>
        private FileBasedTrie2 LoadProductsTrie()
        {
            string configFolder = GetConfigFolder();
            if (configFolder == null ||
                configFolder == String.Empty ||
                !Directory.Exists(configFolder))
            {
                return null;
            }

            string localTrieFile = Path.Combine(configFolder, "products.trie");
            if (!File.Exists(localTrieFile))
                return null;

            return new FileBasedTrie2(localTrieFile, false);
        }

        /// <summary>
        /// Считывает строку документа.
        /// </summary>
        /// <param name="BarCode">Здесь возвращается штрихкод.</param>
        /// <param name="Quantity">Количество товара.</param>
        /// <returns>Возвращает false если достигнут конец документа.</returns>
        public bool GetDataRow(ref string BarCode, ref int Quantity)
        {
            ResetLastError(); // Сбрасываем предыдущую ошибку
            try
            {
                // Upper bound on the item index for the current document, capped at 3 in the demo
                // cases below.
                int maxItemIndex = 0;
                // With selectDocument set, rows come from the one chosen document; otherwise they
                // run through every document of downloadDocuments in turn.
                if (selectDocument)
                {
                    if (downloadDocument == null)
                        throw new KnownException("Не выбран документ для загрузки.");

                    // The driver-level demo limit applies only in terminal mode: the fourth call
                    // for a document throws, and the catch turns that into false.
                    if (!workWithServer && demo && currentItemIndex >= 3)
                        throw new KnownException("Демо версия допускает загрузку не более 3-х строк документа.");

                    // A document marked Demo exposes at most three rows: with 5 items the limit is
                    // 3, with 2 items it stays 2.
                    if (downloadDocument.LicenseStatus == (int)Document.LicenseStatusEnum.Demo)
                        maxItemIndex = downloadDocument.CurrentItems.Count < 3 ? downloadDocument.CurrentItems.Count : 3;
                    else
                        maxItemIndex = downloadDocument.CurrentItems.Count;

                    // End of the document is reported by throwing, so the caller sees false with
                    // the last error set, not a separate end marker.
                    if (currentItemIndex >= maxItemIndex)
                        throw new KnownException("Достигнут конец документа.");

                    // The index moves on after the item is taken, so currentItemIndex equals the
                    // number of rows already returned from this document.
                    currentDocumentItem = downloadDocument.CurrentItems[currentItemIndex];
                    currentItemIndex++;
                }
                else
                {
                    if (downloadDocuments == null)
                        throw new KnownException("Не выбрана база данных для загрузки.");

                    // In terminal demo mode only the first document of the list can be read; the
                    // first call after it has been finished throws.
                    if (!workWithServer && demo && currentDocumentIndex >= 1)
                        throw new KnownException("Демо версия допускает работу только с одним документом.");

                    if (currentDocumentIndex >= downloadDocuments.Count)
                        throw new KnownException("Достигнут конец списка документов.");

                    // An entry that is not a Document becomes null here and the next access
                    // throws, which the catch turns into false.
                    Document doc = downloadDocuments[currentDocumentIndex] as Document;
                    if (!workWithServer && demo && currentItemIndex >= 3)
                        throw new KnownException("Демо версия допускает загрузку не более 3-х строк документа.");

                    if (doc.LicenseStatus == (int)Document.LicenseStatusEnum.Demo)
                        maxItemIndex = doc.CurrentItems.Count < 3 ? doc.CurrentItems.Count : 3;
                    else
                        maxItemIndex = doc.CurrentItems.Count;

                    if (currentItemIndex >= maxItemIndex)
                        throw new KnownException("Достигнут конец документа.");

                    currentDocumentItem = doc.CurrentItems[currentItemIndex];
                    // On the last row of a document the item index returns to 0 and the document
                    // index moves on. For documents with 2 and 1 rows, calls return (0,0), (0,1),
                    // (1,0), and the fourth call throws because currentDocumentIndex equals Count.
                    if (currentItemIndex < maxItemIndex - 1)
                        currentItemIndex++;
                    else
                    {
                        currentItemIndex = 0;
                        currentDocumentIndex++;
                    }
                }

                // The "code" field wins unless it is null, empty, "00000000", "0" or contains '{';
                // in those cases the "barcode" field is used, so a code of "0" falls through to
                // the barcode.
                string newBarCode = currentDocumentItem.Fields["code"] as string;
                if (newBarCode == null ||
                    newBarCode == String.Empty ||
                    newBarCode == "00000000" ||
                    newBarCode == "0" ||
                    newBarCode.IndexOf('{') > -1)
                    newBarCode = currentDocumentItem.Fields["barcode"] as string;

                int newQuan = (int)currentDocumentItem.CurrentQuantity;

                // When both fields are empty the product is consulted: its Marking if non-empty,
                // otherwise its advCode field. The catalogue files are prepared first because the
                // product lookup needs them.
                if (newBarCode == null || newBarCode == String.Empty)
                {
                    if (!productsLoaded)
                        LoadProducts(false);

                    // Any failure of the product lookup is swallowed and the row is still
                    // returned, with an empty or null barcode.
                    try
                    {
                        if (currentDocumentItem.Product.Marking != null &&
                            currentDocumentItem.Product.Marking != String.Empty)
                            newBarCode = currentDocumentItem.Product.Marking;
                        else
                        {
                            if (currentDocumentItem.Product.Fields.ContainsField("advCode"))
                                newBarCode = currentDocumentItem.Product.Fields["advCode"] as string;
                        }
                    }
                    catch
                    {
                    }
                }

                // The ref values change only here on success, or in the catch, where they become
                // "" and 0.
                BarCode = newBarCode;
                Quantity = newQuan;

                return true;
            }
            catch (Exception ep)
            {
                BarCode = "";
                Quantity = 0;
                // Only the terminal connection is closed; in server mode nothing is torn down for
                // a failed row.
                if (!workWithServer)
                    CloseTerminalConnection();
                SetLastError("Ошибка при закрузке данных с терминала. ", ep, true);
                return false;
            }
        }

        /// <summary>
        /// Завершает загрузку документов (ТЗ, накладных) с терминала.
        /// </summary>
        /// <returns>Возвращает true при успешном завершении операции.</returns>
        public bool EndDownload()
        {
            ResetLastError(); // Сбрасываем предыдущую ошибку
            try
            {
                // Clears the selection and both cursors, so a GetDataRow without a new
                // BeginDownload fails with "no document selected" or "no database selected".
                downloadDocument = null;
                downloadDocuments = null;
                selectDocument = false;
                currentItemIndex = 0;
                currentDocumentIndex = 0;
                currentDocumentItem = null;

                return true;
            }
            catch (Exception ep)
            {
                if (!workWithServer)
                    CloseTerminalConnection();
                SetLastError("Ошибка при завершении закрузки данных с терминала. ", ep);
                return false;
            }
            finally
            {
                // The finally block closes the terminal connection on every path, so after a
                // failure in the try it runs a second time after the catch.
                if (!workWithServer)
                    CloseTerminalConnection();
            }
        }

        /// <summary>
        /// Проверяет соединение с терминалом.
        /// </summary>
        /// <param name="ValuesArray">Аргументы проверки (строка вида {Номер прибора}{Тип прибора}. Например, 12345678PPC4100.
        /// Тип прибора: PPC4100-TSD50, PPC4000-TSD40, HPC4700-TSD47, HPC4600-TSD46).</param>
        /// <param name="AdditionalDescription">Выходное поле. Содержит описание ошибки, если метод варнул false.</param>
        /// <returns>Возвращает true при успешном завершении операции.</returns>
        public bool DeviceTest(object ValuesArray, ref string AdditionalDescription)
        {
            ResetLastError();
            try
            {
                // Only terminal mode without an exchange folder really connects; server and
                // exchange-folder modes return true without touching any device.
                if (!workWithServer && !UseExchangeFolder)
                {
                    ConnectWithTerminal();
                    // Waits two seconds after connecting and then checks Connected once.
                    Thread.Sleep(2000);
                    if (!terminal.Connected)
                        throw new KnownException("Терминал не подключен!");
                }

                // On success the description is set to "отсутствует".
                AdditionalDescription = "отсутствует";
            }
            catch (Exception ep)
            {
                // The failure text given back through AdditionalDescription is fixed; the details
                // of the exception go only to SetLastError.
                CloseTerminalConnection();
                AdditionalDescription = "Ошибка при проверке терминала. ";
                SetLastError("Ошибка при проверке терминала. ", ep);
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
        /// Deletes every document on the terminal or in the exchange folder whose Finished flag is
        /// set, together with its "d_" description file. Files starting with "Alnotor." (catalogue)
        /// or "d_" (descriptions) are never read as documents. Each file is copied locally,
        /// deserialized, and the local copy removed.
        /// </summary>
        private void RemoveFinishedDocumentsFromTerminal()
        {
            string remoteDocsFolder;
            // The config folder, or the temp folder in its place, holds the short-lived local
            // copies of each document.
            string configFolder = GetConfigFolder();
            if (configFolder == null ||
                configFolder == String.Empty ||
                !Directory.Exists(configFolder))
            {
                configFolder = GetTempFolder();
            }

            if (!UseExchangeFolder)
            {
                string path = GetRemoteAppPath(terminal);
                if (path == null || path == String.Empty)
                    throw new KnownException(
                        "Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. " +
                        "Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
                remoteDocsFolder = GetTerminalDocumentsFolder(path);
                // The file list is taken once, before any deletion, and is used later to find the
                // description files.
                string[] remoteFiles = terminal.EnumFiles(remoteDocsFolder, "*.xml");

                foreach (string remoteFullPath in remoteFiles)
                {
                    string remoteFileName = Path.GetFileName(remoteFullPath);
                    if (remoteFileName.StartsWith("Alnotor.") || remoteFileName.StartsWith("d_"))
                        continue;
                    string localFullPath = Path.Combine(configFolder, Path.GetFileName(remoteFileName));
                    string termFullPath = Path.Combine(remoteDocsFolder, remoteFileName);
                    // The local copy has the same name as the remote file and is deleted right
                    // after deserialization, before the result is examined.
                    terminal.CopyFileFromDevice(localFullPath, termFullPath, true /* Доп. таймаут чтения */);
                    object documentObj = LoadObjectFromFile(localFullPath);
                    File.Delete(localFullPath);

                    // A file that yields some other type is skipped, but one that yields null
                    // stops the whole run with an exception, so documents after it are not
                    // examined.
                    if (documentObj != null && !(documentObj is Document))
                        continue;

                    Document doc = documentObj as Document;
                    if (doc == null)
                        throw new KnownException("Не удалось загрузить документ '" + remoteFileName + "'");

                    if (doc.Finished)
                    {
                        // The description file is deleted only if it appeared in the listing taken
                        // before the loop.
                        terminal.DeleteDeviceFile(termFullPath);
                        string nameAsDescription = "d_" + remoteFileName;
                        foreach (string fullPath in remoteFiles)
                        {
                            string fileName = Path.GetFileName(fullPath);
                            if (fileName == nameAsDescription)
                            {
                                terminal.DeleteDeviceFile(Path.Combine(remoteDocsFolder, nameAsDescription));
                                break;
                            }
                        }
                    }

                }
            }
            else
            {
                remoteDocsFolder = exchangeFolder;
                // Only the top level of the exchange folder is scanned; subfolders are ignored.
                string[] remoteFiles = Directory.GetFiles(remoteDocsFolder, "*.xml", SearchOption.TopDirectoryOnly);
                foreach (string remoteFullPath in remoteFiles)
                {
                    string remoteFileName = Path.GetFileName(remoteFullPath);
                    if (remoteFileName.StartsWith("Alnotor.") || remoteFileName.StartsWith("d_"))
                        continue;
                    string localFullPath = Path.Combine(configFolder, remoteFileName);
                    string termFullPath = Path.Combine(remoteDocsFolder, remoteFileName);
                    // Copying through TryCopyFile gives one retry when the file is locked.
                    TryCopyFile(termFullPath, localFullPath);
                    object documentObj = LoadObjectFromFile(localFullPath);
                    TryDeleteFile(localFullPath);

                    if (documentObj != null && !(documentObj is Document))
                        continue;

                    Document doc = documentObj as Document;
                    if (doc == null)
                        throw new KnownException("Не удалось загрузить документ '" + remoteFullPath + "'");

                    if (doc.Finished)
                    {
                        // Deletion uses the name built from DocumentTypeName and Id, not the
                        // enumerated name, and each file is removed only if it exists.
                        RemoveDocumentFromFolder(remoteDocsFolder, doc);
                    }
                }
                    
            }
            // Called once after either branch finishes, even when no document was finished; it is
            // skipped when the loop threw.
            WriteUpdateFile(configFolder, remoteDocsFolder);
        }

        /// <summary>
        /// Removes every document that GetDocuments returns for these arguments; no Finished check
        /// is made on the client side.
        /// </summary>
        private void RemoveFinishedDocumentsFromServer()
        {
            DocumentCollection documents = storageConnector.GetDocuments("", true);
            foreach (Alnotor.Warehouse.Document doc in documents)
                storageConnector.RemoveDocument(doc.Id);
        }

        /// <summary>
        /// Removes finished documents from the server or from the terminal or exchange folder, and
        /// returns false instead of throwing on any error.
        /// </summary>
        public bool RemoveFinishedDocuments()
        {
            ResetLastError(); // Сбрасываем предыдущую ошибку
            try
            {
                if (!Connected)
                    Connect();
                
                if (workWithServer)
                    RemoveFinishedDocumentsFromServer();
                else
                    RemoveFinishedDocumentsFromTerminal();

                return true;
            }
            catch (Exception ep)
            {
                // In terminal mode the connection is closed in the catch and again by the finally
                // block.
                if (!workWithServer)
                    CloseTerminalConnection();
                SetLastError("Ошибка при удалении завершенных документов. ", ep);
                return false;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }
        }

        /// <summary>
        /// Reads the IDs from a late-bound list object. For oneCVersion "v8" it uses Количество and
        /// zero-based Получить followed by Значение; otherwise it uses РазмерСписка and one-based
        /// ПолучитьЗначение. With three entries, "v8" reads indices 0, 1, 2 and the other form
        /// reads 1, 2, 3.
        /// </summary>
        private void RemoveDocumentsFromServer(object DocumentsIdList)
        {
            int count = 0;
            if (oneCVersion == "v8")
                count = Convert.ToInt32(InvokeExternalMethod(
                    DocumentsIdList,
                    "Количество"));
            else
                count = Convert.ToInt32(InvokeExternalMethod(
                    DocumentsIdList,
                    "РазмерСписка"));

            for (int i = 0; i < count; i++)
            {
                string strValue;
                if (oneCVersion == "v8")
                {
                    object value = InvokeExternalMethod(DocumentsIdList, "Получить", i);
                    strValue = Convert.ToString(InvokeExternalMethod(value, "Значение"));
                }
                else
                    strValue = Convert.ToString(InvokeExternalMethod(DocumentsIdList, "ПолучитьЗначение", i + 1));

                // Each ID is passed to the server as a string; the server call decides what
                // happens to an unknown ID.
                storageConnector.RemoveDocument(strValue);
            }
        }

        /// <summary>
        /// Deletes a document by the name DocumentTypeName + Id + ".xml" (for example "Invoice" and
        /// "15" give "Invoice15.xml"), and its "d_" description only when that name is in the given
        /// listing.
        /// </summary>
        private void RemoveDocumentFromTerminal(IList files, string docsFolder, Alnotor.Warehouse.Document doc)
        {
            string fileName = doc.DocumentTypeName + doc.Id + ".xml";
            string fullFileName = Path.Combine(docsFolder, fileName);
            terminal.DeleteDeviceFile(fullFileName);

            string nameAsDescription = "d_" + fileName;
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                if (name == nameAsDescription)
                {
                    terminal.DeleteDeviceFile(Path.Combine(docsFolder, nameAsDescription));
                    break;
                }
            }
        }

        /// <summary>
        /// Makes two deletion attempts two seconds apart and throws a KnownException wrapping the
        /// second error; no wait follows the final failure.
        /// </summary>
        private void TryDeleteFile(string fileName)
        {
            int tryes = 0;
            for (; ; )
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception exc)
                {
                    tryes++;
                    if (tryes == 2)
                    {
                        throw new KnownException(
                            "Ошибка доступа к файлу: " + fileName + " Возможно, выполняется синхронизация, немного подождите и попробуйте снова.",
                            exc);
                    }
                    Thread.Sleep(2000);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Both deletions check existence first, so a document whose file or description is already
        /// gone is not an error.
        /// </summary>
        private void RemoveDocumentFromFolder(string docsFolder, Alnotor.Warehouse.Document doc)
        {
            string fileName = doc.DocumentTypeName + doc.Id + ".xml";
            string fullFileName = Path.Combine(docsFolder, fileName);
            if (File.Exists(fullFileName))
                TryDeleteFile(fullFileName);

            string nameAsDescription = Path.Combine(docsFolder, "d_" + fileName);
            if (File.Exists(nameAsDescription))
                TryDeleteFile(nameAsDescription);
        }

        /// <summary>
        /// Loads every document from the terminal or exchange folder first, then for each ID in the
        /// list removes the first document with that Id.
        /// </summary>
        private void RemoveDocumentsFromTerminal(object DocumentsIdList)
        {
            string docsFolder;
            IList termDocuments;
            // Stays null in exchange-folder mode, where description files are found by existence
            // checks instead of by this listing.
            string[] remoteFiles = null;
            string configFolder = GetConfigFolder();
            if (configFolder == null ||
                configFolder == String.Empty ||
                !Directory.Exists(configFolder))
            {
                configFolder = GetTempFolder();
            }

            if (!UseExchangeFolder)
            {
                string path = GetRemoteAppPath(terminal);
                if (path == null || path == String.Empty)
                    throw new KnownException(
                        "Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. " +
                        "Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
                docsFolder = GetTerminalDocumentsFolder(path);
                remoteFiles = terminal.EnumFiles(docsFolder, "*.xml");

                termDocuments = GetTerminalDocuments(remoteFiles, configFolder, docsFolder);
            }
            else
            {
                docsFolder = exchangeFolder;
                string[] localFiles = Directory.GetFiles(docsFolder, "*.xml", SearchOption.TopDirectoryOnly);
                termDocuments = GetFolderDocuments(localFiles, configFolder, docsFolder);
            }

            // The field table is loaded only once, on first use.
            if (fieldNameToIndex == null) LoadFieldsTable();

            int count = 0;
            if (oneCVersion == "v8")
                count = Convert.ToInt32(InvokeExternalMethod(
                    DocumentsIdList,
                    "Количество"));
            else
                count = Convert.ToInt32(InvokeExternalMethod(
                    DocumentsIdList,
                    "РазмерСписка"));

            // Reads the ID list with the same two protocols as RemoveDocumentsFromServer, chosen
            // by oneCVersion.
            for (int i = 0; i < count; i++)
            {
                string strValue;
                if (oneCVersion == "v8")
                {
                    object value = InvokeExternalMethod(DocumentsIdList, "Получить", i);
                    strValue = Convert.ToString(InvokeExternalMethod(value, "Значение"));
                }
                else
                    strValue = Convert.ToString(InvokeExternalMethod(DocumentsIdList, "ПолучитьЗначение", i + 1));

                // An ID that matches no loaded document is skipped without error.
                foreach (Document doc in termDocuments)
                {
                    if (strValue == doc.Id)
                    {
                        if (!UseExchangeFolder)
                            RemoveDocumentFromTerminal(remoteFiles, docsFolder, doc);
                        else
                            RemoveDocumentFromFolder(docsFolder, doc);

                        // The update file is rewritten after each removed document, not once at
                        // the end.
                        WriteUpdateFile(configFolder, docsFolder);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Удаляет документы (ТЗ, накладные) из памяти терминала.
        /// </summary>
        /// <param name="DocumentsIdList">Номера документов (ТЗ, накладных) для удаления.</param>
        public bool RemoveDocuments([MarshalAs(UnmanagedType.IDispatch)] object DocumentsIdList)
        {
            ResetLastError(); // Сбрасываем предыдущую ошибку
            try
            {
                if (!Connected)
                    Connect();

                if (workWithServer)
                    RemoveDocumentsFromServer(DocumentsIdList);
                else
                    RemoveDocumentsFromTerminal(DocumentsIdList);

                return true;
            }
            catch (Exception ep)
            {
                if (!workWithServer)
                    CloseTerminalConnection();
                SetLastError("Ошибка при удалении документов. ", ep);
                return false;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }
        }

        /// <summary>
        /// SourceNumber counts from 1 in the order GetDocuments returns: with 3 documents, 3
        /// selects index 2, while 0 or 4 throws.
        /// </summary>
        private void RemoveDocumentFromServer(int SourceNumber)
        {
            DocumentCollection documents = storageConnector.GetDocuments("", true);
            if (SourceNumber < 1 || SourceNumber > documents.Count)
                throw new KnownException(String.Format("Не удалось удалить документ. Документ с номером {0} не найден.", SourceNumber));

            Alnotor.Warehouse.Document doc = documents[SourceNumber - 1];
            storageConnector.RemoveDocument(doc.Id);
        }

        /// <summary>
        /// Numbering follows the sorted lists from GetTerminalDocuments or GetFolderDocuments, so
        /// catalogue files, descriptions and documents with a .track file are not counted, and the
        /// same number picks the same document as in those listings.
        /// </summary>
        private void RemoveDocumentFromTerminal(int SourceNumber)
        {
            string docsFolder;
            string configFolder = GetConfigFolder();
            if (configFolder == null ||
                configFolder == String.Empty ||
                !Directory.Exists(configFolder))
            {
                configFolder = GetTempFolder();
            }

            if (!UseExchangeFolder)
            {
                string path = GetRemoteAppPath(terminal);
                if (path == null || path == String.Empty)
                    throw new KnownException(
                        "Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. " +
                        "Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
                docsFolder = GetTerminalDocumentsFolder(path);
                string[] remoteFiles = terminal.EnumFiles(docsFolder, "*.xml");
                System.Collections.IList termDocuments = GetTerminalDocuments(remoteFiles, configFolder, docsFolder);
                // Same 1-based range check as in the server version: numbers below 1 or above the
                // count throw before anything is deleted.
                if (SourceNumber < 1 || SourceNumber > termDocuments.Count)
                    throw new KnownException(String.Format("Не удалось удалить документ. Документ с номером {0} не найден.", SourceNumber));

                Document doc = termDocuments[SourceNumber - 1] as Document;
                string fileName = doc.DocumentTypeName + doc.Id + ".xml";

                string fullFileName = Path.Combine(docsFolder, fileName);
                terminal.DeleteDeviceFile(fullFileName);

                string nameAsDescription = "d_" + fileName;
                foreach (string file in remoteFiles)
                {
                    string name = Path.GetFileName(file);
                    if (name == nameAsDescription)
                    {
                        terminal.DeleteDeviceFile(Path.Combine(docsFolder, nameAsDescription));
                        break;
                    }
                }
            }
            else
            {
                docsFolder = exchangeFolder;

                string[] remoteFiles = Directory.GetFiles(docsFolder, "*.xml", SearchOption.TopDirectoryOnly);
                System.Collections.IList termDocuments = GetFolderDocuments(remoteFiles, configFolder, docsFolder);
                if (SourceNumber < 1 || SourceNumber > termDocuments.Count)
                    throw new KnownException(String.Format("Не удалось удалить документ. Документ с номером {0} не найден.", SourceNumber));

                Document doc = termDocuments[SourceNumber - 1] as Document;
                string fileName = doc.DocumentTypeName + doc.Id + ".xml";

                string fullFileName = Path.Combine(docsFolder, fileName);
                // In this branch the files are deleted directly with File.Delete, without the
                // retry of TryDeleteFile.
                if (File.Exists(fullFileName))
                    File.Delete(fullFileName);

                string nameAsDescription = Path.Combine(docsFolder, "d_" + fileName);
                if (File.Exists(nameAsDescription))
                    File.Delete(nameAsDescription);
            }
            // Runs after a deletion in either mode; an out-of-range number throws before this
            // point.
            WriteUpdateFile(configFolder, docsFolder);
        }
        /// <summary>
        /// Удаляет документ (ТЗ, накладную) из памяти терминала.
        /// </summary>
        /// <param name="SourceNumber">Номер документа для удаления.</param>
        public bool RemoveDocument(int SourceNumber)
        {
            ResetLastError(); // Сбрасываем предыдущую ошибку
            try
            {
                if (!Connected)
                    Connect();

                if (workWithServer)
                    RemoveDocumentFromServer(SourceNumber);
                else
                    RemoveDocumentFromTerminal(SourceNumber);

                return true;
            }
            catch (Exception ep)
            {
                // This catch closes the connection even in server mode, and in terminal mode the
                // finally block closes it again.
                CloseTerminalConnection();
                SetLastError("Ошибка при удалении документа. ", ep);
                return false;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }
        }

        /// <summary>
        /// Copies each document file from the device, deserializes it and returns the documents
        /// sorted by DocumentsComparer; that order defines the numbers used by
        /// RemoveDocumentFromTerminal.
        /// </summary>
        private IList GetTerminalDocuments(string[] files, string configFolder, string docsFolder)
        {
            ArrayList list = new ArrayList();
            foreach (string fullFileName in files)
            {
                string name = Path.GetFileName(fullFileName);
                // A file whose name starts with "license" stops the whole listing with an
                // exception instead of being skipped.
                if (name.StartsWith("license"))
                    throw new KnownException("В папке терминала '" + docsFolder + "' обнаружен файл '" + name + "'. Файл лицензии не нужно копировать на терминал, удалите указанный файл с терминала. Подробнее см. раздел документации 'Получение кода терминала и лицензии на драйвер'.");
                if (name.StartsWith("Alnotor.") || name.StartsWith("d_"))
                    continue;
                // A document with a .track file of the same base name on the device is left out:
                // "Inv15.xml" is skipped when "Inv15.track" exists.
                string checkFile = Path.Combine(docsFolder, Path.GetFileNameWithoutExtension(name) + ".track");
                if (terminal.DeviceFileExists(checkFile))
                    continue;
                string localFullPath = Path.Combine(configFolder, Path.GetFileName(name));
                string termFullPath = Path.Combine(docsFolder, name);
                terminal.CopyFileFromDevice(localFullPath, termFullPath, true /* Доп. таймаут чтения */);
                object documentObj = null;
                try
                {
                    documentObj = LoadObjectFromFile(localFullPath);
                }
                finally
                {
                    // The local copy is deleted even when deserialization throws, and that
                    // exception then leaves the method.
                    File.Delete(localFullPath);
                }

                if (documentObj != null && !(documentObj is Document))
                    continue;

                Document doc = documentObj as Document;
                // Unreadable files are skipped here, whereas RemoveFinishedDocumentsFromTerminal
                // throws for them.
                if (doc == null)
                    continue;

                list.Add(doc);
            }
            list.Sort(new DocumentsComparer());
            return list;
        }

        /// <summary>
        /// Same copy-and-deserialize loop as GetTerminalDocuments, but only for "d_" files, and it
        /// returns DocumentDescription objects sorted by DocumentDescriptionComparer.
        /// </summary>
        private IList GetTerminalDocumentDescriptions(string[] files, string configFolder, string docsFolder)
        {
            ArrayList list = new ArrayList();
            foreach (string fullFileName in files)
            {
                string name = Path.GetFileName(fullFileName);
                if (!name.StartsWith("d_"))
                    continue;
                string localFullPath = Path.Combine(configFolder, Path.GetFileName(name));
                string termFullPath = Path.Combine(docsFolder, name);
                terminal.CopyFileFromDevice(localFullPath, termFullPath, true /* Доп. таймаут чтения */);
                object documentObj = LoadObjectFromFile(localFullPath);
                // Unlike GetTerminalDocuments, the deletion is not in a finally block, so a
                // deserialization error leaves the local copy behind.
                File.Delete(localFullPath);

                if (documentObj != null && !(documentObj is DocumentDescription))
                    continue;

                DocumentDescription doc = documentObj as DocumentDescription;
                if (doc == null)
                    continue;

                list.Add(doc);
            }
            list.Sort(new DocumentDescriptionComparer());
            return list;
        }

        /// <summary>
        /// Overwrites the destination, making two attempts two seconds apart, then checks the
        /// result: a missing destination or a length different from the source throws, so a source
        /// of 1024 bytes copied as 1000 bytes is rejected.
        /// </summary>
        private void TryCopyFile(string sourceFileName, string destFileName)
        {
            int tryes = 0;
            for (; ; )
            {
                try
                {
                    File.Copy(sourceFileName, destFileName, true);
                }
                catch (Exception exc)
                {
                    tryes++;
                    if (tryes == 2)
                    {
                        throw new KnownException(
                            "Ошибка доступа к файлу: " + sourceFileName + " Возможно, выполняется синхронизация, немного подождите и попробуйте снова.",
                            exc);
                    }
                    Thread.Sleep(2000);
                    continue;
                }
                break;
            }

            // Checked after the retry loop, so it applies to the single attempt that succeeded.
            if (!File.Exists(destFileName))
                throw new KnownException("Файл " + sourceFileName + " не удалось скопировать в " + destFileName + ". Повторите операцию заново.");

            FileInfo f1 = new FileInfo(sourceFileName);
            FileInfo f2 = new FileInfo(destFileName);
            // Only byte lengths are compared; contents of equal length are not compared.
            if (f1.Length != f2.Length)
                throw new KnownException("Файл " + sourceFileName + " скопирован в " + destFileName + " с ошибкой. Повторите операцию заново.");
        }
    }
}
