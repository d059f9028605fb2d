/*
 * Builds a product and unit catalog from an external table object, reached through
 * InvokeExternalMethod calls that differ between the "v7" and "v8" values of oneCVersion, and
 * writes it either to a storage server or to a terminal. UploadTable maps column headers to known
 * field names, then groups rows into products and packings. It optionally merges the result with
 * the current catalog in curProducts and passes it to WriteProductsAndUnits. WriteProductsAndUnits
 * chooses the server path or the file path; the file path saves XML and index files locally and
 * copies them to the device or to an exchange folder. The download-side helpers add columns to a
 * result table and load finished documents from the device.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml.Serialization;

using Alnotor.Warehouse;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.CompilerServices;

namespace Alnotor.InventoryChecking
{
    public partial class TerminalConnector : Alnotor.Warehouse.BusinessObject
    {
        #region Public methods
        /// <summary>
        /// Converts every row of UploadTable into products and packings and writes them out.
        /// Returns false after recording the error through SetLastError instead of throwing. Setup
        /// runs in a fixed order: connect if needed, check the license when not in server mode, and
        /// load the field-name maps if they are still null. The header lookups below read those
        /// maps, so the order matters.
        /// </summary>
        public bool UploadTable(string DeviceID, [MarshalAs(UnmanagedType.IDispatch)] object UploadTable, int DBNumber)
        {
            ResetLastError();

            try
            {
                if (!Connected)
                {
                    Connect();
                }

                if (!workWithServer)
                    CheckLicense();

                if (uploadTableFieldToName == null)
                    LoadFieldsTable();

                // Получаем заголовки колонок
                int cols;
                string[] headers;
                // A "v7" table cannot report its own headers, so the caller must set
                // uploadTableColumns first; otherwise a KnownException stops the upload. For other
                // versions the headers are read from the table's column collection, one by one, by
                // zero-based index.
                if (oneCVersion == "v7")
                {
                    if (uploadTableColumns == null)
                        throw new KnownException("Не установлен список колонок для выгрузки. Необходим вызов 'УстановитьСписокКолонокДляВыгрузки'.");

                    cols = uploadTableColumns.Length;
                    headers = uploadTableColumns;
                }
                else
                {
                    object columns = InvokeExternalMethod(UploadTable, "Колонки");
                    cols = Convert.ToInt32(InvokeExternalMethod(columns, "Количество"));
                    headers = new string[cols];
                    for (int i = 0; i < cols; i++)
                    {
                        object column = InvokeExternalMethod(columns, "Получить", i);
                        string fieldName = GetColumnName(column);
                        headers[i] = fieldName;
                    }
                }

                // если мы объединяем с текущей книгой номенклатуры, то надо её загрузить в любом случае
                if (!rewriteProductsBook && !workWithServer)
                {
                    // When merging rather than rewriting, the current product book must be in
                    // curProducts before MergeProductBooks runs at the end. In server mode this
                    // load is skipped.
                    LoadProducts(true);
                }

                ProductCollection newProducts = new ProductCollection();

                // Registers a default unit with Id "0" and quantity 1 in UnitsBook.Units before
                // any rows are read. Rows with an empty Unit value resolve to this same Id.
                UnitsBook units = new UnitsBook();
                Unit unit = new Unit();
                unit.Id = "0";
                unit.Name = "ед.";
                unit.IsWeight = false;
                unit.Quantity = 1;
                UnitsBook.Units.Add(unit);

                int rows = 0;
                // "v8" reports the row count through one method name and "v7" through another;
                // both are converted to int.
                if (oneCVersion == "v8")
                    rows = Convert.ToInt32(InvokeExternalMethod(UploadTable, "Количество"));
                else
                    rows = Convert.ToInt32(InvokeExternalMethod(UploadTable, "КоличествоСтрок"));

                // Finds the first column whose mapped header is GoodsCode and stops there. If none
                // is found, findProductIdColumn stays false, and every row becomes its own
                // product.
                bool findProductIdColumn = false;
                int productIdColumn = -1;
                for (int i = 0; i < cols; i++)
                {
                    if (headers[i] == null || headers[i] == string.Empty)
                        continue;

                    // Headers are lowercased only for the lookups. The field-name map is tried
                    // first, then the alias map. An unmapped header keeps its original casing, so
                    // it must match names such as "Name" or "Price" exactly.
                    string header = headers[i].ToLower();
                    if (uploadTableFieldToName.ContainsKey(header))
                        header = (string)uploadTableFieldToName[header];
                    else if (aliasToFieldName.ContainsKey(header))
                        header = (string)aliasToFieldName[header];
                    else
                        header = headers[i];

                    if (header == "GoodsCode")
                    {
                        findProductIdColumn = true;
                        productIdColumn = i;
                        break;
                    }
                }

                // Each row adds or updates one product and one packing. "v8" fetches a row object
                // once and reads cells from it by zero-based column. "v7" reads each cell from the
                // table with one-based row and column numbers, hence row + 1 and col + 1.
                for (int row = 0; row < rows; row++)
                {
                    object tableRow = null;
                    if (oneCVersion == "v8")
                        tableRow = InvokeExternalMethod(UploadTable, "Получить", row);

                    //Product and packing
                    Product newProduct;
                    // With no code column, products get sequential Ids from the row position: row
                    // 0 gets "1", row 1 gets "2". Identical rows therefore still give separate
                    // products.
                    if (!findProductIdColumn)
                    {
                        newProduct = new Product();
                        newProduct.Id = (row + 1).ToString();
                        newProducts.Add(newProduct);
                    }
                    else
                    {
                        object goodsCode = null;
                        if (oneCVersion == "v8")
                            goodsCode = InvokeExternalMethod(tableRow, "Получить", productIdColumn);
                        else
                            goodsCode = InvokeExternalMethod(UploadTable, "ПолучитьЗначение", row + 1, productIdColumn + 1);

                        // A null, DBNull or whitespace-only code aborts the whole upload with a
                        // KnownException. No partial catalog is written.
                        if (goodsCode == null || goodsCode is DBNull)
                            throw new KnownException("Код товара не должен быть пустым!");

                        string newProductId = goodsCode.ToString();
                        newProductId = newProductId.Trim();
                        if (newProductId == String.Empty)
                            throw new KnownException("Код товара не должен быть пустым!");

                        // Rows sharing a trimmed code resolve to the same Product. For example,
                        // three rows with code "A1" yield one product, and each row then adds or
                        // reuses a packing on it.
                        newProduct = newProducts.FindById(newProductId);
                        if (newProduct == null)
                        {
                            newProduct = new Product();
                            newProduct.Id = newProductId;
                            newProducts.Add(newProduct);
                        }
                    }

                    // These values are collected per row while the columns are scanned, then used
                    // after the column loop to choose or create the packing. unitQuantity defaults
                    // to 1 when there is no UnitsQuantity column.
                    string barcode = null;
                    string unitValue = null;
                    string marking = null;
                    double unitQuantity = 1.0;

                    // Packing-level values for this row, such as price, qty, descr and serial,
                    // plus any unrecognized columns. They are compared against existing packings
                    // to decide whether the row is a new packing.
                    FieldValueCollection fields = new FieldValueCollection();

                    for (int col = 0; col < cols; col++)
                    {
                        object val = null;
                        if (oneCVersion == "v8")
                            val = InvokeExternalMethod(tableRow, "Получить", col);
                        else //v7
                            val = InvokeExternalMethod(UploadTable, "ПолучитьЗначение", row + 1, col + 1);

                        // Null and DBNull cells become an empty string before the header check, so
                        // each branch below can call ToString safely.
                        if (val == null || val is DBNull)
                            val = "";

                        if (headers[col] == null || headers[col] == string.Empty)
                            continue;

                        string header = headers[col].ToLower();
                        if (uploadTableFieldToName.ContainsKey(header))
                            header = (string)uploadTableFieldToName[header];
                        else if (aliasToFieldName.ContainsKey(header))
                            header = (string)aliasToFieldName[header];
                        else
                            header = headers[col];

                        //Name
                        if (header == "Name")
                        {
                            newProduct.Name = val.ToString();
                        }
                        //BarCode
                        else if (header == "BarCode")
                        {
                            barcode = val.ToString();
                            // BarCode is the packing barcode and is appended to the packing after
                            // the loop. ProductBarCode, below, sets the product's own barcode, and
                            // only when the prepared value is non-empty.
                            barcode = PrepareBarcode(barcode);
                        }
                        //Packing
                        else if (header == "ProductBarCode")
                        {
                            string productBarcode = val.ToString();
                            productBarcode = PrepareBarcode(productBarcode);
                            
                            if (!string.IsNullOrEmpty(productBarcode))
                            {
                                newProduct.Barcode = productBarcode;
                            }
                        }
                        //EI
                        else if (header == "Unit")
                        {
                            // An empty unit becomes "0". A unit Id not yet in UnitsBook.Units is
                            // added with quantity 1; it is named "шт" for "0", otherwise its name
                            // equals its Id.
                            unitValue = val.ToString();
                            if (unitValue == string.Empty)
                                unitValue = "0";
                            Unit localUnit = UnitsBook.Units.FindById(unitValue);
                            if (localUnit == null)
                            {
                                localUnit = new Unit();
                                localUnit.Id = unitValue;
                                if (unitValue == "0")
                                    localUnit.Name = "шт";
                                else
                                    localUnit.Name = unitValue;
                                localUnit.Quantity = 1.0;
                                UnitsBook.Units.Add(localUnit);
                            }
                        }
                        //Characteristic
                        else if (header == "GoodsDescription")
                        {
                            // Description and series are stored only when non-blank after
                            // trimming. A blank cell therefore leaves the key absent, which
                            // affects packing matching below.
                            string goodsDescription = val.ToString().Trim();
                            if (goodsDescription != String.Empty)
                            {
                                fields["descr"] = goodsDescription;
                            }
                        }
                        //Series
                        else if (header == "GoodsSeries")
                        {
                            string goodsSeries = val.ToString().Trim();
                            if (goodsSeries != String.Empty)
                            {
                                fields["serial"] = goodsSeries;
                            }
                        }
                        //Price
                        else if (header == "Price")
                        {
                            double price;

                            // Only an empty string counts as zero; any other value goes through
                            // Convert.ChangeType with the invariant culture. For example, the
                            // string "12.5" becomes 12.5. A value that cannot be converted is
                            // logged and stored as 0, so a bad cell does not stop the upload.
                            if ((val as String) == String.Empty)
                                price = 0;
                            else
                            {
                                try
                                {
                                    price = (double)Convert.ChangeType(val, TypeCode.Double, CultureInfo.InvariantCulture);
                                }
                                catch (Exception e)
                                {
                                    Log.Write("Цена (Price) имеет неверный формат.", e);
                                    price = 0;
                                }
                            }
                            fields["price"] = price;
                        }
                        //Quantity
                        else if (header == "Quantity")
                        {
                            double quantity;
                            // Same conversion rules as Price: empty string or unconvertible value
                            // gives 0. The result is stored under "qty", which the packing
                            // comparison ignores.
                            if ((val as String) == String.Empty)
                                quantity = 0;
                            else
                            {
                                try
                                {
                                    quantity = (double)Convert.ChangeType(val, TypeCode.Double, CultureInfo.InvariantCulture);
                                }
                                catch (Exception e)
                                {
                                    Log.Write("Количество (Quantity) имеет неверный формат.", e);
                                    quantity = 0d;
                                }
                            }
                            fields["qty"] = quantity;
                        }
                        //Marking
                        else if (header == "Marking")
                        {
                            marking = val.ToString().Trim();
                            newProduct.Marking = marking;
                        }
                        //Multiplier
                        else if (header == "UnitsQuantity")
                        {
                            double multiplier;
                            // The multiplier defaults to 1 for an empty or unconvertible value. It
                            // only takes effect when a new packing is created below.
                            if ((val as String) == String.Empty)
                                multiplier = 1;
                            else
                            {
                                try
                                {
                                    multiplier = (double)Convert.ChangeType(val, TypeCode.Double, CultureInfo.InvariantCulture);
                                }
                                catch (Exception e)
                                {
                                    Log.Write("Количество упаковок (UnitsQuantity) имеет неверный формат.", e);
                                    multiplier = 1d;
                                }
                            }
                            unitQuantity = multiplier;
                        }
                        //Product_Field
                        else
                        {
                            // Unrecognized columns are trimmed if they are strings, and skipped
                            // when empty. Non-string values such as numbers or dates pass through
                            // unchanged.
                            if (val is string)
                            {
                                val = ((string)val).Trim();
                                if ((val as string) == String.Empty)
                                {
                                    continue;//пустые дополнительные поля номенклатуры не выгружаем
                                }
                            }

                            // A "product_" prefix routes the value to the product itself, with the
                            // eight-character prefix removed: "product_brand" becomes field
                            // "brand". Any other header becomes a packing field under its mapped
                            // name.
                            if (header.StartsWith("product_"))
                            {
                                newProduct.SetField(
                                    header.Substring(8),
                                    (val)
                                    );
                            }
                            else
                                fields[header] = val;
                        }
                    }

                    // A missing, empty or "0" unit gives a packing named "шт". The packing name
                    // always carries the unit value, while the default unit record keeps Id "0".
                    if (String.IsNullOrEmpty(unitValue) || unitValue == "0")
                        unitValue = "шт";

                    Packing newPacking = null;

                    // Looks for an existing packing with the same unit name whose fields agree
                    // with this row's fields. If one matches, the row adds its barcode, and
                    // possibly price and qty, to that packing instead of creating a new one.
                    PackingCollection packings = newProduct.Packings.FindByName(unitValue);
                    if (packings.Count > 0)
                    {
                        foreach (Packing packing in packings)
                        {
                            bool equalFields = true;
                            FieldValueCollection smallFieldCollection;
                            FieldValueCollection largeFieldCollection;
                            // The collection iterated is this row's fields when it has more
                            // entries than the packing's, otherwise the packing's. Every non-qty
                            // field in it must have an equal entry in the other collection, or the
                            // packing does not match.
                            if (fields.Count > packing.Fields.Count)
                            {
                                smallFieldCollection = fields;
                                largeFieldCollection = packing.Fields;
                            }
                            else
                            {
                                largeFieldCollection = fields;
                                smallFieldCollection = packing.Fields;
                            }
                            foreach (FieldValue field in smallFieldCollection)
                            {
                                // Quantity is excluded, so rows differing only in qty still land
                                // in the same packing.
                                if (field.FieldName == "qty")
                                {
                                    continue;
                                }

                                FieldValue foundField = largeFieldCollection.FindByFieldName(field.FieldName);
                                if (foundField != null && !foundField.Equals(field))
                                {
                                    equalFields = false;
                                    break;
                                }
                                else if (foundField == null)
                                {
                                    equalFields = false;
                                    break;
                                }
                            }
                            if (equalFields)
                            {
                                newPacking = packing;

                                // On a match, price and qty are copied from the row only if the
                                // packing lacks them. Existing values are kept, so the first row
                                // that supplies a price wins.
                                if (!newPacking.Fields.ContainsField("price"))
                                {
                                    if (fields.ContainsField("price"))
                                        newPacking.Fields["price"] = fields["price"];
                                }

                                if (!newPacking.Fields.ContainsField("qty"))
                                {
                                    if (fields.ContainsField("qty"))
                                        newPacking.Fields["qty"] = fields["qty"];
                                }

                                break;
                            }
                        }
                    }

                    if (newPacking == null)
                    {
                        newPacking = new Packing();
                        // The first packing of a product takes the unit value as its Id. A later
                        // packing uses it too unless that Id is taken, in which case the Id is the
                        // packing count plus one. Example: a product already has packing "шт", and
                        // a second "шт" row with a different price gets Id "2".
                        if (newProduct.Packings.Count == 0)
                            newPacking.Id = unitValue;
                        else
                        {
                            if (newProduct.Packings.FindById(unitValue, true) == null)
                                newPacking.Id = unitValue;
                            else
                                newPacking.Id = (newProduct.Packings.Count + 1).ToString();
                        }
                        newPacking.Name = unitValue;
                        // A zero multiplier is replaced by 1; e.g. UnitsQuantity "12" gives 12,
                        // and "0" gives 1.
                        newPacking.UnitsQuantity = (decimal)(unitQuantity == 0 ? 1d : unitQuantity);
                        newProduct.Packings.Add(newPacking);
                        // The first packing created with a quantity of exactly 1 becomes the base
                        // packing, unless one is already set.
                        if (newPacking.UnitsQuantity == 1 && (newProduct.BasePackingId == null || newProduct.BasePackingId == string.Empty))
                            newProduct.BasePackingId = newPacking.Id;

                        foreach (FieldValue field in fields)
                        {
                            newPacking.Fields.Add(field);
                        }
                    }

                    // Barcodes accumulate on the packing as a '|'-separated list without
                    // duplicates. For example, rows with barcodes "A", "B" and "A" give "A|B". An
                    // empty barcode is not appended to an existing list.
                    if (String.IsNullOrEmpty(newPacking.Barcode))
                        newPacking.Barcode = barcode;
                    else
                    {
                        if (!String.IsNullOrEmpty(newPacking.Barcode))
                        {
                            string[] barcodes = newPacking.Barcode.Split(new[] { '|' });
                            bool addThisBarcode = true;
                            foreach (string productBarcode in barcodes)
                            {
                                if (productBarcode == barcode)
                                {
                                    addThisBarcode = false;
                                    break;
                                }
                            }
                            if (addThisBarcode && !String.IsNullOrEmpty(barcode))
                                newPacking.Barcode = newPacking.Barcode + "|" + barcode;
                        }
                    }
                }

                // устанавливаем основное единицу измерения, если она не была установленна
                foreach (Product product in newProducts)
                {
                    // Products that never received a packing with quantity 1 fall back to their
                    // first packing as the base. Products with no packings keep an empty base.
                    if (String.IsNullOrEmpty(product.BasePackingId))
                    {
                        if (product.Packings.Count > 0)
                            product.BasePackingId = product.Packings[0].Id;
                    }
                }

                // When not rewriting, the new rows are combined with the current book through
                // MergeProductBooks. The findProductIdColumn flag is passed along, so how products
                // are matched may depend on whether real codes were present.
                if (!rewriteProductsBook)
                    newProducts = MergeProductBooks(curProducts, newProducts, findProductIdColumn, true);

                WriteProductsAndUnits(newProducts, units);
            }
            catch (Exception x)
            {
                // On failure, the terminal connection is closed in non-server mode and the error
                // is recorded with a prefix message. The finally block also runs afterwards.
                if (!workWithServer)
                    CloseTerminalConnection();

                SetLastError("Ошибка при выгрузке данных на терминал. ", x, true);
                return false;
            }
            finally
            {
                // Runs on both success and failure; in server mode the connection is left open.
                if (!workWithServer)
                    CloseTerminalConnection();
            }
            return true;
        }

        /// <summary>
        /// Writes an already built catalog. Unlike UploadTable, it rethrows after recording the
        /// error. In merge mode it tries to load the current book first; if that load fails, it
        /// writes the given products unmerged. On success curProducts and productsLoaded reflect
        /// what was written.
        /// </summary>
        public bool UploadProductsAndUnits(ProductCollection products, UnitsBook units)
        {
            try
            {
                if (!Connected)
                    Connect();

                if (!rewriteProductsBook)
                {
                    if (curProducts == null)
                    {
                        // An empty catch: a load failure here is ignored, and the null check below
                        // then skips the merge.
                        try
                        {
                            LoadProducts(true);
                        }
                        catch
                        {
                        }
                    }
                    if (curProducts != null)
                        products = MergeProductBooks(curProducts, products, true, false);
                }
                WriteProductsAndUnits(products, units);

                curProducts = products;
                productsLoaded = true;
                return true;
            }
            catch (Exception e)
            {
                SetLastError(e);
                throw;
            }
            finally
            {
                if (!workWithServer)
                    CloseTerminalConnection();
            }
        }
        #endregion

        #region Upload Private methods

        /// <summary>
        /// The only dispatch point between server storage and file-based delivery. It depends on
        /// workWithServer, which the callers also use to decide whether to close the terminal
        /// connection.
        /// </summary>
        void WriteProductsAndUnits(ProductCollection products, UnitsBook units)
        {
            if (workWithServer)
                WriteProductsAndUnitsToServer(products, units);
            else
                WriteProductsAndUnitsToTerminal(products, units);
        }

        void WriteProductsAndUnitsToServer(ProductCollection products, UnitsBook units)
        {
            storageConnector.SetUnits(units);
            // The storage is cleared only in rewrite mode. Otherwise SetProducts receives a
            // catalog that UploadTable may already have merged.
            if (rewriteProductsBook)
                storageConnector.ClearProducts();
            storageConnector.SetProducts(products);
        }

        /// <summary>
        /// Saves units and products into a local config folder, then copies the files to the
        /// target. The target is either the device, through terminal, or a plain exchange folder.
        /// Afterwards it writes the update.txt stamp and, in device mode, starts the client on the
        /// device. curProducts and productsLoaded are updated here as well as in the callers.
        /// </summary>
        void WriteProductsAndUnitsToTerminal(ProductCollection newProducts, UnitsBook units)
        {
            // Falls back to a temporary folder when the configured folder is empty or missing, so
            // the local files always have a place to be written.
            string configFolder = GetConfigFolder();
            if (configFolder == null || configFolder == string.Empty || !Directory.Exists(configFolder))
            {
                configFolder = GetTempFolder();
            }

            string terminalDocsFolder;
            string zalvaVikFolder = null;
            string terminalConfigFolder;
            bool terminalFolderExists;
            // Device mode needs the application path from the device, which is checked to exist.
            // The documents folder is created if absent. Configuration files go to a
            // "Configuration" subfolder when it exists, otherwise into the documents folder.
            // Exchange mode uses exchangeFolder for both, creating it locally if needed.
            if (!UseExchangeFolder)
            {
                zalvaVikFolder = GetRemoteAppPath(terminal);
                if (zalvaVikFolder == null || zalvaVikFolder == string.Empty)
                    throw new KnownException(
                        "Не найдена папка ZalvaVik на терминале. " +
                        "Если терминал не подключен, выполните подключение через ActiveSync. " +
                        "Возможно, отсутствует запись пути в реестре терминала, установите и запустите приложение на терминале.");
                if (!terminal.DeviceFileExists(zalvaVikFolder))
                    throw new KnownException(string.Format("Папка ZalvaVik на терминале по пути {0} не найдена.", zalvaVikFolder));
                terminalDocsFolder = GetTerminalDocumentsFolder(zalvaVikFolder);

                terminalConfigFolder = Path.Combine(zalvaVikFolder, "Configuration");
                if (!terminal.DeviceFileExists(terminalConfigFolder))
                    terminalConfigFolder = terminalDocsFolder;

                terminalFolderExists = terminal.DeviceFileExists(terminalDocsFolder);
                if (!terminalFolderExists)
                {
                    terminal.CreateDeviceDirectory(terminalDocsFolder);
                }
            }
            else
            {
                terminalDocsFolder = exchangeFolder;
                terminalConfigFolder = exchangeFolder;

                if (!Directory.Exists(terminalDocsFolder))
                    Directory.CreateDirectory(terminalDocsFolder);
            }
            // A null units book is skipped, which leaves any earlier units XML in the config
            // folder as it was.
            if (units != null)
            {
                string unitsXml = SaveObjectToString(units);
                string destinationPath = Path.Combine(configFolder, "Alnotor.Warehouse.UnitsBook.xml");
                SaveXmlContent(destinationPath, unitsXml);
            }

            SaveProducts(newProducts, configFolder);
            curProducts = newProducts;
            productsLoaded = true;

            // Every other XML file in the config folder is sent along. Files starting with "d_" or
            // "doc_" are skipped, and so is the products XML, compared case-insensitively, because
            // it is sent separately below. The three listed files go to the configuration folder,
            // and the rest go to the documents folder.
            string[] xmlFiles = Directory.GetFiles(configFolder, "*.xml");
            foreach (string sourcePath in xmlFiles)
            {
                string fileName = Path.GetFileName(sourcePath);

                if (fileName.StartsWith("d_") || fileName.StartsWith("doc_") || string.Compare(fileName, "Alnotor.Warehouse.ProductsBook.xml", true) == 0)
                    continue;

                if (fileName == "Alnotor.Warehouse.Environment.xml" ||
                    fileName == "Alnotor.Warehouse.ClassificatorsBook.xml" ||
                    fileName == "Alnotor.Warehouse.PalletsBook.xml"
                    )
                    UploadFile(sourcePath, Path.Combine(terminalConfigFolder, fileName));
                else
                    UploadFile(sourcePath, Path.Combine(terminalDocsFolder, fileName));
            }

            // Exchange mode always produces ProductsBook.zip. The individual product files are
            // copied as well only when the exchange folder is not a network path. products.ver is
            // copied in both cases, after the zip and the other files.
            if (UseExchangeFolder)
            {
                PackProductsToZip(configFolder, exchangeFolder);

                bool isNetworkPath = PathIsNetworkPath(exchangeFolder);
                if (!isNetworkPath)
                {
                    TryCopyFile(
                        Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml"),
                        Path.Combine(exchangeFolder, "Alnotor.Warehouse.ProductsBook.xml")
                        );
                    TryCopyFile(
                        Path.Combine(configFolder, "productsIndex.txt"),
                        Path.Combine(exchangeFolder, "productsIndex.txt")
                        );
                    TryCopyFile(
                        Path.Combine(configFolder, "products.trie"),
                        Path.Combine(exchangeFolder, "products.trie")
                        );
                    TryCopyFile(
                        Path.Combine(configFolder, "products.trie.1"),
                        Path.Combine(exchangeFolder, "products.trie.1")
                        );
                    TryCopyFile(
                        Path.Combine(configFolder, "products.trie.2"),
                        Path.Combine(exchangeFolder, "products.trie.2")
                        );
                    TryCopyFile(
                        Path.Combine(configFolder, "products.trie.3"),
                        Path.Combine(exchangeFolder, "products.trie.3")
                        );
                }

                TryCopyFile(
                    Path.Combine(configFolder, "products.ver"),
                    Path.Combine(exchangeFolder, "products.ver")
                    );
            }
            else
            {
                // Device mode copies each product file individually. UploadFile logs and skips any
                // file that SaveProducts did not produce, such as a missing trie part.
                UploadFile(Path.Combine(configFolder, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(terminalDocsFolder, "Alnotor.Warehouse.ProductsBook.xml"));
                UploadFile(Path.Combine(configFolder, "productsIndex.txt"), Path.Combine(terminalDocsFolder, "productsIndex.txt"));
                UploadFile(Path.Combine(configFolder, "products.ver"), Path.Combine(terminalDocsFolder, "products.ver"));
                UploadFile(Path.Combine(configFolder, "products.trie"), Path.Combine(terminalDocsFolder, "products.trie"));
                UploadFile(Path.Combine(configFolder, "products.trie.1"), Path.Combine(terminalDocsFolder, "products.trie.1"));
                UploadFile(Path.Combine(configFolder, "products.trie.2"), Path.Combine(terminalDocsFolder, "products.trie.2"));
                UploadFile(Path.Combine(configFolder, "products.trie.3"), Path.Combine(terminalDocsFolder, "products.trie.3"));
            }

            // update.txt is written after all product files have been copied.
            WriteUpdateFile(configFolder, terminalDocsFolder);

            if (!UseExchangeFolder)
            {
                // Failure to start the client on the device is ignored; the upload itself has
                // already completed.
                try
                {
                    RunClient(zalvaVikFolder);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Zips the product files listed in the filter from the from folder, without subfolders.
        /// For a local target the archive is created directly in to. For a network target it is
        /// built in from and then copied with TryCopyFile, which leaves a copy of the zip in the
        /// source folder.
        /// </summary>
        void PackProductsToZip(string from, string to)
        {
            bool isNetworkPath = PathIsNetworkPath(to);

            string zipFile;
            FastZip fastZip;

            if (!isNetworkPath)
            {
                zipFile = Path.Combine(
                    to, 
                    "ProductsBook.zip"
                    );

                fastZip = new FastZip();
                fastZip.CreateZip(
                    zipFile,
                    from,
                    false,
                    "Alnotor.Warehouse.ProductsBook.xml;productsIndex.txt;products.trie;products.trie.1;products.trie.2;products.trie.3;products.ver"
                    );
            }
            else
            {
                zipFile = Path.Combine(
                    from, 
                    "ProductsBook.zip"
                    );

                fastZip = new FastZip();
                fastZip.CreateZip(
                    zipFile,
                    from,
                    false,
                    "Alnotor.Warehouse.ProductsBook.xml;productsIndex.txt;products.trie;products.trie.1;products.trie.2;products.trie.3;products.ver"
                    );

                TryCopyFile(zipFile, Path.Combine(to, "ProductsBook.zip"));
            }
        }

        /// <summary>
        /// Copies ProductsBook.zip from from into to, then extracts it there, overwriting existing
        /// files and restoring entry timestamps. The empty filters place no restriction on which
        /// entries are extracted.
        /// </summary>
        void UnpackProductsFromZip(string from, string to)
        {
            TryCopyFile(
                Path.Combine(from, "ProductsBook.zip"),
                Path.Combine(to, "ProductsBook.zip")
                );

            FastZip fastZip = new FastZip();
            fastZip.ExtractZip(
                Path.Combine(to, "ProductsBook.zip"),
                to,
                FastZip.Overwrite.Always,
                null,
                "",
                "",
                true
                );
        }

        /// <summary>
        /// Returns false and logs when the local source is missing, rather than throwing. Device
        /// mode overwrites the target on the device; exchange mode delegates to TryCopyFile.
        /// </summary>
        bool UploadFile(string from, string to)
        {
            if (!File.Exists(from))
            {
                Log.Write(string.Format("Попытка скопировать несуществующий файл {0}", from));
                return false;
            }

            if (!UseExchangeFolder)
                terminal.CopyFileToDevice(from, to, true);
            else
                TryCopyFile(from, to);

            return true;
        }

        /// <summary>
        /// The reverse of UploadFile for device mode. CopyFileFromDevice takes the local path first
        /// and the device path second, which is why to comes before from.
        /// </summary>
        bool DownloadFile(string from, string to)
        {
            if (!terminal.DeviceFileExists(from))
            {
                Log.Write(string.Format("Попытка скопировать c терминала несуществующий файл {0}", from));
                return false;
            }
            terminal.CopyFileFromDevice(to, from, true);
            return true;
        }

        void WriteUpdateFile(string configFolder, string terminalDocsFolder)
        {
            string localUpdateFile = Path.Combine(configFolder, "update.txt");
            // The stamp file is overwritten, not appended, and holds only the current local time
            // in "dd.MM.yyyy HH:mm:ss" form. It then goes to the target documents folder through
            // UploadFile.
            using (StreamWriter writer = new StreamWriter(localUpdateFile, false))
            {
                writer.Write(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
            }

            UploadFile(
                localUpdateFile,
                Path.Combine(terminalDocsFolder, "update.txt")
                );
        }

        /// <summary>
        /// Returns -1 when the field name is not in fieldNameToIndex, so callers must check before
        /// using the index.
        /// </summary>
        int GetFieldIndex(string fieldName)
        {
            if (fieldNameToIndex.ContainsKey(fieldName))
                return (int)fieldNameToIndex[fieldName];
            return -1;
        }

        /// <summary>
        /// Adds the same thirteen fixed column names, in the same order, for both versions. "v8"
        /// adds them through the column collection, and "v7" through a per-table call.
        /// columnNameToIndex is not updated here.
        /// </summary>
        void AddDefaultColumns(object DownloadTable)
        {
            object columns;
            if (oneCVersion == "v8")
            {
                columns = InvokeExternalMethod(DownloadTable, "Колонки");
                InvokeExternalMethod(columns, "Добавить", "CurrentQuantity");
                InvokeExternalMethod(columns, "Добавить", "DeclaredQuantity");
                InvokeExternalMethod(columns, "Добавить", "ExpiredDate");
                InvokeExternalMethod(columns, "Добавить", "FirstCellId");
                InvokeExternalMethod(columns, "Добавить", "FirstStorageBarcode");
                InvokeExternalMethod(columns, "Добавить", "PackingId");
                InvokeExternalMethod(columns, "Добавить", "PackingName");
                InvokeExternalMethod(columns, "Добавить", "ProductId");
                InvokeExternalMethod(columns, "Добавить", "ProductName");
                InvokeExternalMethod(columns, "Добавить", "RegistrationDate");
                InvokeExternalMethod(columns, "Добавить", "SecondCellId");
                InvokeExternalMethod(columns, "Добавить", "SecondStorageBarcode");
                InvokeExternalMethod(columns, "Добавить", "SSCC");
            }
            else
            {
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "CurrentQuantity");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "DeclaredQuantity");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "ExpiredDate");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "FirstCellId");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "FirstStorageBarcode");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "PackingId");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "PackingName");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "ProductId");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "ProductName");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "RegistrationDate");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "SecondCellId");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "SecondStorageBarcode");
                InvokeExternalMethod(DownloadTable, "НоваяКолонка", "SSCC");
            }
        }

        /// <summary>
        /// Adds a result column for every field name in the document's current items that is not
        /// yet in columnNameToIndex, and records its index. Indexes continue from the table's
        /// current column count. For example, a table with 13 columns and a new field "weight" maps
        /// "weight" to 13.
        /// </summary>
        void AddTableColumns(object DownloadTable, Document document)
        {
            int colCount;

            object columns;
            if (oneCVersion == "v8")
            {
                columns = InvokeExternalMethod(DownloadTable, "Колонки");
                colCount = Convert.ToInt32(InvokeExternalMethod(columns, "Количество"));
            }
            else
            {
                colCount = Convert.ToInt32(InvokeExternalMethod(DownloadTable, "КоличествоКолонок"));
            }

            foreach (DocumentItem item in document.CurrentItems)
            {
                foreach (FieldValue field in item.Fields)
                {
                    if (!columnNameToIndex.ContainsKey(field.FieldName))
                    {
                        if (oneCVersion == "v8")
                        {
                            columns = InvokeExternalMethod(DownloadTable, "Колонки");
                            InvokeExternalMethod(columns, "Добавить", field.FieldName);
                        }
                        else
                        {
                            // For "v7", a column is created with the "Число" type when the first
                            // value seen for that field is an int, short, float, double, long,
                            // bool or decimal; otherwise no type is given. Later items with the
                            // same field reuse that column, because the map entry is already set.
                            if (field.Value != null &&
                                (field.Value.GetType() == typeof(int) || field.Value.GetType() == typeof(short) || field.Value.GetType() == typeof(float) || field.Value.GetType() == typeof(double) ||
                                field.Value.GetType() == typeof(long) || field.Value.GetType() == typeof(bool) || field.Value.GetType() == typeof(decimal))
                                )
                            {
                                InvokeExternalMethod(DownloadTable, "НоваяКолонка", field.FieldName, "Число");
                            }
                            else
                            {
                                InvokeExternalMethod(DownloadTable, "НоваяКолонка", field.FieldName);
                            }
                        }
                        columnNameToIndex[field.FieldName] = colCount;
                        colCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Copies one device file into the local config folder under its own file name and
        /// deserializes it. The temporary copy is deleted in the finally block, even when
        /// deserialization throws.
        /// </summary>
        void LoadDocument(object DownloadTable, string file, string configFolder, string docsFolder)
        {
            string tempFile = Path.Combine(
                configFolder,
                Path.GetFileName(file)
                );

            terminal.CopyFileFromDevice(
                tempFile,
                Path.Combine(docsFolder, file),
                true
                );

            object doc;
            try
            {
                doc = LoadObjectFromFile(tempFile);
            }
            finally
            {
                File.Delete(tempFile);
            }
            // A non-null object that is not a Document is ignored silently. Only a null result
            // causes an error, so unrelated serialized files in the folder do not stop the
            // download.
            if (doc != null && !(doc is Document))
                return;

            Document document = doc as Document;
            if (document == null)
                throw new KnownException("Не удалось загрузить документ '" + file + "'");

            // Unfinished documents are skipped. Only finished ones are backed up and then handed
            // to the overload that fills DownloadTable.
            if (!document.Finished)
                return;

            SaveBackupForTerminal(document);

            LoadDocument(DownloadTable, document);
        }

        #endregion

        #region Load Methods

        /// <summary>
        /// Reads the loadDeclared flag that SetLoadDeclared sets; it is kept as instance state on
        /// this connector.
        /// </summary>
        public bool GetLoadDeclared()
        {
            return loadDeclared;
        }

        public void SetLoadDeclared(bool loadDeclaredValue)
        {
            loadDeclared = loadDeclaredValue;
        }
        #endregion

    }
}
