/*
 * Exports a terminal Document to a file by following a template, and also runs table uploads.
 * ExportDocument picks a template file through a chain of fallbacks and parses it with
 * LoadDocTemplate into sections. For each section it gathers the header, an item list or the rows
 * of a named table, lets an optional export processor filter them, and writes them with
 * IterateWriting. Template loading and writing share the one mainExchanger field, and
 * DisposeExchanger releases it in finally blocks, so parsing must finish before the output file is
 * opened. ImportTableAndUpload sets uploadTableInfo and uploadTableProcessor only for the length
 * of one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Базовый класс для платформонезависимой реализации конвертеров из различных источников в MobiSMARTS (для импорта на терминал)
    ///   и в 1С (для экспорта с терминала).
    ///  Данные в класс загружаются из любого источника который сможет подключить пользователь.
    /// </summary>
    public abstract partial class ConverterBase : IDataConverter, IDisposable
    {
        /// <summary>
        /// Builds the result from the whole file text, then reads the same file again row by row. A
        /// MultiTable row opens a new section, and any other row configures the last section
        /// through InitConvertParams. Returns null when the name is empty, when the file is
        /// missing, or on any exception, which is logged. If the exchanger cannot be opened, the
        /// result is still returned but has no sections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual DocumentTemplateInfo LoadDocTemplate(string filename)
        {
            DocumentTemplateInfo result = null;

            try
            {
                if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
                {
                    result = new DocumentTemplateInfo(File.ReadAllText(filename));
                    if (InitDataExchangeFromFile(filename)) //лучше использовать filename, чем DownloadTemplatesFolder - для возможности создавать несколько шаблонов для разных конфигураций
                    {
                        // The base EndOfSource getter returns false, so a derived exchanger must
                        // override it for this loop to stop normally.
                        while (!EndOfSource)
                        {
                            // Rows that are not string arrays, or are empty, are skipped.
                            string[] row = ReadNextExchangerRawData(true) as string[];
                            if (row != null && row.Length > 0)
                            {
                                row = ExchangeHelper.ExchangeSplit(row);
                                if (CaselessEqual(row[0], Strings.MultiTable))  //если это - начало таблицы
                                {
                                    string s2 = row[1];
                                    // Only the text between the first '{' and the next '}' of the
                                    // second field is passed on, and the whole field becomes the
                                    // section type. For example, "X{A;B}Y" gives "A;B". A field
                                    // with no '{' throws, so the whole load returns null.
                                    var table = new DocumentTemplateSectionInfo(ExchangeHelper.IzvlechDannye(s2.Split('{')[1].Split('}')[0], ComplexClientTable.SeparatorTemplatePropertiesBase, ""));
                                    //Разбор строки - заголовка. Формат строки-заголовка: $$$MultiTable{DocumentRowType,3,;Header,FieldGr,D;....}
                                    table.Type = s2;
                                    result.Sections.Add(table);
                                }
                                else //это - строка из таблицы или шапки
                                {
                                    // Rows that come before any MultiTable marker go into an
                                    // implicit section of the services type.
                                    if (result.Sections.Count == 0)
                                    {
                                        string typeTable = Strings.ServicesType;
                                        DocumentTemplateSectionInfo table = new DocumentTemplateSectionInfo(typeTable);
                                        table.Type = typeTable;
                                        result.Sections.Add(table);
                                    }

                                    // Sections is not empty at this point, so Last() is the
                                    // section currently being filled.
                                    InitConvertParams(result.Sections.Last(), row);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A partly built template is dropped. ExportDocument treats null as an unusable
                // file and falls back to a default template.
                result = null;
                LogError(Strings.ErrorSchemeTemplateLoad, ex);
            }
            finally
            {
                // Frees the shared exchanger so the export that follows can open its output file
                // with it.
                DisposeExchanger();
            }

            return result;
        }

        /// <summary>
        /// Replaces invalid file-name characters, invalid path characters and backslash, colon and
        /// slash with dots. For example, "12/3:A" becomes "12.3.A". A null or empty number falls
        /// back to a prefix plus the local time to the second, so two calls within the same second
        /// give the same name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetDocumentName(Document doc)
        {
            string name = doc.DocumentNumber;
            if (name != null)
            {
                var extraChars = new List<char>();
                extraChars.AddRange(Path.GetInvalidFileNameChars());
                extraChars.AddRange(Path.GetInvalidPathChars());
                extraChars.AddRange(new[] { '\\', ':', '/' });

                foreach (var item in extraChars)
                    name = name.Replace(item, '.');
            }

            if (string.IsNullOrEmpty(name))
            {
                name = Strings.Document + DateTime.Now.ToString("yyyyMMddHHmmss");
            }
            return name;
        }

        /// <summary>
        /// ExportDocument uses this to put the document being exported into the Auto object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSessionVariable(string name, object val)
        {
            Utils.SetObject(Auto, name, val);
        }

        /// <summary>
        /// Выгрузить документ
        /// </summary>
        /// <param name="doc">Выгружаемый документ</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ExportDocument(Document doc)
        {
            // A null document is ignored without logging.
            if (doc == null)
                return;
            try
            {
                // The type is found by the document's type name. If the collection or the entry is
                // missing, an exception is thrown, which the handler below logs.
                DocumentType docType = null;
                var docTypes = storageAccessProvider.DocumentTypes;
                if (null != docTypes)
                {
                    docType = docTypes.GetItem(doc.DocumentTypeName);
                }
                if (null == docType)
                {
                    throw new Exception(string.Format("No information found about document of type '{0}'", doc.DocumentTypeName));
                }
                ExportDocument(doc, docType, null);
            }
            catch (Exception ex)
            {
                // Also logs failures from the three-argument overload, then rethrows with the
                // original stack.
                LogError(string.Format(Strings.ExportErrFmt, doc.DocumentId, doc.DocumentNumber), ex);
                throw;
            }
        }

        /// <summary>
        /// Выгрузить документ
        /// </summary>
        /// <param name="doc">Выгружаемый документ</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ExportDocument(Document doc, DocumentType docType, string templateFilename)
        {
            // A null document returns before any template lookup.
            if (doc == null)
                return;
            try
            {
                // Templates are tried in order: the given file, then a file named after the
                // document type, then the default name, then the TempDocument name, all in
                // DownloadTemplatesFolder. For example, type "Receipt" with no template argument
                // first looks for "Receipt" plus FileExtension.
                if (string.IsNullOrEmpty(templateFilename) || !File.Exists(templateFilename))
                {
                    //Уточнённый экспорт документов разных конфигураций
                    templateFilename = Path.Combine(DownloadTemplatesFolder, doc.DocumentTypeName + FileExtension);
                }

                if (!File.Exists(templateFilename))
                {
                    templateFilename = Path.Combine(DownloadTemplatesFolder, Strings.DefaultDocTemplateName + FileExtension);
                }

                if (!File.Exists(templateFilename))
                {
                    templateFilename = Path.Combine(DownloadTemplatesFolder, Strings.TempDocument + FileExtension);
                }

                if (!File.Exists(templateFilename))
                {
                    // This throw is inside the try, so DisposeExchanger in finally still runs.
                    throw new Exception(string.Format(Strings.TemplateNotFound, doc.DocumentTypeName));
                }

                bool templateExists = true;
                // A file that exists but fails to parse is replaced by a default template built
                // from docType. templateExists then becomes false, which makes
                // BeforeWritingSection run before each section that is written.
                DocumentTemplateInfo templateInfo = LoadDocTemplate(templateFilename);
                if (templateInfo == null)
                {
                    templateExists = false;
                    templateInfo = CreateDefaultDownloadTemplate(docType); //создадим шаблон по умолчанию
                    if (templateInfo == null)
                    {
                        throw new Exception(Strings.WrongDefTemplate);
                    }
                }

                // Unlike GetDocumentName, this replaces only invalid file-name characters, so path
                // characters stay in the name.
                string documentName = doc.DocumentNumber;

                if (documentName == null || documentName == string.Empty)
                {
                    documentName = Strings.Document + DateTime.Now.ToString("yyyyMMddHHmmss");
                }
                else
                {
                    foreach (var item in Path.GetInvalidFileNameChars())
                        documentName = documentName.Replace(item, '.');
                }

                // Stores the document type and the document in Auto before the processor or any
                // writer runs.
                Utils.SetObject(Auto, docType);
                SetSessionVariable(Strings.TempDocument, doc);

                // Output goes to downloadFolder, while templates are read from
                // DownloadTemplatesFolder.
                var filename = Path.Combine(downloadFolder, documentName + FileExtension);

                // When a processor exists and reports itself not applicable, nothing is written. A
                // complex processor takes over the whole export with both folders, and the
                // template writing below is skipped.
                IDocumentExportProcessor docProcessor = GetDocumentExporter(docType);
                if (docProcessor != null)
                {
                    if (!docProcessor.IsApplicable(storageAccessProvider, docType, doc))
                        return;

                    if (docProcessor.IsComplexProcessor)
                    {
                        docProcessor.ProcessDocument(docType, doc, downloadFolder, DownloadTemplatesFolder);
                        return;
                    }
                }

                // If the output file cannot be opened, nothing is written and no
                // processed-callbacks fire.
                if (InitDataExchangeToFile(filename))
                {
                    foreach (var section in templateInfo.Sections)
                    {
                        DocumentItemCollection items = null;
                        var objs = new List<Expandable>();

                        DocumentTable dt = null;

                        // A header section writes the document itself as its only object.
                        if (section.IsHeader)
                        {
                            objs.Add(doc);
                        }
                        else if (ExchangeHelper.IsEnds(section.Type, Strings.Item))
                        {
                            // Item section types other than these three leave items null, so the
                            // section writes nothing.
                            switch (section.Type)
                            {
                                case Strings.ProductsType:
                                    items = doc.Products;
                                    break;

                                case Strings.ServicesType:
                                    items = doc.Services;
                                    break;

                                case Strings.MarkedProductsType:
                                    items = doc.MarkedProducts;
                                    break;
                            }

                            if (items != null)
                            {
                                // Returning false from ProcessItem drops the item. Without a
                                // processor, every item is kept.
                                foreach (DocumentItem obj in items)
                                {
                                    bool itemProcessed = true;
                                    if (docProcessor != null)
                                    {
                                        itemProcessed = docProcessor.ProcessItem(docType, obj);
                                    }

                                    if (itemProcessed)
                                        objs.Add(obj);
                                }
                            }
                        }
                        else
                        {
                            // Any other section names a document table. If the document lacks that
                            // table, nothing is written for it.
                            var tableName = ExchangeHelper.GetTableName(section.Type);
                            dt = doc.Tables.GetItem(tableName);
                            if (dt != null)
                            {
                                foreach (Row row in dt.Rows)
                                {
                                    bool itemProcessed = true;
                                    if (docProcessor != null)
                                    {
                                        // The table's type description is looked up by dt.Type and
                                        // passed along with each row.
                                        itemProcessed = docProcessor.ProcessTableRow(docType.Tables.GetItem(dt.Type), row);
                                    }

                                    if (itemProcessed)
                                        objs.Add(row);
                                }
                            }
                        }

                        // Empty sections are skipped entirely, including BeforeWritingSection and
                        // the processed-callbacks.
                        if (objs.Count > 0)
                        {
                            if (!templateExists)
                            {
                                BeforeWritingSection(section);
                            }

                            IterateWriting(section, objs);

                            // These callbacks walk every row or item of the source, including
                            // those the processor rejected above.
                            if (docProcessor != null)
                            {
                                if (dt != null)
                                {
                                    foreach (Row row in dt.Rows)
                                    {
                                        docProcessor.ProcessedTableRow(docType.Tables.GetItem(dt.Type), row);
                                    }
                                }
                                else if (items != null)
                                {
                                    foreach (DocumentItem row in items)
                                    {
                                        docProcessor.ProcessedItem(docType, row);
                                    }
                                }
                            }
                        }
                    }
                    // Runs once, after all sections, and only when the output file was opened.
                    if (docProcessor != null)
                    {
                        docProcessor.ProcessedDocument(docType, doc);
                    }
                }
            }
            finally
            {
                // Closes the output exchanger even when writing throws.
                DisposeExchanger();
            }
        }

        /// <summary>
        /// Clears the field after disposing, so repeated calls do nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void DisposeExchanger()
        {
            if (mainExchanger != null)
            {
                // Dispose exporter resources:
                mainExchanger.Dispose();

                mainExchanger = null;
            }

        }

        /// <summary>
        /// Returns false when there is no exchanger; otherwise returns the result of the
        /// exchanger's own Reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Сбросить читателя (Позиционирование в начало источника данных)
        /// Такая функция должна быть в читателе. здесь только обертка
        /// </summary>
        protected virtual bool ResetExchanger()
        {
            return ((mainExchanger != null) && mainExchanger.Reset());
        }

        /// <summary>
        /// Для итерирования передачи всех строк в источник. 
        /// Здесь просто заглушка, данные в памяти нет необходимости, но сам экспортер может быть каким-то сложным
        /// и способным завершить работу с получаемыми строками раньше, чем будут переданы все строки. 
        /// (например, данные получает не в строки, а запрос сам по себе сложен, поэтому источником получения строк
        ///  является сам запрос, как решение типа обращения к инету ... WebAPI и REST, так что можно EndOfSource)
        /// </summary>
        /// <returns></returns>
        protected virtual bool EndOfSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        /// <summary>
        /// Returns true only when the list has at least one non-null element and its first element
        /// is not the MultiTable marker. A null list or an all-null list gives false; for example,
        /// {null, "x"} gives true and {null, null} gives false. array[0] is read only after a
        /// non-null element was found, so the list cannot be empty there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Проверка того, что сам массив не пуст
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        protected virtual bool IsReadedValid(System.Collections.IList array)
        {
            bool result = false;
            if (array != null) // если строка прочитана, то:
            {
                bool hasData = true; // Строка считана корректно или не содержит данных?
                foreach (var item in array)
                    if (item != null)
                        hasData = false;

                if (hasData)
                {
                    result = false;
                }
                else
                {
                    result = true;
                    var firstFieldValue = array[0] as string;
                    if (!string.IsNullOrEmpty(firstFieldValue) && CaselessEqual(firstFieldValue, Strings.MultiTable))
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Created on the first access and then reused, keyed by name.
        /// </summary>
        protected Dictionary<string, IDocumentExportProcessor> DocumentExporters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (docExporters == null)
                {
                    docExporters = new Dictionary<string, IDocumentExportProcessor>();
                }
                return docExporters;
            }
        }

        /// <summary>
        /// Таблицы типов документов, загружаемых из 1С:Предприятие
        /// </summary>
        private Dictionary<string, IDocumentImportProcessor> DocumentImporters
        {
            // Created lazily, like DocumentExporters.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (docImporters == null)
                {
                    docImporters = new Dictionary<string, IDocumentImportProcessor>();
                }
                return docImporters;
            }
        }

        /// <summary>
        /// Caches one table processor per table name across upload calls.
        /// </summary>
        private Dictionary<string, ITableProcessor> TableProcessors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (tableProcessors == null)
                {
                    tableProcessors = new Dictionary<string, ITableProcessor>();
                }
                return tableProcessors;
            }
        }

        /// <summary>
        /// Without a reader, data comes only from the upload file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImportTableAndUpload(DocumentTableInfo tableInfo)
        {
            ImportTableAndUpload(tableInfo, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImportTableAndUpload(DocumentTableInfo tableInfo, TextReader reader)
        {
            try
            {
                string uploadFilename = UploadFilename(tableInfo.Name);
                // With no reader and no upload file, the call returns quietly.
                if (reader == null && !File.Exists(uploadFilename))
                {
                    return;
                }

                uploadTableInfo = tableInfo;

                // On first use, the processor is built from the table's template in
                // UploadTemplatesFolder. It is cached even if GetTableProcessor returns null, so
                // that template is not looked up again.
                if (!TableProcessors.TryGetValue(tableInfo.Name, out uploadTableProcessor))
                {
                    string templateFilename = Path.Combine(UploadTemplatesFolder, tableInfo.Name + Strings.TemplateExtension);

                    uploadTableProcessor = GetTableProcessor(templateFilename);
                    TableProcessors.Add(tableInfo.Name, uploadTableProcessor);
                }

                ImportTableForUpload(uploadFilename, reader);
            }
            finally
            {
                // Clears the per-call state even when the import throws, so it cannot carry over
                // into the next upload.
                uploadTableProcessor = null;
                uploadTableInfo = null;
            }
        }
    }
}
