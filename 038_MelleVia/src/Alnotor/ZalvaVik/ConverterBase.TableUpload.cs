/*
 * This code imports a table file for uploading to storage and finds upload files in the upload
 * folder. The import loads a field template, then either reads headers from the given reader or
 * picks a processor by table name. It then streams filtered rows: the first accepted row fixes the
 * schema and begins the table, and later rows are cut to that width and handed to
 * CreateDocumentHeader. Four provider event handlers let uploadTableProcessor build and
 * post-process the rows and are detached again in finally. The file lookups try candidate names
 * split on '|' and keep the first one that exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using Alnotor.Warehouse;
using System.Linq;
using Alnotor.Cells;
using Alnotor.Warehouse.Scripting;
using Alnotor.Warehouse.Domain;

namespace Alnotor.ZalvaVik
{
    public abstract partial class ConverterBase : IDataConverter, IDisposable
    {
        #region Uploading tables

        /// <summary>
        /// Imports one table. A non-null reader means headers come from that stream; otherwise the
        /// processor is chosen from the table name. If that step reports no data, the method
        /// returns before reading any row.
        /// </summary>
        void ImportTableForUpload(string tableFilename, TextReader reader)
        {
            string strTemplateFilename = null;
            List<string> fieldNames = null;
            int iFieldsCountInTemplate = 0;
            bool bProcessorProcessedData = false;
            IList line = null;
            // i counts accepted rows, including a dropped header row. It stays 0 until a row
            // passes the filter, and i == 0 is what triggers schema setup.
            int i = 0;

            // Set only after BeginTable has run, so finally calls EndTable only for a table that
            // was begun. An early return or an exception before the first accepted row skips
            // EndTable.
            bool events_added = false;
            try
            {
                // Handlers are attached before any row goes to the provider. They are removed in
                // finally even when an exception escapes.
                storageAccessProvider.UploadingTableBegining += new EventHandler<TableExchangeEventArgs>(connector_UploadingTableBegining);
                storageAccessProvider.UploadingTableRowAdded += new EventHandler<TableExchangeEventArgs>(connector_UploadingTableRowAdded);
                storageAccessProvider.UploadingTableRowAdding += new EventHandler<TableExchangeEventArgs>(connector_UploadingTableRowAdding);
                storageAccessProvider.UploadingTableEnding += new EventHandler<TableExchangeEventArgs>(connector_UploadingTableEnding);
                List<object> linelist;
                //
                // Searching for template
                strTemplateFilename = Path.Combine(UploadTemplatesFolder, ExchangeHelper.TrimBracesAndQuotes(tableFilename));
                fieldNames = LoadTemplateForTable(strTemplateFilename);

                i = 0;
                iFieldsCountInTemplate = 0;
                bProcessorProcessedData = false;

                if (reader != null)
                {
                    bProcessorProcessedData = ReadUploadingTableHeadersFromFile(reader);
                }
                else
                {
                    bProcessorProcessedData = DefineTableProcessor(tableFilename);
                }
                // On this return, finally still runs OnImportTableForUploadFinished and detaches
                // the handlers, but skips EndTable because events_added is false.
                if (!bProcessorProcessedData)
                {
                    return;
                }
                //
                while (!ExchangeFinished())
                {
                    line = ReadNextRowForTable(true);
                    // Rejected rows do not advance i, so the schema comes from the first row that
                    // passes FilterTableRows.
                    if (!FilterTableRows(line))
                    {
                        continue;
                    }
                    if (i == 0)
                    {
                        // The first row is dropped when NotReadFirstString is set or when there is
                        // no template. Without a template that row also becomes the schema: a
                        // first line of "Code","Qty" gives two column names and no data row.
                        bool bSkipFirstRow = NotReadFirstString || fieldNames == null;
                        string[] arrLine = CheckAndReturnTableSchema(fieldNames, fieldNames == null ? line : null);

                        // The schema width caps every later row.
                        iFieldsCountInTemplate = arrLine.Length;
                        //
                        // Raise begining of the table
                        storageAccessProvider.BeginTable(arrLine, uploadTableInfo.Name, true);
                        events_added = true;
                        if (bSkipFirstRow)
                        {
                            //
                            // just thrown away
                            //
                            i++;
                            continue;
                        }
                    }

                    // Longer rows are truncated to the schema width: with 3 template fields, a
                    // 5-value line keeps values 0 to 2. Shorter rows pass through unchanged and
                    // are not padded.
                    if (line.Count > iFieldsCountInTemplate)
                    {
                        linelist = new List<object>(iFieldsCountInTemplate);
                        int j = 0;
                        while (j < iFieldsCountInTemplate)
                        {
                            linelist.Add(line[j]);

                            j++;
                        }
                        line = linelist;
                    }
                    // Each data row is formatted and sent to the provider, then counted.
                    storageAccessProvider.CreateDocumentHeader(FormatTableRow(line));
                    i++;
                }
            }
            finally
            {
                // The finished hook runs first, then EndTable if the table was begun, then
                // unsubscription. Removing with new delegate instances works because delegates
                // compare equal when target and method match.
                OnImportTableForUploadFinished();

                if (events_added)
                {
                    storageAccessProvider.EndTable();
                }

                storageAccessProvider.UploadingTableBegining -= new EventHandler<TableExchangeEventArgs>(connector_UploadingTableBegining);
                storageAccessProvider.UploadingTableRowAdded -= new EventHandler<TableExchangeEventArgs>(connector_UploadingTableRowAdded);
                storageAccessProvider.UploadingTableRowAdding -= new EventHandler<TableExchangeEventArgs>(connector_UploadingTableRowAdding);
                storageAccessProvider.UploadingTableEnding -= new EventHandler<TableExchangeEventArgs>(connector_UploadingTableEnding);
            }
        }

        /// <summary>
        /// Runs only when a processor exists and e.Data holds a non-null RowCollection. The
        /// processor receives the collection by ref, and Handled is set only on that path.
        /// </summary>
        void connector_UploadingTableEnding(object sender, TableExchangeEventArgs e)
        {
            if (null != uploadTableProcessor)
            {
                RowCollection rowCollection = (RowCollection)e.Data;
                if (null != rowCollection)
                {
                    uploadTableProcessor.OnPostTable(uploadTableInfo, ref rowCollection);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// With a processor, each new row object is created by uploadTableProcessor and returned
        /// through e.RowData. Without one, e is left untouched.
        /// </summary>
        void connector_UploadingTableRowAdding(object sender, TableExchangeEventArgs e)
        {
            if (null != uploadTableProcessor)
            {
                Row row = uploadTableProcessor.CreateNewRow(uploadTableInfo);
                e.RowData = row;
                e.Handled = true;
            }
        }

        /// <summary>
        /// With a processor and a row, Handled takes the value returned by OnPostTableRow. In every
        /// other case, including no processor, Handled is set to true.
        /// </summary>
        void connector_UploadingTableRowAdded(object sender, TableExchangeEventArgs e)
        {
            if (null != uploadTableProcessor)
            {
                Row row = (Row)e.RowData;
                if (null != row)
                {
                    e.Handled = uploadTableProcessor.OnPostTableRow(uploadTableInfo, ref row);
                    return;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// The collection stored in e.Data is created by the processor. The ending handler expects
        /// a RowCollection in e.Data.
        /// </summary>
        void connector_UploadingTableBegining(object sender, TableExchangeEventArgs e)
        {
            if (null != uploadTableProcessor)
            {
                RowCollection rowCollection = uploadTableProcessor.CreateNewRowCollection(uploadTableInfo);
                e.Data = rowCollection;
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// with extension
        /// </summary>
        /// <returns></returns>
        public string GetPalletsFileName()
        {
            string fname = null;
            //
            // Get files for pallets
            string[] files = palletsBookName.Split('|');
            foreach (string f in files)
            {
                fname = Path.Combine(uploadFolder, f + FileExtension);
                if (File.Exists(fname))
                    break;
                // Reset on a miss, so when no candidate exists the method returns null rather than
                // the last path tried.
                fname = null;
            }
            return fname;
        }

        protected Alnotor.Warehouse.Environment GetEnvironment()
        {
            return storageAccessProvider.Environment;
        }

        /// <summary>
        /// Пытается скастовать ваш провайдер
        /// </summary>
        /// <typeparam name="T">Класс, в который вы хотите скастовать</typeparam>
        /// <returns>Привиденный класс или null</returns>
        /// <example>IMyProvider accessProvider = CastExchangeProvider<IMyProvider>();</example>
        protected T CastExchangeProvider<T>()
            where T : class, IStorageAccessProvider
        {
            // The direct cast throws InvalidCastException if the provider does not implement T.
            // Null is returned only when there is no provider.
            if (storageAccessProvider != null)
            {
                return (T)storageAccessProvider;
            }
            return null;
        }

        /// <summary>
        /// Найти таблицу по имени в StorageHost-е.
        /// </summary>
        /// <param name="tableName">Имя таблицы в парслете (Check_in_pallet.xml)</param>
        /// <returns></returns>
        protected DocumentTableInfo FindTableByName(string tableName)
        {
            // Returns null when the provider gives no collection or no table matches.
            DocumentTableInfoCollection infos = storageAccessProvider.GetDocumentTableInfos();
            if (infos != null)
            {
                return infos.FindTableByName(tableName);
            }
            return null;
        }

        /// <summary>
        /// Загрузить все справочники(товары)
        /// </summary>
        /// <returns>Коллекция с элементами(Товарами)</returns>
        protected ProductCollection GetProducts()
        {
            return storageAccessProvider.GetProducts();
        }

        /// <summary>
        /// Загрузить типы документов из БД
        /// </summary>
        /// <returns>Типы документов</returns>
        protected DocumentTypeCollection GetDocumentTypes()
        {
            return storageAccessProvider.GetDocumentTypes();
        }

        /// <summary>
        ///  получить имена файлов для загрузки в директорию handhelds
        /// </summary>
        /// <returns>коллеция с именами файлов</returns>
        public string[] GetDocumentFilenames()
        {
            // Collects upload-folder files matching a resource pattern plus FileExtension,
            // excluding the cells, pallets and products files and any document table. Returns
            // null, not an empty array, when nothing remains.
            List<string> retVal = new List<string>();
            string cells = GetCellsFileName(uploadFolder);

            //
            // Check pallets
            string pallets = GetPalletsFileName();
            string products = GetProductsFileName();

            // Missing names become empty strings so the lowercase comparisons below never hit
            // null.
            if (null == cells)
            {
                cells = "";
            }
            if (null == pallets)
            {
                pallets = "";
            }
            if (null == products)
            {
                products = "";
            }
            // Paths are compared after ToLower, so a case difference alone does not stop a file
            // being excluded.
            cells = cells.ToLower();
            pallets = pallets.ToLower();
            products = products.ToLower();

            string[] availableTables = Directory.GetFiles(uploadFolder, ConverterBase_Support.Instance.LoadStringResources(438) + FileExtension);

            foreach (string str in availableTables)
            {
                // Files not ending exactly in FileExtension are skipped, because the GetFiles
                // pattern can also match names whose extension only starts with it.
                if (!str.EndsWith(FileExtension))
                {
                    continue;
                }
                if (str.ToLower() == cells)
                {
                    continue;
                }
                if (str.ToLower() == pallets)
                {
                    continue;
                }
                if (str.ToLower() == products)
                {
                    continue;
                }
                // Files whose base name matches a document table found by FindTableByName are left
                // out.
                bool isTable = FindTableByName(Path.GetFileNameWithoutExtension(str)) != null;
                if (isTable) continue;
                retVal.Add(str);
            }

            if (retVal.Count > 0)
            {
                return retVal.ToArray();
            }
            return null;
        }

        /// <summary>
        ///  получить имя файла для загрузки рабочих ячеек в директорию handhelds
        /// </summary>
        /// <returns>имя файла (с расширением)</returns>
        public string GetCellsFileName()
        {
            string retVal = null;
            // Candidate names come from resource 12956, split on '|', and each is resolved with
            // UploadFilename. The first existing file wins; null if none exists.
            string[] fnames = ConverterBase_Support.Instance.LoadStringResources(12956).Split('|');
            int i;
            for (i = 0; i < fnames.Length; i++)
            {
                string s = fnames[i];
                string fname = UploadFilename(s);
                if (File.Exists(fname))
                {
                    retVal = fname;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Получить имя файла для работы с рабочими ячейками с учетом переданной директории
        /// </summary>
        /// <param name="strFolder">Директория для выгрузки файлов</param>
        /// <returns>имя файла (с расширением)</returns>
        public string GetCellsFileName(string strFolder)
        {
            string retVal = null;
            string[] fnames = ConverterBase_Support.Instance.LoadStringResources(12956).Split('|');
            int i;
            for (i = 0; i < fnames.Length; i++)
            {
                string s = fnames[i];
                string fname = Path.Combine(strFolder, s + FileExtension);
                if (File.Exists(fname))
                {
                    retVal = fname;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// получить имена файла для загрузки товаров в директорию handhelds
        /// </summary>
        /// <returns>имя файла (с расширением)</returns>
        public string GetProductsFileName()
        {
            string retVal = null;
            // Candidates come from resource 13000, split on '|'. The first existing file wins;
            // null if none exists.
            string[] fnames = ConverterBase_Support.Instance.LoadStringResources(13000).Split('|');
            int i;
            for (i = 0; i < fnames.Length; i++)
            {
                string s = fnames[i];
                string fname = UploadFilename(s);
                if (File.Exists(fname))
                {
                    retVal = fname;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Получить имя файла по имени таблицы
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <returns>имя файла (с расширением)</returns>
        public string GetTableFilename(string tableName)
        {
            return UploadFilename(tableName);
        }

        /// <summary>
        /// Check, and optionaly add ignored columns
        /// </summary>
        /// <param name="fieldNames"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        private string[] CheckAndReturnCellsSchema(List<string> fieldNames, IList headers)
        {
            // Without template fields, names are built from the header values: empty ones get a
            // resource name and others are trimmed by TrimBracesAndQuotes. A given template longer
            // than non-empty headers throws; for example 4 fields against 3 headers fails, while 3
            // against 5 passes.
            bool bGeneratedSchema = false;
            if (fieldNames == null || fieldNames.Count == 0)
            {
                //
                // Pick it up from file - cells can not be just named
                if (headers != null && headers.Count > 0)
                {
                    fieldNames = new List<string>();
                    // Each header value is cast to string, so a non-string entry throws
                    // InvalidCastException.
                    foreach (string h in ConvertValues(headers))
                    {
                        string newField = null;
                        if (string.IsNullOrEmpty(h))
                        {
                            newField = ConverterBase_Support.Instance.LoadStringResources(9772);
                        }
                        else
                        {
                            newField = ExchangeHelper.TrimBracesAndQuotes(h);
                        }
                        fieldNames.Add(newField);
                    }
                    bGeneratedSchema = true;
                }
            }
            if (fieldNames != null)
            {
                //
                // Check if requested fields count is enough
                if (!bGeneratedSchema && headers != null && headers.Count > 0 && fieldNames.Count > headers.Count)
                {
                    throw new Exception(ConverterBase_Support.Instance.LoadStringResources(12206));
                }
                //
                for (int i = 0; i < fieldNames.Count; i++)
                {
                    fieldNames[i] = CellsColumnNames.TranslateObsoleteFieldName(fieldNames[i]);
                }
                return fieldNames.ToArray();
            }
            else
            {
                // Reached when there is no template and no headers to build names from.
                throw new Exception(ConverterBase_Support.Instance.LoadStringResources(12404));
            }
        }

        /// <summary>
        /// копирует IList в массив object
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        protected virtual object[] ConvertValues(IList array)
        {
            // Copies the list into a new array of the same length and returns null for null input.
            // The method is virtual, so derived converters can change how values are converted.
            if (array != null)
            {
                object[] retVal = new object[array.Count];
                array.CopyTo(retVal, 0);
                return retVal;
            }
            else
            {
                return null;
            }
        }

    }
}
