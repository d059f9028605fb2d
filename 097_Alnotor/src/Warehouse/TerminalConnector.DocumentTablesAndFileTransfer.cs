/*
 * Moves documents, document tables, global variables, environment objects, license files and
 * single files between a caller that passes IDispatch objects and one of two back ends: the
 * storage server behind storageConnector when workWithServer is set, or otherwise a terminal
 * device or a shared exchange folder. Most public entry points follow the same pattern: reset the
 * last error, connect if needed, branch on workWithServer, and return true, an object, false or
 * null. Failures are recorded through SetLastError, and in terminal mode the connection is closed
 * in finally. Terminal writes serialize objects to XML locally, upload them next to the device
 * documents, call WriteUpdateFile and sometimes RunClient. The product pipeline needs
 * BeginUploadProducts before any AddProductToUpload call, because both share uploadProducts,
 * product_schema, prodIdIndex and packIdIndex.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Security.Principal;
using Alnotor.Common;
using Alnotor.DataCollection;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using OpenNETCF.Desktop.Communication;
#endregion

namespace Alnotor.Warehouse
{
    public partial class TerminalConnector : BusinessObject
    {
        #region Private Server

        /// <summary>
        /// Asks storage for every document (empty filter, flag true) and appends each one to the
        /// caller's list object as a single text line; the list position starts at 1.
        /// </summary>
        private void GetDocumentsListFromServer(string DeviceID, object DocumentsList)
        {
            DocumentCollection docCol = this.storageConnector.GetDocuments("", true);
            for (int i = 0; i < docCol.Count; i++)
            {
                Document doc = docCol[i];
                string line = doc.Name + "|" + doc.Id + "|" + doc.DeviceName + "|" + doc.DeviceId + "|" + doc.DeviceIP + "|" + doc.DocumentTypeName;
                // The list method depends on oneCVersion: "v8" calls "Добавить", and any other
                // value calls "ДобавитьЗначение". Both receive the 1-based position and the line.
                if (this.oneCVersion == "v8")
                    InvokeExternalMethod(DocumentsList, "Добавить", i + 1, line);
                else
                    InvokeExternalMethod(DocumentsList, "ДобавитьЗначение", i + 1, line);
            }
        }

        #endregion

        #region Companion Methods

        /// <summary>
        /// Gets the documents list.
        /// </summary>
        /// <param name="DeviceID">The device ID.</param>
        /// <param name="DocumentsList">The object where documents will be written.</param>
        /// <returns><see langword="true"/> if operation successfully completed</returns>
        public bool GetDocumentsList(string DeviceID,
            [MarshalAs(UnmanagedType.IDispatch)]
            object DocumentsList)
        {
            // Cleared first so that an error left by an earlier call cannot be read after this
            // call succeeds.
            ResetLastError();
            try
            {
                // Connects lazily, so callers do not need to open a connection before calling.
                if (!Connected)
                {
                    this.Connect();
                }
                // In server mode the list comes from storage; otherwise it is read from the
                // terminal.
                if (this.workWithServer)
                    GetDocumentsListFromServer(DeviceID, DocumentsList);
                else
                    GetDocumentsListFromTerminal(DeviceID, DocumentsList);
                return true;
            }
            catch (Exception err)
            {
                // On any failure the connection is closed and the error text is stored with a
                // prefix; the caller only sees false and must read the last error for details.
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка при получении списка документов. ", err);
                return false;
            }
            finally
            {
                // In terminal mode every call ends by closing the connection, on success or
                // failure, so the next public call reconnects through Connect; in server mode the
                // connection stays open.
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }

        #region Private Upload Methods

        /// <summary>
        /// Storage accepts documents only as a collection, so the single document is wrapped in a
        /// new one-item collection.
        /// </summary>
        void UploadDocumentToServer(Document document)
        {
            var docCol = new DocumentCollection();
            docCol.Add(document);

            this.storageConnector.SetDocuments(docCol);
        }

        /// <summary>
        /// Uploads the document to device.
        /// </summary>
        /// <param name="document">The document.</param>
        void UploadDocumentToTerminal(Document document)
        {
            // Получаем каталог для выгрузки на терминале
            string folderDevice;
            // path stays null in exchange-folder mode and is passed as null to RunClient at the
            // end.
            string path = null;
            // The target folder is either the documents folder under the terminal application's
            // remote path or the configured exchange folder.
            if (!UseExchangeFolder)
            {
                path = GetRemoteAppPath(this.terminal);
                folderDevice = GetTerminalDocumentsFolder(path);
            }
            else
            {
                folderDevice = exchangeFolder;
            }

            // Делаем во временном файле на клиенте xml документа
            string txdoc = SaveObjectToString(document);
            // The terminal-side name is the type name followed by the Id; type "Order" with Id
            // "15" gives "Order15.xml". The local copy has a unique temporary name, so only the
            // device name follows this pattern.
            string fnamdoc = document.DocumentTypeName + document.Id + ".xml";
            string fnamedoc = Path.GetTempFileName();
            SaveXmlContent(fnamedoc, txdoc);

            // Делаем во временном файле на клиенте xml описания документа
            DocumentDescription docdesc = new DocumentDescription(document);
            string txdocdesc = SaveObjectToString(docdesc);
            // The description file gets a "d_" prefix, so for the example above it is
            // "d_Order15.xml".
            string fnamdocdesc = "d_" + document.DocumentTypeName + document.Id + ".xml";
            string fnamedocdesc = Path.GetTempFileName();
            SaveXmlContent(fnamedocdesc, txdocdesc);

            // Копируем оба файла одинаково в каталог терминала
            this.UploadFile(fnamedoc, Path.Combine(folderDevice, fnamdoc));
            this.UploadFile(fnamedocdesc, Path.Combine(folderDevice, fnamdocdesc));

            // The update file is written with an empty local folder and the device folder, after
            // both files are in place.
            WriteUpdateFile("", folderDevice);

            // Удаляем временные файлы
            try
            {
                // Temporary files are removed on a best-effort basis; a failed delete is ignored,
                // so the upload still counts as successful.
                File.Delete(fnamedoc);
                File.Delete(fnamedocdesc);
            }
            catch
            {
            }

            // A failure to start the terminal client is also ignored, because the files are
            // already uploaded by this point.
            try
            {
                RunClient(path);
            }
            catch
            {
            }
        }
        #endregion

        #region "Public UploadDocument"
        /// <summary>
        /// Looks up the key made of a backslash, "id" and the product id (id "A1" gives "\idA1").
        /// It turns the stored value into an int offset and reads a single object at that position
        /// from the products file. It returns null when the key is absent or when the object read
        /// is not a Product.
        /// </summary>
        private Product GetProductFromTrie(FileBasedTrie2 productsTrie, string productsPath, string id)
        {
            if (productsTrie.Contains("\\id" + id))
            {
                int position = Convert.ToInt32(productsTrie["\\id" + id]);
                return Serializer.DeserializeFilePartially(productsPath, position) as Product;
            }
            return null;
        }

        /// <summary>
        /// Checks that every item naming both a product and a packing refers to a known product,
        /// and trims both ids in place on the caller's items. Items whose ProductId is empty or "*"
        /// are not checked. Items without a PackingId only get their ProductId trimmed.
        /// </summary>
        private void PrepareDocumentItems(DocumentItemCollection items)
        {
            // A 1-based row counter. It is used in the error message and, in the catch below, to
            // find the failing item at index number - 1.
            int number = 1;
            Product prod;
            try
            {
                foreach (DocumentItem di in items)
                {

                    if (!string.IsNullOrEmpty(di.ProductId) && di.ProductId != "*")
                    {
                        di.ProductId = di.ProductId.Trim();
                        if (!string.IsNullOrEmpty(di.PackingId))
                        {
                            di.PackingId = di.PackingId.Trim();
                            prod = null;
                            // In terminal mode the product book is loaded locally and the item
                            // resolves its own Product; in server mode storage is asked for the
                            // product by both ids.
                            if (!workWithServer)
                            {
                                try
                                {
                                    this.LoadProducts(false, false);
                                }
                                catch (Exception e)
                                {
                                    Log.Write("Не удалось проверить строки документа на корректность, так как не вышло загрузить справочник номенклатуры.", e, Log.LogType.Warning);
                                    // If the product book cannot be loaded, a warning is logged
                                    // and the remaining items are left unchecked, so the upload
                                    // goes on without validation.
                                    return;
                                }
                                prod = di.Product;
                            }
                            else
                                prod = this.storageConnector.GetProductByIds(di.ProductId, di.PackingId);
                            // A missing product stops the upload with a KnownException that
                            // reports the 1-based row and both ids.
                            if (prod == null)
                                throw new KnownException(string.Format(
                                    "В строке {0} документа выгружается товар c ид. '{1}', упаковкой с ид. '{2}', который не удалось найти в справочнике номенклатуры. " +
                                    "Перевыгрузите номенклатуру с помощью обработки выгрузки из комплекта драйвера и попробуйте снова."
                                    , number, di.ProductId, di.PackingId));
                            // Every path through the loop body advances number exactly once, which
                            // keeps number - 1 equal to the index of the current item for the
                            // catch below.
                            number++;
                            continue;
                        }
                    } //if not "prodid==*"
                    number++;
                } //foreach di in items
            }
            catch
            {
                // When an item fails, for example the third one with number 3, items[2] is
                // serialized into errorInfo for diagnostics. A failure to serialize is ignored,
                // and the bounds check guards against an index past the end.
                if (number - 1 < items.Count)
                {
                    DocumentItem di = items[number - 1];
                    try
                    {
                        this.errorInfo = SaveObjectToString(di);
                    }
                    catch
                    {
                    }
                }
                // Rethrows the original exception so that UploadDocument reports it.
                throw;
            }
        }

        /// <summary>
        /// Uploads the document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns><see langword="true"/> if operation successfully completed</returns>
        public bool UploadDocument(Document document)
        {
            // Validates the document, optionally checks its rows, then sends it to storage or to
            // the terminal. All failures become false plus a stored error.
            ResetLastError();
            try
            {
                // A null document or an empty DocumentTypeName throws inside the try, so the
                // caller gets false and an error message rather than an exception.
                if (document == null)
                    throw new ArgumentNullException("document");
                if (document.DocumentTypeName == null || document.DocumentTypeName == String.Empty)
                    throw new ArgumentException("Не заполнено имя типа документа (DocumentTypeName)");
                // A missing Id is replaced by a new GUID string written back into the caller's
                // object, so the terminal file names and the stored document use that generated
                // Id.
                if (document.Id == null || document.Id == String.Empty)
                    document.Id = System.Guid.NewGuid().ToString();
                if (!Connected)
                    Connect();
                // Row validation runs before any upload, so a document with unknown products is
                // never written. It covers both the declared and the current item collections.
                if (this.checkDocumentItems)
                {
                    this.PrepareDocumentItems(document.DeclaredItems);
                    this.PrepareDocumentItems(document.CurrentItems);
                }
                if (this.workWithServer)
                    this.UploadDocumentToServer(document);
                else
                    this.UploadDocumentToTerminal(document);
                return true;
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                // Unlike GetDocumentsList, this error is recorded with the extra true argument.
                this.SetLastError("Ошибка при выгрузке документа. ", err, true);
                return false;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }


        /// <summary>
        /// Server mode hands the single table straight to storage.
        /// </summary>
        private void UploadDocumentTableToServer(DocumentTable docTable)
        {
            //В БД
            this.storageConnector.SetTable(docTable);
        }


        /// <summary>
        /// For each table, serializes it to "Name.xml" in the local configuration folder, which is
        /// kept rather than deleted, and uploads it under the same name. Table "Shelves" becomes
        /// "Shelves.xml" on both sides.
        /// </summary>
        private void UploadDocumentTablesToTerminal(DocumentTableCollection docTables)
        {
            // Получаем каталог конфигурации
            string folderLocal = GetConfigFolder();
            string folderDevice;
            string terminalApp = null;
            if (!UseExchangeFolder)
            {
                terminalApp = GetRemoteAppPath(this.terminal);
                folderDevice = GetTerminalDocumentsFolder(terminalApp);
            }
            else
            {
                folderDevice = exchangeFolder;
            }

            // An empty collection uploads nothing but still writes the update file below.
            foreach (DocumentTable docTable in docTables)
            {
                // Делаем в каталоге конфигурации xml дополнительной таблицы
                string txDocTable = SaveObjectToString(docTable);
                string fileName = docTable.Name + ".xml";
                string fileLocalName = Path.Combine(folderLocal, fileName);
                SaveXmlContent(fileLocalName, txDocTable);

                // Копируем в каталог терминала
                this.UploadFile(fileLocalName, Path.Combine(folderDevice, fileName));
            }

            // A single update file is written for the whole batch, after all tables are uploaded.
            WriteUpdateFile(folderLocal, folderDevice);
            // The client is started only in terminal mode; with an exchange folder terminalApp is
            // null and this step is skipped. A failure to start it is ignored.
            if (!UseExchangeFolder)
            {
                try
                {
                    RunClient(terminalApp);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Wraps the single table in a collection so that it shares the batch upload path.
        /// </summary>
        private void UploadDocumentTableToTerminal(DocumentTable docTable)
        {
            DocumentTableCollection tables = new DocumentTableCollection();
            tables.Add(docTable);
            UploadDocumentTablesToTerminal(tables);
        }

        /// <summary>
        /// Uploads the document table.
        /// </summary>
        /// <param name="docTable">The doc table.</param>
        /// <returns><see langword="true"/> if operation successfully completed</returns>
        public bool UploadDocumentTable(DocumentTable docTable)
        {
            // Uploads one table to storage or to the terminal; a null table is reported as an
            // error and the method returns false.
            ResetLastError();
            try
            {
                if (docTable == null)
                    throw new ArgumentNullException("docTable");
                if (!Connected)
                {
                    this.Connect();
                }
                if (this.workWithServer)
                    UploadDocumentTableToServer(docTable);
                else
                    UploadDocumentTableToTerminal(docTable);
                return true;
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка при выгрузке дополнительной таблицы. ", err, true);
                return false;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }

        private void UploadDocumentTablesToServer(DocumentTableCollection docTables)
        {
            // Server mode passes the whole collection to storage with the flag true.
            this.storageConnector.SetTables(docTables, true);
        }

        /// <summary>
        /// Uploads the document tables.
        /// </summary>
        /// <param name="docTables">The doc tables.</param>
        /// <returns><see langword="true"/> if operation successfully completed</returns>
        public bool UploadDocumentTables(DocumentTableCollection docTables)
        {
            // Same flow as UploadDocumentTable, applied to a collection; a null collection returns
            // false with an error.
            ResetLastError();
            try
            {
                if (docTables == null)
                    throw new ArgumentNullException("docTables");
                if (!Connected)
                {
                    this.Connect();
                }
                if (this.workWithServer)
                    UploadDocumentTablesToServer(docTables);
                else
                    UploadDocumentTablesToTerminal(docTables);
                return true;
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка при выгрузке дополнительной таблицы. ", err, true);
                return false;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }
        #endregion

        /// <summary>
        /// Returns the named table, or null. Null results from a null or empty name (recorded as an
        /// error), from any failure, and in terminal mode from a missing file or a file that does
        /// not hold a DocumentTable. The last two cases leave no error, so callers need the last
        /// error to tell them apart.
        /// </summary>
        public DocumentTable DownloadDocumentTable(string tableName)
        {
            ResetLastError();
            try
            {
                if (String.IsNullOrEmpty(tableName))
                    throw new ArgumentNullException("tableName");
                if (!Connected)
                    this.Connect();

                // Если работаем с сервером терминалов - то выгрузка ТД из БД
                if (this.workWithServer)
                    return DownloadDocumentTableFromServer(tableName);
                else
                    return DownloadDocumentTableFromTerminal(tableName);
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка при загрузке дополнительной таблицы. ", err, true);
                return null;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }

        private DocumentTable DownloadDocumentTableFromServer(string tableName)
        {
            return this.storageConnector.GetTable(tableName);
        }

        /// <summary>
        /// Reads "Name.xml" from the terminal documents folder or the exchange folder. It copies
        /// the file to a temporary local file, deserializes it and always deletes the copy.
        /// </summary>
        private DocumentTable DownloadDocumentTableFromTerminal(string tableName)
        {
            // Получаем каталог для ТД на терминале
            string folderDevice, devicePath;
            if (!UseExchangeFolder)
            {
                devicePath = GetRemoteAppPath(this.terminal);
                folderDevice = GetTerminalDocumentsFolder(devicePath);
            }
            else
            {
                folderDevice = exchangeFolder;
            }

            string tableFileName = tableName + ".xml";
            string tableDeviceFileName = Path.Combine(folderDevice, tableFileName);
            string tableLocalFileName = Path.GetTempFileName();

            // Existence is checked through the device API in terminal mode and through the local
            // file system for the exchange folder. A missing file returns null before anything is
            // copied.
            if (!UseExchangeFolder)
            {
                if (!terminal.DeviceFileExists(tableDeviceFileName))
                {
                    return null;
                }
            }
            else
            {
                if (!File.Exists(tableDeviceFileName))
                {
                    return null;
                }
            }

            // Note the argument order of terminal.CopyFileFromDevice: the local target comes first
            // and the device source second.
            if (!UseExchangeFolder)
                terminal.CopyFileFromDevice(tableLocalFileName, tableDeviceFileName, true);
            else
                TryCopyFile(tableDeviceFileName, tableLocalFileName);

            object loaded = null;
            try
            {
                loaded = LoadObjectFromFile(tableLocalFileName);
            }
            finally
            {
                // The temporary copy is deleted in finally, so a parse failure does not leave it
                // behind; the exception then reaches DownloadDocumentTable.
                File.Delete(tableLocalFileName);
            }

            // An object of any other type is treated like a missing table and gives null.
            if (loaded != null && !(loaded is DocumentTable))
                return null;

            return loaded as DocumentTable;
        }

        /// <summary>
        /// Gets the terminal global vars.
        /// </summary>
        /// <returns></returns>
        public GlobalVars GetTerminalGlobalVars()
        {
            // Reads the global variables file from the terminal. It is refused in server mode: the
            // KnownException is caught, so the caller gets null and an error.
            ResetLastError();
            GlobalVars retval = null;
            try
            {
                if (this.workWithServer) 
                    throw new KnownException("При подключении к серверу терминалов получение глобальных переменных с терминала не возможно.");
                if (!Connected)
                {
                    this.Connect();
                }

                // Получаем каталог для переменных на терминале
                string folderDevice;
                if (!UseExchangeFolder)
                {
                    string devicePath = GetRemoteAppPath(this.terminal);
                    folderDevice = GetTerminalDocumentsFolder(devicePath);
                }
                else
                {
                    folderDevice = this.exchangeFolder;
                }
                // Делаем во временном файле на клиенте xml переменных
                string fileName = "Alnotor.Warehouse.GlobalVars.xml";
                string deviceFileName = Path.Combine(folderDevice, fileName);
                string localFileName = Path.GetTempFileName();
                // A missing file returns null without setting an error; the finally below still
                // closes the terminal connection.
                if (!UseExchangeFolder)
                {
                    if (!this.terminal.DeviceFileExists(deviceFileName))
                        return null;
                }
                else
                {
                    if (!File.Exists(deviceFileName))
                        return null;
                }
                // The file is copied to a temporary local file, then parsed, then the copy is
                // deleted whether or not parsing succeeds.
                if (!UseExchangeFolder)
                    terminal.CopyFileFromDevice(localFileName, deviceFileName, true);
                else
                    TryCopyFile(deviceFileName, localFileName);

                object loaded = null;
                try
                {
                    loaded = LoadObjectFromFile(localFileName);
                }
                finally
                {
                    File.Delete(localFileName);
                }
                // Content that is not a GlobalVars object is reported as null, the same as a
                // missing file.
                if (loaded != null  && !(loaded is GlobalVars))
                    return null;
                retval = loaded as GlobalVars;
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка при получении глобальных переменных с терминала. ", err, true);
                return null;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
            return retval;
        }

        /// <summary>
        /// Sets the terminal global vars - write global vars to terminal.
        /// </summary>
        /// <param name="gvars">The global vars.</param>
        /// <returns></returns>
        public bool SetTerminalGlobalVars(GlobalVars gvars)
        {
            // Writes the global variables to the terminal, or removes them when gvars is null.
            // Server mode is refused with a KnownException, which is caught and turned into false.
            ResetLastError();
            try
            {
                if (this.workWithServer) 
                    throw new KnownException("При подключении к серверу терминалов получение глобальных переменных с терминала не возможно.");
                if (!Connected) 
                    Connect();

                // Получаем каталог для переменных на терминале
                string folderDevice;
                string terminalApp;
                if (!UseExchangeFolder)
                {
                    terminalApp = GetRemoteAppPath(this.terminal);
                    folderDevice = GetTerminalDocumentsFolder(terminalApp);
                }
                else
                {
                    folderDevice = this.exchangeFolder;
                }

                // Получаем каталог конфигурации
                string folderLocal = GetConfigFolder();

                // Uses the same fixed file name that GetTerminalGlobalVars reads.
                string fileName = "Alnotor.Warehouse.GlobalVars.xml";
                string deviceFileName = Path.Combine(folderDevice, fileName);
                string localFileName = Path.Combine(folderLocal, fileName);
                // A null gvars deletes the file on the device or in the exchange folder instead of
                // writing one.
                if (gvars == null)
                {
                    if (!UseExchangeFolder)
                    {
                        this.terminal.DeleteDeviceFile(deviceFileName);
                    }
                    else
                    {
                        File.Delete(deviceFileName);
                    }
                }
                else
                {
                    // Otherwise the XML is saved under the local configuration folder, where the
                    // copy is kept, and then uploaded.
                    string txGvars = SaveObjectToString(gvars);
                    // Делаем в каталоге конфигурации xml переменных
                    SaveXmlContent(localFileName, txGvars);
                    // Копируем в каталог терминала
                    UploadFile(localFileName, deviceFileName);
                }
                // запись файла обновления и перезапуск при необходимости
                WriteUpdateFile(folderLocal, folderDevice);
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка при записи глобальных переменных на терминал. ", err, true);
                return false;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
            return true;
        }

        /// <summary>
        /// Загружаем лицензии с подключенного терминала на локальный диск
        /// </summary>
        [ComVisible(false)]
        private void CopyLicensesFromTerminal()
        {
            // Copies every "lic*.xml" file from the terminal application's folder into the
            // driver's app-data license folder. A file is skipped when a local file with the same
            // name already exists and has exactly the same size; size is the only thing compared.
            string dconfigApp = GetRemoteAppPath(terminal);
            string licensePath = GetDriverAppDataLicenseFolder();
            string[] files = terminal.EnumFiles(dconfigApp, "lic*.xml");
            foreach (string filePath in files)
            {
                string fileName = Path.GetFileName(filePath);
                string deviceFileName = Path.Combine(dconfigApp, fileName);
                string localFileName = Path.Combine(licensePath, fileName);
                //Выгружаем файл лицензии с терминала только если он существует, и у него разный размер файла
                if (File.Exists(localFileName))
                {
                    long deviceFileSize = terminal.GetDeviceFileSize(deviceFileName);
                    System.IO.FileInfo localFileInfo = new System.IO.FileInfo(localFileName);
                    if (localFileInfo.Length == deviceFileSize)
                    {
                        continue;
                    }
                }
                // A copy failure is wrapped with both paths and thrown, which stops the remaining
                // license files from being copied.
                try
                {
                    terminal.CopyFileFromDevice(localFileName, deviceFileName, true);
                }
                catch (Exception ex)
                {
                    throw new Exception(String.Format("Не удалось скопировать файл лицензии {0} в  локальный файл {1}", deviceFileName, localFileName), ex);
                }
            }
        }

        /// <summary>
        /// Переносим лицензии из папки обмена в лицензионную папку
        /// </summary>
        /// <remarks>
        /// Собираем файлы "lic*.xml" из папки лицензий и папки лицензий драйвера.
        /// Затем идем по файлам лицензий из папки обмена: если такого файла среди собранных нет
        /// или размеры файлов не совпадают, то копируем его в папку лицензий драйвера.</remarks>
        [ComVisible(false)]
        private void CopyLicensesFromExchangeFolder()
        {
            // The whole method runs inside a try, and any error is only logged, so license
            // transfer never fails the calling operation.
            try
            {
                // Licenses are looked for in a fixed subfolder of the exchange folder; if that
                // subfolder is missing or has no "lic*.xml" files, the method does nothing.
                string devFolder = System.IO.Path.Combine(exchangeFolder, "33F3CDFA-D096-4008-A967-98598B7A8971");
                if (!System.IO.Directory.Exists(devFolder))
                    return;
                string[] devFiles = System.IO.Directory.GetFiles(devFolder, "lic*.xml");
                if (devFiles.Length == 0)
                    return;

                string licenseFolder = GetLicenseFolder();

                string driverAppDataLicFolder = GetDriverAppDataLicenseFolder();
                // Existing licenses are collected from both the license folder and the driver
                // app-data folder; a folder that does not exist is skipped.
                string[] existingFolderPaths = { licenseFolder, driverAppDataLicFolder };

                List<string> existingFiles = new List<string>();

                foreach (string existingFolder in existingFolderPaths)
                {
                    if (!System.IO.Directory.Exists(existingFolder))
                        continue;
                    string[] tmpFiles = System.IO.Directory.GetFiles(existingFolder, "lic*.xml");
                    existingFiles.AddRange(tmpFiles);
                }

                foreach (var fileDev in devFiles)
                {
                    string licFileName = Path.GetFileName(fileDev);
                    string localFileName = Path.Combine(driverAppDataLicFolder, licFileName);
                    bool no_copy = false;
                    try
                    {
                        // Matches an existing license by a case-insensitive file-name ending. Find
                        // returns the first match, so files in the license folder are checked
                        // before those in the app-data folder.
                        string localLicFullFileName = existingFiles.Find(file => file.EndsWith(licFileName, StringComparison.CurrentCultureIgnoreCase));
                        if (!string.IsNullOrEmpty(localLicFullFileName))
                        {
                            FileInfo localFileInfo = new FileInfo(fileDev);
                            FileInfo localLicFileInfo = new FileInfo(localLicFullFileName);
                            // A matching name with equal length counts as already present.
                            // Otherwise, or when no match exists, the file is copied, with
                            // overwrite, into the driver app-data folder only.
                            if (localFileInfo.Length == localLicFileInfo.Length)
                                no_copy = true;
                        }

                        if (!no_copy)
                            System.IO.File.Copy(fileDev, localFileName, true);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is logged, and the loop goes on with the next
                        // file.
                        Alnotor.Log.Write(String.Format("Не удалось скопировать файл {0} в {1}",
                            fileDev, localFileName), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(String.Format("Ошибка переноса лицензий из папки обмена {0}", exchangeFolder), ex);
            }
        }

        /// <summary>
        /// Gets the type of the driver ("Batch" or "Wi-Fi" parameters are valid)
        /// </summary>
        /// <returns></returns>
        public string GetDriverType()
        {
            // Always returns "Batch" as shown, so GetDriverInstallationDir always takes its first
            // branch.
            return "Batch";
        }
        /// <summary>
        /// Gets the driver installation dir.
        /// </summary>
        /// <returns></returns>
        public string GetDriverInstallationDir()
        {
            // Builds the registry subkey under HKEY_LOCAL_MACHINE by adding a suffix chosen by
            // driver type to a fixed base key, then reads "Install Path". An unknown type or a
            // missing key gives an empty string; a value that is not a string gives null.
            string subKey = "SOFTWARE\\Alnotor Soft\\";
            string type = GetDriverType();
            if (type == "Batch") subKey += "Driver 1C";
            else if (type == "Wi-Fi") subKey += "Driver1C WiFi";
            else if (type == "Wi-Fi Prof") subKey += "Driver1C WiFi Prof";
            else
                return "";//Неопознанный тип покета в драйвере
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(subKey);
            if (rk == null)
                return "";//какой-то косяк установки
            string path = rk.GetValue("Install Path") as string;
            rk.Close();
            return path;
        }

        /// <summary>
        /// Reads the environment XML in place, without copying it, from the local base
        /// configuration folder, or from the exchange folder when one is used. It returns null when
        /// the folder is empty or missing, when the file is missing, or when the content is not an
        /// Environment.
        /// </summary>
        private Environment GetEnvironmentFromDataFolder()
        {
            string folderDevice;
            if (!UseExchangeFolder)
                folderDevice = this.GetBaseConfigFolder();
            else
                folderDevice = exchangeFolder;

            if (String.IsNullOrEmpty(folderDevice) || !System.IO.Directory.Exists(folderDevice))
                return null;

            // Получаем xml объекта среда
            string envFile = "Alnotor.Warehouse.Environment.xml";
            string localEnvFile = Path.Combine(folderDevice, envFile);
            if (!File.Exists(localEnvFile))
                return null;

            // Разбираем xml
            object env = LoadObjectFromFile(localEnvFile);

            if (env == null || (env != null && !(env is Environment)))
                return null;
            
            return env as Environment;
        }

        /// <summary>
        /// Unlike documents, the environment file lives in the "Configuration" subfolder of the
        /// terminal application path, not in the documents folder. With an exchange folder, the
        /// file is read from there.
        /// </summary>
        private Environment GetEnvironmentFromTerminal()
        {
            // Получаем каталог объекта среда на терминале
            string folderDevice, devicePath;
            if (!UseExchangeFolder)
            {
                devicePath = GetRemoteAppPath(this.terminal);
                folderDevice = Path.Combine(devicePath, "Configuration");
            }
            else
            {
                folderDevice = exchangeFolder;
            }

            // Получаем xml объекта среда
            string envFile = "Alnotor.Warehouse.Environment.xml";
            string envDeviceFile = Path.Combine(folderDevice, envFile);
            // A temporary local file receives the copy; it is deleted in finally after parsing.
            string localEnvFile = Path.GetTempFileName();
            if (!UseExchangeFolder)
            {
                if (!this.terminal.DeviceFileExists(envDeviceFile))
                    return null;
            }
            else
            {
                if (!File.Exists(envDeviceFile))
                    return null;
            }
            if (!UseExchangeFolder)
            {
                terminal.CopyFileFromDevice(localEnvFile, envDeviceFile, true);
            }
            else
                TryCopyFile(envDeviceFile, localEnvFile);

            // Разбираем xml
            object env = null;
            try
            {
                env = LoadObjectFromFile(localEnvFile);
            }
            finally
            {
                File.Delete(localEnvFile);
            }
            // Null content and content of another type both give null.
            if (env == null || (env != null && !(env is Environment)))
                return null;
            return env as Environment;
        }

        /// <summary>
        /// Gets the environment from terminal
        /// </summary>
        /// <returns></returns>
        public Environment GetEnvironment()
        {
            // Gets the environment from storage in server mode or from the terminal otherwise. Any
            // failure gives null and a stored error, and a missing file also gives null but
            // without an error.
            ResetLastError();
            Environment result = null;
            try
            {
                if (!Connected)
                {
                    this.Connect();
                }
                if (this.workWithServer)
                    result = this.storageConnector.GetEnvironment();
                else
                    result = GetEnvironmentFromTerminal();
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка при получении объекта среды. ", err, true);
                return null;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
            return result;
        }

        /// <summary>
        /// Writes the environment XML into the terminal "Configuration" folder, but writes the
        /// update file into the documents folder. In exchange-folder mode both go to the exchange
        /// folder.
        /// </summary>
        private void SetEnvironmentToTerminal(Environment env)
        {
            // Получаем каталог объекта среда и каталог конфигурации на терминале
            string folderDevice, folderConfig, terminalApp;
            if (!UseExchangeFolder)
            {
                terminalApp = GetRemoteAppPath(this.terminal);
                folderDevice = Path.Combine(terminalApp, "Configuration");
                folderConfig = GetTerminalDocumentsFolder(terminalApp);
            }
            else
            {
                folderDevice = exchangeFolder;
                folderConfig = folderDevice;
            }
            string folderLocal = GetBaseConfigFolder();
            // When no usable base configuration folder exists, a "EwDownloadDocuments" folder
            // under the system temp path is used and created on demand.
            if (folderLocal == null || folderLocal == String.Empty || !Directory.Exists(folderLocal))
            {
                folderLocal = Path.Combine(Path.GetTempPath(), "EwDownloadDocuments");
                if (!Directory.Exists(folderLocal))
                    Directory.CreateDirectory(folderLocal);
            }

            // Готовим xml объекта среда
            string envFile = "Alnotor.Warehouse.Environment.xml";
            string envDeviceFile = Path.Combine(folderDevice, envFile);
            string localEnvFile = Path.Combine(folderLocal, envFile);

            // The local XML is kept after the upload; only the update file step follows.
            string txEnv = SaveObjectToString(env);
            SaveXmlContent(localEnvFile, txEnv);
            UploadFile(localEnvFile, envDeviceFile);

            WriteUpdateFile(folderLocal, folderConfig);
        }

        /// <summary>
        /// Uploads the environment to terminal
        /// </summary>
        /// <param name="env">The env.</param>
        /// <returns></returns>
        public bool SetEnvironment(Environment env)
        {
            // A null environment is rejected with an error and false; otherwise it goes to storage
            // or to the terminal.
            ResetLastError();
            try
            {
                if (env == null)
                    throw new ArgumentNullException("env");
                if (!Connected)
                {
                    this.Connect();
                }
                if (this.workWithServer)
                    this.storageConnector.SetEnvironment(env);
                else
                    SetEnvironmentToTerminal(env);
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка при установке объекта среды. ", err, true);
                return false;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
            return true;
        }

        #region Methods of file transfer between pocket and driver

        /// <summary>
        /// Копирование файла из путь на компьютере на путь на покете.
        /// </summary>
        /// <param name="localFileName"> Путь и имя файла на ПК. </param>
        /// <param name="deviceFileName"> Путь и имя файла на покете. </param>
        /// <param name="overwrite">Указывает следует ли перезаписывать уже такой же файл </param>
        /// <returns>true - если файл успешно скопирован.
        /// false - если не удалось установить связь или скопировать файл</returns>
        public bool CopyFileToDevice(string localFileName, string deviceFileName, bool overwrite)
        {
            // Connects whenever the terminal object is null or disconnected, then checks the
            // common license; a license failure throws and gives false.
            try
            {
                ResetLastError();
                if (terminal == null || !terminal.Connected) this.Connect();
                this.CheckCommonLicense();
               
                // In demo mode on a terminal, a local file larger than 1024 bytes is refused: 1024
                // bytes is copied, 1025 is refused. The method returns false with an error and no
                // exception. A local file that does not exist skips this check and is left to the
                // copy call.
                if (demo && !this.workWithServer)
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(localFileName);
                    if (fi.Exists)
                    {
                        long size = fi.Length;
                        if (size > 1024)
                        {
                            SetLastError("Демо версия может копировать файлы не более 1024 байта", null);
                            return false;
                        }
                    }
                }

                // The terminal API takes the local source first, then the device target.
                this.terminal.CopyFileToDevice(localFileName, deviceFileName, overwrite);
                return true;
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка копирования файла на терминал. ", err);
                return false;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }

        /// <summary>
        /// Копирование файла с телефона на путь на компьютере.
        /// </summary>
        /// <param name="deviceFileName"> Путь и имя файла на покете. </param>
        /// <param name="localFileName"> Путь и имя файла на ПК. </param>
        /// <param name="overwrite">Указывает следует ли перезаписывать уже такой же файл </param>
        /// <returns>true - если файл успешно скопирован.
        /// false - если не удалось установить связь или скопировать файл</returns>
        public bool CopyFileFromDevice(string deviceFileName, string localFileName, bool overwrite)
        {
            // Same flow as CopyFileToDevice, but the demo limit reads the file size from the
            // device before copying.
            try
            {
                ResetLastError();
                if (terminal == null || !terminal.Connected) this.Connect();
                this.CheckCommonLicense();

                if (demo && !this.workWithServer)
                {
                    long size = terminal.GetDeviceFileSize(deviceFileName);
                    if (size > 1024)
                    {
                        SetLastError("Демо версия может копировать файлы не более 1024 байта", null);
                        return false;
                    }
                }

                // The public method takes the device path first, but the terminal API expects the
                // local target first, so the arguments are swapped here.
                this.terminal.CopyFileFromDevice(localFileName, deviceFileName, overwrite);
                return true;
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка копирования файла с терминала. ", err);
                return false;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }

        /// <summary>
        /// Удалить файл на покете
        /// </summary>
        /// <param name="deviceFileName"> Путь и имя файла на покете. </param>
        public bool DeleteDeviceFile(string deviceFileName)
        {
            // Deletes a file on the device, with no license check and no demo limit; any failure
            // gives false and a stored error.
            try
            {
                ResetLastError();
                if (terminal == null || !terminal.Connected) this.Connect();
                this.terminal.DeleteDeviceFile(deviceFileName);
                return true;
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка удаления файла. ", err);
                return false;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }

        /// <summary>
        /// Существует ли указанный файл на покете?
        /// </summary>
        /// <param name="deviceFileName">Путь и имя файла на покете.</param>
        /// <returns>
        /// 1 - если файл есть на покете;
        /// 0 - если файла нет на покете.
        /// </returns>
        public int DeviceFileExists(string deviceFileName)
        {
            // An error also returns 0, which looks the same as a missing file; only the last error
            // tells the two apart.
            try
            {
                ResetLastError();
                if (terminal == null || !terminal.Connected) this.Connect();
                bool result = this.terminal.DeviceFileExists(deviceFileName);
                //Я не знаю почему, но возвращать тут boolean не работает,
                //выдает ошибку 438 код - объект не поддерживает свойство или метод
                if (result) return 1;
                return 0;
            }
            catch (Exception err)
            {
                this.CloseTerminalConnection();
                this.SetLastError("Ошибка проверки наличия файла. ", err);
                return 0;
            }
            finally
            {
                if (!this.workWithServer)
                    CloseTerminalConnection();
            }
        }

        #endregion

        #region Методы для выгрузки номенклатуры на покет через конвейер

        /// <summary>
        /// Начать выгрузку номенклатуры на покет. Вызывать перед вызовом ДобавитьОбъектВыгрузки и ВыгрузитьОбъекты. 
        /// </summary>
        /// <param name="schema">Схема выгрузки - список имен полей, данные из которых будут выгружены, 
        /// например: Product.Id, Product.Name, Packing.Barcode, Packing.UnitsQuantity</param>
        /// <returns>true - если установка состоялась, false - если механизм выгрузки занят</returns>
        public bool BeginUploadProducts(
            [MarshalAs(UnmanagedType.IDispatch)]
            object schema)
        {
            // Starts a product upload: it resets the batch state and reads the schema through the
            // external object. It finds the first Product.Id and Packing.Id columns, then starts
            // either the asynchronous server upload or the local product-book persistence.
            ResetLastError();
            // Memory from a previous upload is released before the new batch collections are
            // created.
            ReleaseMemory();
            try
            {
                uploadProducts = new ProductCollection();
                uploadUnits = new UnitsBook();
                product_schema = null;
                prodIdIndex = -1;
                packIdIndex = -1;

                // The column count comes from the schema's "Количество" member, and each name is
                // then read by a 0-based index through InvokeGetValue.
                int schemaCount = System.Convert.ToInt32(InvokeExternalMethod(schema, "Количество", null));
                product_schema = new string[schemaCount];

                for (int i = 0; i < schemaCount; i++)
                {
                    // Names are translated before matching, so a column "Товар.Id" becomes
                    // "Product.Id" and sets prodIdIndex. The matching ignores case and keeps the
                    // first match.
                    product_schema[i] = Translate(InvokeGetValue(schema, i).ToString());

                    if (prodIdIndex < 0 && String.Compare("Product.Id", product_schema[i], true) == 0)
                        prodIdIndex = i;
                    if (packIdIndex < 0 && String.Compare("Packing.Id", product_schema[i], true) == 0)
                        packIdIndex = i;
                }
                // Both id columns are required; without either one the upload cannot start.
                if (prodIdIndex < 0)
                {
                    throw new Exception("Колонка кода товара не задана в схеме.");
                }

                if (packIdIndex < 0)
                {
                    throw new Exception("Колонка кода упаковки не задана в схеме.");
                }
            }
            catch (Exception err)
            {
                // On any schema error the batch and the indexes are cleared, so a later
                // AddProductToUpload fails with the initialization message.
                uploadProducts = null;
                product_schema = null;
                prodIdIndex = -1;
                packIdIndex = -1;

                this.SetLastError("Ошибка при начале выгрузки данных на терминал. ", err);
                return false;
            }

            // Persistence starts only after the schema is valid, so a bad schema never opens a
            // server upload or a product-book write.
            if (this.workWithServer)
            {
                try
                {
                    BeginAsyncUploadProducts();
                }
                catch (Exception err)
                {
                    this.SetLastError("Ошибка при начале выгрузки номенклатуры на сервер. ", err);
                    return false;
                }
            }
            else
            {
                string localPath = GetConfigFolder();
                // Выгрузка на локальный драйвер
                ProductsBookAsync.BeginPersist(localPath, rewriteProductsBook, useFullTextSearch, false);
            }
            GC.AddMemoryPressure(_lMemoryPressure);

            return true;
        }

        /// <summary>
        /// Turns the "Товар." and "Упаковка." prefixes into "Product." and "Packing.", then maps
        /// the field part through ReflectionAliases for Product or Packing. A name without either
        /// prefix is looked up in the Packing table. When no alias is found, the name is returned
        /// with only its prefix translated.
        /// </summary>
        string Translate(string schemaName)
        {
            if (string.IsNullOrEmpty(schemaName))
                throw new Exception("Имя поля в схеме выгрузки товаров не может быть пустым.");

            schemaName = schemaName.Replace("Товар.", "Product.");
            schemaName = schemaName.Replace("Упаковка.", "Packing.");
            var isProduct = false;
            string fName;
            if (schemaName.StartsWith("Product.", StringComparison.CurrentCultureIgnoreCase))
            {
                isProduct = true;
                fName = schemaName.Substring("Product.".Length);
            }
            else
            {
                if (schemaName.StartsWith("Packing.", StringComparison.CurrentCultureIgnoreCase))
                    fName = schemaName.Substring("Packing.".Length);
                else
                    fName = schemaName;
            }

            Hashtable table;

            if (isProduct)
                table = new Hashtable(ReflectionAliases.GetPropertiesTable(typeof(Product)));
            else
                table = new Hashtable(ReflectionAliases.GetPropertiesTable(typeof(Packing)));

            // When an alias exists, every occurrence of the field part is replaced. For example,
            // "Товар.X" whose alias table maps "X" to "Name" becomes "Product.Name".
            var translatedName = table[fName] as string;
            if (!string.IsNullOrEmpty(translatedName))
                schemaName = schemaName.Replace(fName, translatedName);

            return schemaName;
        }

        /// <summary>
        /// Получить очередное значение из схемы (простой массив имен полей)
        /// </summary>
        /// <param name="obj">объект, которые может отдать его по индексу.</param>
        /// <param name="index">Индекс значения, которое надо отдать.
        /// Нумерация идет с нуля до длины-1. </param>
        /// <returns>Значение по указанному индексу.</returns>
        private object InvokeGetValue(object obj, int index)
        {
            // Callers always pass a 0-based index. The "v8" version calls "Получить" with that
            // index, and any other version calls "ПолучитьЗначение" with index + 1, so index 0
            // becomes 1.
            object product_valueObj = null;
            if (this.oneCVersion == "v8")
                product_valueObj = InvokeExternalMethod(obj, "Получить", index);
            else
                product_valueObj = InvokeExternalMethod(obj, "ПолучитьЗначение", index + 1);
            return product_valueObj;
        }


        /// <summary>
        /// Добавить строку номенклатуры в выгрузку, начатую функцией НачатьВыгрузкуНоменклатуры.
        /// </summary>
        /// <param name="row">Массив значений, соответствующий схеме выгрузки ранее заданной с помощью функции НачатьВыгрузкуНоменклатуры</param>
        /// <returns>true, если во время добавления не возникло ошибок, false если возникли ошибки.</returns>
        public bool AddProductToUpload(
            [MarshalAs(UnmanagedType.IDispatch)]
                object row)
        {
            // Adds one external row to the current batch. It either creates a product with its
            // first packing or adds or merges a packing on a product already in the batch. It
            // returns false, with an error where one exists, instead of throwing.
            ResetLastError();
            try
            {
                if (product_schema == null || uploadProducts == null)
                    throw new Exception("Перед непосредственно выгрузкой позиций Вы должны проинициализировать выгрузку функцией 'НачатьВыгрузкуТоваров'.");

                // The row must have exactly as many values as the schema has columns.
                int count = System.Convert.ToInt32(InvokeExternalMethod(row, "Количество", null));
                if (count != product_schema.Length)
                    throw new Exception("Количество передаваемых значений не совпадает с заданной схемой выгрузки.");

                object[] rowValues = new object[count];
                for (int i = 0; i < count; i++)
                    rowValues[i] = InvokeGetValue(row, i);

                // An empty or non-string product id is an error, while an empty packing id falls
                // back to "шт". Both ids are trimmed.
                string productId = rowValues[prodIdIndex] as string;
                if (string.IsNullOrEmpty(productId))
                {
                    throw new Exception("Код объекта в строке пустой или неопределенный.");
                }
                productId = productId.Trim();

                string packingId = rowValues[packIdIndex] as string;
                if (string.IsNullOrEmpty(packingId))
                    packingId = "шт";
                packingId = packingId.Trim();

                Product product_new = null;

                bool autoAdded = false;

                // lastProduct is checked first, and then the current batch by id.
                if (this.lastProduct != null && this.lastProduct.Id == productId)
                    product_new = this.lastProduct;
                else
                    product_new = this.uploadProducts.FindById(productId);

                // In server mode a background failure is rethrown here and reported as this row's
                // error. A break request returns false without recording any error.
                if (this.workWithServer)
                {
                    if (asyncUploadBreak || asyncUploadException != null)
                    {
                        if (asyncUploadException != null)
                            throw asyncUploadException;
                        return false;
                    }
                }

                // A product found in the batch means this row only contributes a packing to it.
                if (product_new != null)
                    autoAdded = true;
                else
                {
                    // Before a new product is added, the packings already in the batch are
                    // counted. At 500 or more, the batch is handed to the server upload or to
                    // ProductsBookAsync and a fresh collection is started. A product whose earlier
                    // rows went out with a flushed batch gets a new Product object in the new
                    // batch.
                    int packingCount = 0;
                    foreach (Product prod in uploadProducts)
                    {
                        packingCount += prod.Packings.Count;
                    }
                    if (packingCount >= 500)
                    {
                        if (this.workWithServer)
                        {
                            if (!AsyncUploadProducts(uploadProducts))
                            {
                                if (asyncUploadException != null)
                                    throw asyncUploadException;
                                return false;
                            }
                            uploadProducts = new ProductCollection();
                        }
                        else
                        {
                            ProductsBookAsync.AddProducts(uploadProducts);
                            uploadProducts = new ProductCollection();
                        }
                    }

                    product_new = new Product();
                    product_new.Id = productId;
                    uploadProducts.Add(product_new);
                }

                Packing packing = new Packing();
                // UnitsQuantity starts at 1 and is overwritten only if the schema includes that
                // column with a value.
                packing.UnitsQuantity = 1;

                for (int i = 0; i < count; i++)
                {
                    // The two id columns were already used above and are not set as fields again.
                    if (i == prodIdIndex || i == packIdIndex) continue;

                    string fname = product_schema[i];


                    // Product columns skip null and empty-string values; otherwise they are set by
                    // field name without the prefix. Repeated rows for one product set these
                    // fields again, so the last non-empty value wins.
                    if (fname.StartsWith("Product.", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Заполняем поле объекта
                        if (rowValues[i] == null)
                        {
                            continue;
                        }
                        if ((rowValues[i] is string) && string.IsNullOrEmpty((string)rowValues[i]))
                        {
                            continue;
                        }
                        fname = fname.Substring("Product.".Length);
                        try
                        {
                            product_new.SetField(fname, rowValues[i]);
                        }
                        catch (Exception ex)
                        {
                            // A failed assignment is rethrown with the schema column and the
                            // value, so the caller's error names the column that caused it.
                            throw new Exception(String.Format("Ошибка заполнения поля товара {0} значением {1}!",
                                                              product_schema[i],
                                                              rowValues[i] == null ? "null" : rowValues[i].ToString()), ex);
                        }
                        continue;
                    }

                    if (rowValues[i] == null)
                    {
                        continue;
                    }
                    if ((rowValues[i] is string) && string.IsNullOrEmpty((string)rowValues[i]))
                    {
                        continue;
                    }

                    // Columns without a "Product." prefix, whether prefixed with "Packing." or
                    // not, are set on the packing.
                    if (fname.StartsWith("Packing.", StringComparison.CurrentCultureIgnoreCase))
                        fname = fname.Substring("Packing.".Length);

                    // Заполняем поле объекта
                    try
                    {
                        packing.SetField(fname, rowValues[i]);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(String.Format("Ошибка заполнения поля упаковки '{0}' значением '{1}'!",
                                                          product_schema[i],
                                                          rowValues[i] == null ? "null" : rowValues[i].ToString()), ex);
                    }
                }

                // A new product takes the row's packing id as given.
                if (!autoAdded)
                {
                    packing.Id = packingId;
                    product_new.Packings.Add(packing);
                }
                else
                {
                    // For an existing product, only packings with the same Name are compared. If
                    // no equal packing exists, a unique id derived from the row's packing id is
                    // generated; if one exists, the barcodes are combined into it and no new
                    // packing is added.
                    Packing foundPack = FindEqPacking(packing, product_new.Packings.FindByName(packing.Name));
                    if (foundPack == null)
                    {
                        packing.Id = GenerateUniqueId(packingId, product_new.Packings);
                        product_new.Packings.Add(packing);
                    }
                    else
                    {
                        foundPack.Barcode = CombineBarcodes(foundPack.Barcode, packing.Barcode);
                        packing = foundPack;
                    }
                }

                // The first packing recorded for a product becomes its base packing.
                if (string.IsNullOrEmpty(product_new.BasePackingId))
                {
                    product_new.BasePackingId = packing.Id;
                }

                // When Barcode equals Marking, including when both are null, Barcode is set to
                // empty.
                if (product_new.Barcode == product_new.Marking)
                    product_new.Barcode = "";
            }
            catch (Exception err)
            {
                this.SetLastError("Ошибка при выгрузке строки данных на терминал. ", err);
                return false;
            }
            finally
            {
                // Ограничитель учащения кол-ва выполнения сбора мусора
                if (_nCallCount++ > 1000)
                {
                    _nCallCount = 0;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first packing in packs whose fields agree with newP, or null for a null or
        /// empty collection. For each candidate, every field of the collection with fewer fields,
        /// or of the candidate when both have the same count, must exist by name in the other
        /// collection and be equal. For example, new fields {Name, Barcode} match a candidate with
        /// {Name, Barcode, Weight} when both values are equal.
        /// </summary>
        Packing FindEqPacking(Packing newP, PackingCollection packs)
        {
            if (packs == null || packs.Count == 0)
                return null;
            FieldValueCollection newFields = newP.Fields;
            foreach (Packing candidatePack in packs)
            {
                bool found = true;
                FieldValueCollection bigFields, smallFields;
                // A side with no fields has nothing to check, so it matches the first candidate.
                if (newFields.Count < candidatePack.Fields.Count)
                {
                    smallFields = newFields;
                    bigFields = candidatePack.Fields;
                }
                else
                {
                    bigFields = newFields;
                    smallFields = candidatePack.Fields;
                }
                foreach (FieldValue bigFV in smallFields)
                {
                    FieldValue smallFV = bigFields.FindByFieldName(bigFV.FieldName);
                    if (smallFV != null)
                    {
                        if (!smallFV.Equals(bigFV))
                        {
                            found = false;
                            break;
                        }
                    }
                    else
                    {
                        found = false;
                        break;
                    }
                }
                // The loop stops at the first match, so the order of the packings decides which
                // one is returned.
                if (found)
                    return candidatePack;
            }
            return null;

        }
        #endregion

        #endregion
    }
}
