/*
 * Converts between Excel workbooks and the warehouse model on behalf of a Synchronizer. For
 * upload, the Get* methods open sheet 1 of the .xls files in UploadConvertFolder. These are the
 * products, pallets and cells books (found by alternative names), table files named after
 * configured tables, and every other workbook, read as a document whose type comes from its file
 * name and which may be laid out by a template in UploadTemplatesFolder. Each reader finds a
 * header row by matching cell text against known column names and then reads the rows below it to
 * the end of the used range. For download, ConvertDocument fills a template from
 * DownloadTemplatesFolder through the active Session and saves the result into
 * DownloadConvertFolder.
 */
using System;
using System.Collections;
using Alnotor.Warehouse;
using System.IO;
using NativeExcel;
using Alnotor.DataCollection.DataAccess;
using System.Collections.Generic;
using Alnotor.DataCollection.Xml;
using System.Globalization;
using Session = Alnotor.Data.Session;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// The reading and writing methods combine these folder properties with Path.Combine without
    /// checking them, so the folders must be set before any call.
    /// </summary>
    public class XlsConverter: IDataConverter
    {
        /// <summary>
        /// Supplies the loaded environment (tables and document types), header-name matching,
        /// progress messages and file backup.
        /// </summary>
        private Synchronizer synchronizer;
        private string uploadConvertFolder;
        private string downloadConvertFolder;
        private string uploadConvertArchiveFolder;
        private string uploadTemplatesFolder;
        /// <summary>
        /// These three are filled once by the static constructor. Each may hold several alternative
        /// book names separated by '|', and the Get*FileName methods try them in order.
        /// </summary>
        private static string productsBookName;
        private static string palletsBookName;
        private static string cellsBookName;
        private string downloadTemplatesFolder;

        public XlsConverter(Synchronizer synchronizer)
        {
            this.synchronizer = synchronizer;
        }

        /// <summary>
        /// Runs once before the type is first used. Besides the book names, it sets
        /// SerializationContext.DefaultReader, which is process-wide, to an XML reader over the
        /// system temp folder.
        /// </summary>
        static XlsConverter()
        {
            XlsConverter.productsBookName = Resource.НоменклатураProducts;
            XlsConverter.palletsBookName = Resource.КонтейнерыPallets;
            XlsConverter.cellsBookName = Resource.МестаХраненияCells;
            SerializationContext.DefaultReader = new XmlSerializationReader(Path.GetTempPath());
        }

        public string GetExtension()
        {
            return "xls";
        }

        public string UploadConvertFolder
        {
            get { return uploadConvertFolder; }
            set { uploadConvertFolder = value; }
        }

        public string DownloadConvertFolder
        {
            get { return downloadConvertFolder; }
            set { downloadConvertFolder = value; }
        }

        public string UploadConvertArchiveFolder
        {
            get { return uploadConvertArchiveFolder; }
            set { uploadConvertArchiveFolder = value; }
        }

        public string UploadTemplatesFolder
        {
            get { return uploadTemplatesFolder; }
            set { uploadTemplatesFolder = value; }
        }

        /// <summary>
        /// Splits the cells book names on '|' and returns the full path of the first
        /// "&lt;name&gt;.xls" that exists in UploadConvertFolder, or null when none exists. For
        /// example, with alternatives A|B and only B.xls present, the loop skips A and returns the
        /// path of B.xls.
        /// </summary>
        public string GetCellsFileName()
        {
            string[] names = XlsConverter.cellsBookName.Split('|');

            string res = null;
            foreach (string sourceCellsBookName in names)
            {
                string fileName = Path.Combine(uploadConvertFolder, sourceCellsBookName + ".xls");
                if (File.Exists(fileName))
                {
                    res = fileName;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Same search as GetCellsFileName, over the pallets book alternatives; the first existing
        /// file wins and null means no alternative was found.
        /// </summary>
        public string GetPalletsFileName()
        {
            string[] names = XlsConverter.palletsBookName.Split('|');

            string res = null;
            foreach (string sourcePalletsBookName in names)
            {
                string fileName = Path.Combine(uploadConvertFolder, sourcePalletsBookName + ".xls");
                if (File.Exists(fileName))
                {
                    res = fileName;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Same search over the products book alternatives. GetDocuments also calls it to leave
        /// this file out of the document scan.
        /// </summary>
        public string GetProductsFileName()
        {
            string[] names = XlsConverter.productsBookName.Split('|');

            string res = null;
            foreach (string sourceProductsBookName in names)
            {
                string productsFileName = Path.Combine(uploadConvertFolder, sourceProductsBookName + ".xls");
                if (File.Exists(productsFileName))
                {
                    res = productsFileName;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Reads the products book into the static ProductsBook.Products collection; the returned
        /// instance is only a marker of success. It returns null when no file exists and an empty
        /// book when the header is unusable.
        /// </summary>
        public ProductsBook GetProductsBook()
        {
            string booksFileName = GetProductsFileName();
            // A null file name from GetProductsFileName makes File.Exists return false, so a
            // missing book yields null rather than an exception.
            if (!File.Exists(booksFileName))
                return null;

            IWorkbook workbook = Factory.OpenWorkbook(booksFileName);
            if (workbook == null)
                throw new Exception(string.Format(Resource.НеУдалосьОткрытьФайл0, booksFileName));

            // Only sheet 1 is read. The bounds below are exclusive: a used range B3:E10 gives
            // columns 2..5 and rows 3..10, with lastColumn 6 and lastRow 11.
            IWorksheet sheet = workbook.Worksheets[1];
            IRange range = sheet.UsedRange;
            int firstColumn = range.Column;
            int firstRow = range.Row;
            int lastColumn = range.Column + range.Columns.Count;
            int lastRow = range.Row + range.Rows.Count;
            int firstRealRow = -1;
            int nameColumn = -1;
            int idColumn = -1;
            int barcodeColumn = -1;
            int markingColumn = -1;
            int priceColumn = -1;
            int remainsColumn = -1;
            ArrayList otherColumnIndices = new ArrayList();
            ArrayList otherColumnNames = new ArrayList();
            // maxRow starts at the end of the used range and shrinks to the header row as soon as
            // the first known header is found, so the outer loop finishes that row and then stops.
            int maxRow = lastRow;

            // Поиск заголовков
            for (int row = firstRow; row < maxRow; row++)
            {
                for (int column = firstColumn; column < lastColumn; column++)
                {
                    IRange cell = sheet.Cells[row, column];
                    string name = cell.Value as string;
                    if (name == null || name == string.Empty)
                        continue;
                    string realName = name.Trim();
                    name = realName.ToLower();
                    // Cell text is trimmed and lowercased before CheckName. The else-if chain
                    // gives each header at most one role, and a later header with the same role
                    // replaces the earlier column.
                    if (Synchronizer.CheckName(ProductColumnNames.nameColumn, name))
                    {
                        nameColumn = column;
                        if (firstRealRow == -1)
                        {
                            // Data starts on the row after the first recognised header. Later
                            // headers on the same row keep this value.
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                    else if (Synchronizer.CheckName(ProductColumnNames.idColumn, name))
                    {
                        idColumn = column;
                        if (firstRealRow == -1)
                        {
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                    else if (Synchronizer.CheckName(ProductColumnNames.barcodeColumn, name))
                    {
                        barcodeColumn = column;
                        if (firstRealRow == -1)
                        {
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                    else if (Synchronizer.CheckName(ProductColumnNames.markingColumn, name))
                    {
                        markingColumn = column;
                        if (firstRealRow == -1)
                        {
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                    else if (Synchronizer.CheckName(ProductColumnNames.priceColumn, name))
                    {
                        priceColumn = column;
                        if (firstRealRow == -1)
                        {
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                    else if (Synchronizer.CheckName(ProductColumnNames.remainsColumn, name))
                    {
                        remainsColumn = column;
                        if (firstRealRow == -1)
                        {
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                    else
                    {
                        // Every text cell that matches no role is kept with its trimmed original
                        // text as an extra field name. This covers the header row and any row
                        // scanned above it, and each such column is read later at its index.
                        otherColumnIndices.Add(column);
                        otherColumnNames.Add(realName);
                    }
                }
            }

            ProductsBook res = new ProductsBook();
            // The products are the model's static ones, where a book read before (the last upload's) left its own.
            ProductsBook.Products.Clear();
            // Without a header row or a name column, the result is an empty book, and the static
            // list has already been cleared.
            if (firstRealRow == -1 || nameColumn == -1)
                return res; // Неправильный формат документа

            // Counts every data row, including rows skipped later, so a product without an Id gets
            // its 1-based position among data rows. For example, the third row below the header
            // gets "3".
            int defaultId = 0;
            // Заполняем номенклатуру книги
            for (int row = firstRealRow; row < lastRow; row++)
            {
                Product product = new Product();
                // Every product gets unit "1", the same Id GetUnitsBook creates, and a single
                // packing "1" of one unit that also serves as its base packing.
                product.UnitId = "1";
                defaultId++;
                Packing packing = new Packing();
                packing.Id = "1";
                packing.Name = "ед";
                packing.UnitsQuantity = 1;
                product.Packings.Add(packing);
                product.BasePackingId = packing.Id;
                if (nameColumn != -1)
                    product.Name = Convert.ToString(sheet.Cells[row, nameColumn].Value);
                if (idColumn != -1)
                    product.Id = Convert.ToString(sheet.Cells[row, idColumn].Value).Trim();
                // The barcode is stored on the packing, and the product's own barcode is left
                // blank. The marking goes the other way, onto the product with a blank packing
                // marking.
                if (barcodeColumn != -1)
                {
                    string barcode = Convert.ToString(sheet.Cells[row, barcodeColumn].Value);
                    product.Barcode = "";
                    packing.Barcode = barcode.Trim();
                }
                if (markingColumn != -1)
                {
                    string marking = Convert.ToString(sheet.Cells[row, markingColumn].Value);
                    product.Marking = marking.Trim();
                    packing.Marking = "";
                }

                // An empty or missing price cell gives 0. An unparsable one is reported through
                // OnProgress and also stays 0, so the "price" field is present on every product
                // whenever the column exists.
                if (priceColumn != -1)
                {
                    double price = 0;
                    object value = sheet.Cells[row, priceColumn].Value;
                    if (value != null && !"".Equals(value))
                    {
                        try
                        {
                            price = Convert.ToDouble(value);
                        }
                        catch
                        {
                            synchronizer.OnProgress(0, String.Format(Resource.НеУдалосьРаспознатьЦену0ВСтроке1Документа2, value, row, XlsConverter.productsBookName), true);
                        }
                    }
                    product.Fields.Add("price", price);
                }
                if (remainsColumn != -1)
                {
                    try
                    {
                        double remains = Convert.ToDouble(sheet.Cells[row, remainsColumn].Value);
                        product.Fields.Add("Remains", remains);
                    }
                    catch
                    {
                    }
                }
                // Extra columns are copied raw under their header text; null and empty-string
                // cells add no field.
                for (int i = 0; i < otherColumnIndices.Count; i++)
                {
                    string columnName = otherColumnNames[i] as string;
                    int columnIndex = (int)otherColumnIndices[i];
                    object value = sheet.Cells[row, columnIndex].Value;
                    if (value == null || (value is string && (value as string) == ""))
                        continue;
                    product.Fields.Add(columnName, value);
                }
                // A row with no Id but with a name gets the defaultId counter as its Id. A row
                // with neither is dropped, which also drops blank rows.
                if (product.Id == null || product.Id == String.Empty)
                {
                    if (product.Name != null && product.Name != String.Empty)
                        product.Id = defaultId.ToString();
                    else
                        continue;
                }
                ProductsBook.Products.Add(product);
            }
            return res;
        }

        /// <summary>
        /// Fills the static PalletsBook.Pallets collection from the pallets book. It returns null
        /// when the file is missing and an empty book when no barcode header exists.
        /// </summary>
        public PalletsBook GetPalletsBook()
        {
            string booksFileName = GetPalletsFileName();
            if (!File.Exists(booksFileName))
                return null;

            IWorkbook workbook = Factory.OpenWorkbook(booksFileName);
            if (workbook == null)
                throw new Exception(string.Format(Resource.ФайлДляКонвертацииОтсутствует0, booksFileName));
            IWorksheet sheet = workbook.Worksheets[1];
            IRange range = sheet.UsedRange;
            int firstColumn = range.Column;
            int firstRow = range.Row;
            int lastColumn = range.Column + range.Columns.Count;
            int lastRow = range.Row + range.Rows.Count;
            int firstRealRow = -1;
            int barcodeColumn = -1;
            int maxRow = lastRow;

            // Поиск заголовков
            for (int row = firstRow; row < maxRow; row++) 
            {
                for (int column = firstColumn; column < lastColumn; column++)
                {
                    IRange cell = sheet.Cells[row, column];
                    string name = cell.Value as string;
                    if (name == null || name == string.Empty)
                        continue;
                    name = name.Trim().ToLower();
                    // Only the barcode header matters here. Any other text in the scanned rows is
                    // ignored.
                    if (Synchronizer.CheckName(PalletsColumnNames.barcodeColumn, name))
                    {
                        barcodeColumn = column;
                        if (firstRealRow == -1)
                        {
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                }
            }

            PalletsBook res = new PalletsBook();
            // The barcode column is the only required header; without it no pallets are read.
            if (firstRealRow == -1 || barcodeColumn == -1)
                return res; // Неправильный формат документа

            // Заполняем контейнера книги
            for (int row = firstRealRow; row < lastRow; row++)
            {
                // Blank barcode cells are skipped before spaces are removed.
                string barcode = Convert.ToString(sheet.Cells[row, barcodeColumn].Value);
                if (barcode == null || barcode == String.Empty)
                    continue;
                Pallet pallet = new Pallet();
                // Spaces are removed everywhere in the barcode, not only at the ends: "12 34 56"
                // becomes "123456".
                pallet.Barcode = barcode.Replace(" ", "");
                PalletsBook.Pallets.Add(pallet);
            }

            return res;
        }

        /// <summary>
        /// Получает единицы измерения из файла,
        /// т.к. их в таких файлах не содержится,
        /// то создаем юнит по-умолчанию
        /// </summary>
        /// <returns></returns>
        public UnitsBook GetUnitsBook()
        {
            // Т.к. в файле с номенклатурой единицы измерения
            // не указываются - создаем 1 стандартную ед.
            UnitsBook res = new UnitsBook();
            // The unit is added to the static UnitsBook.Units collection, not through res. Its Id
            // "1" is the UnitId every product from GetProductsBook carries.
            Unit unit = new Unit();
            unit.Id = "1";
            unit.Name = "ед. изм.";
            unit.Quantity = 1;
            UnitsBook.Units.Add(unit);
            return res;
        }

        /// <summary>
        /// Reads storage cells into a CellCollection that, unlike the books above, is filled and
        /// returned directly. It returns null when no file exists and an empty collection when
        /// either header is missing.
        /// </summary>
        public CellCollection GetCells()
        {
            string booksFileName = GetCellsFileName();
            if (!File.Exists(booksFileName))
                return null;
            IWorkbook workbook = Factory.OpenWorkbook(booksFileName);
            if (workbook == null)
                throw new Exception(string.Format(Resource.ФайлДляКонвертацииОтсутствует, booksFileName));
            IWorksheet sheet = workbook.Worksheets[1];
            IRange range = sheet.UsedRange;
            int firstColumn = range.Column;
            int firstRow = range.Row;
            int lastColumn = range.Column + range.Columns.Count;
            int lastRow = range.Row + range.Rows.Count;
            int firstRealRow = -1;
            int nameColumn = -1;
            int barcodeColumn = -1;
            int maxRow = lastRow;

            // Поиск заголовков
            for (int row = firstRow; row < maxRow; row++)
            {
                for (int column = firstColumn; column < lastColumn; column++)
                {
                    IRange cell = sheet.Cells[row, column];
                    string name = cell.Value as string;
                    if (name == null || name == string.Empty)
                        continue;
                    name = name.Trim().ToLower();
                    // The two checks are independent ifs rather than else-if. A header text
                    // matching both lists sets both columns, and the barcode header is matched
                    // against the product barcode names.
                    if (Synchronizer.CheckName(CellsColumnNames.nameColumn, name))
                    {
                        nameColumn = column;
                        if (firstRealRow == -1)
                        {
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                    if (Synchronizer.CheckName(ProductColumnNames.barcodeColumn, name))
                    {
                        barcodeColumn = column;
                        if (firstRealRow == -1)
                        {
                            firstRealRow = row + 1;
                            maxRow = row;
                        }
                    }
                }
            }

            CellCollection res = new CellCollection();
            // Both a name and a barcode column are required, so the name branch below always finds
            // a column.
            if (firstRealRow == -1 || nameColumn == -1 || barcodeColumn == -1)
                return res; // Неправильный формат документа

            // Заполняем места хранения книги
            for (int row = firstRealRow; row < lastRow; row++)
            {
                // A null cell converts to an empty string, and a whitespace-only barcode becomes
                // empty after Trim. Both cases are skipped.
                string barcode = Convert.ToString(sheet.Cells[row, barcodeColumn].Value);
                if (barcode == null || barcode == String.Empty)
                    continue;
                barcode = barcode.Trim();
                if (barcode == string.Empty)
                    continue;
                Cell cell = new Cell();
                cell.Barcode = barcode;
                if (nameColumn > -1)
                    cell.Name = Convert.ToString(sheet.Cells[row, nameColumn].Value);
                else
                    cell.Name = "";
                res.Add(cell);
            }
            return res;
        }

        /// <summary>
        /// Получает таблицы для выгрузки на сервер из файлов XLS
        /// </summary>
        /// <returns>
        /// полученные таблицы,
        /// </returns>
        public DocumentTableCollection GetTables()
        {
            // Returns tables for upload. It is empty when no environment can be loaded or when no
            // table file exists.
            DocumentTableCollection res = new DocumentTableCollection();

            // The environment is loaded lazily. A second null check covers a load that still
            // leaves it null.
            if (synchronizer.Environment == null)
                synchronizer.LoadEnvironment();

            if (synchronizer.Environment == null)
                return res;

            // Each configured table is looked for as "<table name>.xls" in the upload folder.
            // Tables whose header is not found are left out because GetTable returns null.
            foreach (DocumentTableInfo tableInfo in synchronizer.Environment.Tables)
            {
                string tableFileName = Path.Combine(uploadConvertFolder, tableInfo.Name + ".xls");
                if (File.Exists(tableFileName))
                {
                    DocumentTable table = GetTable(tableFileName, tableInfo);
                    if (table != null)
                        res.Add(table);
                }
            }

            return res;
        }

        /// <summary>
        /// Reads one table file against its field list. Cell text equal to a field name, after
        /// trimming and with the matching FindByFieldName applies, marks a header column.
        /// </summary>
        private DocumentTable GetTable(string tableFileName, DocumentTableInfo tableInfo)
        {
            IWorkbook workbook = Factory.OpenWorkbook(tableFileName);
            if (workbook == null)
                throw new Exception(string.Format( Resource.ФайлДляКонвертацииОтсутствует0, tableFileName));

            string bookName = Path.GetFileNameWithoutExtension(tableFileName);
            IWorksheet sheet = workbook.Worksheets[1];
            IRange range = sheet.UsedRange;
            int firstColumn = range.Column;
            int firstRow = range.Row;
            int lastColumn = range.Column + range.Columns.Count;
            int lastRow = range.Row + range.Rows.Count;
            int firstRealRow = -1;
            int maxRow = lastRow;
            // Maps a column index to the header name found in that column. Columns absent from it
            // are ignored when the rows are read.
            Hashtable headerCells = new Hashtable();
            // Поиск заголовков таблицы
            for (int row = firstRow; row < maxRow; row++)
            {
                for (int column = firstColumn; column < lastColumn; column++)
                {
                    IRange cell = sheet.Cells[row, column];
                    string name = cell.Value as string;
                    if (name == null || name == string.Empty)
                        continue;
                    name = name.Trim();
                    if (tableInfo.Fields.FindByFieldName(name) != null)
                    {
                        headerCells[column] = name;
                        // All matching cells on the header row are recorded, and data starts on
                        // the next row.
                        firstRealRow = row + 1;
                    }
                }

                // The scan stops after the first row that holds any field name, so headers on
                // later rows are not looked at.
                if (firstRealRow != -1)
                    break;
            }

            if (firstRealRow == -1)
                return null;

            DocumentTable resTable = new DocumentTable();
            resTable.Name = tableInfo.Name;

            // Заполняем строки таблицы
            for (int row = firstRealRow; row < lastRow; row++)
            {
                Row resRow = new Row();
                for (int column = firstColumn; column < lastColumn; column++)
                {
                    // The lookup uses the column boxed as an int, which matches the boxed keys
                    // stored during the header scan.
                    string columnName = headerCells[column] as string;
                    if (String.IsNullOrEmpty(columnName))
                        continue;

                    object value = sheet.Cells[row, column].Value;
                    // Null and empty-string cells add no field, so a row whose header cells are
                    // all blank ends up empty.
                    if (value == null || (value is string && (value as string) == ""))
                        continue;
                    FieldInfo fieldInfo = tableInfo.Fields.FindByFieldName(columnName);
                    if (fieldInfo != null)
                    {
                        try
                        {
                            // Conversion follows the field's type name case-insensitively, using
                            // invariant culture. Types other than int32, int16, float, double,
                            // decimal and string pass the raw cell value through. A failure throws
                            // a new exception naming the column, value and type, with the original
                            // as inner exception.
                            if (fieldInfo.FieldType.ToLower() == "int32")
                                value = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "int16")
                                value = Convert.ToInt16(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "float")
                                value = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "double")
                                value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "decimal")
                                value = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "string")
                                value = value.ToString();
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(string.Format(Resource.ОшибкаПриПреобразованииПоля0Значение1ТипПоля2, columnName, value, fieldInfo.FieldType), ex);
                        }
                    }

                    resRow.Fields.Add(columnName, value);
                }
                // Не добавляем пустые строки
                if (resRow.Fields.Count > 0)
                    resTable.Rows.Add(resRow);
            }

            return resTable;
        }

        /// <summary>
        /// Получает документы для выгрузки на сервер из файлов XLS
        /// </summary>
        /// <returns></returns>
        public DocumentCollection GetDocuments()
        {
            // Collects upload documents from every .xls file in the upload folder except the
            // reference books and table files. Each accepted source file is backed up to the
            // archive folder after being added.
            DocumentCollection res = new DocumentCollection();

            string cellsFileName = GetCellsFileName();
            string palletsFileName = GetPalletsFileName();
            string productsFileName = GetProductsFileName();

            // Missing book names become empty strings so the lowercase comparison below works and
            // matches no real path.
            if (cellsFileName == null)
                cellsFileName = "";
            if (palletsFileName == null)
                palletsFileName = "";
            if (productsFileName == null)
                productsFileName = "";

            cellsFileName = cellsFileName.ToLower();
            palletsFileName = palletsFileName.ToLower();
            productsFileName = productsFileName.ToLower();

            string[] documentFiles = Directory.GetFiles(uploadConvertFolder, "*.xls");
            foreach (string docFileName in documentFiles)
            {
                // Full paths are compared in lower case, so the products, pallets and cells books
                // are skipped whatever their case.
                if (docFileName.ToLower() == cellsFileName || docFileName.ToLower() == palletsFileName || docFileName.ToLower() == productsFileName)
                    continue;
                string docName = Path.GetFileNameWithoutExtension(docFileName);
                // A file named after a configured table belongs to GetTables and is not read as a
                // document.
                if (synchronizer.Environment.Tables.FindByName(docName) != null)
                    continue;
                Document doc = GetDocument(docFileName);
                // A document whose type is not in the configuration is reported through OnProgress
                // and left in the upload folder, since the backup below is not reached.
                if (!synchronizer.CheckDocumentType(doc))
                {
                    synchronizer.OnProgress(0, String.Format(Resource.ТипДокумента0НеСуществуетВКонфигурации1, doc.DocumentTypeName, docFileName), true);
                    continue;
                }
                if (doc == null)
                    continue;
                res.Add(doc);
                // The file is archived only after its document is added to the result.
                Synchronizer.BackupFile(uploadConvertArchiveFolder, docFileName);
            }

            return res;
        }

        /// <summary>
        /// Получает документ для выгрузки на сервер из файла XLS
        /// </summary>
        /// <returns>
        /// полученный документ
        /// </returns>
        public Document GetDocument(string file)
        {
            // Builds one document from a workbook. The type comes from the file name, and item
            // columns come either from a template for that type or from the header row.
            IWorkbook workbook = Factory.OpenWorkbook(file);
            if (workbook == null)
                throw new Exception(string.Format(Resource.НеУдалосьОткрытьФайл0, file));
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(file);
            // The type is the longest prefix of letters, digits and whitespace, trimmed. For
            // example, "Receipt 12_5" stops at '_' and gives "Receipt 12".
            int i = 0;
            for (; i < fileNameWithoutExt.Length; i++)
            {
                if (!Char.IsLetterOrDigit(fileNameWithoutExt, i) && !Char.IsWhiteSpace(fileNameWithoutExt, i))
                {
                    break;
                }
            }
            string documentType = fileNameWithoutExt.Substring(0, i);
            documentType = documentType.Trim();
            IWorksheet sheet = workbook.Worksheets[1];
            IRange range = sheet.UsedRange;
            int firstColumn = range.Column;
            int firstRow = range.Row;
            int lastColumn = range.Column + range.Columns.Count;
            int lastRow = range.Row + range.Rows.Count;

            int firstRealRow = -1;
            int nameColumn = -1;
            int idColumn = -1;
            int firstCellColumn = -1;
            int secondCellColumn = -1;
            int priceColumn = -1;
            int ssccColumn = -1;
            int barcodeColumn = -1;
            int markingColumn = -1;
            int unitIdColumn = -1;
            int declaredColumn = -1;
            int currentColumn = -1;
            // endRow, despite its name, holds a column index. Reading stops at the first data row
            // whose cell in that column equals endRowName, ignoring case.
            int endRow = -1;
            string endRowName = "";
            ArrayList columnIndices = new ArrayList();
            ArrayList columnNames = new ArrayList();
            // Maps a template column to a fixed value from "{Item.X=value}". Such columns take
            // that value on every row instead of reading the sheet.
            Hashtable constColumnValues = new Hashtable();
            int maxRow = lastRow;
            // Если указан шаблон - загружаем его
            string templateXlsFileName = Path.Combine(uploadTemplatesFolder, documentType + ".xls");
            if (File.Exists(templateXlsFileName))
            {
                IWorkbook templateWorkbook = Factory.OpenWorkbook(templateXlsFileName);
                if (templateWorkbook == null)
                    throw new Exception(string.Format(Resource.НеУдалосьЗагрузитьФайлШаблона0, templateXlsFileName));
                IWorksheet templateSheet = templateWorkbook.Worksheets[1];
                IRange templateRange = templateSheet.UsedRange;
                int templateFirstColumn = templateRange.Column;
                int templateFirstRow = templateRange.Row;
                int templateLastColumn = templateRange.Column + templateRange.Columns.Count;
                int templateLastRow = templateRange.Row + templateRange.Rows.Count;
                int templateMaxRow = templateLastRow;
                for (int row = templateFirstRow; row < templateMaxRow; row++)
                {
                    for (int column = templateFirstColumn; column < templateLastColumn; column++)
                    {
                        IRange cell = templateSheet.Cells[row, column];
                        string name = cell.Value as string;
                        if (name == null || name == string.Empty)
                            continue;
                        name = name.Trim();
                        if (name.ToLower().StartsWith(Resource.Конец))
                        {
                            // The marker text after the prefix, trimmed, becomes endRowName; here
                            // the first six characters are cut off.
                            endRow = column;
                            endRowName = name.Substring(6).Trim();
                        }
                        else
                        if (name.ToLower().StartsWith("finish:"))
                        {
                            endRow = column;
                            // "finish:" is seven characters, so "finish: Total" gives the end
                            // marker "Total".
                            endRowName = name.Substring(7).Trim();
                        }
                        else
                        if (name.StartsWith("{") && name.EndsWith("}"))
                        {
                            // The braces are stripped and the text is split on both '.' and '='.
                            // For "{Item.Barcode=4600}" the parts are Item, Barcode and 4600, and
                            // column Barcode gets the constant "4600".
                            name = name.Substring(1, name.Length - 2);
                            string[] splittedText = name.Split(new char[] { '.', '=' });
                            if (splittedText.Length > 1)
                            {
                                if (splittedText[0] == "Item")
                                {
                                    string columnName = splittedText[1];
                                    if (name.IndexOf("=") != -1)
                                    {
                                        // The constant is everything after the first '=', so
                                        // values that contain '.' or '=' stay whole even though
                                        // the split cut them.
                                        string value = name.Substring(name.IndexOf("=") + 1);
                                        constColumnValues[column] = value.Trim();
                                    }
                                    // Each role is recognised by the configured names or by a
                                    // fixed English placeholder name such as ProductName or
                                    // Barcode.
                                    if (Synchronizer.CheckName(DocumentColumnNames.nameColumn, columnName) || columnName == "ProductName")
                                    {
                                        nameColumn = column;
                                        // In template mode the placeholder row itself is the first
                                        // data row, not the row after it, because it stands for
                                        // where data begins in the document sheet.
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.idColumn, columnName) || columnName == "ProductId")
                                    {
                                        idColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.firstCellColumn, columnName) || columnName == "FirstCellId")
                                    {
                                        firstCellColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.secondCellColumn, columnName) || columnName == "SecondCellId")
                                    {
                                        secondCellColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.priceColumn, columnName) || columnName == "price")
                                    {
                                        priceColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.ssccColumn, columnName) || columnName == "SSCC")
                                    {
                                        ssccColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.barcodesColumn, columnName) || columnName == "Barcode")
                                    {
                                        barcodeColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else
                                    if (Synchronizer.CheckName(DocumentColumnNames.markingColumn, columnName) || columnName == "Marking")
                                    {
                                        markingColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.unitColumn, columnName) || columnName == "UnitId")
                                    {
                                        unitIdColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.declaredColumn, columnName) || columnName == "DeclaredQuantity")
                                    {
                                        declaredColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else if (Synchronizer.CheckName(DocumentColumnNames.currentColumn, columnName) || columnName == "CurrentQuantity")
                                    {
                                        currentColumn = column;
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                    }
                                    else
                                    {
                                        // Placeholders with any other column name become extra
                                        // item fields under that name.
                                        if (firstRealRow == -1)
                                            firstRealRow = row;
                                        columnIndices.Add(column);
                                        columnNames.Add(columnName);
                                    }
                                }

                            }
                        }

                    }
                }
            }
            else
            {
                // Поиск заголовков    
                for (int row = firstRow; row < maxRow; row++)
                {
                    for (int column = firstColumn; column < lastColumn; column++)
                    {
                        IRange cell = sheet.Cells[row, column];
                        string name = cell.Value as string;
                        if (name == null || name == string.Empty)
                            continue;
                        // Without a template, header text is matched as it is, with no trimming or
                        // lowercasing, and the first matching header fixes the data start and ends
                        // the scan after its row.
                        if (Synchronizer.CheckName(DocumentColumnNames.nameColumn, name))
                        {
                            nameColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.idColumn, name))
                        {
                            idColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.firstCellColumn, name))
                        {
                            firstCellColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.secondCellColumn, name))
                        {
                            secondCellColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.priceColumn, name))
                        {
                            priceColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.ssccColumn, name))
                        {
                            ssccColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.barcodesColumn, name))
                        {
                            barcodeColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.markingColumn, name))
                        {
                            markingColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.unitColumn, name))
                        {
                            unitIdColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.declaredColumn, name))
                        {
                            declaredColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (Synchronizer.CheckName(DocumentColumnNames.currentColumn, name))
                        {
                            currentColumn = column;
                            if (firstRealRow == -1)
                            {
                                firstRealRow = row + 1;
                                maxRow = row;
                            }
                        }
                        else if (nameColumn != -1 || idColumn != -1 || barcodeColumn != -1 || markingColumn != -1 || unitIdColumn != -1 || declaredColumn != -1 || currentColumn != -1 || ssccColumn != -1 || priceColumn != -1 || firstCellColumn != -1 || secondCellColumn != -1)
                        {
                            // Unknown header text counts as an extra column only once at least one
                            // known role has been found earlier in the scan order. Text before the
                            // first known header is ignored.
                            columnIndices.Add(column);
                            columnNames.Add(name);
                        }
                    }
                }
            }

            // The returned book is only checked for null before an item needs a lookup. The
            // lookups themselves use the static ProductsBook.Products collection.
            ProductsBook products = synchronizer.GetProductsBook();
            if (synchronizer.Environment == null)
                synchronizer.LoadEnvironment();
            if (synchronizer.Environment == null)
                throw new Exception(Resource.НеЗагруженаКонфигурацияВыгрузкаНеВыполнена);
            Document resDoc = new Document();
            resDoc.Name = fileNameWithoutExt;
            // The type name is replaced by the configured spelling when it matches ignoring case,
            // so "receipt" in a file name resolves to the configured name.
            foreach (DocumentType type in synchronizer.Environment.DocumentTypes)
                if (type.Name.ToLower() == documentType.ToLower())
                {
                    documentType = type.Name;
                    break;
                }
            resDoc.DocumentTypeName = documentType;
            resDoc.WarehouseId = "1";
            resDoc.UserId = Resource.UserNameId;
            resDoc.UserName = Resource.UserNameId;
            resDoc.Appointment = Resource.UserNameId;
            if (documentType.Length + 1 < fileNameWithoutExt.Length)
            {
                resDoc.Id = fileNameWithoutExt;
            }
            else
                resDoc.Id = fileNameWithoutExt;

            // An unknown type throws here. Its Columns list later drives conversion of the extra
            // fields.
            DocumentType docType = synchronizer.Environment.DocumentTypes.FindByName(resDoc.DocumentTypeName);
            if (docType == null)
                throw new Exception(string.Format(Resource.НеНайденТипДокумента0ВыгрузкаНеВыполнена, resDoc.DocumentTypeName));

            // With no recognised columns, the document is returned with its header data but no
            // items.
            if (firstRealRow == -1)
                return resDoc; // Неправильный формат документа

            // Заполняем товарные позиции документа
            for (int row = firstRealRow; row < lastRow; row++)
            {
                string barcode = null;
                string productId = null;
                string marking = null;
                string productName = null;
                string ssccText = "";
                string firstCellId = "";
                string secondCellId = "";
                double cost = 0.0;
                // The end-marker check runs before anything else on the row, so the marker row and
                // every row after it are excluded.
                if (endRow != -1)
                {
                    string value = Convert.ToString(sheet.Cells[row, endRow].Value).Trim();
                    if (String.Compare(value, endRowName, true) == 0)
                    {
                        break;
                    }
                }
                if (nameColumn != -1)
                {
                    // Each role takes the template constant when one was given for its column and
                    // otherwise reads the cell. Convert.ToString turns an empty cell into an empty
                    // string.
                    if (constColumnValues.ContainsKey(nameColumn))
                        productName = constColumnValues[nameColumn] as string;
                    else
                        productName = Convert.ToString(sheet.Cells[row, nameColumn].Value);
                }
                if (idColumn != -1)
                {
                    if (constColumnValues.ContainsKey(idColumn))
                        productId = constColumnValues[idColumn] as string;
                    else
                        productId = Convert.ToString(sheet.Cells[row, idColumn].Value);
                }
                if (barcodeColumn != -1)
                {
                    if (constColumnValues.ContainsKey(barcodeColumn))
                        barcode = constColumnValues[barcodeColumn] as string;
                    else
                        barcode = Convert.ToString(sheet.Cells[row, barcodeColumn].Value);
                }
                if (markingColumn != -1)
                {
                    if (constColumnValues.ContainsKey(markingColumn))
                        marking = constColumnValues[markingColumn] as string;
                    else
                        marking = Convert.ToString(sheet.Cells[row, markingColumn].Value);
                }
                if (ssccColumn != -1)
                {
                    if (constColumnValues.ContainsKey(ssccColumn))
                        ssccText = constColumnValues[ssccColumn] as string;
                    else
                        ssccText = Convert.ToString(sheet.Cells[row, ssccColumn].Value);
                }
                if (priceColumn != -1)
                {
                    if (constColumnValues.ContainsKey(priceColumn))
                        cost = Convert.ToDouble(constColumnValues[priceColumn]);
                    else
                    {
                        object value = sheet.Cells[row, priceColumn].Value;
                        if (value != null && !"".Equals(value))
                        {
                            try
                            {
                                cost = Convert.ToDouble(value);
                            }
                            catch
                            {
                                synchronizer.OnProgress(0, String.Format(Resource.НеУдалосьРаспознатьЦену0ВСтроке1Документа2, value, row, file), true);
                            }
                        }
                    }
                }
                if (firstCellColumn != -1)
                {
                    if (constColumnValues.ContainsKey(firstCellColumn))
                        firstCellId = constColumnValues[firstCellColumn] as string;
                    else
                        firstCellId = Convert.ToString(sheet.Cells[row, firstCellColumn].Value);
                }
                if (secondCellColumn != -1)
                {
                    if (constColumnValues.ContainsKey(secondCellColumn))
                        secondCellId = constColumnValues[secondCellColumn] as string;
                    else
                        secondCellId = Convert.ToString(sheet.Cells[row, secondCellColumn].Value);
                }
                if (barcode != null)
                    barcode = barcode.Trim();
                if (productId != null)
                    productId = productId.Trim();
                if (marking != null)
                    marking = marking.Trim();
                if (productName != null)
                    productName = productName.Trim();
                if (firstCellId != null)
                    firstCellId = firstCellId.Trim();
                if (secondCellId != null)
                    secondCellId = secondCellId.Trim();
                if (ssccText != null)
                    ssccText = ssccText.Trim();

                string packingId = "";
                DocumentItem item = new DocumentItem();
                // An explicit product Id is taken as it is, with no lookup and no packing Id. Only
                // when it is blank is the product searched for.
                if (productId != null && productId != "")
                    item.ProductId = productId;
                else
                {
                    if (products == null)
                        throw new Exception(string.Format(Resource.НеУдаетсяВыгрузитьДокумент0СправочникНоменклатурыНеНайден, file));

                    Product product = null;
                    // The barcode is matched first against product barcodes and then against each
                    // product's packing barcodes. A packing match also fixes packingId to that
                    // packing.
                    if (barcode != null && barcode != "")
                    {
                        ProductCollection productsList = ProductsBook.Products.FindByBarcode(barcode);
                        if (productsList.Count > 0)
                            product = productsList[0];
                        else
                        {
                            foreach (Product prod in ProductsBook.Products)
                            {
                                PackingCollection packingList = prod.Packings.FindByBarcode(barcode);
                                if (packingList.Count > 0)
                                {
                                    product = prod;
                                    packingId = packingList[0].Id;
                                    break;
                                }
                            }
                        }
                    }
                    // Marking and then name are tried only while no product has been found; the
                    // first match in each list is used.
                    if (product == null && marking != null && marking != "")
                    {
                        ProductCollection productsList = ProductsBook.Products.FindByMarking(marking);
                        if (productsList.Count > 0)
                            product = productsList[0];
                    }
                    if (product == null && productName != null && productName != "")
                    {
                        ProductCollection productsList = ProductsBook.Products.FindByName(productName);
                        if (productsList.Count > 0)
                            product = productsList[0];
                    }
                    // As a last resort, the product whose Id is the literal "000000" is used when
                    // one exists in the collection.
                    if (product == null)
                    {
                        product = ProductsBook.Products.FindById("000000");
                    }
                    // A row that names something but resolves to no product is reported and
                    // skipped. A row with no identifying text is skipped silently.
                    if (product == null && (barcode != null && barcode != "" || marking != null && marking != "" || productName != null && productName != ""))
                    {
                        synchronizer.OnProgress(0, string.Format(Resource.НеУдалосьРаспознатьСтроку0ВДокументе1, row, file), true);
                        continue;
                    }
                    if (product == null)
                    {
                        continue;
                    }
                    // Without a packing barcode match, the item uses the product's base packing.
                    if (string.IsNullOrEmpty(packingId))
                        packingId = product.BasePackingId;
                    item.ProductId = product.Id;
                    item.PackingId = packingId;
                }
                if (ssccText != null && ssccText != "")
                    item.SSCC = ssccText;

                if (firstCellId != null && firstCellId != "")
                    item.FirstCellId = firstCellId;
                if (secondCellId != null && secondCellId != "")
                    item.SecondCellId = secondCellId;
                // "cost" is added whenever a price column exists, even if the value fell back to
                // 0.
                if (priceColumn != -1)
                    item.Fields.Add("cost", cost);
                if (declaredColumn != -1)
                {
                    try
                    {
                        double declaredQuantity;
                        if (constColumnValues.ContainsKey(declaredColumn))
                            declaredQuantity = Convert.ToDouble(((string)constColumnValues[declaredColumn]).Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        else
                            declaredQuantity = Convert.ToDouble(sheet.Cells[row, declaredColumn].Value);
                        item.DeclaredQuantity = (decimal)declaredQuantity;
                    }
                    catch
                    {
                    }
                }
                if (currentColumn != -1)
                {
                    try
                    {
                        double currentQuantity;
                        if (constColumnValues.ContainsKey(currentColumn))
                            currentQuantity = Convert.ToDouble(((string)constColumnValues[currentColumn]).Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                        else
                            currentQuantity = Convert.ToDouble(sheet.Cells[row, currentColumn].Value);
                        item.CurrentQuantity = (decimal)currentQuantity;
                    }
                    catch
                    {
                    }
                }
                // Items still without a product Id are dropped here, before the extra fields are
                // read.
                if (item.ProductId == null || item.ProductId == String.Empty)
                    continue;
                // This reuses the counter from the file-name scan, which is no longer needed.
                // Extra values are converted by the document type's column definitions, following
                // the same type rules and error wrapping as GetTable.
                for (i = 0; i < columnIndices.Count; i++)
                {
                    string columnName = columnNames[i] as string;
                    int columnIndex = (int)columnIndices[i];
                    object value;
                    if (constColumnValues.ContainsKey(columnIndex))
                        value = constColumnValues[columnIndex];
                    else
                        value = sheet.Cells[row, columnIndex].Value;
                    if (value == null || (value is string && (value as string) == ""))
                        continue;
                    FieldInfo fieldInfo = docType.Columns.FindByFieldName(columnName);
                    if (fieldInfo != null)
                    {
                        try
                        {
                            if (fieldInfo.FieldType.ToLower() == "int32")
                                value = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "int16")
                                value = Convert.ToInt16(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "float")
                                value = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "double")
                                value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "decimal")
                                value = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                            else if (fieldInfo.FieldType.ToLower() == "string")
                                value = value.ToString();
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(string.Format(Resource.ОшибкаПриПреобразованииПоля0Значение1ТипПоля2, columnName, value, fieldInfo.FieldType), ex);
                        }
                    }
                    item.Fields.Add(columnName, value);
                }
                // Items are added in sheet row order.
                resDoc.DeclaredItems.Add(item);
            }

            return resDoc;
        }

        public string DownloadTemplatesFolder
        {
            get { return downloadTemplatesFolder; }
            set { downloadTemplatesFolder = value; }
        }

        /// <summary>
        /// Подготавливает конвертер к обработке документов
        /// и строит префиксное дерево номенклатуры
        /// </summary>
        public void BeginConvertDocuments()
        {
            synchronizer.SetLocalProductsTrie();
        }

        /// <summary>
        /// Turns a 1-based column number into letters. 28 becomes 27 zero-based, the first letter
        /// is 'A' + (27/26 - 1) = 'A' and the second is 'A' + 27%26 = 'B', giving "AB". Numbers
        /// outside 1..256 throw.
        /// </summary>
        private string GetColumnName(int iColumn)
        {
            if (iColumn < 1 || iColumn > 256)
            {
                throw new ArgumentOutOfRangeException("iColumn", iColumn, Resource.ValueCannotBeLessThan1AndGreaterThanThan256);
            }
            iColumn--;  //convert to zero based
            string first = iColumn >= 26 ? Convert.ToString((char)((int)'A' + ((iColumn / 26) - 1))) : string.Empty;
            return first + (char)((int)'A' + ((int)(iColumn % 26)));
        }

        /// <summary>
        /// Gives the A1 address of a range. One cell yields "B5", and a block yields "B5:B7", built
        /// from the first cell and the last row and column.
        /// </summary>
        private string GetRangeName(IRange range)
        {
            if (range.Columns.Count == 1 && range.Rows.Count == 1)
                return GetColumnName(range.Column) + range.Row.ToString();
            else
                return GetColumnName(range.Column) + range.Row.ToString() + ":" + GetColumnName(range.Column + range.Columns.Count - 1) + (range.Row + range.Rows.Count - 1).ToString();
        }
        /// <summary>
        /// Конвертирует документ из xml в xls
        /// </summary>
        /// <param name="doc"></param>
        public void ConvertDocument(Document doc)
        {
            // The template is chosen by document type name, with "Документ.xls" in the same folder
            // as the fallback. When neither exists an exception is thrown.
            string templateFileName = Path.Combine(downloadTemplatesFolder, doc.DocumentTypeName + ".xls");
            if (!File.Exists(templateFileName))
            {
                templateFileName = Path.Combine(downloadTemplatesFolder, "Документ.xls");
                if (!File.Exists(templateFileName))
                    throw new Exception(string.Format(Resource.ФайлШаблонаНеНайденПоПути0, templateFileName));
            }
            IWorkbook templateWorkbook = Factory.OpenWorkbook(templateFileName);
            if (templateWorkbook == null)
                throw new Exception(string.Format(Resource.НеУдалосьОткрытьФайл0, templateFileName));

            IWorksheet templateSheet = templateWorkbook.Worksheets[1];
            IRange templateRange = templateSheet.UsedRange;
            int templateFirstColumn = templateRange.Column;
            int templateFirstRow = templateRange.Row;
            int templateLastColumn = templateRange.Column + templateRange.Columns.Count;
            int templateLastRow = templateRange.Row + templateRange.Rows.Count;
            Hashtable rowCommands = new Hashtable();
            // Column 1 of the template's used range holds row commands. A non-empty entry marks
            // that template row as repeated once per element of the command's value.
            IRange rowCommandsColumn = templateRange.Columns[1];
            for (int row = templateFirstRow; row < templateLastRow; row++)
            {
                IRange cell = rowCommandsColumn.Rows[row];
                string rowCommand = cell.Value as string;
                if (rowCommand != null && rowCommand != string.Empty)
                    rowCommands[row] = rowCommand;
            }
            // The result is a new workbook, and template column c is written to column c - 1, so
            // the command column does not appear in the output.
            IWorkbook resWorkbook = Factory.CreateWorkbook();
            IWorksheet resSheet = resWorkbook.Worksheets.Add();
            string tabName = string.Format("{0} {1}", doc.DocumentTypeName, doc.CreateDate.ToString("dd.MM.yy HH.mm.ss"));
            // The sheet name is the type name followed by the creation time, cut to 31 characters,
            // the longest sheet name Excel accepts.
            if (tabName.Length > 31)
                tabName = tabName.Substring(0, 31);
            resWorkbook.Worksheets[1].Name = tabName;
            resSheet = resWorkbook.Worksheets[1];
            // The document is stored in the session under "Document" so that template expressions
            // can refer to it.
            Session.ActiveSession.SetWithoutEvent("Document", doc);

            // rowSyncs maps a template column to how many rows its repeated block produced.
            // mergedCellsInfo maps "row:column" just below each block to the block's range, and
            // ignoreCells holds template cells already covered by a merge.
            Hashtable rowSyncs = new Hashtable();
            Hashtable mergedCellsInfo = new Hashtable();
            Hashtable ignoreCells = new Hashtable();
            for (int row = templateFirstRow; row < templateLastRow; row++)
            {
                for (int column = templateFirstColumn + 1; column < templateLastColumn; column++)
                {
                    if (ignoreCells.ContainsKey(row + ":" + column))
                        continue;
                    IRange cell = templateSheet.Cells[row, column];
                    IRange resCell = resSheet.Cells[row, column - 1];
                    if (rowCommands.ContainsKey(row))
                    {
                        string rowCommand = rowCommands[row] as string;
                        string text = cell.Value as string;
                        // If the row command does not evaluate to a sequence, the cell is copied
                        // as it is. Otherwise the cell is written once per element, going
                        // downward.
                        IEnumerable docItems = Session.ActiveSession.FindTemplateValue(rowCommand) as IEnumerable;
                        if (docItems == null)
                        {
                            CopyCell(cell, resCell);
                        }
                        else
                        {
                            int i = 1;
                            IRange resCellForSync = resCell;
                            foreach (object docItem in docItems)
                            {
                                // Each element becomes "Item" in the session before the cell text
                                // is evaluated, so the text can refer to the current element.
                                Session.ActiveSession.SetWithoutEvent("Item", docItem);
                                CopyCell(cell, resCellForSync);
                                if (text != null && text != string.Empty)
                                {
                                    object textValue = Session.ActiveSession.FindTemplateValue(text);
                                    try
                                    {
                                        resCellForSync.Value = textValue;
                                    }
                                    catch
                                    {
                                    }
                                }
                                resCellForSync = resSheet.Cells[row + i, column - 1];
                                i++;
                            }
                            // For example, three items at template row 5, column 3 write result
                            // rows 5 to 7 in column 2. rowSyncs[3] becomes 3, and the block B5:B7
                            // is stored under the key "8:2".
                            rowSyncs[column] = i - 1;
                            IRange usedRange = resSheet.Cells[row, column - 1, row + i - 2, column - 1];
                            mergedCellsInfo[(row + usedRange.Rows.Count) + ":" + (column - 1)] = usedRange;
                        }
                    }
                    else
                    {
                        if (rowSyncs.ContainsKey(column))
                        {
                            // Later non-command rows in that column move down by the block size
                            // minus one. In the example, template row 6 lands on result row 8,
                            // just below the block.
                            int i = (int)rowSyncs[column] - 1;
                            if (i < 0)
                                i = 0;
                            resCell = resSheet.Cells[row + i, column - 1];
                        }
                        if (cell.MergeCells)
                        {
                            IRange mergeArea = cell.MergeArea;
                            // The merge area is mapped to the result sheet with the same
                            // one-column shift as single cells. Rows are shifted by rowSyncs
                            // like the cell itself.
                            int mergeShift = resCell.Row - row;
                            IRange resUsedRange = resSheet.Cells[mergeArea.Row + mergeShift, mergeArea.Column - 1, mergeArea.Row + mergeShift + mergeArea.Rows.Count - 1, mergeArea.Column - 1 + mergeArea.Columns.Count - 1];
                            // All template cells in the merge area are marked so that the column
                            // loop does not copy them again.
                            for (int row1 = mergeArea.Row; row1 < mergeArea.Row + mergeArea.Rows.Count; row1++)
                            {
                                for (int column1 = mergeArea.Column; column1 < mergeArea.Column + mergeArea.Columns.Count; column1++)
                                {
                                    ignoreCells[row1 + ":" + column1] = null;
                                }
                            }
                            resUsedRange.MergeCells = true;
                            resCell = resUsedRange;
                            CopyCell(cell, resCell);
                            string text = cell.Value as string;
                            if (text != null && text != string.Empty)
                            {
                                object textValue = Session.ActiveSession.ProcessTemplate(text);
                                try
                                {
                                    // The evaluated text goes to the top-left cell of the result
                                    // merge area.
                                    resSheet.Cells[cell.MergeArea.Row + mergeShift, cell.MergeArea.Column - 1].Value = textValue;
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            CopyCell(cell, resCell);
                            string text = cell.Value as string;
                            if (text != null && text != string.Empty)
                            {
                                object textValue = Session.ActiveSession.ProcessTemplate(text);
                                try
                                {
                                    resCell.Value = textValue;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            // Second pass over everything written: formulas are rebuilt token by token so that
            // their references point to result cells.
            templateRange = resSheet.UsedRange;
            int firstColumn = templateRange.Column;
            int firstRow = templateRange.Row;
            int lastColumn = templateRange.Column + templateRange.Columns.Count;
            int lastRow = templateRange.Row + templateRange.Rows.Count;
            for (int row = firstRow; row < lastRow; row++)
            {
                for (int column = firstColumn; column < lastColumn; column++)
                {
                    IRange cell = resSheet.Cells[row, column];

                    if (cell.HasFormula)
                    {
                        try
                        {
                            ExcelFormulaParser.ExcelFormula formula = new ExcelFormulaParser.ExcelFormula(cell.Formula as string);
                            string resFormula = "";

                            foreach (ExcelFormulaParser.ExcelFormulaToken token in formula)
                            {
                                string tokenValue = null;
                                if (token.Subtype == ExcelFormulaParser.ExcelFormulaTokenSubtype.Range)
                                {
                                    int firstTokenRow = 0;
                                    int firstTokenColumn = 0;
                                    int lastTokenRow = 0;
                                    int lastTokenColumn = 0;
                                    // The token's range text is parsed into first and last row and
                                    // column numbers.
                                    NativeExcel.Core.CellRange.StringToRC1RC1(token.Value, ref firstTokenRow, ref firstTokenColumn, ref lastTokenRow, ref lastTokenColumn);
                                    // A reference matching a stored key is replaced by the whole
                                    // block's address. In the example above, the key "8:2" yields
                                    // "B5:B7".
                                    string mergedRangeName = (firstTokenRow + 1) + ":" + firstTokenColumn;
                                    if (mergedCellsInfo.ContainsKey(mergedRangeName))
                                    {
                                        string r1c1Name = GetRangeName(mergedCellsInfo[mergedRangeName] as IRange);
                                        tokenValue = r1c1Name;
                                    }
                                    else
                                    {
                                        // Other references are converted back to A1 text through a
                                        // range on the result sheet.
                                        IRange resRange = resSheet.Range[firstTokenRow, firstTokenColumn, lastTokenRow, lastTokenColumn];
                                        string r1c1Name1 = GetRangeName(resRange);
                                        tokenValue = r1c1Name1;
                                    }
                                }
                                else
                                {
                                    // A function's closing token becomes ")" and its opening token
                                    // gets "(" appended. All other tokens are copied as they are.
                                    if (token.Subtype == ExcelFormulaParser.ExcelFormulaTokenSubtype.Stop)
                                        tokenValue = ")";
                                    else
                                    {
                                        tokenValue = token.Value;
                                        if (token.Subtype == ExcelFormulaParser.ExcelFormulaTokenSubtype.Start)
                                            tokenValue += "(";
                                    }
                                }

                                resFormula += tokenValue;
                            }
                            cell.Formula = "=" + resFormula;
                        }
                        catch (Exception e)
                        {
                            // A formula that cannot be rebuilt keeps its text, and the error goes
                            // into a cell comment instead of stopping the conversion.
                            cell.AddComment(string.Format(Resource.ОшибкаПриОбработкеФормулы01, cell.Formula, e.Message));
                        }
                    }
                }
            }
            
            // The file name is the document name with invalid path characters, '\\', ':' and '/'
            // replaced by '.'. An empty name gets a resource-formatted name with the current time.
            string resDocName = doc.Name;
            char[] badChars;
            if (resDocName == null || resDocName == string.Empty)
            {
                resDocName = string.Format(Resource.Документ0, DateTime.Now.ToString("dd.MM.yyyy HH.mm"));
            }
            else
            {
                badChars = new char[Path.InvalidPathChars.Length + 3];
                Path.InvalidPathChars.CopyTo(badChars, 0);
                badChars[Path.InvalidPathChars.Length] = '\\';
                badChars[Path.InvalidPathChars.Length + 1] = ':';
                badChars[Path.InvalidPathChars.Length + 2] = '/';
                foreach (char badChar in badChars)
                {
                    resDocName = resDocName.Replace(badChar, '.');
                }
            }
            // The workbook is saved as "<name>.xls" in DownloadConvertFolder, replacing a file of
            // the same name if the library allows it.
            string resFileName = Path.Combine(this.DownloadConvertFolder, resDocName + ".xls");
            try
            {
                resWorkbook.SaveAs(resFileName);
            }
            finally
            {
            }
        }

        public void EndConvertDocuments()
        {
        }

        /// <summary>
        /// Copies color, color index, style and weight only when the source border has a line. A
        /// border without a line leaves the target border as it was.
        /// </summary>
        void CopyBorder(IBorder sourceBorder, IBorder resBorder)
        {
            if (sourceBorder.LineStyle != XlLineStyle.xlLineStyleNone)
            {
                resBorder.Color = sourceBorder.Color;
                resBorder.ColorIndex = sourceBorder.ColorIndex;
                resBorder.LineStyle = sourceBorder.LineStyle;
                resBorder.Weight = sourceBorder.Weight;
            }
        }

        /// <summary>
        /// Copies borders, alignment and font from a template cell to a result cell or range,
        /// ignoring any failure in that part.
        /// </summary>
        private void CopyCell(IRange sourceCell, IRange resCell)
        {
            try
            {
                // Копируем границы ячейки шаблона в результирующую ячейку
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlInsideHorizontal], resCell.Borders[XlBordersIndex.xlInsideHorizontal]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlInsideVertical], resCell.Borders[XlBordersIndex.xlInsideVertical]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeBottom], resCell.Borders[XlBordersIndex.xlEdgeBottom]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeLeft], resCell.Borders[XlBordersIndex.xlEdgeLeft]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeRight], resCell.Borders[XlBordersIndex.xlEdgeRight]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeTop], resCell.Borders[XlBordersIndex.xlEdgeTop]);

                // Копируем шрифт
                resCell.VerticalAlignment = sourceCell.VerticalAlignment;
                resCell.HorizontalAlignment = sourceCell.HorizontalAlignment;
                resCell.Font.Bold = sourceCell.Font.Bold;
                resCell.Font.Color = sourceCell.Font.Color;
                resCell.Font.ColorIndex = sourceCell.Font.ColorIndex;
                resCell.Font.Family = sourceCell.Font.Family;
                resCell.Font.Italic = sourceCell.Font.Italic;
                resCell.Font.Name = sourceCell.Font.Name;
                resCell.Font.OutlineFont = sourceCell.Font.OutlineFont;
                resCell.Font.Shadow = sourceCell.Font.Shadow;
                resCell.Font.Size = sourceCell.Font.Size;
                resCell.Font.Strikethrough = sourceCell.Font.Strikethrough;
                resCell.Font.Subscript = sourceCell.Font.Subscript;
                resCell.Font.Superscript = sourceCell.Font.Superscript;
                resCell.Font.Underline = sourceCell.Font.Underline;
            }
            catch
            {
            }
            // Number format and the format paste run outside the try, so failures here propagate
            // to the caller.
            resCell.NumberFormat = sourceCell.NumberFormat;
            sourceCell.Copy(resCell, XlPasteType.xlPasteFormats);
        }
    }
}
