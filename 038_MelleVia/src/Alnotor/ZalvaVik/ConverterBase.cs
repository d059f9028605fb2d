/*
 * Provides the shared machinery for converters that write documents out to files and read them
 * back, leaving the file format to subclasses through GetExtension, WriteDocElements,
 * WriteSectionHeader, ReadSourceDocument and CreateExchanger. On the writing path, IterateWriting
 * makes each expandable the session's current one, evaluates every template item of a section
 * against it and passes the resulting value list to WriteDocElements. On the reading path, a
 * subclass passes a section and its value list to SetDocumentValues, which routes the values by
 * section name onto the document header, a document item or a table row, and lets an optional
 * import processor supply and approve each target. Both paths depend on values being in the same
 * order as the section's items. Progress goes out through ProgressChanged, and file names are
 * built from the upload or download folder plus the subclass extension.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Alnotor.Parsing;
using Alnotor.Warehouse;
using Alnotor.Endpoint;
using Alnotor.Security;
using Alnotor.Security.LicenseInfo;
using Alnotor.Endpoint.Metadata;
using Alnotor.DataCollection;
using Alnotor.Authenticator.System;
using Alnotor.Authenticator;
using Alnotor.Data;
using Alnotor.Endpoint.DataModel;
using Alnotor.Data.Providers;
using Alnotor.Data.IO;

namespace Alnotor.ZalvaVik
{
	public abstract partial class ConverterBase : IDataConverter, IDisposable
	{
        private bool _notReadFirstString;
		/// <summary>
        /// Is it neccesary to skip the first string in file when process it reading the file?
		/// </summary>
        public bool NotReadFirstString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _notReadFirstString;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _notReadFirstString = value;
            }
        }

        protected IStorageAccessProvider storageAccessProvider;
		/// <summary>
		/// Event allow to process progress events inside converter
		/// </summary>
		private ProgressEventHandler ProgressEvent;
		/// <summary>
		/// Folder path for documents that will be uploaded to ZalvaVik
		/// </summary>
		protected string uploadFolder;
		/// <summary>
		/// Folder path for downloaded from ZalvaVik documents
		/// </summary>
		protected string downloadFolder;
		/// <summary>
		/// Folder path for templates which will be uploaded to ZalvaVik
		/// </summary>
		protected string uploadTemplatesFolder;
		/// <summary>
		/// Folder path for templates which will be downloaded from ZalvaVik
		/// </summary>
		protected string downloadTemplatesFolder;

        /// <summary>
        /// List of assemblies to be excluded while content analyzing
        /// </summary>
        protected List<String> _listExcludeAssemblies;

        /// <summary>
        /// Encoding used for reading/writing document files
        /// </summary>
        private Encoding encoding;

        /// <summary>
        /// Charracter which is used in items separation
        /// </summary>
        protected char TemplateStringSeparator;

		#region DataProviders

		protected IDataProvider mainExchanger;

        private Dictionary<String, IDocumentExportProcessor> docExporters;
        private Dictionary<String, IDocumentImportProcessor> docImporters;
        private Dictionary<String, ITableProcessor> tableProcessors;

        private ITableProcessor uploadTableProcessor;
        private DocumentTableInfo uploadTableInfo;

		#endregion DataProviders
		
		#region Constants
		/// <summary>
		/// Names of the tables identifier and their names
		/// </summary>
        protected const string cellsBookName = "Места хранения|cells";
        protected const string productsBookName = "Номенклатура|products";
        static string palletsBookName;
		#endregion

		#region Abstract Methods

		/// <summary>
		/// Methods which are defined in inherited classes.
		/// Extension string of created documents (.txt or .xml)
		/// </summary>
		/// <returns>Extension of file</returns>
		public abstract string GetExtension();

        /// <summary>
        /// Writing values for header section of the document
        /// </summary>
        /// <param name="section">Section to be analyzed</param>
        protected abstract void WriteSectionHeader(DocumentTemplateSectionInfo section);

        /// <summary>
        /// Writing values for specific section of the document
        /// </summary>
        /// <param name="section">Section to be analyzed</param>
        /// <param name="value">values</param>
        protected abstract void WriteDocElements(DocumentTemplateSectionInfo section, object value);

        /// <summary>
        /// Method which calls when reading the document from ZalvaVik
        /// </summary>
        /// <param name="docType">Document type</param>
        /// <param name="docImporter">Processor to import into the document</param>
        /// <param name="docTemplate">Template of document</param>
        /// <param name="doc">Analyzed document</param>
        protected abstract void ReadSourceDocument(DocumentType docType, IDocumentImportProcessor docImporter, DocumentTemplateInfo docTemplate, ref Document doc);

		/// <summary>
		/// Create instance of data provider. Can vary for different formats of the documents.
        /// Strategy pattern
		/// </summary>
		/// <returns>enmpty data provider</returns>
		protected abstract IDataProvider CreateExchanger();

		#endregion Abstract Methods
		#region Virtual Methods

		/// <summary>
		/// Hook for post-processing a downloaded document; the base version does nothing, so only
		/// subclasses that override it add behaviour.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ConvertDocumentDownload(Document doc)
        {
        }

		#endregion Virtual Methods
		#region Constructor and Destructor

		/// <summary>
		/// Default constructor of converter
		/// </summary>
        /// <param name="storageAccessProvider">Provider which allows access to storage (ZalvaVik database)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConverterBase(IStorageAccessProvider storageAccessProvider)
		{
            // Created here so that ExcludeAssemblies and the processor lookups get a list even
            // before callers add any names to it.
            _listExcludeAssemblies = new List<String>();

            // This is only the default separator; a subclass constructor runs after this one and
            // can replace it.
            TemplateStringSeparator = ';';
            // GetEncoding is virtual. The base version returns this same field, which is still
            // null at this point, so the encoding stays null unless a subclass override returns
            // one or SetEncoding is called later. An override runs before the subclass constructor
            // body, so it cannot read fields that body sets.
            encoding = GetEncoding();

            this.storageAccessProvider = storageAccessProvider;
		}

		#endregion Constructor and Destructor
		#region Event Processors
		/// <summary>
		/// Fire conversion progress event
		/// </summary>
		/// <param name="progress">Percentage of conversion</param>
		/// <param name="message">Message to the user</param>
        /// <param name="iserror">Is it error message?</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnProgress(int progress, string message, bool iserror)
		{
			// Copying the delegate to a local means that a handler removed on another thread after
			// the null check cannot turn the call into a null invocation.
			ProgressEventHandler progEvent = ProgressEvent;
			if (progEvent != null)
			{
				ProgressInfo info = new ProgressInfo(progress, message, iserror);
				progEvent(this, info);
			}
		}
		#endregion

		#region Additional Code

        #region Events

        /// <summary>
        /// Subscribe and unsubscribe events for conversion features
        /// </summary>
        public event ProgressEventHandler ProgressChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free subscribe: the combined delegate is built from a snapshot and
                // published only if ProgressEvent still equals that snapshot. If another thread
                // changed it meanwhile, CompareExchange returns the newer value and the loop
                // retries with it, so no concurrent subscription is lost.
                ProgressEventHandler eventHandler = ProgressEvent;
                ProgressEventHandler newHandler, referenceHandler;
                do
                {
                    referenceHandler = eventHandler;
                    newHandler = (ProgressEventHandler)System.Delegate.Combine(referenceHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<ProgressEventHandler>(ref ProgressEvent, newHandler, referenceHandler);
                } while (eventHandler != referenceHandler);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Uses the same compare-and-swap retry as add. Delegate.Remove drops the last
                // occurrence of the handler, or returns the list unchanged if the handler was
                // never added.
                ProgressEventHandler eventHandler = ProgressEvent;
                ProgressEventHandler newHandler, referenceHandler;
                do
                {
                    referenceHandler = eventHandler;
                    newHandler = (ProgressEventHandler)System.Delegate.Remove(referenceHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<ProgressEventHandler>(ref ProgressEvent, newHandler, referenceHandler);
                } while (eventHandler != referenceHandler);
            }
        }

        #endregion

		#region Extra Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITableProcessor GetTableProcessor(string strFileName)
        {
            // All three lookups ask ExchangeHelper for a type implementing the requested interface
            // in the named assembly file, and each passes along the shared exclusion list.
            return ExchangeHelper.GetClassFromAssembly<ITableProcessor>(strFileName, _listExcludeAssemblies);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected IDocumentExportProcessor GetDocExporter(string strFileName)
        {
            return ExchangeHelper.GetClassFromAssembly<IDocumentExportProcessor>(strFileName, _listExcludeAssemblies);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected IDocumentImportProcessor GetDocImporter(string strFileName)
        {
            return ExchangeHelper.GetClassFromAssembly<IDocumentImportProcessor>(strFileName, _listExcludeAssemblies);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string GetFilename(string folder, string name)
        {
            // The extension is appended directly, so GetExtension must include its dot. For
            // example, folder "out", name "order" and ".xml" give "out" plus the path separator
            // plus "order.xml". Path.Combine throws on a null folder, so the folder properties
            // must be set before names are built.
            return Path.Combine(folder, name + GetExtension());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string UploadFilename(string name)
        {
            return GetFilename(uploadFolder, name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string DownloadFilename(string name)
        {
            return GetFilename(downloadFolder, name);
        }

        public string UploadFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return uploadFolder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                uploadFolder = value;
            }
        }

        public string DownloadFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return downloadFolder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                downloadFolder = value;
            }
        }

        public string UploadTemplatesFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return uploadTemplatesFolder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                uploadTemplatesFolder = value;
            }
        }

        public string DownloadTemplatesFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return downloadTemplatesFolder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                downloadTemplatesFolder = value;
            }
        }

        public List<String> ExcludeAssemblies
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the live list, not a copy, so names that callers add affect later
                // processor lookups.
                return _listExcludeAssemblies;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Encoding GetEncoding()
        {
            // The default returns whatever is stored, which is null until SetEncoding is called or
            // a subclass overrides this method.
            return encoding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetEncoding(Encoding encoding)
        {
            this.encoding = encoding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<string> ReadAndFormatTemplate(object[] list)
        {
            // A null or empty array yields null rather than an empty list, so callers must check
            // for null.
            if (list != null && list.Length > 0)
            {
                List<String> retList = new List<String>();
                for (Int32 i = 0; i < list.Length; ++i)
                {
                    // A non-string element also gives null here and is then treated like an empty
                    // string.
                    String currStr = list[i] as String;
                    if (!String.IsNullOrEmpty(currStr))
                    {
                        currStr = ExchangeHelper.TrimBracesAndQuotes(currStr.Trim());
                    }
                    else
                    {
                        // Empty and non-string entries become Resources.Null, so the output keeps
                        // one entry per input position. For example, [" {a} ", 5, ""] gives three
                        // entries, and the last two are Resources.Null.
                        currStr = Resources.Null;
                    }
                    retList.Add(currStr);
                }
                return retList;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void IterateWriting(DocumentTemplateSectionInfo section, IEnumerable<Alnotor.Warehouse.Expandable> exps)
        {
            // Each expandable produces one call to WriteDocElements, with one value per section
            // item in item order.
            foreach (Expandable currExp in exps)
            {
                ArrayList values = null;
                foreach (DocumentTemplateItemInfo item in section.Items)
                {
                    // The list is created lazily, so for a section with no items it stays null and
                    // WriteDocElements is not called for that expandable.
                    if (values == null)
                    {
                        values = new ArrayList(section.Items.Count);
                    }
                    try
                    {
                        // Setting the current expandable before evaluating is what makes the
                        // template and the lookup below resolve against this expandable rather
                        // than the previous one.
                        Session.ActiveSession.SetWithoutEvent(Resources.CurrentExpandable, currExp);
                        // Теперь присваиваем выражения
                        Object value = null;
                        // Text that contains a brace is treated as an embedded template and
                        // processed whole; otherwise the item name is evaluated as a single
                        // formula.
                        if (item.OriginalNameValue.IndexOf('{') >= 0)
                        {
                            value = Session.ActiveSession.ProcessTemplate(item.OriginalNameValue);
                        }
                        else
                        {
                            String itemName = item.Name;
                            // The prefix is added only when it is missing, so names written with
                            // or without it resolve the same way.
                            if (!itemName.StartsWith(Resources.EvalFomula))
                            {
                                itemName = Resources.EvalFomula + itemName;
                            }
                            value = Session.ActiveSession.FindTemplateValue(itemName, true);
                        }
                        values.Add(value);
                    }
                    catch (Exception exc)
                    {
                        throw exc;
                    }
                }

                if (values != null)
                {
                    WriteDocElements(section, values);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IterateSetExpandableValues(DocumentTemplateSectionInfo section, ArrayList values, Expandable exp)
        {
            // values is read by position, so it must match section.Items in order and have at
            // least as many entries. A shorter list throws from the indexer, which sits outside
            // the try.
            Int32 index = 0;
            foreach (DocumentTemplateItemInfo item in section.Items)
            {
                Object currValue = values[index];
                try
                {
                    exp.SetValue(item.Name, currValue);
                }
                catch (Exception exc)
                {
                    // A value that cannot be set is logged and skipped, so the remaining fields of
                    // the same target are still filled.
                    Utils.Debug(Resources.ConstructorTag, exc);
                }
                ++index;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SetDocumentValues(Document doc, DocumentType docType, IDocumentImportProcessor importer, DocumentTemplateSectionInfo section, ArrayList values)
        {
            DocumentItemCollection items = null;
            DocumentItem item = null;
            bool addItem = false;
            Product parentProduct = null;
            string tableName = null;
            DocumentTableInfo tableInfo = null;
            Row row = null;
            bool success = false;
            DocumentTable docTable = null;

            String sectionName = (String)section.Name;
            // Section names ending in "title" describe document items. Only the four names below,
            // matched with the "title" suffix removed, select an item collection; any other
            // "title" section is dropped without error.
            if (ExchangeHelper.IsEnds(sectionName, new String[] { "title" }))
            {
                // For example, "DocProductstitle" becomes "DocProducts" and selects DeclaredItems;
                // the string switch is case-sensitive.
                switch (sectionName.Substring(0, sectionName.Length - "title".Length))
                {
                    case "DocProdTable":
                    case "DocProducts":
                        items = doc.DeclaredItems;
                        break;
                    case "ProductProperty":
                    case "ProductAttr":
                        items = doc.CurrentItems;
                        break;
                }
                if (items == null)
                {
                    return;
                }

                // The import processor may hand back an existing item to fill. Without a
                // processor, or when it returns null, a fresh item is used.
                if (importer != null)
                {
                    item = importer.GetNextItem(doc);
                }
                if (item == null)
                {
                    item = new DocumentItem();
                }
                IterateSetExpandableValues(section, values, item);

                // When the values leave the product name empty, it is taken from the linked
                // product, if there is one.
                if (String.IsNullOrEmpty(item.ProductName))
                {
                    parentProduct = item.Product;
                    if (parentProduct != null)
                    {
                        item.ProductName = parentProduct.Name;
                    }
                }

                // Without an importer every item is added; with one, ProcessItem decides whether
                // the item goes into the collection.
                addItem = true;
                if (importer != null)
                {
                    addItem = importer.ProcessItem(docType, item);
                }
                if (addItem)
                {
                    items.Add(item);
                }
                return;
            }

            // An empty section name means the values are header fields, which are set directly on
            // the document.
            if (String.IsNullOrEmpty(sectionName))
            {
                // Заголовок документа
                IterateSetExpandableValues(section, values, doc);
                return;
            }

            // Any other name is a table name and is trimmed before lookup; a name not defined in
            // the document type drops the values without error.
            tableName = sectionName.Trim();
            tableInfo = docType.Tables[tableName];
            if (tableInfo == null)
            {
                return;
            }

            // As with items, the importer may supply the row and can reject it through ProcessRow.
            // A rejected row is not added, and no table is created for it.
            if (importer != null)
            {
                row = importer.GetNextRow(doc, tableInfo);
            }
            if (row == null)
            {
                row = new Row();
            }
            IterateSetExpandableValues(section, values, row);

            success = true;
            if (importer != null)
            {
                success = importer.ProcessRow(docType, tableInfo, row);
            }
            if (!success)
            {
                return;
            }

            // The document's table is created on the first accepted row and takes its name from
            // the table definition rather than from the section.
            docTable = doc.Tables[tableName];
            if (docTable == null)
            {
                docTable = new DocumentTable();
                docTable.Name = tableInfo.Name;
                doc.Tables.Add(docTable);
            }
            // Всегда используем добавление в конец. Направление добавления не используется
            docTable.Rows.Add(row);
        }
		#endregion

		#endregion
    }
}
