/*
 * Keeps the on-device store of warehouse documents: an in-memory registry of document descriptions
 * grouped by document type name, a cache of loaded Document objects, and the XML files under
 * PathConfiguration.DocumentsPath that back them. Loading goes from the files into descriptions
 * (UpdateDescriptions), then on demand from a description into a cached Document (GetDocument).
 * Saving goes through Persist, which writes a temp file and renames it over the real one, then
 * refreshes the cache. A lock-guarded set of document ids marks saves in progress, so list views
 * can hide documents that are being written. All state is static and shared; the same class also
 * tracks server-hosted descriptions and counters, and drives the tab control used when switching
 * between open documents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using ICSharpCode.SharpZipLib.GZip;
using Alnotor.Barcoding;


namespace Alnotor.Warehouse
{
    public class DocumentStorage
    {
        /// <summary>
        /// Used as a set of ids whose files are being written right now; values are always null and
        /// only the keys matter. Every access goes through savingDocLock.
        /// </summary>
        private static readonly Dictionary<string, object> savingDocIds = new Dictionary<string, object>();
        private static readonly object savingDocLock = new object();

        /// <summary>
        /// Static field initializers run before this body, so the null initializer on
        /// descrSerializer runs first and is then replaced here. Registering DocumentDescription
        /// under the element name "Document" lets a full document file be read as just its
        /// description.
        /// </summary>
        static DocumentStorage()
        {
            descrSerializer = new Alnotor.DataCollection.Xml.XmlSerializer();
            descrSerializer.Booster = new Compact.DeserializationBooster();
            descrSerializer.TypeProvider.Add(typeof(DocumentDescription), "Document", true);
        }

        private static Alnotor.DataCollection.Xml.XmlSerializer descrSerializer = null;
        /// <summary>
        /// Maps a document type name to its DocumentDescriptionCollection. Values are read back
        /// with "as", so a missing key gives null rather than an exception.
        /// </summary>
        private static Hashtable nameToDescriptions = new Hashtable();
        /// <summary>
        /// Cache of Document objects already loaded or saved, searched by Id. EmptyCache trims it
        /// to the documents that still have an open form.
        /// </summary>
        private static DocumentCollection cashedDocs = new DocumentCollection();
        private static Hashtable distibutedDocumentsCount = new Hashtable();
        private static Hashtable serverDocumentsCount = new Hashtable();
        private static Dictionary<string, DocumentDescriptionCollection> serverHostedDescriptions = new Dictionary<string, DocumentDescriptionCollection>();
        private static Dictionary<string, Exception> serverHostedDescriptionErrors = new Dictionary<string, Exception>();

        [Intellisense(false)]
        public static void RemoveDocsChangeType(string docId, string typeName)
        {
            // The type name picks which collection to search. If that type was never loaded,
            // nothing is removed and no file is touched.
            var descrs = (DocumentDescriptionCollection)nameToDescriptions[typeName];
            if (descrs == null) return;
            DocumentDescription descr = descrs.FindById(docId);
            if (descr != null)
            {
                RemoveDescription(descr);
                Document doc = cashedDocs.FindById(descr.Id);
                if (doc != null)
                {
                    cashedDocs.Remove(doc);
                }
                // The file is deleted only after the description and the cached copy are gone, so
                // the registry never points at a document whose file was removed first.
                string pathDoc = Path.Combine(PathConfiguration.DocumentsPath, descr.GetCommonDocumentFileName());
                if (File.Exists(pathDoc))
                {
                    File.Delete(pathDoc);
                }
            }
        }

        [Intellisense(false)]
        public static void CheckChangeTypeDoc(List<string> unpackFiles)
        {
            //Checking whether some changeType-files have arrived
            string solutionsFolder = Path.GetFullPath(PathConfiguration.DocumentsPath);
            foreach (string filename in unpackFiles)
            {
                // For an unpacked file such as "Receipt_123.xml" this yields "Receipt_123", which
                // is split below at the first underscore into type "Receipt" and id "123".
                string wf_doc_type_copy_fileName = Path.GetFileNameWithoutExtension(filename);
                string extension = Path.GetExtension(filename);
                string folder = Path.GetDirectoryName(filename);
                // The folder must be the documents folder itself, compared as full paths without
                // regard to case. The extension test is case-sensitive, so ".XML" files are
                // skipped.
                if (solutionsFolder.Equals(Path.GetFullPath(folder), StringComparison.CurrentCultureIgnoreCase)
                    && extension.Equals(".xml"))
                {
                    int index = wf_doc_type_copy_fileName.IndexOf("_");
                    // A name that starts with an underscore or has none gives index 0 or -1, and
                    // that file is ignored.
                    if (index > 0)
                    {
                        string wf_doc_type_copy = wf_doc_type_copy_fileName.Substring(0, index);
                        RemoveDocsChangeType(wf_doc_type_copy_fileName.Substring(index + 1), wf_doc_type_copy);
                    }
                }
            }
        }

        /// <summary>
        /// Groups items by their ID, creating the list the first time an id is seen.
        /// </summary>
        private static void AddDocItem(Dictionary<string, List<DocInfoItem>> dict, DocInfoItem item)
        {
            List<DocInfoItem> items;
            if (!dict.TryGetValue(item.ID, out items))
            {
                items = new List<DocInfoItem>();
                dict[item.ID] = items;
            }
            items.Add(item);
        }

        /// <summary>
        /// Sorts with DocInfoItemComparer and deletes every file except the one sorted last. With
        /// three items the first two files are deleted and the last is kept.
        /// </summary>
        private static void DeleteDuplicate(List<DocInfoItem> list)
        {
            list.Sort(new DocInfoItemComparer());
            for (int i = 0; i < list.Count - 1; i++)
            {
                File.Delete(list[i].FI.FullName);
            }
        }

        /// <summary>
        /// Only ids that occur more than once reach DeleteDuplicate; single files are left alone.
        /// </summary>
        private static void DeleteDuplicates(List<DocInfoItem> list)
        {
            Dictionary<string, List<DocInfoItem>> dict = new Dictionary<string, List<DocInfoItem>>();
            foreach (DocInfoItem item in list)
            {
                AddDocItem(dict, item);
            }
            foreach (string id in dict.Keys)
            {
                List<DocInfoItem> items = dict[id];
                if (items.Count > 1)
                {
                    DeleteDuplicate(items);
                }
            }
        }

        /// <summary>
        /// Scans every *.xml in the documents folder and removes files that share an id. Grouping
        /// uses only the upper-cased part after the first underscore, extension included, so
        /// "A_x1.xml" and "B_X1.xml" both give "X1.XML" and count as duplicates.
        /// </summary>
        private static void ChechDuplicate()
        {
            DirectoryInfo documentsDir = new DirectoryInfo(PathConfiguration.DocumentsPath);
            if (!documentsDir.Exists)
            {
                return;
            }
            FileInfo[] files = documentsDir.GetFiles("*.xml");
            var list = new List<DocInfoItem>();
            foreach (FileInfo fi in files)
            {
                try
                {
                    string docName = fi.Name;
                    int ind = docName.IndexOf("_");
                    if (ind > 0)
                    {
                        string type = docName.Substring(0, ind);
                        string id = docName.Substring(ind + 1).ToUpper();
                        list.Add(new DocInfoItem(id, fi.CreationTime, fi));
                    }
                }
                catch (Exception e)
                {
                    // A file whose name cannot be read is logged and skipped, so one bad entry
                    // does not stop the scan.
                    Log.Write(new Exception(LR.Get("Couldn't load document description") + " " + fi.Name + ": " + e.Message));

                    continue;
                }
            }
            DeleteDuplicates(list);
        }

        [Intellisense(false)]
        public static void AddDescription(DocumentDescription description)
        {
            DocumentDescriptionCollection list = nameToDescriptions[description.DocumentTypeName] as DocumentDescriptionCollection;
            if (list == null)
            {
                list = new DocumentDescriptionCollection();
                nameToDescriptions[description.DocumentTypeName] = list;
            }
            DocumentDescription dd = list.FindById(description.Id);
            if (dd != null)
                list.Remove(dd);
            list.Add(description);
             PersistDescription(description);
        }

        ///<summary>
        ///<para lang="ru">
        ///Возвращает описание документа
        ///</para>
        ///<param name="docTypeName">Имя типа документа</param>
        ///<returns type="Alnotor.Warehouse.DocumentDescriptionCollection">Коллекция описаний документов</returns>
        ///</summary>
        public static DocumentDescriptionCollection GetDescriptions(string docTypeName)
        {
            return GetDescriptions(docTypeName, false);
        }

        /// <summary>
        /// Result is the type's descriptions, narrowed for non-Supervisor groups by
        /// FindByWarehouseId and FindByUserId. When excludeSaving is true, documents being written
        /// are dropped.
        /// </summary>
        public static DocumentDescriptionCollection GetDescriptions(string docTypeName, bool excludeSaving)
        {
            DocumentDescriptionCollection collection = nameToDescriptions[docTypeName] as DocumentDescriptionCollection;
            // Creating and storing an empty collection means later calls find the key, even before
            // UpdateDescriptions has run for this type.
            if (collection == null)
            {
                collection = new DocumentDescriptionCollection();
                nameToDescriptions[docTypeName] = collection;
            }
            collection = collection.FindByDocumentTypeName(docTypeName);
            // Supervisor groups skip both narrowing steps and see every document of the type. Each
            // step runs only when the matching current warehouse or user and a current group are
            // set.
            if (Compact.MainApp.CurrentWarehouse != null && Compact.MainApp.CurrentGroup != null && (Security.RoleUserGroup)Compact.MainApp.CurrentGroup.Role != Security.RoleUserGroup.Supervisor)
            {
                collection = collection.FindByWarehouseId(Compact.MainApp.CurrentWarehouse.Id);
            }
            if (Compact.MainApp.CurrentUser != null && Compact.MainApp.CurrentGroup != null && (Security.RoleUserGroup)Compact.MainApp.CurrentGroup.Role != Security.RoleUserGroup.Supervisor)
            {
                collection = collection.FindByUserId(Compact.MainApp.CurrentUser.Id);
            }
            if (excludeSaving)
            {
                collection = FilterSavingDocuments(collection);
            }
            return collection;

        }

        /// <summary>
        /// Builds a new collection, so the input is left unchanged. Each IsDocumentSaving call
        /// takes the lock on its own, so the result is a snapshot that can go stale at once.
        /// </summary>
        public static DocumentDescriptionCollection FilterSavingDocuments(DocumentDescriptionCollection descrs)
        {
            DocumentDescriptionCollection result = new DocumentDescriptionCollection();
            foreach (DocumentDescription descr in descrs)
            {
                if (!IsDocumentSaving(descr.Id))
                {
                    result.Add(descr);
                }
            }

            return result;
        }

        [Intellisense(false)]
        public static DocumentDescriptionCollection GetFinishedDescriptions()
        {
            // Gathers descriptions for which FindByFinished(true) matches, across every loaded
            // type, into one new collection.
            DocumentDescriptionCollection result = new DocumentDescriptionCollection();
            foreach (string name in nameToDescriptions.Keys)
            {
                DocumentDescriptionCollection dd = nameToDescriptions[name] as DocumentDescriptionCollection;
                if (dd != null)
                {
                    DocumentDescriptionCollection fin = dd.FindByFinished(true);
                    result.AddRange(fin);
                }
            }
            return result;
        }

        [Intellisense(false)]
        public static void EmptyCache()
        {
            if (cashedDocs == null) return;
            for (int i = 0; i < cashedDocs.Count; i++)
            {
                if (ActionForm.GetFormByDocumentId(cashedDocs[i].Id) == null)
                {
                    cashedDocs.RemoveAt(i);
                    // RemoveAt shifts the later items down, so the index steps back to look at the
                    // item that moved into this slot. With three items and index 0 removed, i
                    // becomes -1 and then 0 again.
                    --i;
                }
            }
        }

        [Intellisense(false)]
        public static void UpdateDescriptions(DocumentTypeCollection documentTypes)
        {
            ChechDuplicate();

            foreach (DocumentType dt in documentTypes)
            {
                try
                {
                    UpdateDescriptions(dt.Name);
                }
                catch
                {
                    nameToDescriptions[dt.Name] = new DocumentDescriptionCollection();
                }
            }
        }

        ///<summary>
        ///<para lang="ru">
        ///Обновляет описания всех документов заданного типа
        ///</para>
        ///<param name="documentTypeName">Имя типа документа</param>
        ///</summary>
        [Intellisense(false)]
        public static void UpdateDescriptions(string documentTypeName)
        {
            // Rebuilds one type's collection from its files. It replaces the old collection
            // entirely instead of merging, and a missing documents folder leaves the type empty.
            DirectoryInfo dir = new DirectoryInfo(PathConfiguration.DocumentsPath);
            if (!dir.Exists)
            {
                nameToDescriptions[documentTypeName] = new DocumentDescriptionCollection();
                return;
            }
            // Only files named "<type>_<anything>.xml" are read. The pattern is built straight
            // from the type name.
            FileInfo[] files = dir.GetFiles(documentTypeName + "_*.xml");
            DocumentDescriptionCollection desriptors = new DocumentDescriptionCollection();
            List<FileInfo> errors = new List<FileInfo>();
            if (files != null)
                foreach (FileInfo fi in files)
                {
                    try
                    {
                        DocumentDescription descr = descrSerializer.DeserializeFile(fi.FullName) as DocumentDescription;

                        // Skips files that do not hold a description, and files whose name differs
                        // from the name the description itself gives. This keeps a description
                        // tied to the file it was read from.
                        if (descr == null || fi.Name != descr.GetCommonDocumentFileName()) continue;

                        desriptors.Add(descr);
                    }
                    catch (Exception e)
                    {
                        // Failed files are logged and collected so that recovery can be tried
                        // after the scan.
                        Log.Write(new Exception(LR.Get("Couldn't load document description") + " " + fi.Name +": " + e.Message));
                        errors.Add(fi);
                    }
                }

            // пробуем пересоздать описание документа по файлу истории изменений.
            if (errors.Count > 0)
            {
                foreach (FileInfo fi in errors)
                {
                    // ChangesTrackingManager.TryRecoverDocument is asked to rebuild the document
                    // from this file name. A description is added only when it returns a document
                    // that carries one.
                    Document doc = ChangesTrackingManager.TryRecoverDocument(documentTypeName, dir.FullName, fi.Name);
                    if (doc != null && doc.DocDescription != null)
                    {
                        desriptors.Add(doc.DocDescription);
                    }
                }
            }

            nameToDescriptions[documentTypeName] = desriptors;
        }

        [Intellisense(false)]
        public static void RemoveDescription(DocumentDescription description)
        {
            DocumentDescriptionCollection list = nameToDescriptions[description.DocumentTypeName] as DocumentDescriptionCollection;
            if (list != null)
                list.Remove(description);

        }

        [Intellisense(false)]
        public static void PersistDescription(DocumentDescription description)
        {
        }

        /// <summary>
        /// The indexer assignment accepts an id that is already marked, so a repeated mark does not
        /// throw.
        /// </summary>
        private static void SetSavingDocument(string docId)
        {
            lock (savingDocLock)
            {
                savingDocIds[docId] = null;
            }
        }

        private static void ResetSavingDocument(string docId)
        {
            lock (savingDocLock)
            {
                // Removing an id that was never marked does nothing.
                if (savingDocIds.ContainsKey(docId)) savingDocIds.Remove(docId);
            }
        }

        
        public static bool IsDocumentSaving(string docId)
        {
            lock (savingDocLock)
            {
                return savingDocIds.ContainsKey(docId);
            }
        }

        [Intellisense(false)]
        public static void Persist(string documentXml, DocumentDescription description)
        {
            if (string.IsNullOrEmpty(documentXml))
            {
                return;
            }

            string filename = Path.Combine(PathConfiguration.DocumentsPath, description.GetCommonDocumentFileName());

            // The id is marked as saving before the file is opened and cleared in finally, so
            // views calling FilterSavingDocuments never list a half-written file.
            SetSavingDocument(description.Id);
            try
            {
                // Text starting with "H4s" is taken as Base64 text of GZip data. It is decoded and
                // decompressed in 32 KB chunks into the file, and FileMode.Create truncates any
                // older content.
                if (documentXml.StartsWith("H4s"))
                {
                    using (FileStream fileStream = new FileStream(filename, FileMode.Create))
                    using (MemoryStream memStream = new MemoryStream(Convert.FromBase64String(documentXml)))
                    using (GZipInputStream gzipStream = new GZipInputStream(memStream))
                    {
                        byte[] buffer = new byte[32768];
                        int count;
                        while ((count = gzipStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            fileStream.Write(buffer, 0, count);
                        }
                    }
                }
                else
                {
                    // Any other text is written as-is through StreamWriter, which also replaces an
                    // existing file.
                    using (StreamWriter writer = new StreamWriter(filename))
                    {
                        writer.Write(documentXml);
                    }
                }
            }
            finally
            {
                ResetSavingDocument(description.Id);
            }
        }
        
        [Intellisense(false)]
        public static bool Persist(Document document)
        {
            return Persist(document, false, false);
        }

        /// <summary>
        /// Forces a write even with no unsaved changes and shows the progress message for large
        /// documents.
        /// </summary>
        public static bool PersistAnyway(Document document)
        {
            return Persist(document, true, true);
        }

        [Intellisense(false)]
        public static bool Persist(Document document, bool anyway, bool showMessage)
        {
            return Persist(document, anyway, showMessage, true);
        }

        [Intellisense(false)]
        public static bool Persist(Document document, bool anyway, bool showMessage, bool removeTracks)
        {
            // Server-hosted documents have no local file here and always count as saved.
            if (document.ServerHosted)
            {
                return true;
            }

            // Skips the write when it is not forced, nothing is unsaved, the document is not
            // finished and its file already exists. Finished documents are always rewritten.
            if (!anyway && !ChangesTrackingManager.HasNotSavedChanges(document) && !document.Finished && DocumentFilesExisted(document))
            {
                return true;
            }
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            // The real file and the temp file are named by the document's type. Serializing into
            // the temp file first leaves the existing file untouched if the write fails.
            string filename = Path.Combine(PathConfiguration.DocumentsPath, document.GetDocumentFileNameByDocumentType());
            string tempFile = Path.Combine(PathConfiguration.DocumentsPath, document.GetTempDocumentFileNameByDocumentType());
            SetSavingDocument(document.Id);
            try
            {
                // The progress message appears only when asked for and when declared plus current
                // lines exceed 30. For example, 20 + 15 = 35 shows it, while 20 + 10 = 30 does
                // not.
                if (showMessage && document.DeclaredItems.Count + document.CurrentItems.Count > 30)
                {
                    MessageWindow.ShowMessage(LR.Get("saved 0%"));
                }
                // Device suspending is turned off for the whole save and turned back on in
                // finally.
                MobileComputer.TurnOffSuspending();
                try
                {
                    // Frees memory before a large serialization. Any failure here is ignored so
                    // that it cannot stop the save.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch
                {
                }
                // While serializing, SafeFileStream write errors go to SafeFileStream_WriteError,
                // which asks the user whether to retry. The handler is removed in finally so that
                // it is never attached twice.
                Alnotor.DataCollection.SafeFileStream.WriteError += SafeFileStream_WriteError;
                DataExchanging.NorefSerializer.Serialize(document, tempFile);


                ConnectionManager.WaitForSDCardIfNeeded();

                // The saved file is read back and its line counts are compared with the document
                // in memory. Both a count mismatch and a read failure are wrapped in one "couldn't
                // load" exception, which the outer catch turns into false, so the rename below
                // never runs.
                if (Alnotor.Warehouse.Compact.MainApp.CheckDocumentsAfterSaving)
                {
                    try
                    {
                        Document doc = DataExchanging.Serializer.DeserializeFile(tempFile) as Document;
                        if (doc.DeclaredItems.Count != document.DeclaredItems.Count 
                            || doc.CurrentItems.Count != document.CurrentItems.Count)
                        {
                            throw new Exception(string.Format(LR.Get("When checking whether the document was saved {0}-{1} , the number of lines in the document did not match. The document cannot be considered correctly saved."),
                                document.Id, document.Name));
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception(string.Format(LR.Get("Couldn't load document {0}-{1} to check for saving."), document.Id, document.Name), e);
                    }
                }

                // The temp file replaces the real file only after serializing, and the optional
                // check, have succeeded.
                FileOps.Rename(tempFile, filename, true);

                // Change tracks describe edits not yet saved. Once the file is written they are
                // cleared through ChangesTrackingManager, and any leftover track file is also
                // deleted.
                if (removeTracks)
                {
                    ChangesTrackingManager.DeleteForDocument(document, false);

                    string trackFile = ChangesTrackingManager.GetTrackFilePath(document, false);
                    if (File.Exists(trackFile))
                    {
                        File.Delete(trackFile);
                    }
                }

                if (document.DocDescription != null)
                {
                    document.DocDescription.FillExpandableFields(document);
                    PersistDescription(document.DocDescription);
                }

                // A document saved for the first time becomes cached, so a later GetDocument
                // returns this same object.
                if (cashedDocs.FindById(document.Id) == null)
                {
                    cashedDocs.Add(document);
                }
              
                return true;
            }
            catch (Exception e)
            {
                Log.Write(document.Id + LR.Get("couldn't save it."), e);
                // After a failed save, documents without an open form are dropped from the cache
                // so that they are read again from disk.
                EmptyCache();
                return false;
            }
            finally
            {
                Alnotor.DataCollection.SafeFileStream.WriteError -= SafeFileStream_WriteError;

                MobileComputer.TurnOnSuspending();

                if (showMessage && MessageWindow.Visible)
                {
                    MessageWindow.HideMessage();
                }

                Cursor.Current = Cursors.Default;
                // The saving mark is cleared last, after the cursor and message are restored.
                // Application.DoEvents then lets the UI redraw.
                ResetSavingDocument(document.Id);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs while Persist serializes. It plays an error sound, logs the path and offset when
        /// the log is ready, and sets e.Try from the user's Yes or No, which tells SafeFileStream
        /// whether to retry the write.
        /// </summary>
        private static void SafeFileStream_WriteError(object sender, Alnotor.DataCollection.FileErrorEventArgs e)
        {
            try
            {
                AudioPlayer.PlayError();
            }
            catch { }


            if (Log.IsInitialized)
            {
                Log.Write(string.Format(LR.Get("Error writing file {0} at offset {1}"), e.Path, e.Position), e.Ex);
            }

            DialogResult yesno = CompactForms.MessageBox.Show(LR.Get("Error writing the document. Try again?"), LR.Get("Error"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (yesno == DialogResult.Yes)
            {
                e.Try = true;
            }
            else
            {
                e.Try = false;
            }
        }


        ///<summary>
        ///<para lang="ru">
        ///Открвает документ
        ///</para>
        ///<param name="descr">Документ</param>
        ///<returns type="Alnotor.Warehouse.Document">Документ</returns>
        ///</summary>
        [Intellisense(false)]
        public static Document GetDocument(DocumentDescription descr)
        {
            return GetDocument(descr, false);
        }

        [Intellisense(false)]
        public static Document GetDocument(string strId)
        {
            // Only searches the cache; a document that was never loaded or was evicted gives null.
            return cashedDocs.FindById(strId);
        }

        [Intellisense(false)]
        public static Document GetDocument(DocumentDescription descr, bool showMessage)
        {
            try
            {
                if (descr.ServerHosted)
                {
                    return new ServerHostedDocument(descr);
                }

                Document cashedDoc = cashedDocs.FindById(descr.Id);
                if (cashedDoc != null)
                {
                    // The cached document is given the description passed in, so callers always
                    // see the latest description object.
                    cashedDoc.DocDescription = descr;
                    return cashedDoc;
                }

                // Trims the cache before a load, so only documents with open forms plus this one
                // stay in memory.
                EmptyCache();
                string filename = descr.GetCommonDocumentFileName();
                filename = Path.Combine(PathConfiguration.DocumentsPath, filename);

                Compact.MobileComputer.TurnOffSuspending();

                DateTime prevNow = DateTime.Now;

                Document doc = null;
                using (FileStream input = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (showMessage)
                    {
                        Document.BeginShowDocumentLoading(input);
                    }
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // Character checking is off, so characters that are not valid in XML do not
                    // stop the read.
                    readerSettings.CheckCharacters = false;
                    XmlReader xr = XmlReader.Create(input, readerSettings);
                    try
                    {
                        doc = DataExchanging.Serializer.Deserialize(xr) as Document;
                        if (showMessage)
                        {
                            Document.EndShowDocumentLoading(false);
                        }
                    }
                    catch
                    {
                        // Closes the loading display in its error state before the exception moves
                        // on to the outer handlers.
                        Document.EndShowDocumentLoading(true);
                        throw;
                    }
                    finally
                    {
                        xr.Close();
                    }
                }
                TimeSpan ts = DateTime.Now - prevNow;
                Log.Write(string.Format("Document loaded - {0}", ts.ToString()), Log.LogType.Message);


                if (doc != null)
                {
                    cashedDocs.Add(doc);
                }

                if (Alnotor.Warehouse.Compact.MainApp.IsDebug)
                    Compact.MainApp.Debugger.OnDocumentChanged(doc);

                // Runs only after a successful read; a null result from the serializer is not
                // added to the cache above.
                doc.DocDescription = descr;
                return doc;
            }
            catch (OutOfMemoryException)
            {
                // Memory is reclaimed before the exception is rethrown, because the caller has to
                // handle this case.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                throw;
            }
            catch (System.FormatException e)
            {
                Log.Write(string.Format(LR.Get("Broken document file {0}. DocumentStorage.GetDocument(...)"), descr.Name), e);
                string filename = descr.GetCommonDocumentFileName();
                filename = Path.Combine(PathConfiguration.DocumentsPath, filename);
                try
                {
                    // A file that fails to parse is renamed with a ".bad" suffix, so
                    // UpdateDescriptions no longer picks it up under the "*.xml" pattern. A failed
                    // rename is only logged.
                    File.Move(filename, filename + ".bad");
                }
                catch (Exception)
                {
                    Log.Write(string.Format(LR.Get("The document file cannot be renamed {0}. DocumentStorage.GetDocument(...)"), descr.Name), e);
                }

                return null;
            }
            catch (Exception e)
            {
                Log.Write(string.Format(Alnotor.LR.Get("Couldn't open the document {0}. DocumentStorage.GetDocument(...)"), descr.Name), e);
                return null;
            }
            finally
            {
                Compact.MobileComputer.TurnOnSuspending();
            }
        }

        [Intellisense(false)]
        public static bool DocumentFilesExisted(Document doc)
        {
            string filename;
            string tempFile;

            filename = doc.GetDocumentFileNameByDocumentType();
            tempFile = doc.GetDocumentFileNameByDocumentType();
            filename = Path.Combine(PathConfiguration.DocumentsPath, filename);
            tempFile = Path.Combine(PathConfiguration.DocumentsPath, tempFile);
            if (File.Exists(filename) && File.Exists(tempFile))
            {
                return true;
            }
            return false;

        }

        [Intellisense(false)]
        public static bool DocumentFilesExisted(DocumentDescription doc)
        {
            string filename;
            string tempFile;

            filename = doc.GetCommonDocumentFileName();
            tempFile = doc.GetCommonDocumentFileName();
            filename = Path.Combine(PathConfiguration.DocumentsPath, filename);
            tempFile = Path.Combine(PathConfiguration.DocumentsPath, tempFile);
            if (File.Exists(filename) && File.Exists(tempFile))
            {
                return true;
            }
            return false;

        }

        [Intellisense(false)]
        public static bool IsDamaged(DocumentDescription doc)
        {
            string trackFilePath = ChangesTrackingManager.GetTrackFilePath(doc, false);
            if (string.IsNullOrEmpty(trackFilePath))
            {
                return false;
            }

            return File.Exists(trackFilePath) && !IsOpened(doc.Id);
        }

        [Intellisense(false)]
        public static void RemoveDocument(Document removedDoc)
        {
            try
            {
                Document docElem = cashedDocs.FindById(removedDoc.Id);
                if (docElem != null)
                {
                    cashedDocs.Remove(docElem);
                }

                DocumentDescriptionCollection descrArray = nameToDescriptions[removedDoc.DocumentTypeName] as DocumentDescriptionCollection;
                if (removedDoc.DocDescription != null)
                {
                    RemoveDescription(removedDoc.DocDescription);
                }

                string filePathDoc = Path.Combine(PathConfiguration.DocumentsPath, removedDoc.GetDocumentFileNameByDocumentType());
                if (File.Exists(filePathDoc))
                {
                    File.Delete(filePathDoc);
                }

                // The folder shares the document file's name without ".xml"; for "Inv_7.xml" it is
                // "Inv_7". It is deleted with all its contents.
                string filePathDocCommonType = Path.Combine(PathConfiguration.DocumentsPath, Path.GetFileNameWithoutExtension(filePathDoc));
                if (Directory.Exists(filePathDocCommonType))
                {
                    Directory.Delete(filePathDocCommonType, true);
                }

                string filePathDocProducts = Path.Combine(PathConfiguration.DocumentsPath, ProductsManager.GetDocumentProductsFileName(removedDoc.Id));
                if (Directory.Exists(filePathDocProducts))
                {
                    Directory.Delete(filePathDocProducts, true);
                }

                string trackFilePath = ChangesTrackingManager.GetTrackFilePath(removedDoc, false);
                if (!string.IsNullOrEmpty(trackFilePath) && File.Exists(trackFilePath))
                {
                    File.Delete(trackFilePath);
                }

                // Track paths are asked for both with false and with true, and each one is deleted
                // only if it is non-empty and exists.
                trackFilePath = ChangesTrackingManager.GetTrackFilePath(removedDoc, true);
                if (!string.IsNullOrEmpty(trackFilePath) && File.Exists(trackFilePath))
                {
                    File.Delete(trackFilePath);
                }
            }
            catch (Exception e)
            {
                Log.Write(new Exception(string.Format(Alnotor.LR.Get("Couldn't delete document {0}: {1}"), removedDoc.DocumentTypeName + removedDoc.Id, e.Message)));
            }
        }

        [Intellisense(false)]
        public static void RemoveDocument(DocumentDescription removedDoc)
        {
            try
            {
                RemoveDescription(removedDoc);
                Document docElem = cashedDocs.FindById(removedDoc.Id);
                if (docElem != null)
                {
                    cashedDocs.Remove(docElem);
                }
                string filePathDoc = Path.Combine(PathConfiguration.DocumentsPath, removedDoc.GetCommonDocumentFileName());
                if (File.Exists(filePathDoc))
                {
                    File.Delete(filePathDoc);
                }

                string trackFilePath = ChangesTrackingManager.GetTrackFilePath(removedDoc, false);
                if (!string.IsNullOrEmpty(trackFilePath) && File.Exists(trackFilePath))
                {
                    File.Delete(trackFilePath);
                }

                trackFilePath = ChangesTrackingManager.GetTrackFilePath(removedDoc, true);
                if (!string.IsNullOrEmpty(trackFilePath) && File.Exists(trackFilePath))
                {
                    File.Delete(trackFilePath);
                }

                string filePathDocCommonType = Path.Combine(PathConfiguration.DocumentsPath, Path.GetFileNameWithoutExtension(filePathDoc));
                if (Directory.Exists(filePathDocCommonType))
                {
                    Directory.Delete(filePathDocCommonType, true);
                }
                string filePathDocProducts = Path.Combine(PathConfiguration.DocumentsPath, ProductsManager.GetDocumentProductsFileName(removedDoc.Id));
                if (Directory.Exists(filePathDocProducts))
                {
                    Directory.Delete(filePathDocProducts, true);
                }
            }
            catch (Exception e)
            {
                Log.Write(new Exception(string.Format(Alnotor.LR.Get("Couldn't delete document {0}.xml: {1}"), removedDoc.DocumentTypeName + removedDoc.Id, e.Message)));
            }
        }

        [Intellisense(false)]
        public static Document AddDocument(string fileName)
        {
            string filePath = Path.Combine(PathConfiguration.DocumentsPath, fileName);
            if (!File.Exists(filePath))
            {
                return null;
            }

            Document doc = DataExchanging.Serializer.DeserializeFile(filePath) as Document;
            if (doc == null)
            {
                return null;
            }
            AddToList(doc);

            return doc;
        }

        /// <summary>
        /// Adds the document to the cache without checking for an existing entry with the same Id.
        /// It links a description only when that type's collection is already loaded, creating and
        /// registering one if the Id is new; otherwise DocDescription stays as it was.
        /// </summary>
        private static void AddToList(Document doc)
        {

            cashedDocs.Add(doc);

            DocumentDescriptionCollection descrArray = nameToDescriptions[doc.DocumentTypeName] as DocumentDescriptionCollection;
            if (descrArray != null)
            {
                DocumentDescription descr = descrArray.FindById(doc.Id);
                if (descr == null)
                {
                    descr = new DocumentDescription(doc);
                    descrArray.Add(descr);
                    PersistDescription(descr);
                }
                doc.DocDescription = descr;
            }


        }

        [Intellisense(false)]
        public static void AddDocument(Document doc)
        {
            try
            {
                AddToList(doc);
                Persist(doc);

                if (Alnotor.Warehouse.Compact.MainApp.IsDebug)
                {
                    Compact.MainApp.Debugger.GetDocument( doc.Id);
                    Compact.MainApp.Debugger.OnDocumentChanged(doc);
                }
            }
            catch (Exception e)
            {
                Log.Write(new Exception(string.Format(Alnotor.LR.Get("Couldn't add document {0}.xml: {1}"), doc.DocumentTypeName + doc.Id, e.Message)));
            }

        }

        [Intellisense(false)]
        public static bool FinishedDocumentsAvaible
        {
            get
            {
                // Returns true as soon as any loaded type has a description matching
                // FindByFinished(true).
                foreach (string name in nameToDescriptions.Keys)
                {
                    DocumentDescriptionCollection dd = nameToDescriptions[name] as DocumentDescriptionCollection;
                    if (dd != null)
                    {
                        if (dd.FindByFinished(true).Count > 0)
                            return true;
                    }
                }
                return false;
            }
        }

        [Intellisense(false)]
        public static bool ActiveDocumentsAvaible
        {
            get
            {
                foreach (string name in nameToDescriptions.Keys)
                {
                    DocumentDescriptionCollection dd = nameToDescriptions[name] as DocumentDescriptionCollection;
                    if (dd != null)
                    {
                        // Counts only descriptions for the current user, so MainApp.CurrentUser
                        // must be set before this property is read.
                        if (dd.FindByUserId(Compact.MainApp.CurrentUser.Id).FindByFinished(false).Count > 0)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// A type with no stored count reports 0.
        /// </summary>
        public static int GetDistibutedDocumentsCount(string docTypeName)
        {
            if (distibutedDocumentsCount.ContainsKey(docTypeName))
            {
                return Convert.ToInt32(distibutedDocumentsCount[docTypeName]);
            }
            return 0;
        }

        [Intellisense(false)]
        public static void SetDistibutedDocumentsCount(string docTypeName, int count)
        {
            // Negative counts are stored as 0, so readers never see a value below zero.
            if (count < 0) count = 0;
            distibutedDocumentsCount[docTypeName] = count;
        }

        public static int GetServerDocumentsCount(string docTypeName)
        {
            // Server counters are read and written under a lock on the class type, the same lock
            // that ClearServerHostedInfo takes.
            lock (typeof(DocumentStorage))
            {
                if (serverDocumentsCount.ContainsKey(docTypeName))
                {
                    return Convert.ToInt32(serverDocumentsCount[docTypeName]);
                }
                return 0;
            }
        }

        [Intellisense(false)]
        public static void SetServerDocumentsCount(string docTypeName, int count)
        {
            lock (typeof(DocumentStorage))
            {
                if (count < 0) count = 0;
                serverDocumentsCount[docTypeName] = count;
            }
        }

        [Intellisense(false)]
        public static DocumentDescriptionCollection GetServerHostedDescriptions(string docTypeName)
        {
            // A type with no entry gets a new empty collection, which is not stored.
            DocumentDescriptionCollection result = null;
            if (serverHostedDescriptions.TryGetValue(docTypeName, out result))
            {
                return result;
            }

            return new DocumentDescriptionCollection();
        }

        [Intellisense(false)]
        public static void SetServerHostedDescriptions(string docTypeName, DocumentDescriptionCollection descrs)
        {
            serverHostedDescriptions[docTypeName] = descrs;
        }

        [Intellisense(false)]
        public static Exception GetServerHostedDescriptionError(string docTypeName)
        {
            Exception result = null;
            if (serverHostedDescriptionErrors.TryGetValue(docTypeName, out result))
            {
                return result;
            }

            return null;
        }

        [Intellisense(false)]
        public static void SetServerHostedDescriptionError(string docTypeName, Exception err)
        {
            serverHostedDescriptionErrors[docTypeName] = err;
        }

        [Intellisense(false)]
        public static void ClearServerHostedDescriptions(string docTypeName)
        {
            serverHostedDescriptions.Remove(docTypeName);
        }

        /// <summary>
        /// Clears server-hosted errors, descriptions and counters together under the class-type
        /// lock.
        /// </summary>
        [Intellisense(false)]
        public static void ClearServerHostedInfo()
        {
            lock (typeof(DocumentStorage))
            {
                serverHostedDescriptionErrors.Clear();

                serverHostedDescriptions.Clear();
                serverDocumentsCount.Clear();
            }
        }

        [Intellisense(false)]
        public static void ClearDistributedDocumentsInfo()
        {
            distibutedDocumentsCount.Clear();
        }

        public static event EventHandler ServerHostedChanged;

        [Intellisense(false)]
        public static void OnEndDocumentEditing(Document document, bool needFinish, bool release, Compact.ActionEventArgs e)
        {
            try
            {
                opencloseProcess = true;

                if (document == null)
                    return;

                // The tab is removed before the virtual check, so virtual documents also leave the
                // tab strip.
                if (Compact.MainApp.AllowSwitchDocuments)
                {
                    if (tcontrol != null)
                    {
                        tcontrol.Items.Remove(document);
                    }
                }

                // Virtual document types are never saved or removed here.
                if (document.DocumentType.Virtual)
                {
                    return;
                }

                if (document.ServerHosted)
                {
                    DataExchanging.SHCloseServerHostedDocument(document.Id, needFinish);
                    return;
                }

                // Releasing a document deletes it locally under folder-based exchange; otherwise
                // DataExchanging.ReleaseDocument handles it. Either way nothing is saved.
                if (release)
                {
                    // отказ от распределения
                    if (Compact.MainApp.FolderBasedExchange)
                    {
                        RemoveDocument(document);
                        return;
                    }
                    DataExchanging.ReleaseDocument(document);
                    return;
                }

                bool bRemoved = false;
                // Types marked RemoveAfterFinish are deleted on finish instead of saved.
                if (needFinish && document.DocumentType.RemoveAfterFinish)
                {
                    bRemoved = true;
                    RemoveDocument(document);
                }

                if (!bRemoved)
                {
                    // Finished is assigned only when it changes or there are unsaved edits, and
                    // the save shows the progress message for large documents.
                    if (document.Finished != needFinish || ChangesTrackingManager.HasNotSavedChanges(document))
                    {
                        document.Finished = needFinish;
                    }
                    Persist(document, false, true);
                }

                if (needFinish)
                {
                    if (DocumentFinished != null)
                    {
                        DocumentFinished(document, new DocumentEventArgs(document));
                    }

                    // Outside batch mode, finishing a document starts an exchange right away.
                    if (Compact.MainApp.CurrentGroup != null && !Compact.MainApp.CurrentGroup.BatchMode)
                    {
                        AdvDataExchanger.CurrentExchanger.Exchange(true);
                    }
                }
            }
            finally
            {
                opencloseProcess = false;
            }

        }

        public static event EventHandler<DocumentEventArgs> DocumentFinished;

        ///<summary>
        ///<para lang="ru">
        ///ВНИМАНИЕ! Метод устарел и будет удален.
        ///</para>
        ///<param name="doc">Документ</param>
        ///<param name="host">Элемент управления-контейнер</param>
        ///</summary>
        [Obsolete()]
        [Intellisense(false)]
        public static void OpenForEdit(Document doc, Alnotor.CompactForms.FormControl host)
        {
            // Set before the tab selection below changes, so tcontrol_SelectedIndexChanged ignores
            // the changes made here.
            opencloseProcess = true;
            try
            {
                // Добавляем редактируемый документ в стек сессии, нужно для того, чтобы на форму можно было прокинуть валидаторы
                FormStack.Session["editedDocument"] = doc;
                Alnotor.Warehouse.Compact.ActionForm form;

                if (Compact.MainApp.AllowSwitchDocuments)
                {
                    // The tab control is created on first use: its template is loaded, the
                    // selection handler is attached, it starts hidden, and it becomes the
                    // FormStack header.
                    if (tcontrol == null)
                    {
                        tcontrol = new CompactForms.TabControl();
                        tcontrol.LoadTemplate(Path.Combine(PathConfiguration.DocumentsPath, "FormTemplates\\docstab.xml"));
                        tcontrol.SelectedIndexChanged += new EventHandler(tcontrol_SelectedIndexChanged);
                        tcontrol.Visible = false;
                        FormTemplatesLoader.Load(Path.Combine(PathConfiguration.DocumentsPath, "Templates\\docstab.xml"));
                        FormStack.FormStackHeader = tcontrol;
                    }
                    bool hasDoc = false;
                    // A tab counts as this document when its item is a Document with the same Id.
                    // A match is only selected; otherwise the document is added and then selected.
                    foreach (object oDoc in tcontrol.Items)
                    {
                        Document d = oDoc as Document;
                        if (d != null)
                        {
                            if (d.Id != doc.Id)
                                continue;
                            else
                            {
                                hasDoc = true;
                                break;
                            }
                        }
                    }
                    if (hasDoc)
                    {
                        tcontrol.SelectedItem = doc;
                    }
                    else
                    {
                        tcontrol.Items.Add(doc);
                        tcontrol.SelectedItem = doc;
                    }

                }

                // A form already open for this document is shown again instead of running the
                // opening workflow a second time.
                form = ActionForm.GetFormByDocumentId(doc.Id);

                if (form != null)
                {
                    FormStack.Show(form);
                    return;
                }

                DocumentOpeningService svc = new Alnotor.Warehouse.Compact.DocumentOpeningService(host);
                svc.RunDocumentWorkflow(doc, doc.DocumentType);

            }
            finally
            {
                opencloseProcess = false;
            }
        }

        ///<summary>
        ///<para lang="ru">
        ///Проверяет, открыт ли документ
        ///</para>
        ///<param name="docId">Идентификатор документа</param>
        ///<returns type="System.Boolean"><c>true</c> - если документ открыт, иначе <c>false</c></returns>
        ///</summary>
        [Intellisense(false)]
        public static bool IsOpened(string docId)
        {
            return ActionForm.GetFormByDocumentId(docId) != null;
        }

        [Intellisense(false)]
        public static bool Close(Document doc)
        {
            // Closing with no state given uses ApplicationState.Abort.
            return Close(doc, ApplicationState.Abort);
        }

        ///<summary>
        ///<para lang="ru">
        ///Закрывает документ
        ///</para>
        ///<param name="doc">Документ</param>
        ///<param name="state">Актуальное для предыдущего состояния закрытие документа</param>
        ///<returns type="System.Boolean"><c>true</c> - если закрытие документа прошло успешно, иначе <c>false</c></returns>
        ///</summary>
        [Intellisense(false)]
        public static bool Close(Document doc, ApplicationState state)
        {
            ActionForm form = ActionForm.GetFormByDocumentId(doc.Id);
            // A document with no open form needs no closing and counts as closed; in this method
            // the result is true either way.
            if (form == null) return true;
            form.Abort(state);
            return true;
        }

        ///<summary>
        ///<para lang="ru">
        ///Возвращает коллекцию открытых документов
        ///</para>
        ///<returns type="Alnotor.Warehouse.DocumentCollection">Коллекция открытых документов</returns>
        ///</summary>
        [Intellisense(false)]
        public static DocumentCollection GetOpenedDocuments()
        {
            return ActionForm.GetOpenedDocuments();
        }

        private static void tcontrol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made while documents are opened or closed are ignored. Otherwise only a form
            // different from the current one is shown, which avoids showing the same form again.
            if (opencloseProcess) return;
            if (tcontrol == null) return;

            Document d = tcontrol.SelectedItem as Document;
            if (d == null) return;
            ActionForm form = ActionForm.GetFormByDocumentId(d.Id);
            if (form != null && form != FormStack.Current)
            {
                FormStack.Show(form);
            }
        }

        /// <summary>
        /// True while OpenForEdit or OnEndDocumentEditing runs, so tab selection events they cause
        /// do not switch forms.
        /// </summary>
        private static bool opencloseProcess = false;
        private static CompactForms.TabControl tcontrol = null;

        /// <summary>
        /// Создает копию документа с новым id.
        /// </summary>
        /// <param name="originDocDescription">Исходный документ, который необходимо скопировать</param>
        /// <returns>Новый объект типа DocumentDescription</returns>
        public static DocumentDescription Clone(DocumentDescription originDocDescription)
        {
            return Clone(originDocDescription, null, null);
        }

        /// <summary>
        /// Copies a document's file under a new id, changes Id and optionally Barcode and Name,
        /// saves it, and registers it through AddDocument. Any failure is logged at debug level and
        /// gives null.
        /// </summary>
        public static DocumentDescription Clone(DocumentDescription originDocDescription, string copiedDocBarcode, string copiedDocName)
        {
            try
            {
                if (originDocDescription == null) throw new ArgumentNullException("originDocDescription");

                string originDocFileName = originDocDescription.GetCommonDocumentFileName();
                string originDocFilePath = Path.Combine(PathConfiguration.DocumentsPath, originDocFileName);

                if (!File.Exists(originDocFilePath)) throw new FileNotFoundException(originDocFilePath);

                // Documents created on the device get a "new_" prefix on their id. For type "Inv"
                // and a device-created original, the copy is "Inv_new_<guid>.xml" under
                // DocumentsPath.
                string copyDocId = string.Format(originDocDescription.CreatedOnPDA ? "new_{0}" : "{0}", Guid.NewGuid());
                string copyDocFileName = string.Format("{0}_{1}.xml", originDocDescription.DocumentTypeName, copyDocId);
                string copyDocFilePath = Path.Combine(PathConfiguration.DocumentsPath, copyDocFileName);
                if (File.Exists(copyDocFilePath))
                {
                    throw new Exception(Alnotor.LR.Get("A file with the same name as the copied document already exists"));
                }
                // File.Copy does not overwrite, and the check just above already rules out an
                // existing file with the copy's name.
                File.Copy(originDocFilePath, copyDocFilePath);

                Document copiedDoc = DataExchanging.Serializer.DeserializeFile(copyDocFilePath) as Document;
                if (copiedDoc == null) throw new Exception(Alnotor.LR.Get("Failed to deserialize the copied document file"));
                copiedDoc.Id = copyDocId;
                // A null barcode keeps the original while an empty string replaces it. The name
                // changes only when the new one is non-empty.
                if (copiedDocBarcode != null) copiedDoc.Barcode = copiedDocBarcode;
                if (!string.IsNullOrEmpty(copiedDocName)) copiedDoc.Name = copiedDocName;
                DataExchanging.Serializer.Serialize(copiedDoc, copyDocFilePath);

                // The full path passes through Path.Combine in AddDocument unchanged. The copy is
                // then cached, and it gets a description when its type's collection is loaded.
                copiedDoc = AddDocument(copyDocFilePath);
                if (copiedDoc == null) throw new Exception(Alnotor.LR.Get("Failed to add copied document to document storage"));

                return copiedDoc.DocDescription;
            }
            catch (Exception ex)
            {
                Log.Write("Documents.Clone failed", ex, Log.LogType.Debug);
                return null;
            }
        }
    }
}
