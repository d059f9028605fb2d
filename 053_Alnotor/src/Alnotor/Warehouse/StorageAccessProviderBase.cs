/*
 * Turns rows of raw values, passed as object arrays, into products with packings, storage cells
 * and document-table rows, and hands them in batches to abstract storage methods that derived
 * providers implement. Each of the three flows runs as Begin…Arr, then Add…ToUploadArr once per
 * row, then End…Arr. Begin translates the column names and resets the per-upload fields. Add maps
 * one row onto a new object and sends a batch once a size threshold is reached. End sends what is
 * left and clears the shared state. String values are cut or right-padded to the lengths in
 * FieldSize, and counters force garbage collections during long uploads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Alnotor.Collections;

using Alnotor.DataCollection;
using Alnotor.Infrastructure;
using MultiLang;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// Базовый класс ISA провайдеров.
    /// </summary>
    [ComVisible(false)]
    public abstract class StorageAccessProviderBase
    {
        #region Constants

        /// <summary>
        /// Объём данных, начиная с которого размер релевантных объектов может приближаться к гигабайту.
        /// </summary>
        const long _lMemoryPressure = 1024 * 1024 * 1024;

        #endregion

        #region Protected Fields

        /// <summary>
        /// One column of the product schema; its raw name is split on '|' and ';' into several
        /// field names, so a single input value can fill more than one field.
        /// </summary>
        protected class Schema_Node
        {
            public Schema_Node(string raw)
            {
                // A null name is treated as empty, which leaves Fields as an empty list.
                if (raw == null)
                    raw = "";
                _raw = raw;
                // RemoveEmptyEntries drops empty segments, so "a|;b" gives ["a", "b"] and an empty
                // string gives no fields at all.
                Fields = new List<string>(raw.Split(new[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries));
            }

            public List<string> Fields { get; }

            /// <summary>
            /// List.Contains uses default string equality, so the match is exact and
            /// case-sensitive.
            /// </summary>
            public bool ContainsField(string field)
            {
                return Fields.Contains(field);
            }

            string _raw = "";

            public override string ToString()
            {
                return base.ToString();
            }

            /// <summary>
            /// Gives the position of the first node whose fields include the name, or -1; for nodes
            /// ["Product.Id", "Product.Name|Packing.Name"] and "Packing.Name" the result is 1.
            /// </summary>
            public static int IndexOf(IEnumerable<Schema_Node> nodes, string field)
            {
                int result = 0;
                foreach (var node in nodes)
                {
                    if (node.ContainsField(field))
                        return result;
                    result++;
                }
                return -1;
            }
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Batch size for document-table rows: AddRowToUploadTableArr sends the pending rows to
        /// AddTableRowsToUpload once their count reaches this value.
        /// </summary>
        public virtual int TableTransactionRowsCount => 1000;

        /// <summary>
        /// Позволяет получить или задать лимитирующую размерность строковых полей в объекте номенклатуры.
        /// </summary>
        public virtual IDictionary<string, int> FieldSize
        {
            // Created empty on first read; ReleaseMemory sets it back to null, and InitUpload
            // calls ReleaseMemory, so limits must be assigned after BeginUploadProductsArr to take
            // effect for products.
            get => _fieldLimits ?? (_fieldLimits = new Dictionary<string, int>());
            set => _fieldLimits = value;
        }

        #endregion

        #region Private Fields

        //Схема закачки в матрицу процессинга
        List<Schema_Node> product_schema;

        //Закачиваемый в матрицу процессинга, товар
        ProductCollection uploadProducts;
        ProductCollection allUploadProducts;

        //ID автоматически создаваемого товара (если ID товара не назначен) 
        int autoProductId;

        //Ошибка при закачке строки данных товаров
        const string PRODUCT_UPLOAD_ERROR = "Ошибка при выгрузке строки данных товара.";
        /// <summary>
        /// Product rows counted since the last forced collection; being static, it is shared by
        /// every provider instance.
        /// </summary>
        static uint _nAddedRowToProductUploading;
        /// <summary>
        /// Product rows handled in the current upload; error messages use this value plus one as
        /// the 1-based row number.
        /// </summary>
        static uint _summRowsCount;

        /// <summary>
        /// Последний добавленный товар, предполагается, что после добавления товара
        /// подряд идут все его упаковки, а уже после коллекция закачивается и при
        /// открытии новой - очищается.
        /// </summary>
        Product lastProduct;

        private IDictionary<string, int> _fieldLimits;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Drops the product batch collections and the field limits, then forces a full collection;
        /// any exception here is swallowed.
        /// </summary>
        protected void ReleaseMemory()
        {
            try
            {
                uploadProducts = null;
                allUploadProducts = null;
                _fieldLimits = null;

                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            catch
            {
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Resets all product upload state: fresh collections with insertion validation off,
        /// automatic ids restarting at 0, both row counters at 0 and no last product.
        /// </summary>
        private void InitUpload()
        {
            ReleaseMemory();

            uploadProducts = new ProductCollection();
            uploadProducts.ValidateInsertion = false;
            allUploadProducts = new ProductCollection();
            allUploadProducts.ValidateInsertion = false;
            autoProductId = 0;
            _nAddedRowToProductUploading = 0;
            _summRowsCount = 0;
            lastProduct = null;
        }

        /// <summary>
        /// Column positions of Product.Id and Packing.Id in product_schema, -1 when absent;
        /// InitProductSchema sets them and AddProductToUploadArr reads them for every row.
        /// </summary>
        int prodIdIndex = -1;
        int packIdIndex = -1;
        /// <summary>
        /// Translates each column name, then records the first column holding each id field.
        /// Without allowGenerateIds both id columns are required. A failure resets the product
        /// state and rethrows, and success registers 1 GiB of memory pressure, which
        /// EndUploadProductsArr removes.
        /// </summary>
        public void InitProductSchema(string[] schema, bool allowGenerateIds)
        {
            try
            {
                var new_schema = new List<Schema_Node>(schema.Length);
                foreach (string v in schema)
                {
                    new_schema.Add(new Schema_Node(TranslateProductsSchemaNames(v)));
                }

                // After BeginUploadProductsArr the collections already exist, so nothing is reset
                // twice; calling this method alone starts a fresh upload.
                if (uploadProducts == null)
                    InitUpload();
                product_schema = new_schema;

                //Идентифицируем необходимые поля в схеме
                prodIdIndex = -1;
                packIdIndex = -1;
                // The first matching column wins, and one column such as "Product.Id|Packing.Id"
                // can set both indexes.
                for (int i = 0; i < product_schema.Count; i++)
                {
                    if (prodIdIndex < 0)
                        if (product_schema[i].ContainsField("Product.Id"))
                            prodIdIndex = i;

                    if (packIdIndex < 0)
                        if (product_schema[i].ContainsField("Packing.Id"))
                            packIdIndex = i;
                }

                // With allowGenerateIds, missing id columns are accepted; AddProductToUploadArr
                // then finds products by marking, barcode, name or packing barcode and generates
                // ids itself.
                if (!allowGenerateIds)
                {
                    //Если не нашли код товара - ошибка 
                    if (prodIdIndex < 0)
                        throw new Exception(TR.Translate("AZA6aQ-83", "The product code column is not set in the upload scheme."));

                    //Если не нашли код упаковки - ошибка 
                    if (packIdIndex < 0)
                        throw new Exception(TR.Translate("AZA6ag-84", "The packing code column is not specified in the unloading scheme."));
                }
            }
            catch (Exception)
            {
                // Clearing the schema makes AddProductToUploadArr reject rows until a schema is
                // set again.
                uploadProducts = null;
                lastProduct = null;
                product_schema = null;
                prodIdIndex = -1;
                packIdIndex = -1;
                throw;
            }

            //Начинаем выгрузку товаров
            System.GC.AddMemoryPressure(_lMemoryPressure);
        }

        /// <summary>
        /// Resets state, validates the schema and only then opens the derived upload, so a schema
        /// lacking required id columns never reaches BeginUploadProducts.
        /// </summary>
        public void BeginUploadProductsArr(string[] schema, bool anyway,
            bool overwriteProducts, bool fullTextSearch, bool allowGenerateIds)
        {
            InitUpload();

            //Схема закачки и ID товара, ID упаковки
            InitProductSchema(schema, allowGenerateIds);

            //Начинаем выгрузку товаров
            BeginUploadProducts(anyway, overwriteProducts, fullTextSearch);
        }

        /// <summary>
        /// Транслировать имена полей схемы закачки в воборку схемы выгрузки
        /// </summary>
        /// <param name="schemaName">Имя поля для схемы закачки</param>
        /// <returns>Итоговое имя поля для выгрузки</returns>
        private string TranslateProductsSchemaNames(string schemaName)
        {
            // A null or empty column name stops the whole schema with an exception.
            if (string.IsNullOrEmpty(schemaName))
                throw new Exception(TR.Translate("AZA6bA-85", "The name of the field in the circuit of discharge of the goods can not be empty."));

            //Делаем строку со стандартным префиксом и попытаемся получить регулярное имя свойства выгрузки            
            schemaName = schemaName.Replace("Товар.", "Product.");
            // The localized prefixes are replaced wherever they occur in the name, not only at its
            // start.
            schemaName = schemaName.Replace("Продукт.", "Product.");
            schemaName = schemaName.Replace("Упаковка.", "Packing.");
            schemaName = schemaName.Replace("Упак.", "Packing.");

            // A name with no recognized prefix is treated as a product field, so "Name" becomes
            // "Product.Name".
            if (!schemaName.StartsWith("Product.") && !schemaName.StartsWith("Packing."))
                schemaName = string.Format("{0}.{1}", "Product", schemaName);

            //В зависимости от значения префикса и заменяем начало строки
            bool isProductField = false;
            string prfxReplace = "";
            if (schemaName.StartsWith("Product."))
            {
                isProductField = true;
                // Both "Product." and "Packing." are 8 characters long, so Substring(8) leaves the
                // bare field name.
                prfxReplace = schemaName.Substring(8);
            }
            else if (schemaName.StartsWith("Packing."))
            {
                prfxReplace = schemaName.Substring(8);
            }
            else
            {
                prfxReplace = schemaName;
            }

            // The alias table for Product or Packing maps a bare name to a property name; when it
            // holds a non-empty string, "Product.X" with alias Y becomes "Product.Y".
            Hashtable aliasTable = null;
            if (isProductField)
                aliasTable = ReflectionAliases.GetPropertiesTable(typeof(Product));
            else
                aliasTable = ReflectionAliases.GetPropertiesTable(typeof(Packing));
            if (aliasTable.ContainsKey(prfxReplace))
            {
                string fieldAlias = aliasTable[prfxReplace] as string;
                if (!String.IsNullOrEmpty(fieldAlias))
                    schemaName = schemaName.Replace(prfxReplace, fieldAlias);
            }

            return schemaName;
        }

        /// <summary>
        /// Ищем уже имеющуюся упаковку c идентичными полями, для привязки к товару без ненужного дублирования в матрице
        /// </summary>
        /// <param name="newP"></param>
        /// <param name="packs"></param>
        /// <returns></returns>
        private Packing FindEqPacking(Packing newP, PackingCollection packs)
        {
            // With no candidates there is nothing to match, so a null result makes the caller add
            // the packing as a new one.
            if (packs == null || packs.Count == 0) return null;
            FieldValueCollection newPackValues = newP.Fields;

            foreach (Packing p in packs)
            {
                //Сравниваем все поля, если идентичны - грузим один объект для нескольких самостоятельных packId.
                bool isEqualPacking = true;
                FieldValueCollection a, b;
                // The collection with more field values is walked. Every field in it must exist in
                // the other one and be equal, so a packing with 3 fields never matches one with 2.
                if (newPackValues.Count > p.Fields.Count)
                {
                    a = newPackValues;
                    b = p.Fields;
                }
                else
                {
                    b = newPackValues;
                    a = p.Fields;
                }
                //Начинаем с большего, так чтобы отсутствующие поля либо были пустыми, либо операция заканчивалась fasle
                foreach (FieldValue f in a)
                {
                    FieldValue aField = b.FindByFieldName(f.FieldName);

                    //Ух ты, поле новой упаковки встречается в p!
                    if (aField != null)
                    {
                        // Field equality is decided by FieldValue.Equals; any differing or missing
                        // field ends the comparison for this candidate.
                        if (aField.Equals(f))
                            continue;

                        //В новой упаковке поле с таким именем не совпадает
                        //с полем найденной в этом товаре идентичной упаковки!
                        isEqualPacking = false;
                        break;
                    }
                    isEqualPacking = false;
                    break;
                }
                if (isEqualPacking)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// Returns the id unchanged if it is free, otherwise appends 1 plus the number of ids that
        /// start with it and an underscore; with "box" and "box_1" present, the result is "box_2".
        /// </summary>
        private string GenerateUniquePackingId(string basedOn, PackingCollection packs)
        {
            if (packs.FindById(basedOn) == null)
                return basedOn;
            int count = 0;
            foreach (Packing p in packs)
            {
                if (p.Id.StartsWith(basedOn + "_"))
                    count++;
            }
            return string.Format("{0}_{1}", basedOn, count + 1);
        }

        /// <summary>
        /// Закачать данные о товаре в БД
        /// </summary>
        /// <param name="values">Значения полей для выгрузки в БД</param>
        public void AddProductToUploadArr(object[] values)
        {
            // Finds the product a row belongs to, by the id column or, without one, by marking,
            // barcode, name or packing barcode. Before searching the batch it checks lastProduct,
            // so consecutive rows of one product skip the search. A new product takes its values
            // from the Product.* columns; for a product already found those columns are ignored
            // and only a packing is added. The finally block counts the row even when it throws.
            try
            {
                //Если еще не инициализирован процесс закачки товаров
                if ((product_schema == null) || (uploadProducts == null))
                    throw new Exception(TR.Translate("AZA6dg-87", "Before uploading items directly, you must initialize the upload with the BeginUploadProductsArr function'Start uploading the goods 'array'."));

                // The real length is kept: shorter rows are padded with nulls below, but the field
                // loop stops at this count, so padded columns are never read.
                int f_values = values.Length;

                //Проверяем размерность, а тут уж ничего не поделаешь
                if (f_values < product_schema.Count)
                {
                    object[] new_values = new object[product_schema.Count];
                    values.CopyTo(new_values, 0);
                    values = new_values;
                }
                else if (f_values != product_schema.Count)
                    throw new Exception(string.Format(TR.Translate("AZA6eg-88", "String: {0}. The number of values passed does not match the specified upload scheme."), _summRowsCount + 1));


                Product product = null;
                bool productExists = false;
                string prodId = "";
                string packingId = "";

                if (prodIdIndex == -1)
                {
                    // Blank or missing packing ids default to "шт"; unlike the id-column branch,
                    // this branch never takes the id from Packing.Name.
                    packingId = packIdIndex >= 0 ? Convert.ToString(values[packIdIndex], CultureInfo.InvariantCulture).Trim() : "";
                    if (String.IsNullOrEmpty(packingId))
                        packingId = "шт";

                    //По-умолчанию - ничего не знаем.
                    int idx;
                    //Можно определить по маркингу
                    if ((idx = Schema_Node.IndexOf(product_schema, "Product.Marking")) != -1)
                    {
                        string mark = Convert.ToString(values[idx]);
                        if (lastProduct != null && lastProduct.Marking == mark)
                        {
                            product = lastProduct;
                        }
                        else
                        {
                            ProductCollection prods = uploadProducts.FindByMarking(mark);
                            // Several matches are possible; the first one found in the batch is
                            // used.
                            product = prods.Count == 0 ? null : prods[0];
                        }
                    }
                    //Можно определить по штрих-коду
                    else if ((idx = Schema_Node.IndexOf(product_schema, "Product.Barcode")) != -1)
                    {
                        string barcode = Convert.ToString(values[idx]);
                        if (lastProduct != null && lastProduct.Barcode == barcode)
                        {
                            product = lastProduct;
                        }
                        else
                        {
                            ProductCollection prods = uploadProducts.FindByBarcode(barcode);
                            product = prods.Count == 0 ? null : prods[0];
                        }
                    }
                    //Можно определить по наименованию - крайний случай...
                    else if ((idx = Schema_Node.IndexOf(product_schema, "Product.Name")) != -1)
                    {
                        string name = Convert.ToString(values[idx]);
                        if (lastProduct != null && lastProduct.Name == name)
                        {
                            product = lastProduct;
                        }
                        else
                        {
                            ProductCollection prods = uploadProducts.FindByName(name);
                            product = prods.Count == 0 ? null : prods[0];
                        }
                    }
                    //или через штрих-код упаковки
                    else if ((idx = Schema_Node.IndexOf(product_schema, "Packing.Barcode")) != -1)
                    {
                        string barcode = Convert.ToString(values[idx]);
                        // For the last product only its base packing's barcodes are checked before
                        // the whole batch is searched.
                        if (lastProduct != null && lastProduct.BasePacking.Barcodes.Contains(barcode))
                        {
                            product = lastProduct;
                        }
                        else
                        {
                            PackedProductCollection prods = uploadProducts.FindByPackingBarcode(barcode);
                            // Packing-barcode search returns packed entries, so the owning product
                            // is taken from the first one.
                            product = prods.Count == 0 ? null : prods[0].Product;
                        }
                    }
                }
                else
                {
                    //Извлекаем код продукта, если он не передан, товар привязать не к чему
                    prodId = Convert.ToString(values[prodIdIndex], CultureInfo.InvariantCulture);

                    // Convert.ToString gives an empty string for null, so both null and "" stop
                    // the row; a value of only spaces passes here and trims to empty.
                    if (String.IsNullOrEmpty(prodId))
                        throw new Exception(TR.Translate("AZA6iA-89", "The object code in the string is empty or undefined."));
                    prodId = prodId.Trim();
                    if (packIdIndex >= 0)
                        packingId = Convert.ToString(values[packIdIndex], CultureInfo.InvariantCulture);

                    //Если код упаковки не обнаружен - принимаем за standart шт
                    if (String.IsNullOrEmpty(packingId))
                    {
                        // When no packing id is given, the Packing.Name value is used if that
                        // column exists; a non-string value there becomes null through "as" and
                        // then "" on the next step.
                        packingId = "шт";
                        int n = Schema_Node.IndexOf(product_schema, "Packing.Name");
                        if (n >= 0)
                            packingId = values[n] as string;
                    }
                    packingId = packingId == null ? "" : packingId.Trim();

                    //Ищем продукт в готовой коллекции, если нет - будем создавать с ID 
                    product = (lastProduct != null && lastProduct.Id == prodId) ? lastProduct : uploadProducts.FindById(prodId);
                }

                if (product != null)
                {
                    //Если нашли продукт, просто ссылаемся на него
                    productExists = true;
                }
                else
                {
                    // A new product starts only after the batch is checked: once it holds 1000 or
                    // more packings, each product gets a base packing and the batch is sent, so
                    // one product's packings never span two batches. A product sent earlier is no
                    // longer in uploadProducts, so a later row with its key starts a new Product
                    // object.
                    int packsCount = 0;
                    foreach (Product p in uploadProducts)
                        packsCount += p.Packings.Count;
                    if (packsCount >= 1000)
                    {
                        foreach (Product p in uploadProducts)
                        {
                            if (String.IsNullOrEmpty(p.BasePackingId))
                                if (p.Packings.Count > 0)
                                    p.BasePackingId = p.Packings[0].Id;
                        }
                        AddProductsToUpload(uploadProducts);
                        uploadProducts = new ProductCollection();
                        uploadProducts.ValidateInsertion = false;
                    }

                    //Если не нашли продукт - выгружаем в коллекцию для выгрузки и связываем вновь созданную упаковку с ним 
                    product = new Product();
                    // Without an id column the counter gives "0", "1", …; this id is temporary,
                    // because the step near the end of the method replaces it with a generated
                    // one.
                    if (prodIdIndex == -1)
                    {
                        prodId = autoProductId.ToString();
                        autoProductId += 1;
                    }
                    product.Id = prodId;
                    uploadProducts.Add(product);

                }
                // Recorded so the next row for the same product is matched without a search.
                lastProduct = product;

                Packing packing = new Packing();
                // Each packing starts at one unit, and a mapped column may override that.
                packing.UnitsQuantity = decimal.One;

                //Выгружаем упаковку продукта
                for (int i = 0; i < f_values; i++)
                {
                    if (i != prodIdIndex && i != packIdIndex)
                    {
                        foreach (string field in product_schema[i].Fields)
                        {
                            string s_field = field;

                            switch (s_field)
                            {
                                // Columns with these names are ignored.
                                case "{null}":
                                case "Product.{null}":
                                case "Product.tmp":
                                case "Packing.tmp":
                                    continue;
                            }

                            //Ограничиваем размер текста в значении и добиваем если нужно до длины поля
                            if (FieldSize.Count > 0 && FieldSize.ContainsKey(s_field))
                            {
                                int maxLen = FieldSize[s_field];
                                if (values[i] is string)
                                {
                                    if ((values[i] as string).Length > maxLen)
                                    {
                                        values[i] = (values[i] as string).Substring(0, maxLen);
                                    }
                                    else
                                    {
                                        values[i] = (values[i] as string).PadRight(maxLen);
                                    }
                                }
                            }

                            // The prefix test ignores case, and product fields are written only
                            // when this row created the product.
                            if (s_field.StartsWith("Product.", StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (!productExists)
                                {
                                    // Null, DBNull and "" are skipped, so they never overwrite
                                    // defaults; whitespace strings still pass.
                                    if (values[i] != null && !(values[i] is DBNull) && (!(values[i] is string) || !((values[i] as string) == "")))
                                    {
                                        s_field = s_field.Substring(8);

                                        try
                                        {
                                            product.SetField(s_field, values[i]);
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failing setter is logged and only that field is
                                            // skipped; the rest of the row still loads.
                                            Alnotor.Log.Write(new Exception(string.Format("Строка: {2}. Ошибка заполнения поля товара '{0}' значением '{1}'!", product_schema[i], values[i] == null ? "null" : values[i].ToString(), _summRowsCount + 1), ex));
                                            continue;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Every field not marked Product goes to the packing, with the
                                // same skipping of null, DBNull and "".
                                if (values[i] != null && !(values[i] is DBNull) && (!(values[i] is string) || !((values[i] as string) == ""))) //Считали из базы не NULL, а пустое значение

                                {
                                    if (s_field.StartsWith("Packing.", StringComparison.CurrentCultureIgnoreCase))
                                        s_field = s_field.Substring(8);

                                    try
                                    {
                                        packing.SetField(s_field, values[i]);
                                    }
                                    catch (Exception ex)
                                    {
                                        Alnotor.Log.Write(new Exception(string.Format(TR.Translate("AZA6jQ-90", "String: {2}. Error filling the packing field '{0}' with the value '{1}'!"), product_schema[i], values[i] == null ? "null" : values[i].ToString(), _summRowsCount + 1), ex));
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }

                // A newly created product takes the packing under the id found for this row.
                if (!productExists)
                {
                    packing.Id = packingId;
                    product.Packings.Add(packing);
                }
                else
                {
                    // For an existing product, a packing with the same id is reused first, when an
                    // id column exists; otherwise a packing with equal fields is sought among
                    // those with the same name.
                    Packing existingPacking = null;
                    if (packIdIndex != -1)
                    {
                        //Если для мультиупаковок передается Id упаковки, попробуем найти упаковку с таким Id
                        existingPacking = product.Packings.FindById(packingId);
                        if (existingPacking == null)
                        {
                            //Если не нашли упаковку с таким Id, попробуем найти упаковку с аналогичными полями
                            existingPacking = FindEqPacking(packing, product.Packings.FindByName(packing.Name));
                        }
                    }
                    else
                    {
                        //Если Id упаковки не передается, ищем упаковку с аналогичными полями
                        existingPacking = FindEqPacking(packing, product.Packings.FindByName(packing.Name));
                    }

                    if (existingPacking == null)
                    {
                        //Если упаковка с аналогичными полями не найдена, она будет добавлена в обновляемый товар.
                        packing.Id = GenerateUniquePackingId(packingId, product.Packings);
                        product.Packings.Add(packing);
                    }
                    else
                    {
                        //Если такая, то добавим к ней (если нужно) штрих-коды и будем ссылаться на неё
                        foreach (string barcode in packing.Barcodes)
                        {
                            if (!String.IsNullOrEmpty(barcode) && !existingPacking.Barcodes.Contains(barcode))
                                existingPacking.Barcodes.Add(barcode);
                        }
                        packing = existingPacking;
                    }
                }

                // In id-less mode the id is regenerated on every row. Existing products do not get
                // product fields, so the generated value stays the same across their rows; an id
                // that trimmed to empty is also replaced here.
                if (prodIdIndex == -1 || String.IsNullOrEmpty(product.Id))
                    product.Id = AutoGenerateProductId(product);
                // The first packing attached to a product becomes its base packing.
                if (String.IsNullOrEmpty(product.BasePackingId))
                    product.BasePackingId = packing.Id;
                // A barcode equal to the marking is cleared, which also happens when both are
                // empty.
                if (product.Barcode == product.Marking)
                    product.Barcode = "";
            }
            finally
            {
                _summRowsCount++;
                // The check uses the value before the increment, so the collection runs on the
                // 30002nd row after each reset.
                if (_nAddedRowToProductUploading++ > 30000)
                {
                    _nAddedRowToProductUploading = 0;
                    System.GC.Collect();
                }
            }
        }

        /// <summary>
        /// Gives every remaining product a base packing, sends the last batch and closes the
        /// derived upload. The finally block clears the product state and removes the memory
        /// pressure even if sending fails. It either returns true or throws.
        /// </summary>
        public bool EndUploadProductsArr()
        {
            try
            {
                if (uploadProducts != null)
                {
                    //Добавляем в выгружаемую коллекцию, последний продукт в котором могли остаться еще упаковки
                    if (uploadProducts.Count > 0)
                    {
                        foreach (Product p in uploadProducts)
                        {
                            if (String.IsNullOrEmpty(p.BasePackingId))
                                if (p.Packings.Count > 0)
                                    p.BasePackingId = p.Packings[0].Id;
                        }
                        AddProductsToUpload(uploadProducts);
                    }
                }

                //Завершаем выгрузку товаров
                EndUploadProducts();
                return true;
            }
            finally
            {
                uploadProducts = null;
                allUploadProducts = null;
                product_schema = null;
                System.GC.Collect();
                System.GC.RemoveMemoryPressure(_lMemoryPressure);
            }
        }

        /// <summary>
        /// Builds "P_{hash of name_barcode_marking}_{hash of string field values}", then turns "_-"
        /// into "-"; hashes -5 and 7 give "P-5_7".
        /// </summary>
        internal string AutoGenerateProductId(Product product)
        {
            string key = string.Format("{0}_{1}_{2}", product.Name, product.Barcode, product.Marking);
            string result = string.Format("P_{0}_{1}", key.GetHashCode(), CollectProductFieldValues(product).GetHashCode()).Replace("_-", "-");
            return result;
        }

        /// <summary>
        /// Joins, in field order and with no separator, the values of every field whose FieldInfo
        /// type is "String"; a field that fails is logged and left out.
        /// </summary>
        private string CollectProductFieldValues(Product product)
        {
            FieldValueCollection list = product.Fields;
            StringBuilder result = new StringBuilder(list.Count * 15);

            foreach (FieldValue f in list)
            {
                try
                {
                    FieldInfo fieldInfo = product.GetAssociatedFieldInfo(f.FieldName);
                    if (fieldInfo != null && fieldInfo.FieldType == "String")
                        result.Append((string)f.Value);
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write(String.Format(TR.Translate("AZA6lw-91", "Error processing the '{0}'field"), f.FieldName), ex);
                }
            }
            return result.ToString();
        }

        #endregion

        #region Закрытые методы

        /// <summary>
        /// Транслировать имена полей схемы закачки в воборку схемы выгрузки
        /// </summary>
        /// <param name="schemaName">Имя поля для схемы закачки</param>
        /// <returns>Итоговое имя поля для выгрузки</returns>
        private string TranslateCellsSchemaNames(string schemaName)
        {
            // Cell names take no prefix; when the Cell alias table holds a non-empty name, that
            // name replaces the whole column name.
            if (string.IsNullOrEmpty(schemaName))
                throw new Exception(TR.Translate("AZA6mQ-92", "The field name in the schema of the discharge cells cannot be empty."));

            Hashtable propAliasTable = ReflectionAliases.GetPropertiesTable(typeof(Cell));
            if (propAliasTable.ContainsKey(schemaName))
            {
                string fieldName = propAliasTable[schemaName] as string;
                if (!String.IsNullOrEmpty(fieldName))
                    schemaName = schemaName.Replace(schemaName, fieldName);
            }

            return schemaName;
        }

        /// <summary>
        /// Prepares a cell upload without opening any derived upload; BeginUploadCells is called
        /// per warehouse only when pending cells are sent. Cells are kept per warehouse id, and the
        /// first column named WarehouseId decides the warehouse of each row.
        /// </summary>
        public void BeginUploadCellsArr(string[] schema, bool overwrite)
        {
            try
            {
                var new_schema = new List<string>(schema.Length);
                foreach (string v in schema)
                {
                    new_schema.Add(TranslateCellsSchemaNames(v));
                }
                uploadCellsDict = new Dictionary<string, CellCollection>();
                uploadCellsWarehousesClosed = new List<string>();

                uploadCellsSchema = new_schema;
                uploadCellsWarehouseFieldIndex = -1;
                uploadCellsAddedRows = 0;
                uploadCellsOverwrite = overwrite;

                for (int i = 0; i < new_schema.Count; i++)
                {
                    // The comparison is made after alias translation, so a column whose alias is
                    // WarehouseId also counts.
                    if (new_schema[i] == "WarehouseId")
                    {
                        uploadCellsWarehouseFieldIndex = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed start leaves no schema, so AddCellToUploadArr refuses rows.
                uploadCellsDict = null;
                uploadCellsSchema = null;
                throw ex;
            }
        }

        List<string> uploadCellsSchema;
        /// <summary>
        /// Pending cells keyed by warehouse id; rows without a warehouse column go under the empty
        /// string.
        /// </summary>
        Dictionary<string, CellCollection> uploadCellsDict;
        /// <summary>
        /// Warehouses already opened once in this upload; the overwrite flag only clears a
        /// warehouse the first time it is opened.
        /// </summary>
        List<string> uploadCellsWarehousesClosed;
        int uploadCellsWarehouseFieldIndex;
        /// <summary>
        /// Rows since the last forced collection, counted even for rows that throw.
        /// </summary>
        uint uploadCellsAddedRows;
        bool uploadCellsOverwrite;

        /// <summary>
        /// Закачать данные о месте хранения в БД
        /// </summary>
        /// <param name="values">Значения полей для выгрузки в БД</param>
        public void AddCellToUploadArr(object[] values)
        {
            // Rows may be shorter than the schema but not longer; a column value fills the field
            // at the same schema position.
            try
            {
                //Если еще не инициализирован процесс закачки мест хранения..
                if ((uploadCellsSchema == null) || (uploadCellsDict == null))
                    throw new Exception(TR.Translate("AZA6nA-93", "Before directly uploading positions, you must initialize the upload with the BeginUploadCellsArr function."));

                int f_values = values.Length;

                //Проверяем размерность, а тут уж ничего не поделаешь
                if (f_values > uploadCellsSchema.Count)
                    throw new Exception(TR.Translate("AZA6ng-94", "The number of values passed does not match the specified upload scheme."));

                //Выгружаем упаковку места хранения

                string warehouseId = String.Empty;
                if (uploadCellsWarehouseFieldIndex >= 0)
                {
                    warehouseId = (string)Convertion.Convert(values[uploadCellsWarehouseFieldIndex], typeof(string));
                }
                CellCollection uploadCells;
                // Each warehouse id gets its own collection, created the first time that id
                // appears.
                if (!uploadCellsDict.TryGetValue(warehouseId, out uploadCells))
                {
                    uploadCells = new CellCollection();
                    uploadCellsDict.Add(warehouseId, uploadCells);
                }

                var cell = new Cell();
                for (int i = 0; i < f_values; i++)
                {
                    // The warehouse column only picks the bucket and is not written to the cell.
                    if (uploadCellsWarehouseFieldIndex >= 0 && uploadCellsWarehouseFieldIndex == i)
                        continue;

                    string fieldName = uploadCellsSchema[i];

                    // Null, DBNull and "" are skipped before any padding, so unlike the product
                    // path an empty string is never padded into spaces.
                    if (values[i] != null && !(values[i] is DBNull) && (!(values[i] is string) || !((values[i] as string) == ""))) //Считали из базы не NULL, а пустое значение
                    {
                        //Ограничиваем размер текста в значении и добиваем если нужно до длины поля
                        if (FieldSize.Count > 0 && FieldSize.ContainsKey(fieldName))
                        {
                            int maxLen = FieldSize[fieldName];
                            if (values[i] is string)
                            {
                                if ((values[i] as string).Length > maxLen)
                                {
                                    values[i] = (values[i] as string).Substring(0, maxLen);
                                }
                                else
                                {
                                    values[i] = (values[i] as string).PadRight(maxLen);
                                }
                            }
                        }

                        try
                        {
                            cell.SetField(fieldName, values[i]);
                        }
                        catch (Exception ex)
                        {
                            // A failing setter throws and aborts the row, unlike the product path,
                            // which logs and goes on.
                            throw new Exception(string.Format(TR.Translate("AZA6oA-95", "Error filling in the '{0}' cell field with the '{1}'value!"), uploadCellsSchema[i], values[i] == null ? "null" : values[i].ToString()), ex);
                        }
                    }
                }

                uploadCells.Add(cell);

                // The count covers every warehouse bucket; at 500 or more, all buckets are sent
                // and emptied.
                int cellsCount = 0;
                foreach (var set in uploadCellsDict.Values)
                    cellsCount += set.Count;
                if (cellsCount >= 500)
                    UploadCellsInternal(true);
            }
            finally
            {
                // Because the old value is compared, the collection runs on the 1002nd row after
                // each reset.
                if (uploadCellsAddedRows++ > 1000)
                {
                    uploadCellsAddedRows = 0;
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
            }
        }

        /// <summary>
        /// Sends each bucket; with clean the bucket is emptied afterwards so its cells are not sent
        /// twice, while the dictionary entry stays.
        /// </summary>
        private void UploadCellsInternal(bool clean = false)
        {
            if (uploadCellsDict != null && uploadCellsDict.Count > 0)
            {
                foreach (var set in uploadCellsDict)
                {
                    UploadCellsInternal(set.Key, set.Value);
                    if (clean)
                        set.Value.Clear();
                }
            }
        }

        /// <summary>
        /// Cells without a warehouse id are sent to every warehouse from GetWarehouses, each in its
        /// own Begin, Add, End sequence with the same collection. With overwrite on, the first send
        /// for a warehouse clears it and later sends append. Empty or null collections are ignored.
        /// </summary>
        private void UploadCellsInternal(string warehouseId, CellCollection cells)
        {
            if (cells == null)
                return;
            if (cells.Count == 0)
                return;
            if (warehouseId == String.Empty)
            {
                var allWarehouses = GetWarehouses();
                if (allWarehouses != null)
                {
                    foreach (var wh in allWarehouses)
                    {
                        bool shouldCleanWarehouse = !uploadCellsWarehousesClosed.Contains(wh.Id) && this.uploadCellsOverwrite;
                        BeginUploadCells(wh.Id, shouldCleanWarehouse);
                        AddCellsToUpload(cells);
                        EndUploadCells();
                        if (!uploadCellsWarehousesClosed.Contains(wh.Id))
                            uploadCellsWarehousesClosed.Add(wh.Id);
                    }
                }
            }
            else
            {
                bool shouldCleanWarehouse = !uploadCellsWarehousesClosed.Contains(warehouseId) && this.uploadCellsOverwrite;
                BeginUploadCells(warehouseId, shouldCleanWarehouse);
                AddCellsToUpload(cells);
                EndUploadCells();
                if (!uploadCellsWarehousesClosed.Contains(warehouseId))
                    uploadCellsWarehousesClosed.Add(warehouseId);
            }
        }

        /// <summary>
        /// Завершить выгрузку мест хранения
        /// </summary>
        /// <returns></returns>
        public bool EndUploadCellsArr()
        {
            // Sends the remaining cells without emptying them, then the finally block clears
            // everything even if sending throws; the method either returns true or throws.
            try
            {
                UploadCellsInternal();
            }
            finally
            {
                if (uploadCellsDict != null)
                {
                    foreach (var set in uploadCellsDict.Values)
                        set.Clear();
                    uploadCellsDict.Clear();
                    uploadCellsDict = null;
                }

                uploadCellsWarehousesClosed = null;
                uploadCellsSchema = null;
            }

            return true;
        }

        #endregion

        #region Для обратной совместимости

        /// <summary>
        /// A handler can supply the collection for the next batch by setting Rows and Handled; it
        /// is raised for every batch, not only at the start.
        /// </summary>
        public event EventHandler<TableExchangeEventArgs> UploadingTableBegining;
        /// <summary>
        /// Raised once with the remaining rows, just before the final batch is sent.
        /// </summary>
        public event EventHandler<TableExchangeEventArgs> UploadingTableEnding;
        /// <summary>
        /// A handler can supply the row object to fill by setting Row and Handled.
        /// </summary>
        public event EventHandler<TableExchangeEventArgs> UploadingTableRowAdding;
        /// <summary>
        /// After a row is filled, the Handled value left by the handlers decides whether it is
        /// kept.
        /// </summary>
        public event EventHandler<TableExchangeEventArgs> UploadingTableRowAdded;

        /// <summary>
        /// The handlers' rows are used only when Handled is set; a null result makes
        /// CreateTableForUpload create an empty collection.
        /// </summary>
        private RowCollection OnUploadingTableBegining()
        {
            var ev = UploadingTableBegining;
            if (ev != null)
            {
                var args = new TableExchangeEventArgs();
                ev(this, args);
                if (args.Handled)
                    return args.Rows;
            }
            return null;
        }

        private void OnUploadingTableEnding(RowCollection rows)
        {
            var ev = UploadingTableEnding;
            if (ev != null)
            {
                var args = new TableExchangeEventArgs();
                args.Rows = rows;
                ev(this, args);
            }
        }

        private Row OnUploadingTableRowAdding()
        {
            var ev = UploadingTableRowAdding;
            if (ev != null)
            {
                var args = new TableExchangeEventArgs();
                ev(this, args);
                if (args.Handled)
                    return args.Row;
            }
            return null;
        }

        /// <summary>
        /// With no subscribers every row is kept; with subscribers the row is kept only if Handled
        /// is true after they run.
        /// </summary>
        private bool OnUploadingTableRowAdded(Row row)
        {
            var ev = UploadingTableRowAdded;
            if (ev != null)
            {
                var args = new TableExchangeEventArgs();
                args.Row = row;
                ev(this, args);
                return args.Handled;
            }
            return true;
        }

        /// <summary>
        /// Calls the instance method InternalSetDocumentTable, public or not, on the row's runtime
        /// type by reflection; a table attaches the row and null detaches it, and the return value
        /// is ignored.
        /// </summary>
        private void SetTable(object row, DocumentTable documentTable)
        {
            var methodInfo = row.GetType().InvokeMember(
                "InternalSetDocumentTable",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.NonPublic,
                null,
                row,
                new object[] { documentTable });
        }

        private RowCollection CreateTableForUpload()
        {
            var result = OnUploadingTableBegining();
            if (result == null)
            {
                result = new RowCollection();
            }
            return result;
        }

        #endregion

        #region Закрытые поля

        /// <summary>
        /// Rows since the last forced collection.
        /// </summary>
        uint uploadTableAddedRows;
        /// <summary>
        /// Column names used as is, with no alias translation.
        /// </summary>
        List<string> uploadTableSchema;
        RowCollection uploadTable;
        /// <summary>
        /// Table every pending row is attached to; it carries the name passed to
        /// BeginUploadTableArr.
        /// </summary>
        DocumentTable uploadTableForRows;
        #endregion

        #region Операции со строками таблиц документа

        /// <summary>
        /// Начать выгрузку таблицы документа
        /// </summary>
        /// <param name="schema"></param>
        public void BeginUploadTableArr(string[] schema, string tableName, bool overwrite)
        {
            // The derived table upload is opened before the first batch collection is created, so
            // the Begining handlers run after storage is ready. A failure clears the local state
            // and rethrows.
            try
            {
                var new_schema = new List<string>(schema.Length);
                new_schema.AddRange(schema);

                uploadTableSchema = new_schema;
                uploadTableForRows = new DocumentTable();
                uploadTableForRows.Name = tableName;
                uploadTableAddedRows = 0;

                BeginUploadTable(tableName, overwrite);

                uploadTable = CreateTableForUpload();
            }
            catch (Exception)
            {
                uploadTable = null;
                uploadTableForRows = null;
                uploadTableSchema = null;
                throw;
            }
        }

        /// <summary>
        /// Добавить строку таблицы документа в БД.
        /// </summary>
        /// <param name="values">Значения строки таблицы документа для выгрузки в БД</param>
        public void AddRowToUploadTableArr(object[] values)
        {
            try
            {
                //Если еще не инициализирован процесс закачки экземпляр строки таблицы...
                if ((uploadTableSchema == null) || (uploadTable == null))
                    throw new Exception(TR.Translate("AZA6pw-96", "Before uploading items directly, you must initialize the upload with the BeginUploadTableArr function."));

                // Shorter rows are accepted; each value fills the field at the same schema
                // position.
                if (values.Length > uploadTableSchema.Count)
                    throw new Exception(TR.Translate("AZA6qw-97", "The number of transmitted values is greater than the one set by the upload scheme."));

                var row = OnUploadingTableRowAdding();
                if (row == null)
                {
                    row = new Row();
                }
                // The row is attached to the shared table before its fields are set.
                SetTable(row, uploadTableForRows);

                for (int i = 0; i < values.Length; i++)
                {
                    string s_field = uploadTableSchema[i];

                    // Null, DBNull and "" are skipped, and only non-empty strings are cut or
                    // padded.
                    if (values[i] != null && !(values[i] is DBNull) && (!(values[i] is string) || !((values[i] as string) == ""))) //Считали из базы не NULL, а пустое значение
                    {
                        //Ограничиваем размер текста в значении и добиваем если нужно до длины поля
                        if (FieldSize.Count > 0 && FieldSize.ContainsKey(s_field))
                        {
                            int maxLen = FieldSize[s_field];
                            if (values[i] is string)
                            {
                                if ((values[i] as string).Length > maxLen)
                                {
                                    values[i] = (values[i] as string).Substring(0, maxLen);
                                }
                                else
                                {
                                    values[i] = (values[i] as string).PadRight(maxLen);
                                }
                            }
                        }
                        // There is no catch here, so a failing setter aborts the whole row, though
                        // the row counter still grows.
                        row.SetField(s_field, values[i]);
                    }
                }

                if (OnUploadingTableRowAdded(row))
                {
                    uploadTable.Add(row);
                }

                // After a batch is sent its rows are detached, and a new collection is taken,
                // possibly from the Begining handlers again.
                if (uploadTable.Count >= TableTransactionRowsCount)
                {
                    AddTableRowsToUpload(uploadTable);

                    foreach (var r in uploadTable)
                    {
                        SetTable(r, null);
                    }
                    uploadTable = CreateTableForUpload();
                }
            }
            finally
            {
                // The collection runs on the 1002nd row after each reset.
                if (uploadTableAddedRows++ > 1000)
                {
                    uploadTableAddedRows = 0;
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
            }
        }

        /// <summary>
        /// Завершить выгрузку таблицы документа
        /// </summary>
        /// <returns></returns>
        public bool EndUploadTableArr()
        {
            // Sends the remaining rows and commits with EndUploadTable(false). If anything throws,
            // including that call, EndUploadTable(true) runs before the exception is rethrown. The
            // finally block detaches and drops all pending rows.
            try
            {
                if (uploadTable != null && uploadTable.Count > 0)
                {
                    OnUploadingTableEnding(uploadTable);
                    AddTableRowsToUpload(uploadTable);
                }
                EndUploadTable(false);
            }
            catch
            {
                EndUploadTable(true);
                throw;
            }
            finally
            {
                if (uploadTable != null)
                {
                    foreach (var r in uploadTable)
                    {
                        SetTable(r, null);
                    }
                    uploadTable.Clear();
                    uploadTable = null;
                }
                uploadTableForRows = null;
                uploadTableSchema = null;
            }
            return true;
        }

        /// <summary>
        /// Sends a ready collection in one Begin, Add, End sequence, with no events and no
        /// FieldSize processing.
        /// </summary>
        public void UploadTableData(string tableName, bool overwrite, RowCollection rows)
        {
            bool closed = false;
            bool hasError = false;
            try
            {
                BeginUploadTable(tableName, overwrite);
                // Set only after BeginUploadTable returns, so a start that fails is never paired
                // with EndUploadTable.
                closed = true;
                AddTableRowsToUpload(rows);
            }
            catch
            {
                hasError = true;
                throw;
            }
            finally
            {
                if (closed)
                {
                    // The reset flag is true only when sending the rows threw.
                    EndUploadTable(hasError);
                }
            }
        }
        #endregion

        #region Абстрактные методы

        #region Выгрузка товара

        /// <summary>
        /// Начглать выгрузку товаров в матрицу.
        /// </summary>
        public abstract void BeginUploadProducts(bool anyWay, bool overwriteProducts, bool fullTextSearch);

        /// <summary>
        /// Загрузка коллекции товаров в матрцу. Выгрузка сразу блоком.
        /// </summary>
        /// <param name="products">Коллекция товаров в матрицу</param>
        protected abstract void AddProductsToUpload(ProductCollection products);

        /// <summary>
        /// Закончить выгрузку товаров в матрицу.
        /// </summary>
        protected abstract void EndUploadProducts();

        #endregion

        #region Выгрузка мест хранения

        /// <summary>
        /// Получить список доступных мест хранения
        /// </summary>
        public abstract WarehouseCollection GetWarehouses();
        /// <summary>
        /// The default gives no ids; derived providers may override it.
        /// </summary>
        protected virtual string[] GetWarehousesIds()
        {
            return new string[0];
        }

        /// <summary>
        /// Начать выгрузку мест хранения
        /// </summary>
        /// <param name="warehouseId">Код склада</param>
        /// <param name="overWrite">Признак "очищать перед выгрузкой"</param>
        protected abstract void BeginUploadCells(string warehouseId, bool overWrite);
        /// <summary>
        /// Добавить блок мест хранения для выгрузки
        /// </summary>
        /// <param name="cells">Коллекция ячеек</param>
        protected abstract void AddCellsToUpload(CellCollection cells);

        /// <summary>
        /// Called after each AddCellsToUpload, so every flush of a warehouse is a complete Begin,
        /// Add, End sequence.
        /// </summary>
        protected abstract void EndUploadCells();
        #endregion

        #region Общие поиски

        /// <summary>
        /// Редактирование таблицы
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="overwrite"></param>
        protected abstract void BeginUploadTable(string tableName, bool overwrite);
        /// <summary>
        /// Receives batches of at most TableTransactionRowsCount rows from AddRowToUploadTableArr,
        /// or a whole collection from UploadTableData.
        /// </summary>
        protected abstract void AddTableRowsToUpload(RowCollection rows);
        /// <summary>
        /// Called with true after a failed upload and with false to finish normally.
        /// </summary>
        protected abstract void EndUploadTable(bool reset);

        #endregion

        #region Выгрузка документов и справочников

        /// <summary>
        /// Выгрузить документ.
        /// </summary>
        /// <param name="document"></param>
        public abstract void UploadDocument(Document document);

        /// <summary>
        /// Получить коллекцию типов документов
        /// </summary>
        public abstract DocumentTypeCollection GetDocumentTypes();

        /// <summary>
        /// Получить коллекцию имён таблиц
        /// </summary>
        public abstract DocumentTableInfoCollection GetTableInfos();
        /// <summary>
        /// Получить продукцию из матрицы.
        /// </summary>
        public abstract ProductCollection GetProducts();
        #endregion

        #region Паллеты

        /// <summary>
        /// Reading and writing pallets is left entirely to derived providers.
        /// </summary>
        public abstract PalletCollection GetPallets();
        public abstract void SetPallets(PalletCollection pallet);

        #endregion
        #endregion


    }
}
