/*
 * Serves the caller's download and cleanup requests against either a storage server (when
 * workWithServer is set, through storageConnector) or local document files, which come from the
 * device through terminal or from exchangeFolder when UseExchangeFolder is set. Public entry
 * points reset the last error, connect on demand, and choose the branch. On failure they record
 * the error with SetLastError and return false or -1, and outside server mode their finally blocks
 * close the terminal connection. Local documents are read by copying each XML file into the config
 * folder, deserializing it with LoadObjectFromFile and deleting the copy. A document file may have
 * a "d_" companion file, and deletions end with WriteUpdateFile. BeginDownloadExt, GetDataRow and
 * EndDownload share the cursor fields currentItemIndex, currentDocumentIndex and
 * currentDocumentItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Alnotor.DataCollection;


namespace Alnotor.Warehouse
{
  /// <summary>
  /// Главный класс драйвера.
  /// </summary>
  public partial class TerminalConnector : BusinessObject
  {

    #region Публичные методы

    /// <summary>
    /// Reports false while no terminal object exists yet; otherwise it passes through the
    /// terminal's own Connected flag, so it never connects by itself.
    /// </summary>
    [ComVisible(false)]
    public bool TerminalConnected
    {
      get
      {
        if (terminal == null)
          return false;
        else
          return terminal.Connected;
      }
    }


    /// <summary>
    /// Загружает справочник товаров.
    /// </summary>
    /// <param name="loadInMemory">Загружать в память (не работает с InSearch)</param>
    /// <param name="anyway">Загружать даже если уже загружен</param>
    [ComVisible(false)]
    public void LoadProducts(bool loadInMemory, bool anyway)
    {
      if (!anyway)
      {
        // With anyway false, the early return happens when search is already available and memory
        // loading is either not asked for or already done. For example, loadInMemory true with
        // PreloadedInMemory false falls through and reloads.
        if (ProductsBook.ProductsSearchAvaible && (!loadInMemory || ProductsBook.PreloadedInMemory)) return;
      }
      if (workWithServer)
      {
        // Server mode returns right after this call, so none of the local file checks or copies
        // below run.
        storageConnector.GetProductsList();
        return;
      }
      else
      {
        string terminalDocumentsFolder; //папка обмена с терминалом (папка, откуда мы будем брать и куда положим). Так сделано из-за различия папок для локальной и через ActiveSync
        string configFolder = GetConfigFolder();
        string remoteAppPath;
        // The source folder differs by mode: the device's documents folder derived from the remote
        // application path, or the local exchange folder.
        if (!UseExchangeFolder)
        {
          remoteAppPath = GetRemoteAppPath(terminal);
          terminalDocumentsFolder = GetTerminalDocumentsFolder(remoteAppPath);
        }
        else
          terminalDocumentsFolder = exchangeFolder; 
        string productsFileName = Path.Combine(terminalDocumentsFolder, "Alnotor.Warehouse.ProductsBook.xml");
        string productsFileNameLocal = Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml");
        // The local cache counts as usable only when all six files (book XML, index and four trie
        // parts) are present. If any one is missing, all six are fetched again, so the set on disk
        // stays consistent.
        if (!File.Exists(productsFileNameLocal) ||
           !File.Exists(Path.Combine(configFolder, "productsIndex.txt")) ||
           !File.Exists(Path.Combine(configFolder, "products.trie")) ||
           !File.Exists(Path.Combine(configFolder, "products.trie.1")) ||
           !File.Exists(Path.Combine(configFolder, "products.trie.2")) ||
           !File.Exists(Path.Combine(configFolder, "products.trie.3")))
        {
          if (!UseExchangeFolder)
          {
            //если какой-то файл не скачан, выдаем ошибку.
            bool exists = DownloadFile(Path.Combine(terminalDocumentsFolder, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml"))
                           && DownloadFile(Path.Combine(terminalDocumentsFolder, "productsIndex.txt"), Path.Combine(configFolder, "productsIndex.txt"))
                           && DownloadFile(Path.Combine(terminalDocumentsFolder, "products.trie"), Path.Combine(configFolder, "products.trie"))
                           && DownloadFile(Path.Combine(terminalDocumentsFolder, "products.trie.1"), Path.Combine(configFolder, "products.trie.1"))
                           && DownloadFile(Path.Combine(terminalDocumentsFolder, "products.trie.2"), Path.Combine(configFolder, "products.trie.2"))
                           && DownloadFile(Path.Combine(terminalDocumentsFolder, "products.trie.3"), Path.Combine(configFolder, "products.trie.3"));
            if (!exists)
              throw new KnownException("Не удалось загрузить все файлы справочника товаров. Перевыгрузите справочник.");
          }
          else
          {
            // A ProductsBook.zip in the exchange folder takes precedence over the loose files,
            // which are then not checked at all.
            if (File.Exists(Path.Combine(terminalDocumentsFolder, "ProductsBook.zip")))
            {
              // если есть архив, распаковываем его
              UnpackProductsFromZip(terminalDocumentsFolder, configFolder);
            }
            else
            {
              if (!File.Exists(productsFileName))
                throw new KnownException("Не найден справочник товаров (Alnotor.Warehouse.ProductsBook.xml) по пути: " + productsFileName);

              // All five index and trie files are checked before anything is copied, so a missing
              // one aborts without overwriting any file in the local cache.
              if (!File.Exists(Path.Combine(terminalDocumentsFolder, "productsIndex.txt")) ||
                !File.Exists(Path.Combine(terminalDocumentsFolder, "products.trie")) ||
                !File.Exists(Path.Combine(terminalDocumentsFolder, "products.trie.1")) ||
                !File.Exists(Path.Combine(terminalDocumentsFolder, "products.trie.2")) ||
                !File.Exists(Path.Combine(terminalDocumentsFolder, "products.trie.3")))
                throw new KnownException("Не найден один из файлов Trie товаров по пути: " + productsFileName);

              // TryCopyFile retries once after a pause and verifies the copied length, so each
              // copy either matches the source size or throws.
              TryCopyFile(productsFileName, productsFileNameLocal);
              TryCopyFile(Path.Combine(terminalDocumentsFolder, "productsIndex.txt"), Path.Combine(configFolder, "productsIndex.txt"));
              TryCopyFile(Path.Combine(terminalDocumentsFolder, "products.trie"), Path.Combine(configFolder, "products.trie"));
              TryCopyFile(Path.Combine(terminalDocumentsFolder, "products.trie.1"), Path.Combine(configFolder, "products.trie.1"));
              TryCopyFile(Path.Combine(terminalDocumentsFolder, "products.trie.2"), Path.Combine(configFolder, "products.trie.2"));
              TryCopyFile(Path.Combine(terminalDocumentsFolder, "products.trie.3"), Path.Combine(configFolder, "products.trie.3"));
            }
          }
        }
        // Only the XML book is deserialized into memory. The file-based registration below runs in
        // every local case, with the book path and the base trie file.
        if (loadInMemory)
        {
          products = LoadObjectFromFile(productsFileNameLocal) as ProductsBook;
          // When deserialization yields a ProductsBook, the static ProductsBook.Products
          // collection is registered as the local product set.
          if (products != null) ProductsBook.SetLocalProducts(ProductsBook.Products);
        }
        ProductsBook.SetLocalProducts(productsFileNameLocal, Path.Combine(configFolder, "products.trie"));
      }
    }

    /// <summary>
    /// Возвращает следующую строку загружаемого документа (код или штрихкод и количество).
    /// </summary>
    public bool GetDataRow(ref string BarCode, ref int Quantity)
    {
      // Two cursor modes. With selectDocument set, rows come from the single downloadDocument.
      // Otherwise the cursor walks downloadDocuments and moves to the next document after the last
      // row. Example: document A with 2 rows and B with 1 gives A[0], A[1] (index resets to 0,
      // document index becomes 1), B[0], and the fourth call fails with end of list.
      ResetLastError();
      try
      {
        int count;
        if (selectDocument)
        {
          if (downloadDocument == null)
            throw new KnownException("Не выбран документ для загрузки.");
          // In local demo mode, the fourth row read from the selected document is refused
          // regardless of the document's own license status.
          if (!workWithServer && demo && currentItemIndex >= 3)
            throw new KnownException("Демо версия допускает загрузку не более 3-х строк документа.");
          // A document whose LicenseStatus is Demo exposes at most three rows. For example, 5
          // items give count 3 and 2 items give count 2.
          if (downloadDocument.LicenseStatus == (int)Document.LicenseStatusEnum.Demo)
            count = (downloadDocument.CurrentItems.Count < 3 ? downloadDocument.CurrentItems.Count : 3);
          else
            count = downloadDocument.CurrentItems.Count;
          if (currentItemIndex >= count)
            throw new KnownException("Достигнут конец документа.");
          currentDocumentItem = downloadDocument.CurrentItems[currentItemIndex];
          currentItemIndex++;
        }
        else
        {
          if (downloadDocuments == null)
            throw new KnownException("Не выбрана база данных для загрузки.");
          // Local demo mode allows only the first document in the list. Once currentDocumentIndex
          // reaches 1, further calls throw.
          if (!workWithServer && demo && currentDocumentIndex >= 1)
            throw new KnownException("Демо версия допускает работу только с одним документом.");
          if (currentDocumentIndex >= downloadDocuments.Count)
            throw new KnownException("Достигнут конец списка документов.");
          Document doc = downloadDocuments[currentDocumentIndex] as Document;
          if (!workWithServer && demo && currentItemIndex >= 3)
            throw new KnownException("Демо версия допускает загрузку не более 3-х строк документа.");
          if (doc.LicenseStatus == (int)Document.LicenseStatusEnum.Demo)
            count = (doc.CurrentItems.Count < 3 ? doc.CurrentItems.Count : 3);
          else
            count = doc.CurrentItems.Count;
          // An empty document (count 0) ends the iteration here with an end-of-document error; it
          // is not skipped.
          if (currentItemIndex >= count)
            throw new KnownException("Достигнут конец документа.");
          currentDocumentItem = doc.CurrentItems[currentItemIndex];
          // Only the last row of a document resets the row index and advances the document index,
          // so the next call starts the following document at row 0.
          if (currentItemIndex < count - 1)
            currentItemIndex++;
          else
          {
            currentItemIndex = 0;
            currentDocumentIndex++;
          }
        }

        //Поучаем код
        string defaultBarCode = currentDocumentItem.Fields["code"] as string;
        
        //Если он пустой или 0 - получаем штрихкод
        if (defaultBarCode == null || defaultBarCode == string.Empty || defaultBarCode == "00000000" || defaultBarCode == "0" || defaultBarCode.IndexOf('{') > -1)
          defaultBarCode = currentDocumentItem.Fields["barcode"] as string;

        // The quantity always comes from CurrentQuantity, whichever identifier is chosen.
        int defaultQuantity = (int)currentDocumentItem.CurrentQuantity;

        //если он пустой - поучаем из справочника
        if (defaultBarCode == null || defaultBarCode == string.Empty)
        {
          LoadProducts(false, false);
          try
          {
            if (currentDocumentItem.Product.Marking != null && currentDocumentItem.Product.Marking != string.Empty)
              defaultBarCode = currentDocumentItem.Product.Marking;
            else
            {
              if (currentDocumentItem.Product.Fields.ContainsField("advCode"))
                defaultBarCode = currentDocumentItem.Product.Fields["advCode"] as string;
            }

          }
          catch { }
        }

        BarCode = defaultBarCode;
        Quantity = defaultQuantity;
        return true;
      }
      catch (Exception ex)
      {
        // On any failure the out values are cleared to "" and 0 so the caller never sees stale
        // data; in local mode the terminal connection is closed too.
        BarCode = "";
        Quantity = 0;
        if (!workWithServer)
          CloseTerminalConnection();
        SetLastError("Ошибка при закрузке данных с терминала. ", ex, true);
        return false;
      }
    }


    /// <summary>
    /// Возвращает признак окончания закачки данных c терминала в 1С
    /// </summary>
    /// <returns>true - данные переданы, false - произошла ошибка.
    /// </returns>
    public bool EndDownload()
    {
      ResetLastError();
      try
      {
        
        // Clearing every cursor field makes later GetDataRow calls fail with the "not selected"
        // error until a new download is started.
        downloadDocument = null;
        downloadDocuments = null;
        selectDocument = false;
        currentItemIndex = 0;
        currentDocumentIndex = 0;
        currentDocumentItem = null;
        
        return true;
      }
      catch (Exception ex)
      {
        if (!workWithServer)
          CloseTerminalConnection();
        SetLastError("Ошибка при завершении закрузки данных с терминала. ", ex);
        return false;
      }
      finally
      {
        if (!workWithServer)
          CloseTerminalConnection();
      }
    }

    /// <summary>
    /// Начинает загрузку документов с указанными Id.
    /// </summary>
    /// <param name="docIdList">Список Id загружаемых документов.</param>
    /// <returns>Результат начала загрузки, -1 при ошибке.</returns>
    public int BeginDownloadExt(object docIdList)
    {
      ResetLastError();
      try
      {
        // Connects lazily, and checks the license only for local terminal or folder work, before
        // the download state is reset.
        if (!Connected)
        {
          Connect();
        }
        if (!workWithServer)
        {
          CheckLicense();
        }
        // The cursor, demoDocs and the column map are reset before delegating, so a new download
        // never continues from the previous position.
        demoDocs = null;
        columnNameToIndex.Clear();
        currentItemIndex = 0;
        currentDocumentIndex = 0;
        currentDocumentItem = null;
        if (workWithServer)
          return BeginDownloadFromServerExt(docIdList);
        // The return value is whatever the delegate returns; this method itself adds only -1 for
        // errors.
        return BeginDownloadFromTerminalExt(docIdList);
      }
      catch (Exception ex)
      {
        CloseTerminalConnection();
        SetLastError("Ошибка при начале закрузки данных с терминала. ", ex);
        return -1;
      }
      finally
      {
        if (!workWithServer)
          CloseTerminalConnection();
      }
    }

    /// <summary>
    /// Проверяет возможность подключения устройства.
    /// </summary>
    /// <param name="ValuesArray">Массив, который содержит данные Id и DeviceID, записанных в настройках.</param>
    /// <param name="AdditionalDescription">Вывод об ошибке согласно Driver API</param>
    /// <returns>True - если устройство подключено, False - если устройство не подключено.</returns>
    public bool DeviceTest(object ValuesArray, ref string AdditionalDescription)
    {
      ResetLastError();
      try
      {
        // Only the direct-terminal mode really probes the device. Server and exchange-folder modes
        // report success without any check.
        if (!workWithServer && !UseExchangeFolder)
        {
          ConnectWithTerminal();
          // A fixed two-second wait gives the connection time to establish before Connected is
          // read.
          Thread.Sleep(2000);
          if (!terminal.Connected)
            throw new KnownException("Терминал не подключен!");
        }
        AdditionalDescription = "отсутствует";
        return true;
      }
      catch (Exception ex)
      {
        CloseTerminalConnection();
        // On failure the caller's description gets the error prefix, and the full details go into
        // the last error.
        AdditionalDescription = "Ошибка при проверке терминала. ";
        SetLastError("Ошибка при проверке терминала. ", ex);
        return false;
      }
      finally
      {
        if (!workWithServer)
          CloseTerminalConnection();
      }
    }

    /// <summary>
    /// Удаляет завершенные документы в папке ZalvaVik на терминале.
    /// </summary>
    private void RemoveFinishedDocumentsFromTerminal()
    {
      // Both branches load every candidate XML file as a Document and remove the finished ones.
      // Names starting with "Alnotor." or "d_" are skipped first. The exchange file is rewritten
      // once at the end, whichever branch ran.
      string terminalDocumentsFolder;
      string configFolder = GetConfigFolder();
      if (!UseExchangeFolder)
      {
        string remoteAppPath = GetRemoteAppPath(terminal);
        terminalDocumentsFolder = GetTerminalDocumentsFolder(remoteAppPath);
        string[] files = terminal.EnumFiles(terminalDocumentsFolder, "*.xml");
        foreach (string term in files)
        {
          //исключаем системные файлы конфигурации терминала
          string docName = Path.GetFileName(term);
          // Files starting with "Alnotor." are driver configuration files and "d_" files are
          // document descriptions, so they are never treated as documents.
          if (docName.StartsWith("Alnotor.") || docName.StartsWith("d_"))
            continue;
          string fn = Path.Combine(configFolder, Path.GetFileName(docName));
          string tfn = Path.Combine(terminalDocumentsFolder, docName);
          // The device file is copied into the config folder, deserialized there, and the copy is
          // deleted at once, so only the device keeps the file.
          terminal.CopyFileFromDevice(fn, tfn, true);
          object loaded = LoadObjectFromFile(fn);
          File.Delete(fn);
          // Objects of another type are skipped silently, but a null result falls through to the
          // exception below and aborts the whole pass.
          if (loaded != null && !(loaded is Document))
            continue;
          Document doc = loaded as Document;
          if (doc == null)
            throw new KnownException("Не удалось загрузить документ '" + docName + "'");


          //если документ завершен, удаляем его и сопутствующий файл
          if (doc.Finished)
          {
            // The actual enumerated file name is deleted. Its "d_" companion is deleted only if it
            // appeared in the same listing, so no delete is sent for a file that is not there.
            terminal.DeleteDeviceFile(tfn);
            string srcFn = "d_" + docName;
            foreach (string s in files)
            {
              string srcDocName = Path.GetFileName(s);
              if (srcDocName == srcFn)
              {
                terminal.DeleteDeviceFile(Path.Combine(terminalDocumentsFolder, srcFn));
                break;
              }
            }
          }
        }
      }
      else
      {
        terminalDocumentsFolder = exchangeFolder;

        string[] files = Directory.GetFiles(terminalDocumentsFolder, "*.xml", SearchOption.TopDirectoryOnly);

        foreach (string term in files)
        {
          //исключаем системные файлы конфигурации терминала
          string docName = Path.GetFileName(term);
          if (docName.StartsWith("Alnotor.") || docName.StartsWith("d_"))
            continue;
          string fn = Path.Combine(configFolder, Path.GetFileName(docName));
          string tfn = Path.Combine(terminalDocumentsFolder, docName);
          TryCopyFile(tfn, fn);
          object loaded = LoadObjectFromFile(fn);
          File.Delete(fn);
          if (loaded != null && !(loaded is Document))
            continue;
          Document doc = loaded as Document;
          if (doc == null)
            throw new KnownException("Не удалось загрузить документ '" + term + "'");

          //если обработан, удаляем
          if (doc.Finished)
          {
            // In folder mode the files to delete are named from DocumentTypeName and Id, not from
            // the file that was read.
            RemoveDocumentFromFolder(terminalDocumentsFolder, doc);
          }
        }
      }

      //записываем обратный файл обмена
      WriteUpdateFile(configFolder, terminalDocumentsFolder);
    }

    private void RemoveFinishedDocumentsFromServer()
    {
      // Every document returned by GetDocuments("", true) is removed by Id; any narrowing down to
      // finished documents depends on that call's arguments.
      DocumentCollection docs = storageConnector.GetDocuments("", true);
      for (int i = 0; i < docs.Count; i++)
        storageConnector.RemoveDocument(docs[i].Id);
    }

    public bool RemoveFinishedDocuments()
    {
      ResetLastError();
      try
      {
        // Same pattern as the other public entry points: connect if needed, dispatch by mode, and
        // report errors through SetLastError with a false result.
        if (!Connected)
        {
          Connect();
        }
        if (workWithServer)
          RemoveFinishedDocumentsFromServer();
        else
          RemoveFinishedDocumentsFromTerminal();
        return true;
      }
      catch (Exception ex)
      {
        if (!workWithServer)
          CloseTerminalConnection();
        SetLastError("Ошибка при удалении завершенных документов. ", ex);
        return false;
      }
      finally
      {
        if (!workWithServer)
          CloseTerminalConnection();
      }
    }

    private void RemoveDocumentsFromServer(object DocumentsIdList)
    {
      int Count = 0;
      // The caller's list is accessed through late-bound calls. Under "v8" the count comes from
      // "Количество"; otherwise from "РазмерСписка".
      if (oneCVersion == "v8")
      {
        Count = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "Количество", new object[] { }));
      }
      else
      {
        Count = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "РазмерСписка", new object[] { }));
      }
      for (int i = 0; i < Count; i++)
      {
        string strID;
        // Indexing differs by version. For three Ids, "v8" calls "Получить" with 0, 1, 2 and reads
        // "Значение" from each item, while the other path calls "ПолучитьЗначение" with 1, 2, 3.
        if (oneCVersion == "v8")
        {
          object oId = InvokeExternalMethod(DocumentsIdList, "Получить", new object[] { i });
          strID = Convert.ToString(InvokeExternalMethod(oId, "Значение", new object[] { }));
        }
        else
        {
          strID = Convert.ToString(InvokeExternalMethod(DocumentsIdList, "ПолучитьЗначение", new object[] { i + 1 }));
        }
        storageConnector.RemoveDocument(strID);
      }
    }

    /// <summary>
    /// The file name is rebuilt from DocumentTypeName + Id + ".xml". The companion is deleted only
    /// when the given listing contains it.
    /// </summary>
    private void RemoveDocumentFromTerminal(IList files, string docsFolder, Document doc)
    {
      //удаляем основной документ
      string fn = doc.DocumentTypeName + doc.Id + ".xml";
      string fnShort = Path.Combine(docsFolder, fn);
      terminal.DeleteDeviceFile(fnShort);

      //удаляем сопутствующий документ
      string docName = "d_" + fn;
      foreach (string term in files)
      {
        string srcDocName = Path.GetFileName(term);

        if (srcDocName == docName)
        {
          terminal.DeleteDeviceFile(Path.Combine(docsFolder, docName));
          break;
        }
      }
    }

    /// <summary>
    /// Makes two attempts two seconds apart. The second failure throws a KnownException that wraps
    /// the last underlying exception.
    /// </summary>
    private void TryDeleteFile(string fileName)
    {
      int count = 0;
      while (true)
      {
        try
        {
          File.Delete(fileName);
          break;
        }
        catch (Exception e)
        {
          count++;
          if (count == 2)
          {
            throw new KnownException("Ошибка доступа к файлу: " + fileName + " Возможно, выполняется синхронизация, немного подождите и попробуйте снова.", e);
          }
          Thread.Sleep(2000);
        }
      }
    }
    /// <summary>
    /// Each file is deleted only if it exists, so a missing companion or main file is not an error
    /// here.
    /// </summary>
    private void RemoveDocumentFromFolder(string docsFolder, Document doc)
    {
      //удаляем основной документ
      string fn = doc.DocumentTypeName + doc.Id + ".xml";
      string fnShort = Path.Combine(docsFolder, fn);
      if (File.Exists(fnShort))
        TryDeleteFile(fnShort);

      //удаляем сопутствующий документ
      string docName = "d_" + fn;
      string d = Path.Combine(docsFolder, docName);
      if (File.Exists(d))
        TryDeleteFile(d);
    }

    /// <summary>
    /// All documents are loaded before any Id is matched. Each Id removes only the first document
    /// with that Id, Ids with no match are ignored, and the exchange file is rewritten after every
    /// single removal.
    /// </summary>
    private void RemoveDocumentsFromTerminal(object DocumentsIdList)
    {
      string terminalDocumentsFolder; //папка обмена с терминалом (папка, откуда мы будем брать и куда положим). Так сделано из-за различия папок для локальной и через ActiveSync
      string[] files = null;
      IList docs;
      string configFolder = GetConfigFolder();
      if (!UseExchangeFolder)
      {
        string remoteAppPath = GetRemoteAppPath(terminal);
        terminalDocumentsFolder = GetTerminalDocumentsFolder(remoteAppPath);
        files = terminal.EnumFiles(terminalDocumentsFolder, "*.xml");
        docs = GetTerminalDocuments(files, configFolder, terminalDocumentsFolder);
      }
      else
      {
        terminalDocumentsFolder = exchangeFolder;
        string[] folderfiles = Directory.GetFiles(terminalDocumentsFolder, "*.xml", SearchOption.TopDirectoryOnly);
        docs = GetFolderDocuments(folderfiles, configFolder, terminalDocumentsFolder);
      }

      // The field table is loaded on demand before any removal, if it has not been loaded yet.
      if (fieldNameToIndex == null)
        LoadFieldsTable();

      int Count = 0;
      if (oneCVersion == "v8")
      {
        Count = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "Количество", new object[] { }));
      }
      else
      {
        Count = Convert.ToInt32(InvokeExternalMethod(DocumentsIdList, "РазмерСписка", new object[] { }));
      }
      for (int i = 0; i < Count; i++)
      {                
        string strID;
        if (oneCVersion == "v8")
        {
          object oId = InvokeExternalMethod(DocumentsIdList, "Получить", new object[] { i });
          strID = Convert.ToString(InvokeExternalMethod(oId, "Значение", new object[] { }));
        }
        else
        {
          strID = Convert.ToString(InvokeExternalMethod(DocumentsIdList, "ПолучитьЗначение", new object[] { i + 1 }));
        }
        foreach (Document doc in docs)
        {
          if (strID == doc.Id)
          {
            if (!UseExchangeFolder)
              RemoveDocumentFromTerminal(files, terminalDocumentsFolder, doc);
            else
              RemoveDocumentFromFolder(terminalDocumentsFolder, doc);
            WriteUpdateFile(configFolder, terminalDocumentsFolder);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Удаляет документы без переопределения в COM-объекте
    /// </summary>
    [ComVisible(false)]
    public void RemoveDocumentsFromTerminal(IList documentsIdListForRemove, IList docs)
    {
      // Overload for callers that already hold the Ids and the loaded documents. The Ids are
      // enumerated as strings, so the list must contain strings, and the exchange file is written
      // once at the end with an empty config folder argument.
      string terminalDocumentsFolder; //папка обмена с терминалом (папка, откуда мы будем брать и куда положим). Так сделано из-за различия папок для локальной и через ActiveSync
      string[] files = null;
      if (!UseExchangeFolder)
      {
        string remoteAppPath = GetRemoteAppPath(terminal);
        terminalDocumentsFolder = GetTerminalDocumentsFolder(remoteAppPath);
        files = terminal.EnumFiles(terminalDocumentsFolder, "*.xml");
      }
      else
      {
        terminalDocumentsFolder = exchangeFolder;
        string[] folderfiles = Directory.GetFiles(terminalDocumentsFolder, "*.xml", SearchOption.TopDirectoryOnly);
      }

      if (fieldNameToIndex == null)
        LoadFieldsTable();

      foreach (string strID in documentsIdListForRemove)
      {

        foreach (Document doc in docs)
        {
          if (strID == doc.Id)
          {
            if (!UseExchangeFolder)
              RemoveDocumentFromTerminal(files, terminalDocumentsFolder, doc);
            else
              RemoveDocumentFromFolder(terminalDocumentsFolder, doc);
            break;
          }
        }
      }

      WriteUpdateFile("", terminalDocumentsFolder);
    }

    /// <summary>
    /// Удаляет документы с указанными Id.
    /// </summary>
    /// <param name="DocumentsIdList">Список Id документов на удаление.</param>
    /// <returns>True - документы удалены, False - документы не удалены.</returns>
    public bool RemoveDocuments([MarshalAs(UnmanagedType.IDispatch)] object DocumentsIdList)
    {
      ResetLastError();
      try
      {
        if (!Connected)
        {
          Connect();
        }
        if (workWithServer)
          RemoveDocumentsFromServer(DocumentsIdList);
        else
          RemoveDocumentsFromTerminal(DocumentsIdList);
        return true;
      }
      catch (Exception ex)
      {
        if (!workWithServer)
          CloseTerminalConnection();
        SetLastError("Ошибка при удалении документов. ", ex);
        return false;
      }
      finally
      {
        if (!workWithServer)
          CloseTerminalConnection();
      }
    }

    private void RemoveDocumentFromServer(int SourceNumber)
    {
      DocumentCollection docs = storageConnector.GetDocuments("", true);
      // SourceNumber is 1-based over the order of GetDocuments("", true). For example, 1 removes
      // docs[0], and 0 or a number above the count throws.
      if (SourceNumber < 1 || SourceNumber > docs.Count)
        throw new KnownException(string.Format(
          "Не удалось удалить документ. Документ с номером {0} не найден.",
          SourceNumber));
      Document doc = docs[SourceNumber - 1];
      storageConnector.RemoveDocument(doc.Id);
    }

    /// <summary>
    /// SourceNumber is a 1-based position in the sorted list produced by GetTerminalDocuments or
    /// GetFolderDocuments. That is the same order and i + 1 numbering GetDocumentsListFromTerminal
    /// hands to the caller.
    /// </summary>
    private void RemoveDocumentFromTerminal(int SourceNumber)
    {
      string terminalDocumentsFolder; //папка обмена с терминалом (папка, откуда мы будем брать и куда положим). Так сделано из-за различия папок для локальной и через ActiveSync
      string configFolder = GetConfigFolder();
      string[] files;
      IList docs;
      Document doc;
      string fn, fullFn, docName;
      if (!UseExchangeFolder)
      {
        string remoteAppPath = GetRemoteAppPath(terminal);
        terminalDocumentsFolder = GetTerminalDocumentsFolder(remoteAppPath);
        files = terminal.EnumFiles(terminalDocumentsFolder, "*.xml");
        docs = GetTerminalDocuments(files, configFolder, terminalDocumentsFolder);
        if (SourceNumber < 1 || SourceNumber > docs.Count)
          throw new KnownException(string.Format(
            "Не удалось удалить документ. Документ с номером {0} не найден.",
            SourceNumber));
        doc = docs[SourceNumber - 1] as Document;

        //удаляем основной документ
        fn = doc.DocumentTypeName + doc.Id + ".xml";
        fullFn = Path.Combine(terminalDocumentsFolder, fn);
        terminal.DeleteDeviceFile(fullFn);

        //удаляем сопутствующий документ
        docName = "d_" + fn;
        foreach (string term in files)
        {
          string srcDocName = Path.GetFileName(term);
          if (srcDocName == docName)
          {
            terminal.DeleteDeviceFile(Path.Combine(terminalDocumentsFolder, docName));
            break;
          }
        }
      }
      else
      {
        terminalDocumentsFolder = exchangeFolder;
        files = Directory.GetFiles(terminalDocumentsFolder, "*.xml", SearchOption.TopDirectoryOnly);
        docs = GetFolderDocuments(files, configFolder, terminalDocumentsFolder);
        if (SourceNumber < 1 || SourceNumber > docs.Count)
          throw new KnownException(string.Format(
            "Не удалось удалить документ. Документ с номером {0} не найден.",
            SourceNumber));
        doc = docs[SourceNumber - 1] as Document;

        //удаляем основной документ
        fn = doc.DocumentTypeName + doc.Id + ".xml";
        fullFn = Path.Combine(terminalDocumentsFolder, fn);
        // Folder mode deletes directly with File.Delete, without the retry in TryDeleteFile.
        if (File.Exists(fullFn))
          File.Delete(fullFn);

        //удаляем сопутствующий документ
        docName = Path.Combine(terminalDocumentsFolder, "d_" + fn);
        if (File.Exists(docName))
          File.Delete(docName);
      }

      // Runs after either branch, so the exchange file reflects the removal.
      WriteUpdateFile(configFolder, terminalDocumentsFolder);
    }

    /// <summary>
    /// Удаляет документ из списка документов для скачивания.
    /// </summary>
    /// <param name="SourceNumber">Номер удаляемого документа.</param>
    /// <returns>True - документ удален, False - документ не удален.</returns>
    public bool RemoveDocument(int SourceNumber)
    {
      ResetLastError();
      try
      {
        if (!Connected)
        {
          Connect();
        }
        if (workWithServer)
          RemoveDocumentFromServer(SourceNumber);
        else
          RemoveDocumentFromTerminal(SourceNumber);
        return true;
      }
      catch (Exception ex)
      {
        // Unlike the finally block, this catch closes the terminal connection without checking the
        // mode.
        CloseTerminalConnection();
        SetLastError("Ошибка при удалении документа. ", ex);
        return false;
      }
      finally
      {
        if (!workWithServer)
          CloseTerminalConnection();
      }
    }

    /// <summary>
    /// Возвращает список сохраненных документов на терминале 
    ///  для контроля передачи документов с терминала.
    /// </summary>
    /// <param name="files">Список файлов</param>
    /// <param name="configFolder">Локальная папка драйвера</param>
    /// <param name="docsFolder">Папка документов на терминале</param>
    /// <returns>Список сохраненных документов.</returns>
    private IList GetTerminalDocuments(string[] files, string configFolder, string docsFolder)
    {
      //Создается выходной список документов.
      ArrayList list = new ArrayList();

      //проход по сохраненным документам
      foreach (string term in files)
      {
        // Из списка документов извлекается отдельный документ
        string docName = Path.GetFileName(term);

        // если это файл лицензии - выдаем ошибку
        if (docName.StartsWith("license")) throw new KnownException("В папке терминала '" + docsFolder + "' обнаружен файл '" + docName + "'. Файл лицензии не нужно копировать в папку документов на терминале, удалите указанный файл с терминала. Подробнее см. раздел документации 'Получение кода терминала и лицензии на драйвер'.");

        //исключаем системные файлы конфигурации терминала
        if (docName.StartsWith("Alnotor.") || docName.StartsWith("d_"))
          continue;

        //исключаем TRACK файлы, 
        string trackFileName = Path.Combine(docsFolder, Path.GetFileNameWithoutExtension(docName) + ".track");
        if (terminal.DeviceFileExists(trackFileName)) continue;


        string fn = Path.Combine(configFolder, Path.GetFileName(docName));
        string tfn = Path.Combine(docsFolder, docName);
        // The device file is copied over any earlier local copy of the same name (the last
        // argument is true).
        terminal.CopyFileFromDevice(fn, tfn, true);

        // Документ загружается в объект Document.
        object loaded = null;
        // A load failure is logged and rethrown, so one unreadable file aborts the whole listing.
        // The finally block still removes the local copy.
        try
        {
          loaded = LoadObjectFromFile(fn);
        }
        catch (Exception e)
        {
          Log.Write("Ошибка при загрузке документа: " + fn, e);
          throw;
        }
        finally
        {
          File.Delete(fn);
        }
        // Other object types and null results are skipped rather than reported.
        if (loaded != null && !(loaded is Document))
          continue;
        Document doc = loaded as Document;
        if (doc == null)
          continue;

        //Документ заносится в список
        list.Add(doc);
      }

      //Документы сортруются.
      list.Sort(new DocumentsComparer());
      return list;
    }

    /// <summary>
    /// The reverse filter of GetTerminalDocuments: only "d_" files are read, as DocumentDescription
    /// objects, sorted with DocumentDescriptionComparer. There is no license or .track check, and
    /// load exceptions propagate.
    /// </summary>
    private IList GetTerminalDocumentDescriptions(string[] files, string configFolder, string docsFolder)
    {
      //Создается выходной список документов.
      ArrayList list = new ArrayList();

      //проход по сохраненным документам
      foreach (string term in files)
      {
        // Из списка документов извлекается отдельный документ
        string docName = Path.GetFileName(term);

        //берем только файлы описаний документов
        if (!docName.StartsWith("d_"))
          continue;


        string fn = Path.Combine(configFolder, Path.GetFileName(docName));
        string tfn = Path.Combine(docsFolder, docName);
        terminal.CopyFileFromDevice(fn, tfn, true);

        // Документ загружается в объект DocumentDescription.
        object loaded = LoadObjectFromFile(fn);
        File.Delete(fn);
        if (loaded != null && !(loaded is DocumentDescription))
          continue;
        DocumentDescription doc = loaded as DocumentDescription;
        if (doc == null)
          continue;

        //Документ заносится в список
        list.Add(doc);
      }

      //Документы сортруются.
      list.Sort(new DocumentDescriptionComparer());
      return list;
    }

    private void TryCopyFile(string sourceFileName, string destFileName)
    {
      // A source and destination that are the same string, ignoring case, are a no-op, so copying
      // a folder onto itself does not throw.
      if (String.Compare(sourceFileName, destFileName, true) == 0)
        return;
      // Two attempts two seconds apart. After a successful copy, a missing destination or a length
      // different from the source throws, so a truncated copy is never accepted.
      int count = 0;
      while (true)
      {
        try
        {
          File.Copy(sourceFileName, destFileName, true);
          break;
        }
        catch (Exception e)
        {
          count++;
          if (count == 2)
          {
            throw new KnownException("Ошибка доступа к файлу: " + sourceFileName + " Возможно, выполняется синхронизация, немного подождите и попробуйте снова.", e);
          }
          Thread.Sleep(2000);
        }
      }
      if (!File.Exists(destFileName))
        throw new KnownException("Файл " + sourceFileName + " не удалось скопировать в " + destFileName + ". Повторите операцию заново.");
      FileInfo srcFile = new FileInfo(sourceFileName);
      FileInfo destFile = new FileInfo(destFileName);
      if (srcFile.Length != destFile.Length)
        throw new KnownException("Файл " + sourceFileName + " скопирован в " + destFileName + " с ошибкой. Повторите операцию заново.");
    }

    /// <summary>
    /// Folder counterpart of GetTerminalDocuments, without the .track check. Unlike the terminal
    /// version, a file that fails to load is logged and skipped instead of aborting the listing.
    /// </summary>
    private IList GetFolderDocuments(string[] files, string configFolder, string docsFolder)
    {
      //Создается выходной список документов.
      ArrayList list = new ArrayList();

      //проход по сохраненным документам
      foreach (string d in files)
      {
        // Из списка документов извлекается отдельный документ
        string docName = Path.GetFileName(d);

        if (docName.StartsWith("license")) throw new KnownException("В папке обмена '" + docsFolder + "' обнаружен файл '" + d + "'. Файл лицензии не нужно копировать в папку обмена (и на терминал), удалите указанный файл из папки обмена (и с терминала, если Вы его туда скопировали). Подробнее см. раздел документации 'Получение кода терминала и лицензии на драйвер'.");

        //исключаем системные файлы конфигурации
        if (docName.StartsWith("Alnotor.") || docName.StartsWith("d_"))
          continue;

        string fn = Path.Combine(configFolder, Path.GetFileName(d));
        // The entries from Directory.GetFiles are already rooted paths, so Path.Combine returns d
        // unchanged and tfn is simply the original file path.
        string tfn = Path.Combine(docsFolder, d);
        TryCopyFile(tfn, fn);
        // Документ загружается в объект Document.
        object loaded = null;
        try
        {
          loaded = LoadObjectFromFile(fn);
        }
        catch (Exception err)
        {
          Log.Write(string.Format("Не удалось загрузить (как документ) файл '{0}'.", fn), err);
        }
        // The local copy is deleted whether or not loading succeeded.
        File.Delete(fn);
        if (loaded != null && !(loaded is Document))
          continue;
        Document doc = loaded as Document;
        if (doc == null)
          continue;

        //Документ заносится в список
        list.Add(doc);
      }

      //Документы сортруются.
      list.Sort(new DocumentsComparer());
      return list;
    }

    /// <summary>
    /// Folder counterpart of GetTerminalDocumentDescriptions: only "d_" files are read and sorted
    /// with DocumentDescriptionComparer. Load errors propagate to the caller.
    /// </summary>
    private IList GetFolderDocumentDescriptions(string[] files, string configFolder, string docsFolder)
    {
      //Создается выходной список документов.
      ArrayList list = new ArrayList();

      //проход по сохраненным документам
      foreach (string d in files)
      {
        // Из списка документов извлекается отдельный документ
        string docName = Path.GetFileName(d);

        //берем только файлы описаний документов
        if (!docName.StartsWith("d_"))
          continue;

        string fn = Path.Combine(configFolder, Path.GetFileName(d));
        string tfn = Path.Combine(docsFolder, d);
        TryCopyFile(tfn, fn);

        // Документ загружается в объект DocumentDescription.
        object loaded = LoadObjectFromFile(fn);
        File.Delete(fn);
        if (loaded != null && !(loaded is DocumentDescription))
          continue;
        DocumentDescription doc = loaded as DocumentDescription;
        if (doc == null)
          continue;

        //Документ заносится в список
        list.Add(doc);
      }

      //Документы сортруются.
      list.Sort(new DocumentDescriptionComparer());
      return list;
    }

    #endregion

    #region Методы получения сохраненных документов терминала для 1С

    /// <summary>
    /// Заполняет список 1С данными сохраненных на терминале документов:
    /// имя, Id, имя и Id устройства, IP устройства и тип документа.
    /// </summary>
    /// <param name="DeviceID">Идентификатор терминала</param>
    /// <param name="DocumentsList">Список сохраненных документов</param>
    private void GetDocumentsListFromTerminal(string DeviceID, object DocumentsList)
    {

      //1. получить исходный список

      string terminalDocumentsFolder, remoteAppPath;

      // In terminal mode an empty remote application path stops the listing with an explanatory
      // error before any file is read.
      if (!UseExchangeFolder)
      {
        remoteAppPath = GetRemoteAppPath(terminal);
        if (remoteAppPath == null || remoteAppPath == string.Empty)
          throw new KnownException("Не найдена папка ZalvaVik на терминале. Если терминал не подключен, выполните подключение через ActiveSync. Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
        terminalDocumentsFolder = GetTerminalDocumentsFolder(remoteAppPath);
      }
      else
        terminalDocumentsFolder = exchangeFolder;


      string configFolder = GetConfigFolder();
      // When the config folder is not set or does not exist, a "EwDownloadDocuments" folder under
      // the system temp path is used, and created if needed, for the temporary copies.
      if (configFolder == null || configFolder == string.Empty || !Directory.Exists(configFolder))
      {
        configFolder = Path.Combine(Path.GetTempPath(), "EwDownloadDocuments");
        if (!Directory.Exists(configFolder))
          Directory.CreateDirectory(configFolder);
      }
      IList list = null;
      string[] files;
      if (!UseExchangeFolder)
      {
        files = terminal.EnumFiles(terminalDocumentsFolder, "*.xml");
        list = GetTerminalDocuments(files, configFolder, terminalDocumentsFolder);
      }
      else
      {
        files = Directory.GetFiles(terminalDocumentsFolder, "*.xml", SearchOption.TopDirectoryOnly);
        list = GetFolderDocuments(files, configFolder, terminalDocumentsFolder);
      }

      // 2. Перенести данные из списка в DocumentsList.

      for (int i = 0; i < list.Count; i++)
      {
        // Each entry becomes one pipe-separated string:
        // name|Id|DeviceName|DeviceId|DeviceIP|DocumentTypeName. An unfinished document gets "
        // (незавершен)" appended to its name. For example, an unfinished "Inv" with Id "7" starts
        // as "Inv (незавершен)|7|".
        Document doc = list[i] as Document;

        // Добавляем информацию о том, что документ не завершен
        string name = doc.Name;
        if (!doc.Finished)
          name += " (незавершен)";

        // Записываем значения
        string value = name + "|" + doc.Id + "|" + doc.DeviceName
                       + "|" + doc.DeviceId + "|" + doc.DeviceIP
                       + "|" + doc.DocumentTypeName;

        // Both versions receive the key i + 1, so the caller's numbering matches the 1-based
        // SourceNumber that RemoveDocument expects. Only the method name differs: "Добавить" for
        // "v8", "ДобавитьЗначение" otherwise.
        if (oneCVersion == "v8")
        {
          InvokeExternalMethod(DocumentsList, "Добавить", new object[] { i + 1, value });
        }
        else
        {
          InvokeExternalMethod(DocumentsList, "ДобавитьЗначение", new object[] { i + 1, value });
        }
      }
    }

    #endregion


  }
}
