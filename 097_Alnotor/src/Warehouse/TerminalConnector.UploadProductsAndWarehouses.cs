/*
 * Sends a product catalogue and warehouse lists either to a storage server or to a handheld
 * terminal, which is reached directly or through an exchange folder. UploadTable reads an external
 * table row by row through InvokeExternalMethod and builds products with packings. It then hands
 * them to WriteProductsAndUnits, which picks the server or terminal route by workWithServer. On
 * the terminal route the products go through ProductsBookAsync (BeginPersist before the rows, then
 * AddProducts and EndPersist) and the files are copied out; on the server route batches go through
 * the async upload state and EndUploadProducts finishes it. The warehouse methods load an
 * Environment, edit its warehouse list and write it back, closing the terminal connection in
 * finally when not on the server.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Threading;
using OpenNETCF.Desktop.Communication;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Common;


namespace Alnotor.Warehouse
{
	/// <summary>
	/// Terminal Connector для взаимодействия с терминалами и складами 
	/// </summary>
	public partial class TerminalConnector : BusinessObject
	{
		#region Выгрузка данных в терминал

		/// <summary>
		/// Выгрузка остатков в терминал
		/// </summary>
		/// <param name="DeviceID">Идентификатор терминала</param>
		/// <param name="UploadTable">Таблица для выгрузки остатков</param>
		/// <param name="DBNumber">Номер выгружаемой базы данных</param>
		/// <returns>true - выгрузка прошла без ошибок, false - выгрузка прошла с ошибками</returns>
		public bool UploadTable(string DeviceID,
								[MarshalAs(UnmanagedType.IDispatch)] Object UploadTable,
								int DBNumber)
		{
		    // The last error is cleared first so a false return always refers to this call's
		    // SetLastError in the catch below.
		    ResetLastError();
			try
			{
				if (!Connected)
				{
					Connect();
				}
                // The license check runs only on the terminal route; the server route skips it.
                if(!workWithServer) CheckLicense();
				// uploadTableFieldToName is filled lazily, once per instance, and the column-name
				// mapping below needs it.
				if (uploadTableFieldToName == null) LoadFieldsTable();
				
				#region Получить количество и имена выгружаемых колонок

				int UploadColumnCount;
				string[] UploadColumnNames;
				// When oneCVersion is "v7" the column names come from an earlier call that set
				// uploadTableColumns, because the table object is not asked for them. Any other
				// value reads them from the table's "Колонки" collection.
				if (oneCVersion == "v7")
				{ // v77
					if (uploadTableColumns == null)
						throw new KnownException("Не установлен список колонок для выгрузки. Необходим вызов 'УстановитьСписокКолонокДляВыгрузки'.");
					UploadColumnCount = uploadTableColumns.Length;
					UploadColumnNames = uploadTableColumns;
				}
				else
				{
					// The columns collection is indexed from 0 here, so UploadColumnNames[i]
					// matches column i of a row read with "Получить" below.
					Object tmp = InvokeExternalMethod(UploadTable, "Колонки");
					UploadColumnCount = Convert.ToInt32(InvokeExternalMethod(tmp, "Количество"));
					UploadColumnNames = new string[UploadColumnCount];
					for (int i = 0; i < UploadColumnCount; i++)
					{
						Object column = InvokeExternalMethod(tmp, "Получить", i);
						string sColName = GetColumnName(column);
						UploadColumnNames[i] = sColName;
					}
				};

				#endregion

				#region Создание коллекций

				// Коллекция товаров, заполняемая данными
				var products = new ProductCollection();
				// existsProducts keeps every product created by this call, while products is
				// replaced after each server batch. A code that reappears after a flush is
				// therefore still found and merged into its earlier product.
				var existsProducts = new ProductCollection();
				// The units instance handed to WriteProductsAndUnits at the end is this fresh,
				// empty one; the units found in rows are added to UnitsBook.Units instead.
				var units = new UnitsBook();

                // Создание единицы хранения "ед." если её не может быть в справочнике Единиц хранения
                Unit newUnit = new Unit();
                // Id "0" is the code that rows with an empty unit cell get below, so such rows
                // resolve to this entry.
                newUnit.Id = "0";
                newUnit.Name = "ед.";
                newUnit.IsWeight = false;
                newUnit.Quantity = 1;
                UnitsBook.Units.Add(newUnit);

                #endregion

                #region Для каждой строки выгружаемой таблицы
                int rows = 0;
                // The row count is read with "Количество" only when oneCVersion is exactly "v8";
                // every other value uses "КоличествоСтрок".
                if (oneCVersion == "v8") // V8
                    rows = Convert.ToInt32(InvokeExternalMethod(UploadTable, "Количество"));
                else // V7
                    rows = Convert.ToInt32(InvokeExternalMethod(UploadTable, "КоличествоСтрок"));

                // This pre-scan finds the first column that maps to GoodsCode. When one exists,
                // rows are grouped into products by that code; otherwise each row becomes its own
                // product.
                bool hasProductCode = false;
                int iProductCode = -1;
                for (int i = 0; i < UploadColumnCount; i++)
                {
                    if (UploadColumnNames[i] == null || UploadColumnNames[i] == string.Empty)
                    {
                        //выбран пустой столбец
                        continue;
                    }

                    // Names are looked up lowercased, first in uploadTableFieldToName and then in
                    // aliasToFieldName. An unmapped name keeps its original case, so it is
                    // compared case-sensitively afterwards. The per-row loop repeats the same
                    // mapping.
                    string sColName1 = UploadColumnNames[i].ToLower();
                    if (uploadTableFieldToName.ContainsKey(sColName1)) sColName1 = (string)uploadTableFieldToName[sColName1];
                    else if (aliasToFieldName.ContainsKey(sColName1)) sColName1 = (string)aliasToFieldName[sColName1];
                    else sColName1 = UploadColumnNames[i];
                    
                    if (sColName1 == "GoodsCode") {
                        // Если есть поле код товара, то будем по этому полю разбивать товар на сырые справочники
                        hasProductCode = true;
                        iProductCode = i;
                        break;
                    }
                }
                // The upload session is opened before any row is read. On the terminal route the
                // persist reads the product schema set just before it, so Environment.Instance
                // must be assigned first.
                if (workWithServer)
                {
                    BeginAsyncUploadProducts();
                }else{
                    // В папку с файлами конфигурации
                    var fulllocalconfigpath = GetConfigFolder();

                    // The book's persist reads the product schema from Environment.Instance: the terminal's configuration
                    Environment.Instance = GetEnvironmentFromDataFolder() ?? GetEnvironmentFromTerminal();
                    // Начать выгрузку на терминал
                    ProductsBookAsync.BeginPersist(fulllocalconfigpath, rewriteProductsBook, useFullTextSearch, false);
                }
				// Each row yields one packing of one product: either a new product or one already
				// met under the same goods code.
				for (int i = 0; i < rows; i++)
				{
                    //Если возник какой-то сбой асинхронного режима выгрузки, то останавливаем выгрузку товаров
                    if (workWithServer && (asyncUploadBreak || asyncUploadException != null))
                    {
                        // A failure in the background upload stops reading rows. A stored
                        // exception is rethrown into the catch below, while a plain break returns
                        // false without SetLastError.
                        if (asyncUploadException != null) throw asyncUploadException;
                        return false;
                    }
                    Object rowInUploadTable = null;
                    // On "v8" the row object is fetched once and its cells are read by 0-based
                    // index. On any other version cells are read from the table with 1-based row
                    // and column numbers.
                    if (oneCVersion == "v8")
                    {
						rowInUploadTable = InvokeExternalMethod(UploadTable, "Получить", i);
					}
                    Product newProduct; 
                    if (!hasProductCode)
                    {
                        // On the server route products are flushed in batches of 1000 before the
                        // next one is added. For example, 2500 code-less rows flush at the 1001st
                        // and 2001st rows, and the last 500 go through WriteProductsAndUnits.
                        if (workWithServer && products.Count >= 1000)
                        {
                            if (!AsyncUploadProducts(products))
                            {
                                if (asyncUploadException != null) throw asyncUploadException;
                                return false;
                            }
                            products = new ProductCollection();
                        }
                        // Создать новый товар
                        newProduct = new Product();
                        // Without a goods code the Id is the 1-based row number, so row 0 becomes
                        // product "1".
                        newProduct.Id = (i + 1).ToString();
                        products.Add(newProduct);
                    }
                    else
                    {
                        Object goodsCode = null;
                        if (oneCVersion == "v8")
                        {
                            goodsCode = InvokeExternalMethod(rowInUploadTable, "Получить", iProductCode);
                        }
                        else
                        {
                            goodsCode = InvokeExternalMethod(UploadTable, "ПолучитьЗначение", i + 1, iProductCode + 1);
                        }

						// A missing or blank goods code aborts the whole upload through the catch,
						// not just this row.
						if (goodsCode == null || goodsCode is DBNull)
							throw new KnownException("Код товара не должен быть пустым!");

                        string sProductCode = goodsCode.ToString();
                        sProductCode = sProductCode.Trim();
                        if (sProductCode == String.Empty)
                        {
                            throw new KnownException("Код товара не должен быть пустым!");
                        }
                        // The current batch is searched first. After that, existsProducts is
                        // searched and the match is re-added to the batch, so a product split by a
                        // flush is sent again with its new packing.
                        newProduct = products.FindById(sProductCode);
                        if (newProduct == null)
                        {
                            newProduct = existsProducts.FindById(sProductCode);
                            if (newProduct != null) products.Add(newProduct);
                        }// найден в хранилище
                        if (newProduct == null)
                        {
                            //иначе создать новый товар
                            if (workWithServer && products.Count >= 1000)
                            {
                                if (!AsyncUploadProducts(products))
                                {
                                    if (asyncUploadException != null) throw asyncUploadException;
                                    return false;
                                }
                                products = new ProductCollection();
                            }
                            newProduct = new Product();
                            newProduct.Id = sProductCode;
                            products.Add(newProduct);
                            existsProducts.Add(newProduct);
                        }
                    }

                    // Per-row packing state: barcode, unit code, multiplier and base flag, plus
                    // extra fields collected into wmsPackingFields for the packing built after the
                    // column loop.
                    string sBarCode = null;
                    string sGoodsUnitCode = null;
                    string marking = null;
                    double UnitQty = 1;
                    bool isBasePacking = false;
                    FieldValueCollection wmsPackingFields = new FieldValueCollection();

                    // Для каждого столбца
                    for (int j = 0; j < UploadColumnCount; j++)
                    {
                        // The goods-code column has already been used as the product Id and is not
                        // stored again as a field.
                        if (hasProductCode && j == iProductCode) continue; //колонка кода товара - пропустить
    					Object column;
						if (oneCVersion == "v8") // V8
						{
							column = InvokeExternalMethod(rowInUploadTable, "Получить", j);
						}
						else // V7
						{
							column = InvokeExternalMethod(UploadTable, "ПолучитьЗначение", i+1, j+1);
						}
						// Empty cells become "" so the parsing branches below can treat them as
						// blank text.
						if (column == null || column is DBNull) column = "";
                        if (UploadColumnNames[j] == null || UploadColumnNames[j] == string.Empty)
                        {
                            //выбран пустой столбец
                            continue;
                        }
					    string sColName = UploadColumnNames[j].ToLower();
					    if (uploadTableFieldToName.ContainsKey(sColName)) sColName = (string)uploadTableFieldToName[sColName];
					    else if (aliasToFieldName.ContainsKey(sColName)) sColName = (string)aliasToFieldName[sColName];
					    else sColName = UploadColumnNames[j];

                        if (sColName == "Name") // Name
						{
							newProduct.Name = column.ToString();
						}
						else if (sColName == "BarCode") // BarCode
						{ 
							sBarCode = column.ToString();
							// The packing barcode is passed through PrepareBarcode. ProductBarCode
							// is normalised the same way but set on the product itself, and only
							// when non-empty.
							sBarCode = PrepareBarcode(sBarCode);
						}
                        else if (sColName == "ProductBarCode") // BarCode of product (not packing)
                        {
                            string bcode = column.ToString();
                            bcode = PrepareBarcode(bcode);
                            if (!string.IsNullOrEmpty(bcode))
                            {
                                newProduct.Barcode = bcode;
                            }
                        }
						else if (sColName == "Unit") // Unit
						{
							// An empty unit cell becomes "0". Units not yet in UnitsBook.Units are
							// added with Quantity 1, named "шт" for "0" and after their code
							// otherwise.
							sGoodsUnitCode = column.ToString();
							if (sGoodsUnitCode == string.Empty) sGoodsUnitCode = "0";
                            //добавить единицу хранения в справочник единиц хранения
                            Unit packingUnit = UnitsBook.Units.FindById(sGoodsUnitCode);
                            if (packingUnit == null)
                            {
                                packingUnit = new Unit();
                                packingUnit.Id = sGoodsUnitCode;
                                if (sGoodsUnitCode == "0") packingUnit.Name = "шт";
                                else packingUnit.Name = sGoodsUnitCode;
                                packingUnit.Quantity = 1;
                                UnitsBook.Units.Add(packingUnit);
                            }
						}
						else if (sColName == "GoodsDescription") // GoodsDescription
						{
                            string value = column.ToString().Trim();
                            if (value != string.Empty)
							{
                                wmsPackingFields["descr"] = value;
                            }
						}
						else if (sColName == "GoodsSeries") // GoodsSeries
						{
                            string value = column.ToString().Trim();
                            if (value != string.Empty)
							{
                                wmsPackingFields["serial"] = value;
							}
						}
						else if (sColName == "Price") // Price
						{
                            double value;
							// A blank Price becomes 0. Other values are converted with the
							// invariant culture (for example "12.5" gives 12.5), and a failed
							// conversion is logged and also gives 0 without stopping the row.
							if (column as string == string.Empty) value = 0; 
							else
							{
								try { value = (double)Convert.ChangeType(column, TypeCode.Double, CultureInfo.InvariantCulture); }
								catch (Exception ex)
								{
									Log.Write("Цена (Price) имеет неверный формат.", ex);
									value = 0;
								};
							}
                            wmsPackingFields["price"] = value;
						}
						else if (sColName == "Quantity") // Quantity
						{
						    double value;
							// Quantity follows the same rules as Price. It is stored as the "qty"
							// field, which the packing comparison below ignores.
							if (column as string == string.Empty) value = 0; 
							else
							{
								try { value = (double)Convert.ChangeType(column, TypeCode.Double, CultureInfo.InvariantCulture); }
								catch (Exception ex)
								{
									Log.Write("Количество (Quantity) имеет неверный формат.", ex);
									value = 0;
								};
							}
                            wmsPackingFields["qty"] = value;
						} else if(sColName == "Marking") {
                            marking = column.ToString().Trim();
                            newProduct.Marking = marking;
                        }
						else if (sColName == "UnitsQuantity")
						{
						    double value;
							// UnitsQuantity defaults to 1 when blank or unparsable. A value of 0
							// is turned into 1 when the packing is created.
							if (column as string == string.Empty) value = 1;
							else
							{
								try { value = (double)Convert.ChangeType(column, TypeCode.Double, CultureInfo.InvariantCulture); }
								catch (Exception ex)
								{
									Log.Write("Количество упаковок (UnitsQuantity) имеет неверный формат.", ex);
									value = 1;
								};
							}
						    UnitQty = value;
						} else if (sColName == "QtyPol") {
                            int iFlagPacking = 0;
                            try { iFlagPacking = (int)Convert.ChangeType(column, TypeCode.Int32, CultureInfo.InvariantCulture); }
                            catch (Exception ex) {
                                Log.Write("Поле QtyPol имеет неверный формат.", ex);
                                iFlagPacking = 0;
                            }
                            // Only a flag of exactly 1 adds a quantity policy. The packing id
                            // added is the unit code read from a Unit column earlier in this row,
                            // and "шт" if that column comes later or is empty or "0".
                            if (iFlagPacking == 1) {
                                // The policy is created once per product with Id "1" and is reused
                                // by later rows of the same product, each adding its own packing
                                // id.
                                if (newProduct.QuantityPolicy == null) {
                                    newProduct.QuantityPolicy = new QuantityPolicy();
                                    newProduct.QuantityPolicy.Id = "1";
                                    newProduct.QuantityPolicy.Multiline = false;
                                }
                                if (string.IsNullOrEmpty(sGoodsUnitCode)||sGoodsUnitCode=="0") newProduct.QuantityPolicy.PackingIds.Add("шт"); else newProduct.QuantityPolicy.PackingIds.Add(sGoodsUnitCode);
                            }
                        }
						else if (sColName == "BaseUnit")
                        {
                            int iFlagPacking = 0;
                            try { iFlagPacking = (int)Convert.ChangeType(column, TypeCode.Int32, CultureInfo.InvariantCulture); }
                            catch (Exception ex) {
                                Log.Write("Поле ФлагБазовойЕдиницы имеет неверный формат.", ex);
                                iFlagPacking = 0;
                            }
                            // Any positive flag marks this row's packing as the base one; a value
                            // that does not convert counts as 0.
                            if (iFlagPacking > 0) isBasePacking = true;
                        } else {
                            // Unmapped columns: strings are trimmed and blanks skipped. A
                            // "product_" prefix (8 characters, removed by Substring) sends the
                            // value to the product; all other values become packing fields.
                            if (column is string) {
                                column = (column as string).Trim();
                                if (column as string == String.Empty) {
                                    continue;
                                }
                            }
                            if (sColName.StartsWith("product_")) {
                                ((Expandable)newProduct).SetField(sColName.Substring(8), column);
                            } else
                                wmsPackingFields[sColName] = column;

                        }
					}
                    // An empty or "0" unit code becomes "шт" for naming and id-ing the packing,
                    // matching the id the QtyPol branch uses.
                    if (string.IsNullOrEmpty(sGoodsUnitCode)||sGoodsUnitCode=="0") sGoodsUnitCode = "шт";
                    Packing newPacking = null;
                    PackingCollection foundPackings = newProduct.Packings.FindByName(sGoodsUnitCode);
                    // A row may repeat a packing already built from an earlier row. If one with
                    // the same name has equal field values, it is reused and only gains a barcode.
                    if (foundPackings.Count > 0) {
                        //если есть упаковки с такими реквизитами, то проверить их, и если все поля упаковки совпадают с полями того, что уже заполнили, то не создавать новые упаковки
                        foreach (Packing pack in foundPackings) {
                            bool found = true;
                            FieldValueCollection rev1;
                            FieldValueCollection rev2;
                            // The larger field set is walked and every one of its fields, except
                            // "qty", must exist in the smaller set with an equal value. For
                            // example, {descr=A, price=5} against {descr=A} fails because "price"
                            // is missing, while {descr=A, qty=3} against {descr=A} matches.
                            if (wmsPackingFields.Count > pack.Fields.Count) {
                                rev1 = wmsPackingFields;
                                rev2 = pack.Fields;
                            } else {
                                rev2 = wmsPackingFields;
                                rev1 = pack.Fields;
                            }
                            foreach (FieldValue fp1 in rev1) {
                                //волшебное поле qty не хранится в таблице упаковки товара, а служит для формирования документов, так что пропустить
                                if (fp1.FieldName == "qty") continue;
                                FieldValue fp2 = rev2.FindByFieldName(fp1.FieldName);
                                if (fp2 != null) {
                                    if (!fp2.Equals(fp1)) {
                                        found = false;
                                        break;
                                    }
                                }else{
                                    found = false;
                                    break;
                                }
                            }
                            if (found) {
                                newPacking = pack;
                                // On a reused packing, price and qty are copied from the row only
                                // when the packing lacks them, so the first row's values win.
                                if (!newPacking.Fields.ContainsField("price")) {
                                    if (wmsPackingFields.ContainsField("price")) newPacking.Fields["price"] = wmsPackingFields["price"];
                                }
                                if (!newPacking.Fields.ContainsField("qty")) {
                                    if (wmsPackingFields.ContainsField("qty")) newPacking.Fields["qty"] = wmsPackingFields["qty"];
                                }
                                break;
                            }
                        }
                    }
                    // No equal packing was found, so a new one is created with an id unique within
                    // the product.
                    if (newPacking == null) {
                        newPacking = new Packing();
                        // Формируем и выделяем уникальный идентификатор упаковки, если код упаковки повторяется
                        if (newProduct.Packings.Count == 0) newPacking.Id = sGoodsUnitCode;
                        else {
                            // The id is the unit code if that id is free. Otherwise a suffix
                            // counts the ids already starting with code + "_". For example, with
                            // "шт" and "шт_1" taken the new id is "шт_2".
                            if (newProduct.Packings.FindById(sGoodsUnitCode, true) == null) newPacking.Id = sGoodsUnitCode;
                            else {
                                int cnt = 0;
                                foreach (Packing pack in newProduct.Packings) if (pack.Id.StartsWith(sGoodsUnitCode + "_")) cnt++;
                                newPacking.Id = sGoodsUnitCode + "_" + (cnt + 1).ToString();
                            };
                        }
                        newPacking.Name = sGoodsUnitCode;
                        newPacking.UnitsQuantity = UnitQty == 0 ? 1 : (decimal)UnitQty;
                        newProduct.Packings.Add(newPacking);
                        // The first packing flagged by BaseUnit becomes the base one, and later
                        // flags for the same product are ignored.
                        if (isBasePacking && string.IsNullOrEmpty(newProduct.BasePackingId)) newProduct.BasePackingId = newPacking.Id;
                        //заполнить заранее сохраненные поля других свойств упаковки
                        foreach (FieldValue fp in wmsPackingFields) {
                            newPacking.Fields.Add(fp);
                        }
                    }
                    // Barcodes of one packing are kept as a '|'-separated list. Here found means
                    // the code is not yet in it. For example, "111|222" plus "333" gives
                    // "111|222|333", while "222" or an empty code leaves it unchanged.
                    if (string.IsNullOrEmpty(newPacking.Barcode)) newPacking.Barcode = sBarCode;
                    else {
                        if (!string.IsNullOrEmpty(newPacking.Barcode)) {
                            string[] codes = newPacking.Barcode.Split('|');
                            bool found = true;
                            foreach (string tocheck in codes) {
                                if (tocheck == sBarCode) {
                                    found = false;
                                    break;
                                }
                            }
                            if (found && !string.IsNullOrEmpty(sBarCode)) newPacking.Barcode += "|" + sBarCode;
                        }
                    }
                }
            	// On the terminal route a product without a flagged base packing takes its first
            	// packing. The server route leaves BasePackingId empty.
            	if(!workWithServer) {
	                //Если базовая упаковка товара не выставлена, то взять первую упаковку
	                foreach (Product prod in products) {
	                    if (string.IsNullOrEmpty(prod.BasePackingId)) {
	                        if (prod.Packings.Count > 0) prod.BasePackingId = prod.Packings[0].Id;
	                    }
	                }
				}
                // This writes the last, possibly partial, batch and completes the session opened
                // before the row loop.
                WriteProductsAndUnits(products, units);
				#endregion
			}
			catch (Exception ex)
			{
				// The connection is closed here and again in finally.
				if (!workWithServer)
					CloseTerminalConnection();
				SetLastError("Ошибка при выгрузке данных на терминал. ", ex, true);
				return false;
			}
			finally
			{
                if (!workWithServer)
                    CloseTerminalConnection();
			}
			return true;
		}

        /// <summary>
		/// Выгрузка в терминал коллекций товаров и единиц хранения
		/// </summary>
		/// <param name="products">Коллекция товаров для выгрузки</param>
		/// <param name="units">Коллекция единиц хранения для выгрузки</param>
		public bool UploadProductsAndUnits(ProductsBook products, UnitsBook units)
		{
			// Unlike the other upload methods, this one rethrows instead of returning false, after
			// storing the exception in lastException, and it does not reset or set the last error.
			try
			{
				if (!Connected)
				{
				    Connect();
				}
                // The collection written is ProductsBook.Products, and units replaces the local
                // units file when not null.
                WriteProductsAndUnits(ProductsBook.Products, units);
                return true;
			}
            catch (Exception ex)
            {
                this.lastException = ex;
                throw;
            }
			finally
			{
				if(!workWithServer) CloseTerminalConnection();
			}
		}

        /// <summary>
        /// Выгрузка сформированного справочника товаров на ТСД
        /// </summary>
        /// <remarks>ФАЙЛЫ КОНФИГУРАЦИИ НЕ ВЫГРУЖАЮТСЯ (environment, classificators, pallets)!</remarks>
        public bool UploadExistedProducts()
        {
            // This re-sends catalogue files built by an earlier terminal upload, without
            // rebuilding them. Only the direct terminal connection is supported.
            try
            {
                ResetLastError();

                if (UseExchangeFolder) throw new Exception("Для работы с папкой обмена повторная выгрузка справочника не поддерживается!");
                if (workWithServer) throw new Exception("Для работы с сервером повторная выгрузка справочника не поддерживается!");

                // Папка, в которой находится файл продуктов
                var fullLocalConfigPath = GetConfigFolder();

                string TerminalPath, folderconfig;

                string remoteAppPath=null;

                // ConnectWithTerminal is used here rather than Connect, because the server and
                // exchange-folder modes have already been rejected.
                if (!Connected) ConnectWithTerminal();
                
                remoteAppPath = GetRemoteAppPath(terminal);                
                TerminalPath = GetTerminalDocumentsFolder(remoteAppPath);

                // Configuration files go to the application's "Configuration" folder on the
                // device, or to the documents folder when that folder does not exist.
                folderconfig = Path.Combine(remoteAppPath, "Configuration");
                if (!terminal.DeviceDirectoryExists(folderconfig)) folderconfig = TerminalPath;

                bool terminalpathcheck = terminal.DeviceDirectoryExists(TerminalPath);

                if (!terminalpathcheck){
		            terminal.CreateDeviceDirectory(TerminalPath);
                }

                var confpath = GetBaseConfigFolder();
                //файл environment
                var filename = Path.Combine(confpath, "Alnotor.Warehouse.Environment.xml");
                // The environment, classificators and pallets files are each copied only when
                // present locally, and their absence is not an error.
                if (File.Exists(filename)) UploadFile(filename, Path.Combine(folderconfig, "Alnotor.Warehouse.Environment.xml"));

                //файл классификаторов характеристик
                var filename1 = Path.Combine(confpath, "Alnotor.Warehouse.ClassificatorsBook.xml");
                if (File.Exists(filename1)) UploadFile(filename1, Path.Combine(folderconfig, "Alnotor.Warehouse.ClassificatorsBook.xml"));

                //файл указателей на штабеля
                var filename2 = Path.Combine(confpath, "Alnotor.Warehouse.PalletsBook.xml");
                if (File.Exists(filename2)) UploadFile(filename2, Path.Combine(folderconfig, "Alnotor.Warehouse.PalletsBook.xml"));
                //если существуют файлы Продуктов и их индекса, то выгружаем и продукты и индекс
                if (!File.Exists(Path.Combine(fullLocalConfigPath, "Alnotor.Warehouse.ProductsBook.xml"))
                    || !File.Exists(Path.Combine(fullLocalConfigPath, "productsIndex.txt"))
                    || !File.Exists(Path.Combine(fullLocalConfigPath, "products.ver"))
                    || !File.Exists(Path.Combine(fullLocalConfigPath, "products.trie"))
                    || !File.Exists(Path.Combine(fullLocalConfigPath, "products.trie.1"))
                    || !File.Exists(Path.Combine(fullLocalConfigPath, "products.trie.2"))
                    || !File.Exists(Path.Combine(fullLocalConfigPath, "products.trie.3"))
                    || !File.Exists(Path.Combine(fullLocalConfigPath, "update.txt"))
                ) throw new Exception("Не все файлы в наличии для повторной выгрузки");

                UploadFile(Path.Combine(fullLocalConfigPath, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(TerminalPath, "Alnotor.Warehouse.ProductsBook.xml"));
                UploadFile(Path.Combine(fullLocalConfigPath, "productsIndex.txt"), Path.Combine(TerminalPath, "productsIndex.txt"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.ver"), Path.Combine(TerminalPath, "products.ver"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.trie"), Path.Combine(TerminalPath, "products.trie"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.trie.1"), Path.Combine(TerminalPath, "products.trie.1"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.trie.2"), Path.Combine(TerminalPath, "products.trie.2"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.trie.3"), Path.Combine(TerminalPath, "products.trie.3")); 
                UploadFile(Path.Combine(fullLocalConfigPath, "update.txt"), Path.Combine(TerminalPath, "update.txt"));

                // A failure to start the client after copying is ignored, so the method still
                // returns true.
                try
                {
                    RunClient(remoteAppPath);
                }
				catch {}

                return true;
            }
            catch (Exception ex)
            {
				SetLastError("Ошибка при повторной выгрузке сформированного справочника на терминал. ", ex, true);
                return false;
            }
            finally
            {
                // The connection is closed on every exit, success or failure.
                CloseTerminalConnection();
            }
        }

		#endregion

		#region Получить список складов

		/// <summary>
		/// Метод, получающий список складов
		/// </summary>
		/// <returns>Список складов с сервера или терминала</returns>
		public WarehouseCollection GetWarehouses()
		{
			//сброс информации о последней ошибке
			ResetLastError();
			
			// The result is null only on failure. Success with no environment or no warehouses
			// gives an empty collection, so callers can tell the two apart.
			WarehouseCollection res = null;
			try
			{
				if (!Connected)
				{
                    Connect();
				}
				Environment env = null;
				// On the terminal route the local data folder is tried first, and the terminal is
				// read only when nothing is found there.
				if (workWithServer) env = storageConnector.GetEnvironment();
				else {
				    // В папке с файлами конфигурации
                    env = GetEnvironmentFromDataFolder();
					// Получить файл конфигурации с терминала
					if(env==null) env = GetEnvironmentFromTerminal();
				}
				if (env != null)
					res = env.Warehouses;
				if (res == null) res = new WarehouseCollection();
			}
			catch (Exception ex)
			{
                // The connection is closed whatever the mode in this catch; finally closes it only
                // when not working with the server.
                CloseTerminalConnection();
				SetLastError("Ошибка при получении списка складов. ", ex, true);
				return null;
			}
			finally
			{
                if (!workWithServer) CloseTerminalConnection();
			}
			return res;
		}

		#endregion Получить список складов

		#region Выгрузка складов на терминал

		/// <summary>
		/// Выгрузка склада (Storageplace) на терминал
		/// </summary>
		/// <param name="warehouse"></param>
		/// <returns></returns>
		public bool UploadWarehouse(Warehouse warehouse)
		{
		    ResetLastError();
			try
			{
				if (!Connected)
				{
					Connect();
				}

				// Adds a warehouse or replaces the one with the same Id, keeping its place in the
				// list, and then writes the environment or warehouse list back.
				WarehouseCollection wsp_c = null;
                Environment env = null;
                if (workWithServer) env = storageConnector.GetEnvironment(); else {
                    // В папке с файлами конфигурации
                    env = GetEnvironmentFromDataFolder();
                    // Получить файл конфигурации с терминала
                    if(env==null)env = GetEnvironmentFromTerminal();
                }
                if (env!=null) wsp_c = env.Warehouses;
                else throw new KnownException("Не удалось загрузить объект конфигурации Alnotor.Warehouse.Environment.");
                var oldStockplace = wsp_c.FindById(warehouse.Id);
                //если уже есть такой то переопределим
                if (oldStockplace != null) {
                    // Replacement keeps position. The old entry is removed, the new one is
                    // appended and then moved back to the old index. For example, A,B,C with B
                    // replaced becomes A,C,B' and then A,B',C.
                    int oldIndex = wsp_c.IndexOf(oldStockplace);
                    wsp_c.Remove(oldStockplace);
                    int newIndex = wsp_c.Add(warehouse);
                    wsp_c.ChangeItemIndex(newIndex, oldIndex);
                    //если работаем не с сервером, то заменим склад и у пользователей
                    if (!workWithServer) {
                        // On the terminal route each user's warehouse list is updated the same
                        // way, so users see the new object in its old position. Users without that
                        // Id are left alone.
                        foreach (User user in env.Users) {
                            WarehouseCollection userWarehouses = user.GetWarehouses(); // the model's users keep warehouse ids
                            Warehouse oldWarehouse = userWarehouses.FindById(warehouse.Id);
                            if (oldWarehouse != null) {
                                oldIndex = userWarehouses.IndexOf(oldWarehouse);
                                userWarehouses.Remove(oldWarehouse);
                                newIndex = userWarehouses.Add(warehouse);
                                userWarehouses.ChangeItemIndex(newIndex, oldIndex);
                            }
                        }
                    }
                }
                else wsp_c.Add(warehouse);
                // The server receives the whole warehouse list, while the terminal receives the
                // whole environment.
                if (workWithServer) storageConnector.SetWarehouses(wsp_c);
                else SetEnvironmentToTerminal(env);
                
			}
			catch (Exception ex)
			{
				if (!workWithServer) CloseTerminalConnection();
				SetLastError("Ошибка при выгрузке склада на терминал. ", ex, true);
				return false;
			}
			finally
			{
                if (!workWithServer) CloseTerminalConnection();
			}
			return true;
		}

		/// <summary>
		/// Выгрузка всех складов (Warehouse) на терминал
		/// </summary>
		/// <param name="warehouses"></param>
		/// <returns></returns>
		public bool UploadWarehouses(WarehouseCollection warehouses)
		{
		    // Replaces the entire warehouse list; unlike UploadWarehouse, user warehouse lists are
		    // not touched.
		    ResetLastError();
			try
			{
				if (!Connected)
				{
					Connect();
				}
                if (workWithServer) storageConnector.SetWarehouses(warehouses);
                else {
                    // В папке с файлами конфигурации
                    Environment env = GetEnvironmentFromDataFolder();
                    // Получить файл конфигурации с терминала
                    if(env==null) env = GetEnvironmentFromTerminal();
                    if (env == null)
                        throw new KnownException("Не удалось загрузить объект конфигурации Alnotor.Warehouse.Environment.");
                    // The existing list is cleared and refilled in the order given, so warehouses
                    // missing from the argument are dropped.
                    env.Warehouses.Clear();
                    foreach (Warehouse wsp in warehouses)
                        env.Warehouses.Add(wsp);
                    // Выгрузка файлов Environment на терминал
                    SetEnvironmentToTerminal(env);

                }
			}
			catch (Exception ex)
			{
				if (!workWithServer) CloseTerminalConnection();
				SetLastError("Ошибка при выгрузке складов на терминал. ", ex, true);
				return false;
			}
			finally
			{
                if (!workWithServer) CloseTerminalConnection();
			}
			return true;
		}
		#endregion

        /// <summary>
        /// Hidden from COM. This finishes a product upload session and sends the products on the
        /// server or terminal route according to workWithServer.
        /// </summary>
        [ComVisible(false)]
        public void WriteProductsAndUnits(ProductCollection products, UnitsBook units)
        {
            if (this.workWithServer)
                WriteProductsAndUnitsToServer(products, units);
            else
                WriteProductsAndUnitsToTerminal(products, units);
        }

        //операция выгрузки продуктов на сервер
        private void WriteProductsAndUnitsToServer(ProductCollection products, UnitsBook units)
        {
            // Background batch uploads must finish before the final batch. The list of running
            // uploads is polled every 500 ms, and the wait stops early on a break or a stored
            // exception.
            while (uploadThreads.Count > 0)
            {
                Thread.Sleep(500);
                if (asyncUploadBreak || asyncUploadException != null)
                {
                    if (asyncUploadException != null)
                        throw asyncUploadException;
                    return;
                }
            }

            // The final batch and the session end run under asyncUploadLock, so EndUploadProducts
            // is called only after every batch has been handed over.
            lock (asyncUploadLock)
            {
                if (products != null && products.Count > 0)
                    intAsyncUploadProducts(products);

                // State is checked again after the last batch: a stored exception is rethrown and
                // a break returns without ending the upload on the server.
                if (asyncUploadBreak || asyncUploadException != null)
                {
                    if (asyncUploadException != null)
                        throw asyncUploadException;
                    return;
                }

                storageConnector.EndUploadProducts();
            }
        }

        //операция выгрузки продуктов в терминал
        private void WriteProductsAndUnitsToTerminal(ProductCollection newProducts, UnitsBook units)
        {
            // Папка с файлами конфигурации
            string fullLocalConfigPath = GetConfigFolder();

            string TerminalPath;
            string configTerminalPath=null;

            string remoteAppPath = null;
            //путь к папкам конфигурации
            if (!UseExchangeFolder)
            {
                remoteAppPath = GetRemoteAppPath(terminal);
                TerminalPath = GetTerminalDocumentsFolder(remoteAppPath);
                configTerminalPath = Path.Combine(remoteAppPath, "Configuration");
                if (!terminal.DeviceDirectoryExists(configTerminalPath)) configTerminalPath = TerminalPath;
                bool terminalpathcheck = terminal.DeviceDirectoryExists(TerminalPath);
                if (!terminalpathcheck)
                {
                    terminal.CreateDeviceDirectory(TerminalPath);
                }
            }
            else
            {
                TerminalPath = exchangeFolder;
                configTerminalPath = exchangeFolder;
                if (!Directory.Exists(TerminalPath)) Directory.CreateDirectory(TerminalPath);
            }

            //если задано обновление единиц хранения, то перезапишем файл единиц упаковки
            if (units != null)
            {
                // A non-null units book is saved to the local config folder only. That file is not
                // in the set of product files copied below.
                var xml_units = SaveObjectToString(units);

                var unitsfilename = Path.Combine(fullLocalConfigPath, "Alnotor.Warehouse.UnitsBook.xml");
                SaveXmlContent(unitsfilename, xml_units);
            }
            //перезапишем файлы товаров
            //Добавление товаров
            ProductsBookAsync.AddProducts(newProducts);
            //Перезагрузить файлы с терминала, если не указано их перезаписывать с нуля
            if (!rewriteProductsBook) LoadProducts(true, true);
            //Конец выгрузки
            ProductsBookAsync.EndPersist(rewriteProductsBook, useFullTextSearch);

            // The field is rebuilt from the persisted result so later local lookups see the merged
            // catalog with its version (EndPersist has put the written products into ProductsBook.Products).
            products = new ProductsBook();
            // The rebuilt book takes the version produced by the persist and is pointed at the
            // local catalogue and trie files just written.
            ProductsBook.Version = ProductsBookAsync.Version;
            string file = Path.Combine(fullLocalConfigPath, "Alnotor.Warehouse.ProductsBook.xml");
            ProductsBook.SetLocalProducts(file, Path.Combine(fullLocalConfigPath, "products.trie"));

            //установка локального справочника товаров
            ProductsBook.SetLocalProducts(ProductsBook.Products);

            string configpath = GetBaseConfigFolder();
            //файл environment
            var filename = Path.Combine(configpath, "Alnotor.Warehouse.Environment.xml");
            // These three configuration files are copied only when they exist in the base config
            // folder.
            if (File.Exists(filename))
                UploadFile(filename, Path.Combine(configTerminalPath, "Alnotor.Warehouse.Environment.xml"));

            

            //файл классификаторов характеристик
            var filename1 = Path.Combine(configpath, "Alnotor.Warehouse.ClassificatorsBook.xml");
            if (File.Exists(filename1))
                UploadFile(filename1, Path.Combine(configTerminalPath, "Alnotor.Warehouse.ClassificatorsBook.xml"));

            //файл указателей на штабеля
            var filename2 = Path.Combine(configpath, "Alnotor.Warehouse.PalletsBook.xml");
            if (File.Exists(filename2))
                UploadFile(filename2, Path.Combine(configTerminalPath, "Alnotor.Warehouse.PalletsBook.xml"));

            //Если работаем по папке обмена
            if (UseExchangeFolder)
            {
                //упакуем данные в архив
                PackProductsToZip(fullLocalConfigPath, exchangeFolder);

                // The archive is always written. For a local exchange folder the loose catalogue
                // files are copied as well, while products.ver is copied in both cases, after the
                // archive.
                bool isNetworkPath = PathIsNetworkPath(exchangeFolder);
                if (!isNetworkPath)
                {
                    TryCopyFile(Path.Combine(fullLocalConfigPath, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(exchangeFolder, "Alnotor.Warehouse.ProductsBook.xml"));
                    TryCopyFile(Path.Combine(fullLocalConfigPath, "productsIndex.txt"), Path.Combine(exchangeFolder, "productsIndex.txt"));
                    TryCopyFile(Path.Combine(fullLocalConfigPath, "products.trie"), Path.Combine(exchangeFolder, "products.trie"));
                    TryCopyFile(Path.Combine(fullLocalConfigPath, "products.trie.1"), Path.Combine(exchangeFolder, "products.trie.1"));
                    TryCopyFile(Path.Combine(fullLocalConfigPath, "products.trie.2"), Path.Combine(exchangeFolder, "products.trie.2"));
                    TryCopyFile(Path.Combine(fullLocalConfigPath, "products.trie.3"), Path.Combine(exchangeFolder, "products.trie.3"));
                }
                TryCopyFile(Path.Combine(fullLocalConfigPath, "products.ver"), Path.Combine(exchangeFolder, "products.ver")); 
            }
            else
            {
                // Выгрузить на терминал файлы справочника продуктов
                UploadFile(Path.Combine(fullLocalConfigPath, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(TerminalPath, "Alnotor.Warehouse.ProductsBook.xml"));
                // A direct terminal gets the same seven catalogue files as the archive holds,
                // uploaded one by one.
                UploadFile(Path.Combine(fullLocalConfigPath, "productsIndex.txt"), Path.Combine(TerminalPath, "productsIndex.txt"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.ver"), Path.Combine(TerminalPath, "products.ver"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.trie"), Path.Combine(TerminalPath, "products.trie"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.trie.1"), Path.Combine(TerminalPath, "products.trie.1"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.trie.2"), Path.Combine(TerminalPath, "products.trie.2"));
                UploadFile(Path.Combine(fullLocalConfigPath, "products.trie.3"), Path.Combine(TerminalPath, "products.trie.3")); 
            }

            // The update file is written after the catalogue files, to the device documents folder
            // or to the exchange folder.
            WriteUpdateFile(fullLocalConfigPath, TerminalPath);
            if (!UseExchangeFolder)
            {
                // Only a directly connected terminal has a client to start, and a failure to start
                // it does not fail the upload.
                try
                {
                    RunClient(remoteAppPath);
                }
                catch {}
            }
        }

        /// <summary>
        /// Zips the seven catalogue files from the config folder without subfolders. The filter is
        /// FastZip's semicolon-separated list of name patterns.
        /// </summary>
        private void PackProductsToZip(string from, string to)
        {
            var isNetworkPath = PathIsNetworkPath(to);
            if (!isNetworkPath)
            {
                // For a local target the archive is created directly in the target folder.
                var zipfile = Path.Combine(to, "ProductsBook.zip");
                FastZip fz = new FastZip();
                fz.CreateZip(zipfile, from, false, "Alnotor.Warehouse.ProductsBook.xml;productsIndex.txt;products.trie;products.trie.1;products.trie.2;products.trie.3;products.ver");
            }else {
                // For a network target the archive is built in the source folder and then copied
                // over, leaving a copy of ProductsBook.zip beside the source files.
                var zipfile = Path.Combine(from, "ProductsBook.zip");
                var fz = new FastZip();
                fz.CreateZip(zipfile, from, false, "Alnotor.Warehouse.ProductsBook.xml;productsIndex.txt;products.trie;products.trie.1;products.trie.2;products.trie.3;products.ver");
                TryCopyFile(zipfile, Path.Combine(to, "ProductsBook.zip"));

            }
        }

        /// <summary>
        /// Copies ProductsBook.zip to the local folder and extracts it there. Existing files are
        /// always overwritten and file times are restored from the archive.
        /// </summary>
        private void UnpackProductsFromZip(string from, string to)
        {
            //чтобы работало на сетевых папках - сначала скопируем архив к нам
            TryCopyFile(Path.Combine(from, "ProductsBook.zip"), Path.Combine(to, "ProductsBook.zip"));
            var fz = new FastZip();
            fz.ExtractZip(Path.Combine(to, "ProductsBook.zip"), to, FastZip.Overwrite.Always, null, "", "", true);
        }
    }
}
