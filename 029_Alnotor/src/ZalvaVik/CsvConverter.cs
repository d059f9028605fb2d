/*
 * Converts between CSV files and the warehouse model: it reads the cells, pallets and products
 * books, environment-defined tables and documents from the upload folder, builds a fixed units
 * book, and writes documents out through templates into the download folder. Every file is read
 * and written in code page 1251 and split with CsvParser.ParseLine using the configurable
 * separator. Optional templates in the upload templates folder limit which header names a file may
 * carry. An optional check line lets a file end with a trailer row that holds its own line count.
 * Document reading and writing share state through the active session: the document is stored
 * under "Document", items under "Item", and set names in braces are resolved with
 * FindTemplateValue. The folder properties are combined into paths by every reader and writer, so
 * they need values before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Alnotor.Warehouse;
using Alnotor.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using StringCollection = System.Collections.Specialized.StringCollection;

namespace Alnotor.ZalvaVik 
{
    /// <summary>
    /// Implements IDataConverter over CSV. One instance holds the folder paths, separator and check
    /// line that every reader and writer below consults, so changing a property affects all later
    /// calls.
    /// </summary>
    public class CsvConverter : IDataConverter
    {
        /// <summary>
        /// Owner used for quantity policies, the environment (tables and document types), the
        /// products book, progress messages and the products trie. Every method that touches it
        /// dereferences it directly, so the constructor argument must not be null.
        /// </summary>
        private Synchronizer synchronizer = null;

        public CsvConverter(Synchronizer synchronizer)
        {
            this.synchronizer = synchronizer;
        }

        /// <summary>
        /// Returns the extension without a leading dot. The readers and writers below append ".csv"
        /// themselves rather than calling this.
        /// </summary>
        public string GetExtension()
        {
            return "csv";
        }

        /// <summary>
        /// Folder scanned for incoming files. It holds the book files, table files named after
        /// environment tables, and any other *.csv, which GetDocuments treats as a document.
        /// </summary>
        private string uploadConvertFolder;
        public string UploadConvertFolder
        {
            get { return uploadConvertFolder; }
            set { uploadConvertFolder = value; }
        }

        /// <summary>
        /// Folder receiving the files written by the document converters. An existing file with the
        /// same name is replaced, because the writers open it with append set to false.
        /// </summary>
        private string downloadConvertFolder;
        public string DownloadConvertFolder
        {
            get { return downloadConvertFolder; }
            set { downloadConvertFolder = value; }
        }

        /// <summary>
        /// Destination passed to Synchronizer.BackupFile for each document file that GetDocuments
        /// parsed without an exception.
        /// </summary>
        private string uploadConvertArchiveFolder;
        public string UploadConvertArchiveFolder
        {
            get { return uploadConvertArchiveFolder; }
            set { uploadConvertArchiveFolder = value; }
        }

        /// <summary>
        /// When non-empty, this is the first field of a trailer row. The cells, products and
        /// document readers stop at that row and require its second field to equal the number of
        /// physical lines read so far, trailer included. They throw if the file has no such row.
        /// The pallets and table readers only skip it, and the writer appends a fresh one. Null or
        /// empty turns all of this off.
        /// </summary>
        private string checkLine = null;
        public string CheckLine
        {
            get { return checkLine; }
            set { checkLine = value; }
        }

        /// <summary>
        /// Each book name resource may list several alternative file names separated by '|'. The
        /// Get...FileName methods take the first of them that exists in the upload folder.
        /// </summary>
        private static string productsBookName = Resource.НоменклатураProducts;
        private static string palletsBookName = Resource.КонтейнерыPallets;
        private static string cellsBookName = Resource.МестаХраненияCells;

        /// <summary>
        /// Tries each alternative name in resource order, as "&lt;name&gt;.csv" inside the upload
        /// folder, and returns the full path of the first file that exists. It returns null when
        /// none exists, and both GetCells and GetDocuments read null as "no cells file". Example:
        /// with names "A|B" and only B.csv present, the path of B.csv is returned.
        /// </summary>
        public string GetCellsFileName()
        {
            string[] names = cellsBookName.Split('|');
            string result = null;
            foreach (string name in names)
            {
                string fileName = Path.Combine(uploadConvertFolder, name + ".csv");
                if (File.Exists(fileName))
                {
                    result = fileName;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same lookup as GetCellsFileName over the pallets name list; null means there is no
        /// pallets file.
        /// </summary>
        public string GetPalletsFileName()
        {
            string[] names = palletsBookName.Split('|');
            string result = null;
            foreach (string name in names)
            {
                string fileName = Path.Combine(uploadConvertFolder, name + ".csv");
                if (File.Exists(fileName))
                {
                    result = fileName;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same lookup over the products name list. When it yields null, GetProductsBook returns
        /// null and GetDocuments has no products file to exclude.
        /// </summary>
        public string GetProductsFileName()
        {
            string[] names = productsBookName.Split('|');
            string result = null;
            foreach (string name in names)
            {
                string fileName = Path.Combine(uploadConvertFolder, name + ".csv");
                if (File.Exists(fileName))
                {
                    result = fileName;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the cells book. The header row maps the name and barcode columns and keeps every
        /// other column as a named property. Each data row with a non-empty barcode then becomes
        /// one Cell. Returns null when no cells file exists, and an empty collection when the
        /// header has no barcode column.
        /// </summary>
        public CellCollection GetCells()
        {
            string fileName = GetCellsFileName();
            if (fileName == null) return null;

            string curLine;
            int nameColumnIndex = -1, barcodeColumnIndex = -1;
            // Parallel lists: propertyIndexes[k] is the column position and propertyNames[k] the
            // trimmed header text of the k-th extra column. They are always appended together, so
            // the same k addresses both.
            ArrayList propertyIndexes = new ArrayList();
            ArrayList propertyNames = new ArrayList();

            CellCollection cells = new CellCollection();

            // The template has the same file name as the data file but lives in the upload
            // templates folder. Without it, any header is accepted.
            string templateFileName = Path.Combine(uploadTemplatesFolder, Path.GetFileName(fileName));

            StringCollection supportedColumns = null;
            if (File.Exists(templateFileName))
            {
                // Only the first non-empty line of the template counts. Its trimmed, lowercased
                // fields form the allowed header names, and the loop breaks right after it.
                supportedColumns = new StringCollection();

                using (StreamReader sr = new StreamReader(templateFileName, Encoding.GetEncoding(1251)))
                {
                    while ((curLine = sr.ReadLine()) != null)
                    {
                        ArrayList line = CsvParser.ParseLine(curLine, separator);

                        if (line == null || line.Count == 0) continue;

                        for (int i = 0; i < line.Count; i++)
                        {
                            string value = line[i] as string;
                            value = value.Trim().ToLower();
                            supportedColumns.Add(value);
                        }

                        break;
                    } // while 
                } // using        
            } // if

            using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding(1251)))
            {
                // rowIndex counts only parsed, non-empty, non-trailer rows, so row 0 is the header
                // even when blank lines come before it. lineCounter counts every physical line and
                // is what the trailer is checked against.
                int rowIndex = 0;

                bool isChecked = false;

                int lineCounter = 0;

                while ((curLine = sr.ReadLine()) != null)
                {
                    lineCounter++;

                    // Lines are trimmed before parsing here, unlike the template lines read above.
                    ArrayList line = CsvParser.ParseLine(curLine.Trim(), separator);

                    if (line == null || line.Count == 0) continue;
                    
                    // Trailer handling. Example: a header, three data rows and the trailer on the
                    // fifth physical line need "5" in the trailer's second field. Blank lines
                    // count too, because lineCounter advances before they are skipped. A missing
                    // or non-numeric second field is rethrown with the file name, and lines after
                    // the trailer are never read.
                    if (checkLine != null && checkLine != "")
                    {
                        string firstColumn = line[0] as string;
                        if (firstColumn == checkLine)
                        {
                            int count = 0;
                            try
                            {
                                count = int.Parse((line[1] as string).Trim());
                            }
                            catch (Exception error)
                            {
                                throw new Exception(string.Format(Resource.ВыгрузкаФайла15, fileName), error);
                            }

                            if (lineCounter != count) throw new Exception(String.Format(Resource.ВыгрузкаФайла8, fileName, count, lineCounter));

                            isChecked = true;
                            break;
                        }
                    }

                    if (rowIndex == 0)
                    {
                        if (supportedColumns != null)
                        {
                            // A header narrower than the template cannot hold every allowed name.
                            // Each template name not matched (trimmed, lowercased) is gathered and
                            // reported in one exception. Example: template a;b;c with header a;b
                            // reports "c". Headers of equal or greater width fall through to the
                            // per-column check below.
                            if (line.Count < supportedColumns.Count)
                            {
                                ArrayList unexpectedHeaders = new ArrayList();

                                foreach (string col in supportedColumns)
                                {
                                    bool found = false;

                                    for (int i = 0; i < line.Count; i++)
                                    {
                                        string value = line[i] as string;
                                        string SourceValue = value.Trim();
                                        value = value.Trim().ToLower();
                                        if (value == col)
                                        {
                                            found = true;
                                            break;
                                        }
                                    } // for

                                    if (!found) unexpectedHeaders.Add(col);
                                }

                                throw new Exception(String.Format(Resource.ВыгрузкаФайла1, fileName, string.Join(",", unexpectedHeaders.ToArray(typeof(string)) as string[]), templateFileName));
                            }
                        }

                        // When a template exists, each header must appear in it, compared in
                        // lowercase. The first CheckName match wins, so a header taken as the name
                        // column is never also tested as the barcode. Property names keep the
                        // header's original case.
                        for (int i = 0; i < line.Count; i++)
                        {
                            string value = line[i] as string;
                            value = value.Trim();

                            if (supportedColumns != null)
                            {
                                if (!supportedColumns.Contains(value.ToLower())) throw new Exception(String.Format(Resource.ВыгрузкаФайла3, fileName, value, templateFileName));
                            }

                            if (Synchronizer.CheckName(CellsColumnNames.nameColumn, value)) nameColumnIndex = i;
                            else if (Synchronizer.CheckName(CellsColumnNames.barcodeColumn, value)) barcodeColumnIndex = i;
                            else
                            {
                                propertyIndexes.Add(i);
                                propertyNames.Add(value);
                            }
                        }

                        // With no barcode column no cell can be identified. The empty collection
                        // is returned before any data row is read, so the trailer is not checked
                        // in this case.
                        if (barcodeColumnIndex < 0) return cells;
                    }
                    else
                    {
                        // Data rows too short to reach the barcode column, or with a blank
                        // barcode, are skipped without any message.
                        if (line.Count <= barcodeColumnIndex) continue;

                        string barcode = line[barcodeColumnIndex] as string;
                        if (barcode == null) continue;
                        barcode = barcode.Trim();
                        if (barcode == null || barcode == "") continue;

                        Cell cell = new Cell();
                        cell.Barcode = barcode;
                        // The name is optional. It is set, trimmed, only when a name column exists
                        // and the row reaches it.
                        if (nameColumnIndex >= 0 && line.Count > nameColumnIndex)
                        {
                            string name = line[nameColumnIndex] as string;
                            name = name.Trim();
                            cell.Name = name;
                        }

                        // Extra property values are taken untrimmed. Empty values are left out of
                        // Fields rather than stored as empty strings.
                        for (int i = 0; i < propertyIndexes.Count; i++)
                        {
                            string propertyName = propertyNames[i] as String;
                            int propertyIndex = (int)propertyIndexes[i];
                            string value = line[propertyIndex] as string;
                            if (value == null || value == "") continue;
                            cell.Fields.Add(propertyName, value);
                        }
                        cells.Add(cell);
                    }

                    rowIndex++;
                }
                // Reaching the end of the file without meeting the trailer fails the whole read.
                if (checkLine != null && checkLine != "")
                {
                    if (!isChecked) throw new Exception(String.Format(Resource.ВыгрузкаФайла10, fileName));
                }
            }

            return cells;
        }

        /// <summary>
        /// Reads pallet barcodes. The first parsed row is the header that locates the barcode
        /// column, and every later row adds one Pallet whose barcode has its spaces removed.
        /// </summary>
        public PalletsBook GetPalletsBook()
        {
            string fileName = GetPalletsFileName();
            if (fileName == null) return null;

            string curLine;
            int barcodeNumber = -1;

            PalletsBook palletsBook = new PalletsBook();

            using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding(1251)))
            {
                int lineNumber = 0;

                while ((curLine = sr.ReadLine()) != null)
                {
                    // Unlike GetCells, lines are not trimmed before parsing and no column template
                    // is applied.
                    ArrayList line = CsvParser.ParseLine(curLine, separator);

                    if (line == null || line.Count == 0) continue;

                    // The trailer row is skipped here without checking its count, so it neither
                    // becomes a pallet nor ends reading.
                    if (checkLine != null && checkLine != "")
                    {
                        string firstColumn = line[0] as string;
                        if (firstColumn == checkLine) continue;
                    }

                    if (lineNumber == 0)
                    {
                        lineNumber++;

                        // Headers are lowercased before CheckName. The loop has no break, so when
                        // several headers match, the last one sets barcodeNumber.
                        for (int i = 0; i < line.Count; i++)
                        {
                            string value = line[i] as string;
                            value = value.Trim().ToLower();

                            if (Synchronizer.CheckName(PalletsColumnNames.barcodeColumn, value))
                            {
                                barcodeNumber = i;
                            }
                        }

                        // With no barcode column, the book is returned before any data row is
                        // read.
                        if (barcodeNumber < 0) return palletsBook;

                        continue;
                    } // if

                    Pallet p = new Pallet();
                    if (line.Count <= barcodeNumber) continue;

                    string barcode = line[barcodeNumber] as string;
                    // Every space is removed, not only the edges: " 12 34 " becomes "1234". A
                    // barcode that ends up empty is skipped.
                    barcode = barcode.Replace(" ", "");
                    if (barcode == null || barcode == "") continue;

                    p.Barcode = barcode;
                    // Pallets are appended to PalletsBook.Pallets, referenced through the type,
                    // not through the palletsBook instance returned below.
                    PalletsBook.Pallets.Add(p);
                } // while
            } // using

            return palletsBook;
        }

        /// <summary>
        /// Reads the products book. The header maps the known columns (name, id, barcode, marking,
        /// packing id and name, units per packing, remains, price, quantity policy) and keeps later
        /// unknown columns as extra fields. Each data row then creates or extends a product and,
        /// when a packing id column exists, one of its packings. Returns null when no products file
        /// exists.
        /// </summary>
        public ProductsBook GetProductsBook()
        {
            string fileName = GetProductsFileName();
            if (fileName == null) return null;

            string curLine;
            int nameColumnIndex = -1, markingColumnIndex = -1, idColumnIndex = -1, barcodeColumnIndex = -1;
            int packingIdColumnIndex = -1, packingNameColumnIndex = -1, unitsQuantityColumnIndex = -1;
            int remainsColumnIndex = -1, priceColumnIndex = -1, qtyPolicyColumnIndex = -1;

            ArrayList propertyIndexes = new ArrayList();
            ArrayList propertyNames = new ArrayList();

            // Quantity policies are fetched once, before the header is read. A policy column in
            // the header requires them to be non-null, or the header row throws.
            var qtyPolicies = synchronizer.GetQuantityPolicies();

            ProductsBook productsBook = new ProductsBook();
            // The products are the model's static ones, where a book read before (the last upload's) left its own.
            ProductsBook.Products.Clear();

            // Same template rule as in GetCells: the first non-empty template line, trimmed and
            // lowercased, lists the allowed headers.
            string templateFileName = Path.Combine(uploadTemplatesFolder, Path.GetFileName(fileName));

            StringCollection supportedColumns = null;
            if (File.Exists(templateFileName))
            {
                supportedColumns = new StringCollection();

                using (StreamReader sr = new StreamReader(templateFileName, Encoding.GetEncoding(1251)))
                {
                    while ((curLine = sr.ReadLine()) != null)
                    {
                        ArrayList line = CsvParser.ParseLine(curLine, separator);

                        if (line == null || line.Count == 0) continue;

                        for (int i = 0; i < line.Count; i++)
                        {
                            string value = line[i] as string;
                            value = value.Trim().ToLower();
                            supportedColumns.Add(value);
                        }

                        break;
                    } // while 
                } // using        
            } // if

            using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding(1251)))
            {
                int rowIndex = 0;
                // startLine supplies fallback ids 1, 2, 3 … for products that reach the end of
                // their row with a name but no id.
                int lineCounter = 0, startLine = 1;

                bool isChecked = false;

                while ((curLine = sr.ReadLine()) != null)
                {
                    lineCounter++;

                    ArrayList line = CsvParser.ParseLine(curLine.Trim(), separator);

                    if (line == null || line.Count == 0) continue;

                    if (checkLine != null && checkLine != "")
                    {
                        string firstColumn = line[0] as string;
                        if (firstColumn == checkLine)
                        {
                            int count = 0;
                            try
                            {
                                count = int.Parse((line[1] as string).Trim());
                            }
                            catch(Exception error)
                            {
                                throw new Exception(string.Format(Resource.ВыгрузкаФайла16,fileName), error);
                            }

                            if (lineCounter != count) throw new Exception(String.Format(Resource.ВыгрузкаФайла7, fileName, count, lineCounter));

                            isChecked = true;
                            break;
                        }
                    }

                    // The header gets the same narrower-than-template report as in GetCells.
                    // Header values are lowercased before both the template check and CheckName,
                    // and only extra property names keep the trimmed original text.
                    if (rowIndex == 0)
                    {
                        if (supportedColumns != null)
                        {
                            if (line.Count < supportedColumns.Count)
                            {
                                ArrayList unexpectedHeaders = new ArrayList();

                                foreach (string col in supportedColumns)
                                {
                                    bool found = false;

                                    for (int i = 0; i < line.Count; i++)
                                    {
                                        string value = line[i] as string;
                                        string SourceValue = value.Trim();
                                        value = value.Trim().ToLower();
                                        if (value == col)
                                        {
                                            found= true;
                                            break;
                                        }
                                    } // for

                                    if (!found) unexpectedHeaders.Add(col);
                                }

                                throw new Exception(String.Format(Resource.ВыгрузкаФайла2, fileName, string.Join(",", unexpectedHeaders.ToArray(typeof(string)) as string[]), templateFileName));
                            }
                        }

                        // Column roles go to the first CheckName that matches, in the order
                        // listed. A header that matches none of the roles is tested below as an
                        // extra property.
                        for (int i = 0; i < line.Count; i++)
                        {
                            string value = line[i] as string;
                            string SourceValue = value.Trim();
                            value = value.Trim().ToLower();

                            if (supportedColumns != null)
                            {
                                if (!supportedColumns.Contains(value)) throw new Exception(String.Format(Resource.ВыгрузкаФайла4,fileName,value,templateFileName));
                            }

                            if (Synchronizer.CheckName(ProductColumnNames.nameColumn, value)) nameColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.idColumn, value)) idColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.barcodeColumn, value)) barcodeColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.markingColumn, value)) markingColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.packingIdColumn, value)) packingIdColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.packingNameColumn, value)) packingNameColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.unitsQuantityColumn, value)) unitsQuantityColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.remainsColumn, value)) remainsColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.priceColumn, value)) priceColumnIndex = i;
                            else if (Synchronizer.CheckName(ProductColumnNames.qtyPolicyColumn, value))
                            {
                                // Finding the policy column before the data rows lets a missing
                                // policy list fail at once with the file name and header text,
                                // rather than on each row.
                                qtyPolicyColumnIndex = i;

                                if (qtyPolicies == null)
                                {
                                    throw new Exception(String.Format(Resource.ВыгрузкаФайла13, fileName, value));
                                }
                            }
                            else if (nameColumnIndex != -1 || idColumnIndex != -1)
                            {
                                // An unknown column becomes an extra property only when a name or
                                // id column appeared to its left in the header. Unknown columns
                                // before both are ignored. Example: header "x;name;y" keeps y and
                                // drops x.
                                propertyIndexes.Add(i);
                                propertyNames.Add(SourceValue);
                            }
                        }
                    }
                    else
                    {
                        Product product = null;
                        Packing packing = null;

                        // Whether a packing id column exists switches between two modes. Without
                        // it, each row is its own product with one default packing. With it, rows
                        // that share a product key add packings to one product.
                        bool hasPackings = packingIdColumnIndex != -1;
                        if (!hasPackings)
                        {
                            // Single-packing mode. The temporary id is the product count before
                            // the add, so the first product gets "0" and the second "1". An id
                            // column later in the row overwrites it. UnitId "1" matches the only
                            // unit that GetUnitsBook creates.
                            product = new Product();
                            product.UnitId = "1";
                            product.Id = ProductsBook.Products.Count.ToString();

                            Packing p = new Packing();
                            p.Id = "1";
                            p.Name = "ед";
                            p.UnitsQuantity = 1;

                            product.Packings.Add(p);
                            product.BasePackingId = p.Id;

                            ProductsBook.Products.Add(product);

                            packing = p;

                        }
                        else
                        {
                            // The product key is the id, else the name, else the barcode, and only
                            // the first of these columns that exists is used. An existing product
                            // found by that key is reused, so several rows can describe its
                            // packings.
                            if (idColumnIndex != -1)
                            {
                                string productId = line[idColumnIndex] as string;
                                productId = productId.Trim();
                                // A blank id is reported through OnProgress and the log with the
                                // line number, and the row is skipped.
                                if (productId == "")
                                {
                                    string mess = string.Format(Resource.ПустойИдентификаторТовараСтрока0,lineCounter);
                                    synchronizer.OnProgress(0, mess, true);
                                    Log.Write(mess);
                                    continue;
                                }

                                product = ProductsBook.Products.FindById(productId);
                                if (product == null)
                                {
                                    product = new Product();
                                    product.Id = productId;
                                    product.UnitId = "1";
                                    ProductsBook.Products.Add(product);
                                }
                            }
                            else if (nameColumnIndex != -1)
                            {
                                string productName = line[nameColumnIndex] as string;
                                productName = productName.Trim();
                                if (productName != "")
                                {
                                    // The first product with this name is reused. A new one gets
                                    // the current product count as its id, since this branch runs
                                    // only when there is no id column.
                                    ProductCollection products = ProductsBook.Products.FindByName(productName);
                                    if (products.Count > 0)
                                        product = products[0];
                                    else
                                    {
                                        product = new Product();
                                        product.Id = ProductsBook.Products.Count.ToString();
                                        product.UnitId = "1";
                                        ProductsBook.Products.Add(product);
                                    }
                                }
                            }
                            else if (barcodeColumnIndex != -1)
                            {
                                string barcode = line[barcodeColumnIndex] as string;
                                barcode = barcode.Trim();
                                if (barcode != "")
                                {
                                    // Same reuse-or-create rule keyed by barcode, used only when
                                    // neither an id nor a name column exists.
                                    ProductCollection products = ProductsBook.Products.FindByBarcode(barcode);
                                    if (products.Count > 0)
                                        product = products[0];
                                    else
                                    {
                                        product = new Product();
                                        product.Id = ProductsBook.Products.Count.ToString();
                                        product.UnitId = "1";
                                        ProductsBook.Products.Add(product);
                                    }
                                }
                            }

                            // The product stays null when the chosen key column holds an empty
                            // value. The row is reported by line number and skipped.
                            if (product == null)
                            {
                                synchronizer.OnProgress(0, String.Format(Resource.НеОпределенТоварСтрока0,lineCounter), true);
                                Log.Write(String.Format(Resource.НеОпределенТоварСтрока0, lineCounter));
                                continue;
                            }
                            
                            // In this mode every row must name a packing. A blank packing id is
                            // reported and the row skipped, before any field of the row is
                            // applied.
                            string packingId = line[packingIdColumnIndex] as string;
                            packingId = packingId.Trim();
                            if (packingId == "")
                            {
                                synchronizer.OnProgress(0, String.Format(Resource.ПустойИдентификаторУпаковкиСтрока0,lineCounter), true);
                                Log.Write(String.Format(Resource.ПустойИдентификаторУпаковкиСтрока0, lineCounter));
                                continue;
                            }

                            // Existing packings are reused by id. The first packing created for a
                            // product becomes its base packing when none was set yet.
                            packing = product.Packings.FindById(packingId);
                            if (packing == null)
                            {
                                packing = new Packing();
                                packing.Id = packingId;
                                product.Packings.Add(packing);
                                if (product.BasePackingId == null || product.BasePackingId == "") product.BasePackingId = packing.Id;
                            }
                        } // else

                        // Second pass over the row, assigning values by column role. In
                        // single-packing mode marking, remains and extra fields go to the product;
                        // otherwise they go to the packing.
                        for (int i = 0; i < line.Count; i++)
                        {
                            string value = line[i] as string;
                            value = value.Trim();

                            if (nameColumnIndex == i) product.Name = value;
                            else if (idColumnIndex == i) product.Id = value;
                            else if (barcodeColumnIndex == i)
                            {
                                // Barcodes always go to the current packing, with every space
                                // removed.
                                if (!hasPackings)
                                {
                                    packing.Barcode = value.Replace(" ", "");
                                }
                                else
                                {
                                    packing.Barcode = value.Replace(" ", "");
                                }
                            }                            
                            else if (markingColumnIndex == i)
                            {
                                if (!hasPackings) product.Marking = value;
                                else packing.Marking = value;
                            }
                            else if (packingIdColumnIndex == i) packing.Id = value;
                            else if (packingNameColumnIndex == i) packing.Name = value;
                            else if (unitsQuantityColumnIndex == i)
                            {
                                // Units per packing are parsed with the invariant culture after
                                // removing spaces, so "1 000.5" yields 1000.5. A parse failure is
                                // reported and logged, and the packing keeps 1.
                                double qty = 1;
                                try
                                {
                                    qty = Convert.ToDouble(value.Replace(" ",""), System.Globalization.CultureInfo.InvariantCulture);
                                }
                                catch(Exception error)
                                {
                                    string mess = string.Format(Resource.ОшибкаПолученияКоличУпаковокСтрока0,lineCounter);
                                    synchronizer.OnProgress(0, mess, true);
                                    Log.Write(mess, error);
                                }

                                packing.UnitsQuantity = (decimal)qty;
                            }
                            else if (remainsColumnIndex == i)
                            {
                                double remains = 0;
                                try
                                {
                                    value = value.Trim();
                                    if (!String.IsNullOrEmpty(value))
                                    {
                                        value = value.Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                        remains = Convert.ToDouble(value);
                                    }

                                    if (!hasPackings) product.SetField("Remains", remains);
                                    else packing.SetField("Remains", remains);
                                }
                                catch { }
                            }
                            else if (priceColumnIndex == i)
                            {
                                // Price is parsed the same way, but SetField runs after the catch,
                                // so an unparsable price is stored as 0. Both branches store it on
                                // the product.
                                double price = 0;
                                try
                                {
                                    value = value.Trim();

                                    if (!String.IsNullOrEmpty(value))
                                    {
                                        value = value.Replace(System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, 
                                            System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                                        price = Convert.ToDouble(value);
                                    }
                                }
                                catch { }
                                if (!hasPackings) product.SetField("price", price);
                                else product.SetField("price", price);
                            }
                            else if (qtyPolicyColumnIndex == i)
                            {
                                // Policy ids have their spaces removed and are looked up among the
                                // fetched policies. An unknown id is reported with the value and
                                // line number, and the product keeps its current policy.
                                if(qtyPolicies != null)
                                {
                                    value = value.Replace(" ", "");
                                    if (value != "")
                                    {
                                        QuantityPolicy qp = qtyPolicies.FindById(value);
                                        if (qp != null) product.QuantityPolicy = qp;
                                        else
                                        {
                                            String message = string.Format(Resource.НеНайденаПолитикаВводаКоличестваПоИд0Строка1,
                                                    value, lineCounter);
                                            synchronizer.OnProgress(0, message, true);
                                            Log.Write(message);

                                        }
                                            
                                    }
                                }
                            }
                        }

                        // Extra columns go to the product or the packing, following the mode.
                        // Values are untrimmed, and empty ones are not stored.
                        for (int i = 0; i < propertyIndexes.Count; i++)
                        {
                            string propertyName = propertyNames[i] as string;                            
                            int propertyIndex = (int)propertyIndexes[i];
                            string value = line[propertyIndex] as string;
                            if (value == null || value == "") continue;
                            if(!hasPackings) product.SetField(propertyName, value);
                            else packing.SetField(propertyName, value);
                        }
                        // A product without an id but with a name gets the next startLine number.
                        // With neither, the rest of the row's processing ends here.
                        if (product.Id == null || product.Id == string.Empty)
                        {
                            if (product.Name == null || product.Name == string.Empty)
                            {
                                continue;
                            }
                            product.Id = startLine.ToString();
                            startLine++;
                        }
                    }

                    rowIndex++;
                }

                // Same end-of-file trailer rule as in GetCells.
                if (checkLine != null && checkLine != "")
                {
                    if (!isChecked) throw new Exception(String.Format(Resource.ВыгрузкаФайла12, fileName));
                }
            }
            // The rows were added to ProductsBook.Products, referenced through the type, not
            // through this instance.
            return productsBook;
        }

        /// <summary>
        /// Builds a fixed units book with one unit, id "1" and quantity 1, added through
        /// UnitsBook.Units. Every product from GetProductsBook refers to it through UnitId "1".
        /// </summary>
        public UnitsBook GetUnitsBook()
        {
            UnitsBook unitsBook = new UnitsBook();

            Unit unit = new Unit();
            unit.Id = "1";
            unit.Name = "ед. изм.";
            unit.Quantity = 1;
            UnitsBook.Units.Add(unit);

            return unitsBook;
        }

        /// <summary>
        /// Returns one DocumentTable for each environment table whose "&lt;Name&gt;.csv" exists in
        /// the upload folder. The environment is loaded on demand, and an empty collection is
        /// returned if it is still unavailable.
        /// </summary>
        public DocumentTableCollection GetTables()
        {
            DocumentTableCollection tables = new DocumentTableCollection();

            if (synchronizer.Environment == null) synchronizer.LoadEnvironment();

            if (synchronizer.Environment == null) return tables;

            foreach (DocumentTableInfo tableInfo in synchronizer.Environment.Tables)
            {
                string fileName = Path.Combine(uploadConvertFolder, tableInfo.Name + ".csv");
                if (File.Exists(fileName))
                {
                    DocumentTable table = GetTable(fileName, tableInfo);

                    if (table != null) tables.Add(table);
                }
            }

            return tables;
        }

        /// <summary>
        /// Reads one environment table file. The first parsed non-trailer row gives column names by
        /// position, and each later row becomes a Row whose fields are named by those headers.
        /// Returns null if the file no longer exists when called.
        /// </summary>
        DocumentTable GetTable(string tableFileName, DocumentTableInfo tableInfo)
        {
            if (!File.Exists(tableFileName)) return null;

            string curLine;
            DocumentTable table = new DocumentTable();
            table.Name = tableInfo.Name;
            using (StreamReader sr = new StreamReader(tableFileName, Encoding.GetEncoding(1251)))
            {
                int lineNumber = 0;

                // Maps column position to trimmed header name. Positions with blank headers get no
                // entry, so their values are dropped below.
                Hashtable headers = new Hashtable();

                while ((curLine = sr.ReadLine()) != null)
                {
                    ArrayList line = CsvParser.ParseLine(curLine, separator);

                    if (line == null || line.Count == 0) continue;                                        

                    // The trailer row is skipped without checking its count, as in GetPalletsBook.
                    if (checkLine != null && checkLine != "")
                    {
                        string firstColumn = line[0] as string;
                        if (firstColumn == checkLine) continue;
                    }

                    int i;
                    string value;

                    if (lineNumber == 0)
                    {
                        lineNumber++;

                        for (i = 0; i < line.Count; i++)
                        {
                            value = line[i] as string;
                            value = value.Trim();
                            if (value == null || value == string.Empty)
                            { }
                            else headers[i] = value;
                        }

                        continue;
                    }

                    Row row = new Row();

                    // Values are used untrimmed, and empty ones are left out of the row. Fields
                    // with no FieldInfo in the table description stay strings. Type names are
                    // compared in lowercase, so "Int32" and "int32" both match, and an unlisted
                    // type name also keeps the string.
                    for (i = 0; i < line.Count; i++)
                    {
                        string field = headers[i] as string;

                        if (string.IsNullOrEmpty(field)) continue;

                        value = line[i] as string;
                        if (value == null || value == "") continue;

                        object oValue = value;
                        // Typed conversion uses the invariant culture and throws on the first
                        // value that fails. The converted value is put into the row.
                        FieldInfo columnInfo = tableInfo.Fields.FindByFieldName(field);
                        if(columnInfo != null)
                        {
                            try
                            {
                                if (columnInfo.FieldType.ToLower() == "int32") oValue = Convert.ToInt32(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                else if (columnInfo.FieldType.ToLower() == "int16") oValue = Convert.ToInt16(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                else if (columnInfo.FieldType.ToLower() == "float") oValue = Convert.ToSingle(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                else if (columnInfo.FieldType.ToLower() == "double") oValue = Convert.ToDouble(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                else if (columnInfo.FieldType.ToLower() == "decimal") oValue = Convert.ToDecimal(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                else if (columnInfo.FieldType.ToLower() == "string") oValue = oValue.ToString();
                            }
                            catch(Exception error)
                            {
                                throw new Exception(string.Format(Resource.ОшибкаПриПреобразованииПоля0Значение1ТипПоля2, field, value, columnInfo.FieldType), error);
                            }
                        }

                        row.Fields.Add(field, oValue);
                    }

                    table.Rows.Add(row);

                    lineNumber++;
                }
            }

            return table;
        }

        /// <summary>
        /// Every *.csv in the upload folder that is neither one of the three book files nor named
        /// after an environment table is parsed as a document. Book paths are compared
        /// case-insensitively as full paths, and a missing book is mapped to "" so it matches no
        /// file.
        /// </summary>
        public DocumentCollection GetDocuments()
        {
            DocumentCollection documents = new DocumentCollection();

            string[] files = Directory.GetFiles(uploadConvertFolder, "*.csv");

            string cellsFileName = GetCellsFileName();
            string palletsFileName = GetPalletsFileName();
            string productsFileName = GetProductsFileName();

            if (cellsFileName == null) cellsFileName = "";
            if (palletsFileName == null) palletsFileName = "";
            if (productsFileName == null) productsFileName = "";

            cellsFileName = cellsFileName.ToLower();
            palletsFileName = palletsFileName.ToLower();
            productsFileName = productsFileName.ToLower();

            foreach (string fileName in files)
            {
                if (fileName.ToLower() == cellsFileName || fileName.ToLower() == palletsFileName || fileName.ToLower() == productsFileName)
                {
                    continue;
                }

                string tableName = Path.GetFileNameWithoutExtension(fileName);
                // Files named after environment tables are left to GetTables.
                if (synchronizer.Environment.Tables.FindByName(tableName) != null) continue;

                // An exception from GetDocument leaves this loop, so later files are not read and
                // the failing file is not passed to BackupFile. Only documents that parsed come
                // this far.
                Document doc = GetDocument(fileName);

                if (doc != null)
                {
                    documents.Add(doc);
                    Synchronizer.BackupFile(uploadConvertArchiveFolder, fileName);
                }
            }

            return documents;
        }

        /// <summary>
        /// Parses one document file. The file name supplies the type and id, and an optional
        /// template defines the allowed columns for each set. The body is a series of sets opened
        /// by "#" marker lines. Each set has a header row followed by either item rows, added to an
        /// item collection, or value rows, stored as session template values.
        /// </summary>
        public Document GetDocument(string @file)
        {
            if (!File.Exists(file)) return null;

            string curLine;
            int nameColumnIndex = -1, idColumnIndex = -1, packingIdColumnIndex = -1,
                firstCellColumnIndex = -1, secondCellColumnIndex = -1, ssccColumnIndex = -1,
                markingColumnIndex = -1, barcodesColumnIndex = -1, unitColumnIndex = -1,
                declaredColumnIndex = -1, currentColumnIndex = -1;

            ArrayList handledColumnIndexes = new ArrayList();
            ArrayList handledColumnNames = new ArrayList();

            ProductsBook products = synchronizer.GetProductsBook();

            string relativeName = Path.GetFileNameWithoutExtension(file);
            Document doc = new Document();
            doc.Name = relativeName;
            doc.CreateDate = DateTime.Now;
            // The document type is the leading run of letters, digits and whitespace in the file
            // name. Example: "Receipt 12-5" stops at '-' (position 10), giving type "Receipt 12".
            int pos = 0;
            for (pos = 0; pos < relativeName.Length; pos++)
            {
                if (!char.IsLetterOrDigit(relativeName, pos) && !char.IsWhiteSpace(relativeName, pos))
                {
                    break;
                }
            }
            string docType = relativeName.Substring(0, pos);
            doc.DocumentTypeName = docType.Trim();
            doc.WarehouseId = "1";
            doc.UserId = Resource.UserNameId;
            doc.UserName = Resource.UserNameId;
            doc.Appointment = Resource.UserNameId;
            // The session document type is cleared first, so a type left over from an earlier
            // document cannot apply. It is set again only when an environment document type
            // matches the name case-insensitively.
            Alnotor.Data.Session.ActiveSession.DocumentType = null;

            DocumentType type = null;
            if (synchronizer.Environment != null)
            {
                foreach (DocumentType idocType in synchronizer.Environment.DocumentTypes)
                    if (idocType.Name.ToLower() == doc.DocumentTypeName.ToLower())
                    {
                        Alnotor.Data.Session.ActiveSession.DocumentType = idocType;
                        type = idocType;
                        break;
                    }
            }

            // The full file name becomes the id only when at least one character follows the stop
            // position. Example: "Receipt 12-5" keeps "Receipt 12-5" as its id, while "Receipt"
            // and "Receipt-" get a fresh GUID.
            if (pos + 1 < relativeName.Length) doc.Id = relativeName;
            else doc.Id = Guid.NewGuid().ToString();

            // Document template format: a line starting with "#" that holds "{...}" opens a set,
            // whose name includes the braces. The first data line after the marker lists that
            // set's allowed columns in lowercase. Data lines before any marker, and lines after
            // each set's first, are ignored.
            Hashtable columnSets = null;
            bool useSupportColumns = false;
            string DocTemplateFileName = Path.Combine(uploadTemplatesFolder, docType + ".csv");
            if (File.Exists(DocTemplateFileName))
            {
                columnSets = new Hashtable();
                useSupportColumns = true;
                using (StreamReader sr = new StreamReader(DocTemplateFileName, Encoding.GetEncoding(1251)))
                {
                    string setName = null;
                    int lineNumber = -1;

                    while ((curLine = sr.ReadLine()) != null)
                    {
                        if (curLine.TrimStart().StartsWith("#"))
                        {
                            int i1 = curLine.IndexOf('{');
                            int i2 = curLine.IndexOf('}');

                            if (i1 != -1 && i2 > i1)
                            {
                                setName = curLine.Substring(i1, i2 - i1 + 1);
                                lineNumber = -1;
                            }

                            continue;
                        }

                        ArrayList line = CsvParser.ParseLine(curLine.Trim(), separator);

                        if (line == null || line.Count == 0) continue;

                        lineNumber++;
                        if (lineNumber == 0)
                        {
                            if (setName != null)
                            {
                                StringCollection collection = new StringCollection();

                                for (int i = 0; i < line.Count; i++)
                                {
                                    string value = line[i] as string;
                                    value = value.Trim().ToLower();
                                    collection.Add(value);
                                }

                                columnSets[setName] = collection;
                            }
                        }
                    } // while
                } // using        
            } // if

            using (StreamReader sr = new StreamReader(file, Encoding.GetEncoding(1251)))
            {
                // rowIndex -1 means the next data line is a set header; every marker resets it.
                // lineNumber counts every physical line, markers and blank lines included, and is
                // what the trailer must match.
                int rowIndex = -1;
                int lineNumber = 0 ;

                bool isChecked = false;

                string setName = null;

                bool IsTemplate = false;

                int minColumns = 0;

                // The document is stored in the active session under "Document" before any
                // FindTemplateValue lookup in this loop.
                Alnotor.Data.Session.ActiveSession.SetWithoutEvent("Document", doc);

                // Records every set marker met in the file, so that template sets missing from the
                // file can be found at the end.
                StringCollection all_keys = new StringCollection();
                
                while ((curLine = sr.ReadLine()) != null)
                {
                    lineNumber++;
                    
                    // A marker line without a well-formed "{...}" pair is skipped, but the current
                    // set and row position stay as they were.
                    if (curLine.TrimStart().StartsWith("#"))
                    {
                        int i1 = curLine.IndexOf('{');
                        int i2 = curLine.IndexOf('}');

                        if (i1 != -1 && i2 > i1)
                        {
                            setName = curLine.Substring(i1, i2 - i1 + 1);
                            all_keys.Add(setName);
                            rowIndex = -1;
                        }

                        continue;
                    }

                    ArrayList line = CsvParser.ParseLine(curLine.Trim(), separator);
                    if (line == null || line.Count == 0) continue;

                    // The trailer is checked as in GetCells, but against lineNumber, which here
                    // also counts marker lines.
                    if (checkLine != null && checkLine != "")
                    {
                        string firstColumn = line[0] as string;
                        if (firstColumn == checkLine)
                        {
                            int count = 0;
                            try
                            {
                                count = int.Parse((line[1] as string).Trim());
                            }
                            catch (Exception error)
                            {
                                throw new Exception(string.Format(Resource.ВыгрузкаФайла14, file), error);
                            }

                            if (lineNumber != count) throw new Exception(String.Format(Resource.ВыгрузкаФайла9, file, count, lineNumber));

                            isChecked = true;
                            break;
                        }
                    }

                    rowIndex++;
                    // IsTemplate marks item rows. It is true for rows before any marker, and for a
                    // set whose session value is a DocumentItemCollection. Any other set is read
                    // as one record of named values.
                    if (rowIndex == 0)
                    {
                        IsTemplate = false;
                        if (setName != null)
                        {
                            if (Alnotor.Data.Session.ActiveSession.FindTemplateValue(setName) is DocumentItemCollection) IsTemplate = true;
                        }
                        else IsTemplate = true;

                        // With a document template, every set in the file must be declared there.
                        // Its header gets the same narrower-header report and per-column check as
                        // in GetCells.
                        if (useSupportColumns)
                        {
                            if (columnSets.ContainsKey(setName))
                            {
                                StringCollection column = columnSets[setName] as StringCollection;
                                if (line.Count < column.Count)
                                {
                                    ArrayList unkColumn = new ArrayList();
                                    foreach (string col in column)
                                    {
                                        bool found = false;
                                        for (int i = 0; i < line.Count; i++)
                                        {
                                            string value = line[i] as string;
                                            string SourceValue = value.Trim();
                                            value = value.Trim().ToLower();
                                            if (value == col)
                                            {
                                                found = true;
                                                break;
                                            }
                                        } // for

                                        if (!found) unkColumn.Add(col);
                                    }

                                    throw new Exception(String.Format(Resource.ВыгрузкаФайла5, file, setName, string.Join(",", unkColumn.ToArray(typeof(string)) as string[]), DocTemplateFileName));
                                }

                                for (int i = 0; i < line.Count; i++)
                                {
                                    string value = line[i] as string;
                                    value = value.Trim().ToLower();

                                    if (!column.Contains(value)) throw new Exception(String.Format(Resource.ВыгрузкаФайла17, file, value, setName, DocTemplateFileName));
                                }
                            }
                            else
                            {
                                throw new Exception(string.Format(Resource.ВыгрузкаФайла18, file, setName, DocTemplateFileName));
                            }
                        }

                        if (!IsTemplate)
                        {
                            // Value sets capture every column by trimmed name, blank headers
                            // included.
                            handledColumnIndexes.Clear();
                            handledColumnNames.Clear();
                            for (int i = 0; i < line.Count; i++)
                            {
                                string value = line[i] as string;
                                value = value.Trim();

                                handledColumnIndexes.Add(i);
                                handledColumnNames.Add(value);
                            }
                        }
                        else
                        {
                            // In item sets, column roles go to the first matching CheckName. Extra
                            // columns are kept only after a name or id column, as in
                            // GetProductsBook.
                            handledColumnIndexes.Clear();
                            handledColumnNames.Clear();
                            for (int i = 0; i < line.Count; i++)
                            {
                                string value = line[i] as string;
                                value = value.Trim();

                                if (Synchronizer.CheckName(DocumentColumnNames.nameColumn, value)) nameColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.idColumn, value)) idColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.packingIdColumn, value)) packingIdColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.firstCellColumn, value)) firstCellColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.secondCellColumn, value)) secondCellColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.ssccColumn, value)) ssccColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.barcodesColumn, value)) barcodesColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.markingColumn, value)) markingColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.unitColumn, value)) unitColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.declaredColumn, value)) declaredColumnIndex = i;
                                else if (Synchronizer.CheckName(DocumentColumnNames.currentColumn, value)) currentColumnIndex = i;
                                else if (nameColumnIndex != -1 || idColumnIndex != -1)
                                {
                                    handledColumnIndexes.Add(i);
                                    handledColumnNames.Add(value);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (line.Count < minColumns)
                        {
                            string mess = string.Format(Resource.НеверноеЧислоПолейВСтроке0, lineNumber);
                            synchronizer.OnProgress(0, mess, true);
                            Log.Write(mess);

                            continue;
                        }

                        // Value rows store each non-empty value as "{Set.Field}". Example: in set
                        // "{Document}", a column "Number" holding "17" sets "{Document.Number}" to
                        // "17".
                        if (!IsTemplate && setName != null && setName != "")
                        {
                            object obj = Alnotor.Data.Session.ActiveSession.FindTemplateValue(setName);

                            for (int i = 0; i < handledColumnIndexes.Count; i++)
                            {
                                string fieldName = handledColumnNames[i] as string;
                                int columnIndex = (int)handledColumnIndexes[i];
                                string value = line[columnIndex] as string;
                                if (value == null || value == "") continue;

                                string valueName = "{" + setName.Trim('{', '}') + "." + fieldName + "}";
                                Alnotor.Data.Session.ActiveSession.SetTemplateValue(valueName, value);

                                // A name column in the "{Document}" set also stores the file name
                                // in the document's "FileName" field. ConvertDocumentWithTemplate
                                // later uses that field as the output file name.
                                if ((fieldName.ToLower() == Resource.Имя || fieldName.ToLower() == "name") && setName == "{Document}")
                                {
                                    doc.SetField("FileName", relativeName);
                                }
                            }
                        }
                        else
                        {
                            string productId = null, productName = null, barcode = null, marking = null;
                            string firstCellId = "", secondCellId = "", ssccId = "", packingId = null;
                            double declaredQuantity = 0, currentQuantity = 0;

                            if (nameColumnIndex != -1) productName = (string)line[nameColumnIndex];
                            if (idColumnIndex != -1) productId = (string)line[idColumnIndex];
                            if (packingIdColumnIndex != -1) packingId = (string)line[packingIdColumnIndex];
                            if (barcodesColumnIndex != -1) barcode = (String)line[barcodesColumnIndex];
                            if (markingColumnIndex != -1) marking = (String)line[markingColumnIndex];
                            if (ssccColumnIndex != -1) ssccId = (string)line[ssccColumnIndex];
                            if (firstCellColumnIndex != -1) firstCellId = (string)line[firstCellColumnIndex];
                            if (secondCellColumnIndex != -1) secondCellId = (string)line[secondCellColumnIndex];

                            // Every key value is trimmed before lookup; null stays null for
                            // columns the header lacked.
                            productId = productId == null ? null : productId.Trim();
                            packingId = packingId == null ? null : packingId.Trim();
                            productName = productName == null ? null : productName.Trim();
                            barcode = barcode == null ? null : barcode.Trim();
                            marking = marking == null ? null : marking.Trim();
                            firstCellId = firstCellId == null ? null : firstCellId.Trim();
                            secondCellId = secondCellId == null ? null : secondCellId.Trim();
                            ssccId = ssccId == null ? null : ssccId.Trim();

                            DocumentItem docItem = new DocumentItem();

                            // Item rows cannot be matched without a products book, so the whole
                            // document fails with the file name.
                            if(products == null)
                            {
                                throw new Exception(String.Format(Resource.НеУдаетсяВыгрузитьДокумент0СправочникНоменклатурыНеНайден, file));
                            }

                            // Product lookup order: id, product barcode, packing barcode (which
                            // also fixes the packing), marking, then name. Each step runs only if
                            // the earlier ones found nothing, and each search takes its first
                            // match.
                            Product product = null;
                            
                            if (productId != null && productId != "")
                            {
                                product = ProductsBook.Products.FindById(productId);
                            }

                            if (product == null && barcode != null && barcode != "")
                            {
                                ProductCollection products1 = ProductsBook.Products.FindByBarcode(barcode);
                                if (products1.Count > 0) product = products1[0];
                                else
                                {
                                    foreach (Product iproduct in ProductsBook.Products)
                                    {
                                        PackingCollection packings = iproduct.Packings.FindByBarcode(barcode);
                                        if (packings.Count > 0)
                                        {
                                            product = iproduct;
                                            packingId = packings[0].Id;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (product == null && marking != null && marking != "")
                            {
                                ProductCollection products1 = ProductsBook.Products.FindByMarking(marking);
                                if (products1.Count > 0) product = products1[0];
                            }

                            if (product == null && productName != null && productName != "")
                            {
                                ProductCollection products1 = ProductsBook.Products.FindByName(productName);
                                if (products1.Count > 0) product = products1[0];
                            }

                            // Rows that match no product are skipped. A progress message with the
                            // set's row index and file name is shown unless the row is judged
                            // empty.
                            if (product == null)
                            {
                                bool isEmptyLine = (barcode == null || productId == "")
                                    && (marking == null || marking == "")
                                    && (productName == null || productName == "");

                                if (!isEmptyLine)
                                {
                                    synchronizer.OnProgress(0, string.Format(Resource.НеУдалосьРаспознатьСтроку0ВДокументе1,rowIndex, file), true);
                                }

                                continue;
                            }

                            docItem.ProductId = product.Id;


                            // A given packing id that the product lacks leaves PackingId unset. No
                            // packing id at all gives the base packing.
                            if (packingId != null && packingId != "")
                            {
                                Packing packing = product.Packings.FindById(packingId);
                                if (packing != null) docItem.PackingId = packing.Id;
                            }
                            else
                            {
                                docItem.PackingId = product.BasePackingId;
                            }

                            if (ssccId != null && ssccId != "") docItem.SSCC = ssccId;
                            if (firstCellId != null && firstCellId != "") docItem.FirstCellId = firstCellId;
                            if (secondCellId != null && secondCellId != "") docItem.SecondCellId = secondCellId;
                            // Quantities have their spaces removed, the invariant decimal
                            // separator swapped for the current one, and are parsed with the
                            // current culture. Example: under a ',' culture "1 234.5" becomes
                            // "1234,5", which is 1234.5. Failures are ignored, leaving the
                            // quantity unset.
                            if (declaredColumnIndex != -1)
                            {
                                try
                                {
                                    declaredQuantity = Convert.ToDouble(((string)line[declaredColumnIndex]).Replace(" ", "").Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                                    docItem.DeclaredQuantity = (decimal)declaredQuantity;
                                }
                                catch { }
                            }
                            if (currentColumnIndex != -1)
                            {
                                try
                                {
                                    currentQuantity = Convert.ToDouble(((string)line[currentColumnIndex]).Replace(" ", "").Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                                    docItem.CurrentQuantity = (decimal)currentQuantity;
                                }
                                catch { }
                            }

                            // Extra columns are typed by the document type's Columns, using the
                            // same conversions as GetTable. A failed conversion throws with the
                            // field, value and type.
                            for (int i = 0; i < handledColumnIndexes.Count; i++)
                            {
                                string fieldName = handledColumnNames[i] as string;
                                int columnIndex = (int)handledColumnIndexes[i];
                                string value = line[columnIndex] as string;
                                if (value == null || value == "") continue;

                                object oValue = value;
                                if (type != null)
                                {
                                    FieldInfo columnInfo = type.Columns.FindByFieldName(fieldName);
                                    if (columnInfo != null)
                                    {
                                        try
                                        {
                                            if (columnInfo.FieldType.ToLower() == "int32") oValue = Convert.ToInt32(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                            else if (columnInfo.FieldType.ToLower() == "int16") oValue = Convert.ToInt16(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                            else if (columnInfo.FieldType.ToLower() == "float") oValue = Convert.ToSingle(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                            else if (columnInfo.FieldType.ToLower() == "double") oValue = Convert.ToDouble(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                            else if (columnInfo.FieldType.ToLower() == "decimal") oValue = Convert.ToDecimal(oValue, System.Globalization.CultureInfo.InvariantCulture);
                                            else if (columnInfo.FieldType.ToLower() == "string") oValue = oValue.ToString();
                                        }
                                        catch (Exception error)
                                        {
                                            throw new Exception(string.Format(Resource.ОшибкаПриПреобразованииПоля0Значение1ТипПоля2, fieldName, value, columnInfo.FieldType), error);
                                        }
                                    }
                                }

                                docItem.Fields.Add(fieldName, oValue);
                            }

                            if (docItem.ProductId == null || docItem.ProductId == string.Empty)
                            {
                                continue;
                            }

                            // The item goes into the collection the current set resolves to in the
                            // session when that is an IList. Otherwise it goes into the document's
                            // declared items.
                            IList collection = null;

                            if (setName != null && setName != "")
                            {
                                collection = Alnotor.Data.Session.ActiveSession.FindTemplateValue(setName) as IList;
                            }

                            if (collection == null) collection = doc.DeclaredItems;

                            collection.Add(docItem);
                        }
                        
                    }
                    
                }

                // Every set declared in the template must appear in the file. If fewer markers
                // were met than sets declared, the missing names are reported together.
                if (useSupportColumns)
                {
                    if (all_keys.Count < columnSets.Count)
                    {
                        ArrayList unkSets = new ArrayList();
                        foreach (DictionaryEntry entry in columnSets)
                        {
                            string _key = entry.Key as string;
                            if (!all_keys.Contains(_key))
                            {
                                unkSets.Add(_key);
                            }
                        }

                        throw new Exception(String.Format(Resource.ВыгрузкаФайла6, 
                            file, string.Join(",", unkSets.ToArray(typeof(string)) as string[]), DocTemplateFileName));
                    }
                }

                // Same end-of-file trailer rule as the other strict readers.
                if (checkLine != null && checkLine != "")
                {
                    if (!isChecked) throw new Exception(String.Format(Resource.ВыгрузкаФайла11, file));
                }
            }

            return doc;
        }

        /// <summary>
        /// Folder holding output templates named after document types, plus the fallback template
        /// used when there is no type-specific one.
        /// </summary>
        private string downloadTemplatesFolder;
        public string DownloadTemplatesFolder
        {
            get { return downloadTemplatesFolder; }
            set { downloadTemplatesFolder = value; }
        }

        /// <summary>
        /// Folder holding input templates named like the book and document files they limit.
        /// </summary>
        private string uploadTemplatesFolder;
        public string UploadTemplatesFolder
        {
            get { return uploadTemplatesFolder; }
            set { uploadTemplatesFolder = value; }
        }

        /// <summary>
        /// The only step before a series of ConvertDocument calls. EndConvertDocuments does
        /// nothing, so nothing here needs undoing.
        /// </summary>
        public void BeginConvertDocuments()
        {
            synchronizer.SetLocalProductsTrie();
        }

        /// <summary>
        /// Writes a document to "&lt;name&gt;.csv" in the download folder by walking an output
        /// template. Marker lines select a session set, each set's header is copied, and after it
        /// either one line of the set's values or one line per item is generated. Template lines
        /// after a set's header are not copied.
        /// </summary>
        void ConvertDocumentWithTemplate(Document doc, string templateFileName)
        {
            // Output name: doc.Name with invalid path characters and '\\', ':' and '/' replaced by
            // '.', so "A/B:1" becomes "A.B.1". A document without a name gets a resource text
            // formatted with the current time.
            string fileName = doc.Name;
            if (fileName == null || fileName == string.Empty)
            {
                fileName = string.Format(Resource.Документ0, DateTime.Now.ToString("dd.MM.yyyy HH.mm"));
            }
            else
            {
                char[] invalidChars = new char[Path.InvalidPathChars.Length + 3];
                Path.InvalidPathChars.CopyTo(invalidChars, 0);
                invalidChars[Path.InvalidPathChars.Length] = '\\';
                invalidChars[Path.InvalidPathChars.Length + 1] = ':';
                invalidChars[Path.InvalidPathChars.Length + 2] = '/';

                foreach (char invalidChar in invalidChars)
                {
                    fileName = fileName.Replace(invalidChar, '.');
                }
            }

            Alnotor.Data.Session.ActiveSession.SetWithoutEvent("Document", doc);

            ArrayList position = new ArrayList();
            ArrayList values = new ArrayList();
            ArrayList tableNames = new ArrayList();
            ArrayList tableFields = new ArrayList();

            ProductsBook products = synchronizer.GetProductsBook();

            string _fileName;
            // A "FileName" field set by GetDocument takes precedence, so a document read from a
            // file is written back under the same name.
            if (doc.Fields.Contains("FileName"))
            {
                _fileName = doc.GetField("FileName") as string;
            }
            else _fileName = fileName;
            string filename = Path.Combine(DownloadConvertFolder, _fileName + ".csv");
            using (StreamWriter w1 = new StreamWriter(filename, false, Encoding.GetEncoding(1251)))
            {
                using (StreamReader sr = new StreamReader(templateFileName, Encoding.GetEncoding(1251)))
                {
                    string curLine;
                    // lineNumber is the data-line position within the current set (-1 before its
                    // header). _check counts the lines written and feeds the trailer.
                    int lineNumber = -1, numberLine = 0, _check = 0;

                    // minColumns is the width of every generated line. It starts at 2 when a
                    // trailer will be written, so the trailer has room for its two fields. It
                    // grows to the widest template line met so far, so it is never smaller than
                    // the current header.
                    int minColumns = 1;
                    if (checkLine != null && checkLine != "") minColumns = 2;

                    string setName = null;

                    bool IsTemplate = false;
                    while ((curLine = sr.ReadLine()) != null)
                    {
                        numberLine++;

                        if (curLine.TrimStart().StartsWith("#"))
                        {
                            // Marker lines are not copied to the output, so they add nothing to _check.
                            int i1 = curLine.IndexOf('{');
                            int i2 = curLine.IndexOf('}');

                            if (i1 != -1 && i2 > i1)
                            {
                                setName = curLine.Substring(i1, i2 - i1 + 1);
                                lineNumber = -1;
                            }
                            continue;
                        }

                        ArrayList line = CsvParser.ParseLine(curLine.Trim(), separator);

                        // Lines that parse to nothing are copied unchanged and counted, so spacing
                        // in the template survives in the output.
                        if (line == null || line.Count == 0)
                        {
                            w1.WriteLine(curLine);
                            _check++;
                            continue;
                        }

                        // Trailer rows in the template are dropped, since a fresh trailer is
                        // written at the end.
                        if (checkLine != null && checkLine != "")
                        {
                            string firstColumn = line[0] as string;
                            if (firstColumn == checkLine) continue;
                        }

                        lineNumber++;

                        if (line.Count > minColumns) minColumns = line.Count;

                        // The header is copied unchanged, then classified with the same IsTemplate
                        // rule as in GetDocument.
                        if (lineNumber == 0)
                        {
                            w1.WriteLine(curLine);
                            _check++;

                            IsTemplate = false;
                            if (setName != null)
                            {
                                if (Alnotor.Data.Session.ActiveSession.FindTemplateValue(setName) is DocumentItemCollection) IsTemplate = true;
                            }
                            else IsTemplate = true;


                            // In value sets, blank headers are skipped. A header equal to the name
                            // resource is mapped to "Name", so it looks up "{Set.Name}", matching
                            // the field name GetDocument checks.
                            if (IsTemplate == false)
                            {
                                position.Clear();
                                tableFields.Clear();
                                for (int i = 0; i < line.Count; i++)
                                {
                                    string value = line[i] as string;
                                    value = value.Trim();
                                    if (value == "") continue;

                                    if (value == Resource.Имя) value = "Name";
                                    position.Add(i);
                                    tableFields.Add(value);
                                }
                            }
                            else
                            {
                                // In item sets, known columns map to item property paths looked up
                                // as "{Item.<path>}"; for example, the barcodes column becomes
                                // "{Item.Packing.Barcode}". Other non-blank headers are used as
                                // their own path.
                                position.Clear();
                                tableFields.Clear();
                                values.Clear();
                                tableNames.Clear();
                                for (int i = 0; i < line.Count; i++)
                                {
                                    string value = line[i] as string;
                                    value = value.Trim();
                                    if (value == "") continue;

                                    values.Add(value);

                                    if (Synchronizer.CheckName(DocumentColumnNames.nameColumn, value)) tableNames.Add("Product.Name");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.idColumn, value)) tableNames.Add("ProductId");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.packingIdColumn, value)) tableNames.Add("PackingId");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.firstCellColumn, value)) tableNames.Add("FirstCellId");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.secondCellColumn, value)) tableNames.Add("SecondCellId");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.ssccColumn, value)) tableNames.Add("SSCC");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.barcodesColumn, value)) tableNames.Add("Packing.Barcode");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.markingColumn, value)) tableNames.Add("Packing.Marking");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.unitColumn, value)) tableNames.Add("Product.UnitId");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.declaredColumn, value)) tableNames.Add("DeclaredQuantity");
                                    else if (Synchronizer.CheckName(DocumentColumnNames.currentColumn, value)) tableNames.Add("CurrentQuantity");
                                    else
                                    {
                                        position.Add(i);
                                        tableFields.Add(value);
                                        tableNames.Add(value);
                                    }
                                }
                            }

                            // Value line: each mapped header is looked up as "{Set.Field}". When
                            // the session has no value, numeric fields in the document type's
                            // Fields get a typed zero, and anything else becomes an empty string.
                            // Values are quoted with inner quotes doubled, so a"b is written
                            // "a""b". Cells beyond the mapped ones are written as "".
                            if (IsTemplate == false && setName != null && setName != "")
                            {
                                string[] sdt = new string[minColumns];
                                for (int i = 0; i < position.Count; i++)
                                {
                                    string keys = tableFields[i] as string;
                                    int pos = (int)position[i];
                                    string value = line[pos] as string;
                                    if (value == null || value == "") sdt[i] = "\"\"";
                                    else
                                    {
                                        string valueName = "{" + setName.Trim('{', '}') + "." + keys + "}";
                                        object rValue = Alnotor.Data.Session.ActiveSession.FindTemplateValue(valueName);
                                        if (rValue == null)
                                        {
                                            if (synchronizer.Environment != null)
                                            {
                                                DocumentType docType = synchronizer.Environment.DocumentTypes.FindByName(doc.DocumentTypeName);
                                                if (docType != null)
                                                {
                                                    FieldInfo columnInfo = docType.Fields.FindByFieldName(keys);
                                                    if (columnInfo != null)
                                                    {
                                                        if (columnInfo.FieldType.ToLower() == "int32" || columnInfo.FieldType.ToLower() == "int16"
                                                            || columnInfo.FieldType.ToLower() == "int") rValue = 0;
                                                        else if (columnInfo.FieldType.ToLower() == "float") rValue = 0f;
                                                        else if (columnInfo.FieldType.ToLower() == "double") rValue = 0.0;
                                                        else if (columnInfo.FieldType.ToLower() == "decimal") rValue = 0.0m;
                                                    }
                                                }
                                            }
                                        }
                                        if (rValue == null) rValue = "";
                                        sdt[i] = "\"" + rValue.ToString().Replace("\"", "\"\"") + "\"";
                                    }
                                }

                                for (int i = position.Count; i < sdt.Length; i++) sdt[i] = "\"\"";

                                w1.WriteLine(String.Join(Separator.ToString(), sdt));
                                _check++;
                            }
                            else
                            {
                                // Item lines: the session "Item" is set to each element before its
                                // lookups, and one line is written per element. A set that does
                                // not resolve to an IEnumerable writes no lines.
                                IEnumerable tableItems = Alnotor.Data.Session.ActiveSession.FindTemplateValue(setName) as IEnumerable;
                                if (tableItems != null)
                                {
                                    foreach (object tableItem in tableItems)
                                    {
                                        Alnotor.Data.Session.ActiveSession.SetWithoutEvent("Item", tableItem);

                                        string[] sdt = new string[minColumns];
                                        for (int i = 0; i < tableNames.Count; i++)
                                        {
                                            string name = tableNames[i] as string;
                                            if (name != null && name != string.Empty)
                                            {
                                                string valueName = "{Item." + name + "}";
                                                object rValue = Alnotor.Data.Session.ActiveSession.FindTemplateValue(valueName);
                                                if (rValue == null)
                                                {
                                                    // The environment is loaded on demand here, only
                                                    // when a lookup misses. Missing numeric columns from
                                                    // the document type's Columns get a typed zero.
                                                    // Convert.ToString turns any remaining null into "".
                                                    if (synchronizer.Environment == null) synchronizer.LoadEnvironment();
                                                    if (synchronizer.Environment != null)
                                                    {
                                                        DocumentType docType = synchronizer.Environment.DocumentTypes.FindByName(doc.DocumentTypeName);
                                                        if (docType != null)
                                                        {
                                                            FieldInfo columnInfo = docType.Columns.FindByFieldName(name);
                                                            if (columnInfo != null)
                                                            {
                                                                if (columnInfo.FieldType.ToLower() == "int32" || columnInfo.FieldType.ToLower() == "int16"
                                                                    || columnInfo.FieldType.ToLower() == "int") rValue = 0;
                                                                else if (columnInfo.FieldType.ToLower() == "float") rValue = 0f;
                                                                else if (columnInfo.FieldType.ToLower() == "double") rValue = 0.0;
                                                                else if (columnInfo.FieldType.ToLower() == "decimal") rValue = 0.0m;
                                                            }
                                                        }
                                                    }
                                                }
                                                string s = Convert.ToString(rValue);
                                                sdt[i] = "\"" + s.Replace("\"", "\"\"") + "\"";
                                            }
                                        }

                                        for (int i = tableNames.Count; i < sdt.Length; i++) sdt[i] = "\"\"";

                                        w1.WriteLine(String.Join(Separator.ToString(), sdt));
                                        _check++;
                                    }
                                }
                            }
                        }
                    }

                    // Trailer: the check line text and _check + 1, the total number of lines in
                    // the file including the trailer. Example: a header plus three item lines make
                    // _check 4, so the trailer carries "5". Its remaining cells are "".
                    if (checkLine != null && checkLine != "")
                    {
                        string[] sdt = new string[minColumns];
                        sdt[0] = "\"" + checkLine + "\"";
                        sdt[1] = "\"" + (_check + 1) + "\"";
                        for (int j = 2; j < sdt.Length; j++) sdt[j] = "\"\"";
                        w1.WriteLine(String.Join(Separator.ToString(), sdt));
                        _check++;
                    }
                }
            }
        }

        /// <summary>
        /// Alternative writer. The template's first non-empty line gives, in its first field, a
        /// session collection name. The second non-empty line lists one template expression per
        /// column. Each element is written as one line, with no header. Throws when the template is
        /// missing, the collection name is blank, or there is no column line.
        /// </summary>
        void ConvertNewDocument(Document doc)
        {
            string templateFileName = Path.Combine(downloadTemplatesFolder, doc.DocumentTypeName + ".csv");
            if (!File.Exists(templateFileName))
            {
                // The type-specific template is tried first, then the fixed fallback file in the
                // same folder. If neither exists, the method throws with the fallback path.
                templateFileName = Path.Combine(downloadTemplatesFolder, "Документ.csv");
                if (!File.Exists(templateFileName))
                    throw new Exception(string.Format(Resource.ФайлШаблонаНеНайденПоПути0, templateFileName));
            }

            string docTableName = null;
            string[] columnNames = null;

            // Reading stops at the second non-empty line. Rows after it are never read, and no
            // trailer or template markers are used here.
            using (StreamReader sr = new StreamReader(templateFileName, Encoding.GetEncoding(1251)))
            {
                string curLine;
                int lineNumber = 0;
                while ((curLine = sr.ReadLine()) != null)
                {
                    ArrayList line = CsvParser.ParseLine(curLine, separator);

                    if (line == null || line.Count == 0) continue;

                    if (lineNumber == 0)
                    {
                        docTableName = line[0] as string;
                        docTableName = docTableName.Trim();
                    }
                    else
                    {
                        columnNames = line.ToArray(typeof(string)) as string[];
                        break;
                    }

                    lineNumber++;
                }
            }

            if (docTableName == null || docTableName == string.Empty) throw new Exception(Resource.ОшибкаШаблона1);
            if (columnNames == null) throw new Exception(Resource.ОшибкаШаблона2);

            string fileName = doc.Name;
            if (fileName == null || fileName == string.Empty)
            {
                fileName = string.Format(Resource.Документ0, DateTime.Now.ToString("dd.MM.yyyy HH.mm"));
            }
            else
            {
                char[] invalidChars = new char[Path.InvalidPathChars.Length + 3];
                Path.InvalidPathChars.CopyTo(invalidChars, 0);
                invalidChars[Path.InvalidPathChars.Length] = '\\';
                invalidChars[Path.InvalidPathChars.Length + 1] = ':';
                invalidChars[Path.InvalidPathChars.Length + 2] = '/';

                foreach (char invalidChar in invalidChars)
                {
                    fileName = fileName.Replace(invalidChar, '.');
                }
            }

            Alnotor.Data.Session.ActiveSession.SetWithoutEvent("Document", doc);

            IEnumerable tableItems = Alnotor.Data.Session.ActiveSession.FindTemplateValue(docTableName) as IEnumerable;
            if (tableItems != null)
            {
                string curFileName = Path.Combine(DownloadConvertFolder, fileName + ".csv");

                using (StreamWriter w1 = new StreamWriter(curFileName, false, Encoding.GetEncoding(1251)))
                {
                    foreach (object tableItem in tableItems)
                    {
                        Alnotor.Data.Session.ActiveSession.SetWithoutEvent("Item", tableItem);

                        string[] line = new string[columnNames.Length];

                        // Values are quoted only when needed: a quote (doubled first), a ';' or a
                        // ',' triggers quoting. Example: 1,5 is written as "1,5", and 15 stays
                        // unquoted. A blank expression leaves its cell null, which String.Join
                        // writes as empty.
                        for (int i = 0; i < columnNames.Length; i++)
                        {
                            string valueName = columnNames[i];
                            if (valueName != null && valueName != string.Empty)
                            {
                                object value = Alnotor.Data.Session.ActiveSession.FindTemplateValue(valueName);
                                string s = Convert.ToString(value);

                                bool needQuotes = false;
                                if (s.IndexOf('\"') >= 0)
                                {
                                    needQuotes = true;
                                    s = s.Replace("\"", "\"\"");
                                }
                                if (s.IndexOf(';') >= 0) needQuotes = true;
                                if (s.IndexOf(',') >= 0) needQuotes = true;

                                if (needQuotes) s = "\"" + s + "\"";

                                line[i] = s;
                            }
                        }

                        w1.WriteLine(String.Join(Separator.ToString(), line));
                    }
                }

                // Progress is reported only when the collection resolved and the file was written.
                Synchronizer.ShowOnProgress(1, string.Format(Resource.Документ0ПреобразованВФайл1, doc.Name, Path.GetFileName(curFileName)), false);
            }
        }

        /// <summary>
        /// Uses the template named after the document type if it exists, else the fixed fallback
        /// template, and writes through ConvertDocumentWithTemplate.
        /// </summary>
        public void ConvertDocument(Document doc)
        {
            bool isFind = false;
            string templateDocFileName = Path.Combine(downloadTemplatesFolder, doc.DocumentTypeName + ".csv");
            if (File.Exists(templateDocFileName)) isFind = true; else templateDocFileName = Path.Combine(downloadTemplatesFolder, "Документ.csv");
            ConvertDocumentWithTemplate(doc, templateDocFileName);
        }

        public void EndConvertDocuments()
        {
            
        }

        /// <summary>
        /// Used both to parse every input file and to join every output line. The quoting rule in
        /// ConvertNewDocument tests ';' and ',' whatever this is set to.
        /// </summary>
        private char separator = ';';
        public char Separator
        {
            get { return separator; }
            set { separator = value; }
        }     
    }
}
