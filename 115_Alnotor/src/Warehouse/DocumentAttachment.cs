/*
 * Keeps a document's attachments as files on disk and exposes them to COM clients under reflection
 * aliases. A DocumentAttachmentCollection belongs to a Document and holds attachments by file
 * name, compared case-insensitively. The public Add checks that the file exists and that the name
 * is not taken. When GetAttachment finds no local entry, it asks the document's data storage for
 * the bytes, writes them into a per-document subfolder of the connection data folder, and caches
 * an attachment marked as coming from the server. Disposing or finalizing that attachment deletes
 * its file, and also the folder if no files are left in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using Alnotor.Reflect;

namespace Alnotor.Warehouse
{
    /// <summary>Вложение документа для передачи на сервер с помошью COM.</summary>
    [ComVisible(true), System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.DocumentAttachment")]
    [Guid("F2833455-F7C6-44B1-B06F-A7A14864257A")]
    [Alnotor.Reflect.ReflectionAlias("Вложение")]
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
    public class DocumentAttachment : BusinessObject, IDisposable
    {
        /// <summary>
        /// True only for attachments whose file GetAttachmentForServer wrote to a local folder, and
        /// it makes disposal delete that file. Attachments created by path through the two-argument
        /// constructor keep false, so disposing them never touches the file.
        /// </summary>
        bool fromServer = false;

        /// <summary>
        /// Stores both values as given, without checking the path. The public Add of the collection
        /// checks that the file exists before it calls this.
        /// </summary>
        internal DocumentAttachment(string filename, string attachmentPath)
        {
            AttachmentPath = attachmentPath;
            Filename = filename;            
        }

        /// <summary>
        /// Used by the collection for downloaded copies, which pass true so that Dispose removes
        /// the written file.
        /// </summary>
        internal DocumentAttachment(string filename, string attachmentPath, bool fromServer)
            : this(filename, attachmentPath)
        {
            this.fromServer = fromServer;
        }

        /// <summary>Путь к файлу вложения</summary>
        [ReflectionAlias("ПутьКФайлу")]
        public string AttachmentPath
        {
            get; private set;
        }

        /// <summary>Имя файла вложения</summary>
        [ReflectionAlias("ИмяФайла")]
        public string Filename
        {
            get; private set;
        }

        /// <summary>Получает содержимое вложения в бинарном виде.</summary>
        /// <returns>Массив байт</returns>
        [ReflectionAlias("ПолучитьБайты")]
        public byte[] GetBytes()
        {
            // Reads the whole file on each call, so the result reflects what is on disk at that
            // moment.
            return File.ReadAllBytes(AttachmentPath);
        }

        /// <summary>Получает содержимое вложения в виде потока</summary>
        /// <returns>Поток</returns>
        [ComVisible(false)]
        public System.IO.Stream GetStream()
        {
            // With FileMode.Open and no access argument, the file must already exist and is opened
            // for reading and writing without sharing. The caller must close the stream.
            return File.Open(AttachmentPath, FileMode.Open);
        }

        /// <summary>Получает содержимое вложения в виде изображении</summary>
        /// <returns>Изображение</returns>
        [ComVisible(false)]
        public System.Drawing.Image GetImage()
        {
            // Image.FromFile keeps the file open until the image is disposed, so deleting a
            // downloaded copy while such an image is alive fails and is only logged.
            return Image.FromFile(AttachmentPath);
        }

        /// <summary>
        /// Every failure is caught and logged rather than rethrown, so neither Dispose nor the
        /// finalizer throws.
        /// </summary>
        private void deleteServerAttachment()
        {
            try
            {
                if (!fromServer)
                    return;

                if (!File.Exists(AttachmentPath)) 
                    return;

                // The directory is captured before the delete because it is needed afterwards to
                // test for emptiness.
                FileInfo FI = new FileInfo(AttachmentPath);
                DirectoryInfo DI = FI.Directory;

                File.Delete(AttachmentPath);

                // Only files are counted. If a document folder holds two downloaded files and one
                // is disposed, the folder stays until the second is deleted too.
                FileInfo[] FIs = DI.GetFiles();
                if (FIs.Length == 0)
                    Directory.Delete(DI.FullName);

            }
            catch (Exception ex)
            {
                Log.Write(MultiLang.TR.Translate("BLL-gw-717", "deleteServerAttachment"), ex);
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Set after the first cleanup, so repeated Dispose calls and the later finalizer do
        /// nothing.
        /// </summary>
        private bool disposedValue = false; // Для определения избыточных вызовов

        /// <summary>
        /// The file cleanup runs whatever the value of disposing, both from an explicit Dispose and
        /// from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                deleteServerAttachment();
                
                disposedValue = true;
            }
        }

        /// <summary>
        /// Runs the cleanup when Dispose was never called, so an abandoned downloaded copy is still
        /// removed once the object is collected.
        /// </summary>
        ~DocumentAttachment()
        {
            Dispose(false);
        }

        // Этот код добавлен для правильной реализации шаблона высвобождаемого класса.
        public void Dispose()
        {
            // Не изменяйте этот код. Разместите код очистки выше в методе Dispose(bool disposing).
            Dispose(true);
        }
        #endregion               
    }

    /// <summary>Коллекция вложений документа для передачи на сервер с помошью COM.</summary>
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.DocumentAttachmentCollection")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.Collection)]
    [Alnotor.Reflect.ReflectionAlias("КоллекцияВложений")]
    public class DocumentAttachmentCollection : BusinessObjectCollection
    {
        /// <summary>
        /// The document whose Id and data storage GetAttachmentForServer uses to fetch and place
        /// downloaded files.
        /// </summary>
        Document owner;

        internal DocumentAttachmentCollection(Document owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Deduplicates by reference: an attachment already in the list is not added again and -1
        /// is returned, otherwise the new index is returned. Names are not checked here, unlike in
        /// the public overload.
        /// </summary>
        internal int Add(DocumentAttachment docAttachment)
        {
            if (!List.Contains(docAttachment))
            {
                return List.Add(docAttachment);
            }

            return -1;
        }

        /// <summary>Добавить вложение.</summary>
        /// <param name="filename">Имя файла вложения</param>
        /// <param name="attachmentPath">Путь к файлу вложения</param>
        [Alnotor.Reflect.ReflectionAlias("Добавить")]
        public void Add(string filename, string attachmentPath)
        {
            // Existence is checked only at add time. The attachment keeps just the path, so the
            // file must still be there when it is read later.
            if (!File.Exists(attachmentPath)) throw new ArgumentException(string.Format(MultiLang.TR.Translate("AZ6viQ-267", "The file on the path '{0}' does not exist"), attachmentPath), "attachmentPath");
            // A null or empty name falls back to the file's own name; for example, the path
            // C:\in\scan.jpg gives scan.jpg.
            if (string.IsNullOrEmpty(filename))
                filename = Path.GetFileName(attachmentPath);

            // Both sides are lowered before comparing, so adding Scan.JPG after scan.jpg throws.
            foreach (DocumentAttachment item in List)
            {
                if (item.Filename.ToLower() == filename.ToLower())
                    throw new Exception(string.Format(MultiLang.TR.Translate("AZ6vgw-266", "The file named '{0}' has already been added to the attachments"), filename));
            }

            DocumentAttachment da = new DocumentAttachment(filename, attachmentPath);
            Add(da);
        }

        /// <summary>Удалить вложение.</summary>
        /// <param name="docAttachment">Вложение</param>
        [ComVisible(false)]
        internal void Remove(DocumentAttachment docAttachment)
        {
            List.Remove(docAttachment);
        }

        /// <summary>Удалить вложение.</summary>
        /// <param name="filename">Имя файла вложения</param>
        [Alnotor.Reflect.ReflectionAlias("Удалить")]
        public void Remove(string filename)
        {
            // Finds the first entry with a case-insensitively matching name and removes it by
            // position. An unknown name is ignored silently. The removed attachment is not
            // disposed, so its file stays.
            int index = 0;
            bool found = false;

            foreach (DocumentAttachment item in List)
            {
                if (item.Filename.ToLower() == filename.ToLower())
                {
                    found = true;
                    break;
                }

                index++;
            }

            if (found)
            {
                List.RemoveAt(index);
            }
        }

        [ComVisible(false)]
        internal DocumentAttachment this[int index]
        {
            get
            {
                // The as cast yields null for any element that is not a DocumentAttachment.
                return List[index] as DocumentAttachment;
            }
        }

        /// <summary>
        /// The lookup goes through GetAttachment, so reading this indexer can download from the
        /// server and add to the list.
        /// </summary>
        public DocumentAttachment this[string name]
        {
            get
            {
                return GetAttachment(name);
            }
        }

        /// <summary>
        /// Returns null when there is no storage connector, when the storage has no data for this
        /// name, or when the target path would leave the connection data folder.
        /// </summary>
        private DocumentAttachment GetAttachmentForServer(string filename)
        {
            if (StorageConnector.Instance == null)
                return null;

            // The document's own storage takes priority; the connector's shared storage is used
            // only when the document returns null.
            var ds = owner.GetDataStorage() ?? StorageConnector.Instance.DataStorage;

            var data = ds.GetDocumentAttachment(owner.Id, filename);
            if (data == null)
                return null;

            var mobilePath = StorageConnector.Instance.GetCurrentApp().Folders.GetConnectionDataFolder("");
            string path = Path.Combine(mobilePath, owner.Id);
            string Filename = Path.Combine(path, filename);

            // Each level must resolve under its parent. A name such as ..\other.txt resolves
            // outside the document folder, so null is returned before anything is written.
            if (!IsInsideFolder(mobilePath, path) || !IsInsideFolder(path, Filename))
                return null;

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Overwrites any file already at that path.
            File.WriteAllBytes(Filename, data);
            // Marked as coming from the server, so disposing it deletes the file just written.
            return new DocumentAttachment(filename, Filename, true);
        }

        private static bool IsInsideFolder(string folder, string candidate)
        {
            // Appends exactly one separator to the full base path, so C:\data\doc12 does not count
            // as inside C:\data\doc1. An empty folder means the current directory, and case is
            // ignored. The base folder itself, C:\data\doc1 without a trailing separator, does not
            // pass.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(candidate).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Получить вложение.</summary>
        /// <param name="filename">Имя файла вложения</param>
        /// <returns>Объект вложения</returns>
        [Alnotor.Reflect.ReflectionAlias("Получить")]
        public DocumentAttachment GetAttachment(string filename)
        {
            // Local entries are searched first, with the same case-insensitive match as Add and
            // Remove.
            foreach (DocumentAttachment item in List)
            {
                if (item.Filename.ToLower() == filename.ToLower())
                    return item;
            }

            //Такого вложения нет запросим его с сервера
            if (StorageConnector.Instance == null)
                return null;

            // A downloaded attachment is cached in the list, so later lookups of the same name
            // find it without rewriting the file.
            DocumentAttachment docatt = GetAttachmentForServer(filename);
            if (docatt != null)
                List.Add(docatt);

            return docatt;
        }

    }
}
