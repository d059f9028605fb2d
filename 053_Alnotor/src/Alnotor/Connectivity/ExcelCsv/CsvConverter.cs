/*
 * Reads text files in code page 1251 into the warehouse reference books (storage cells, pallets,
 * products, units) and into documents, and writes documents back out as separated text driven by
 * template files. Each reader treats the first non-empty parsed line as a header, maps its fields
 * to roles through Common.CheckName, and turns later lines into objects; an optional upload
 * template with the same name restricts which header names are allowed. When checkLine is set, a
 * control line whose first field equals it must appear, and its second field must equal that
 * line's own 1-based position in the file. Readers stop at the control line, and the document
 * writer appends one. Document import and export split files into sections at "#" lines holding a
 * {path} and read or write values through Session.ActiveSession template paths, so the session's
 * "Document" and "Item" values are set before any path is evaluated.
 */
using System;
using System.IO;
using Alnotor.Warehouse;
using Alnotor.Connectivity;
using Alnotor.Data;
using Alnotor.ZalvaVik;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using Session = Alnotor.Data.Session;
using StringCollection = System.Collections.Specialized.StringCollection;


namespace Alnotor.Connectivity.ExcelCsv
{
	/// <summary>
	/// Converter for delimited text. In the code shown, input lines are split by
	/// CsvParser.ParseLine without reference to the separator, so the separator only affects how
	/// output fields are joined.
	/// </summary>
	public class CsvConverter : ConverterBase
	{
		/// <summary>
		/// Marker compared with the first field of each parsed line. Null or empty turns off the
		/// control-line check when reading and the trailing control line when writing.
		/// </summary>
		private string checkLine;
		/// <summary>
		/// Output field separator, ';' unless set through the constructor or the Separator
		/// property.
		/// </summary>
		private char separator = ';';

		public CsvConverter() { }

		/// <summary>
		/// Sets both the output separator and the control-line marker; the parameterless
		/// constructor keeps ';' and no marker.
		/// </summary>
		public CsvConverter(char separator, string checkLine)
		{
			this.separator = separator;
			this.checkLine = checkLine;
		}

		public override string GetExtension()
		{
			return "csv";
		}

		public string CheckLine
		{
			set { checkLine = value; }
			get { return checkLine; }
		}

		/// <summary>
		/// Builds a CellCollection from the cells file. The header chooses the barcode and name
		/// columns, and every other header becomes an extra field name; each later row with a
		/// non-empty barcode becomes one Cell. Returns null when there is no cells file name and an
		/// empty collection when the header has no barcode column.
		/// </summary>
		public override CellCollection GetCells()
		{
			string fileName = GetCellsFileName();
			if (fileName == null)
				return null;

			string line;
			int cellNameColumn = -1;
			int cellBarcodeColumn = -1;
			ArrayList additionalColumns = new ArrayList();
			ArrayList additionalColumnsName = new ArrayList();

			CellCollection cells = new CellCollection();

			// The template is looked up by the data file's own name inside the upload templates
			// folder; when it exists, its first non-empty line lists the allowed column names,
			// lowercased.
			string templateFileName = Path.Combine(Common.UploadTemplatesFolder, Path.GetFileName(fileName));
			StringCollection names = null;
			if (File.Exists(templateFileName))
			{
				names = new StringCollection();
				using (StreamReader reader = new StreamReader(templateFileName, System.Text.Encoding.GetEncoding(1251)))
				{
					// Only the first line that parses to at least one field is used; the break
					// after the loop over its fields stops reading the template.
					while ((line = reader.ReadLine()) != null)
					{
						ArrayList arr1 = CsvParser.ParseLine(line);
						if (arr1 == null || arr1.Count == 0)
						{
							continue;
						}
						else
						{
							for (int i1 = 0; i1 < arr1.Count; i1++)
							{
								string v1 = arr1[i1] as string;
								string v2 = v1.Trim().ToLower();
								names.Add(v2);
							}
							break;
						}
					}
				}
			}
			using (StreamReader reader = new StreamReader(fileName, System.Text.Encoding.GetEncoding(1251)))
			{
				int cntLines = 0;
				bool isCheckfound = false;
				int lineCnt = 0;

				while ((line = reader.ReadLine()) != null)
				{
					lineCnt++;
					// The line is trimmed before parsing, so leading or trailing whitespace does
					// not create extra empty fields at the ends.
					ArrayList arr = CsvParser.ParseLine(line.Trim());
					if (arr == null || arr.Count == 0)
					{
						continue;
					}
					else
					{
						if (checkLine != null && checkLine != "")
						{
							// The control line needs a second field holding an integer; a missing
							// or non-numeric value is rethrown with the file name attached.
							if (((string)arr[0]) == checkLine)
							{
								int cntLinesChk = 0;
								try
								{
									cntLinesChk = Int32.Parse(((string)arr[1]).Trim());
								}
								catch (Exception exc)
								{
									throw new Exception("Выгрузка файла: '" + fileName + "'. Ошибка при получении количества строк из контрольной строки файла! " + exc.Message);
								}
								if (lineCnt != cntLinesChk)
									throw new Exception("Выгрузка файла: '" + fileName + "'. Значение количества строк в контрольной строке файла (" + cntLinesChk + ") не совпадает с числом строк в файле (" + lineCnt + ")!");
								isCheckfound = true;
								// Lines after the control line are never read.
								break;
							}
						}
						if (cntLines == 0)
						{
							if (names != null)
							{
								// The list of missing template names is built only when the header
								// has fewer fields than the template; otherwise each header field
								// is checked individually below.
								if (arr.Count < names.Count)
								{
									ArrayList nulls = new ArrayList();
									foreach (string v in names)
									{
										bool fnd = false;
										for (int i = 0; i < arr.Count; i++)
										{
											string v1 = arr[i] as string;
											string v2 = v1.Trim();
											v1 = v1.Trim().ToLower();
											if (v1 == v)
											{
												fnd = true;
												break;
											}
										}
										if (!fnd)
											nulls.Add(v);
									}
									throw new Exception("Выгрузка файла: '" + fileName + "'. В выгружаемом справочнике мест хранения не хватает полей: " + string.Join(",", nulls.ToArray(typeof(string)) as string[]) + ". Проверьте файл описания формата выгрузки мест хранения ('" + templateFileName + "')! Выгрузка не выполнена!");
								}
							}
							// Each header field is matched against the name and barcode roles; all
							// remaining fields keep their trimmed, original-case text as extra
							// field names, in column order. If several headers match one role, the
							// last index wins.
							for (int i = 0; i < arr.Count; i++)
							{
								string v1 = arr[i] as string;
								v1 = v1.Trim();
								if (names != null)
								{
									// Matching is case-insensitive because both the header field
									// and the template names are lowercased.
									if (!names.Contains(v1.ToLower()))
									{
										throw new Exception("Выгрузка файла: '" + fileName + "'. Поле '" + v1 + "' не содержится в описании формата выгрузки мест хранения (файл '" + templateFileName + "')! Выгрузка не выполнена!");
									}
								}
								if (Common.CheckName(CellsColumnNames.nameColumn, v1))
									cellNameColumn = i;
								else if (Common.CheckName(CellsColumnNames.barcodeColumn, v1))
									cellBarcodeColumn = i;
								else
								{
									additionalColumns.Add(i);
									additionalColumnsName.Add(v1);
								}
							}

							// Without a barcode column the method returns the empty collection at
							// once, before any control-line check.
							if (cellBarcodeColumn < 0) // Не найден столбец штрихкодов
								return cells;

						}
						else
						{
							// Rows too short to reach the barcode column are skipped.
							if (arr.Count <= cellBarcodeColumn) // В файле не хватает столбцов
								continue;

							string barcode = arr[cellBarcodeColumn] as string;
							if (barcode == null) // Пустая ячейка
								continue;
							barcode = barcode.Trim();
							// A barcode consisting only of spaces trims to "" and is skipped as
							// well.
							if (barcode == null || barcode == "") // Пустая ячейка
								continue;

							Cell cell = new Cell();

							cell.Barcode = barcode;

							// Получение имени
							if (cellNameColumn >= 0 && arr.Count > cellNameColumn)
							{
								// The name is taken trimmed, and only when the row is long enough
								// to contain the name column.
								string cellName = (string)arr[cellNameColumn];
								cellName = cellName.Trim();
								cell.Name = cellName;
							}

							// Получение доп. полей
							for (int i = 0; i < additionalColumns.Count; i++)
							{

								string addName = (string)additionalColumnsName[i];
								int addValueNumber = (Int32)additionalColumns[i];
								// Extra values are used untrimmed; a missing or empty value is not
								// added, so Fields holds only the values actually present.
								string addValue = addValueNumber < arr.Count ? arr[addValueNumber] as string : null;

								if (addValue == null || addValue == "") continue;
								cell.Fields.Add(addName, addValue);
							}

							cells.Add(cell);
						}
						// Incremented for the header as well, which is what makes header
						// processing happen exactly once.
						cntLines++;
					}
				}

				// Reaching the end without the control line is an error, so truncated files are
				// rejected.
				if (checkLine != null && checkLine != "")
				{
					if (!isCheckfound)
						throw new Exception("Выгрузка файла: '" + fileName + ". Не найдена контрольная строка.");
				}
			}

			return cells;
		}

		/// <summary>
		/// Appends one Pallet to PalletsBook.Pallets for every data row with a barcode; the book is
		/// not cleared first. There is no template check, and control lines are simply skipped
		/// without checking their count. Without a barcode column in the header nothing is added.
		/// </summary>
		public override void UpdatePalletsBook()
		{
			string fileName = GetPalletsFileName();
			if (fileName == null)
				return;

			string line;
			int palletsBarcodeColumn = -1;

			using (StreamReader reader = new StreamReader(fileName, System.Text.Encoding.GetEncoding(1251)))
			{
				int cntLines = 0;

				while ((line = reader.ReadLine()) != null)
				{
					// Unlike the other readers, this line is parsed without trimming first.
					ArrayList arr = CsvParser.ParseLine(line);
					if (arr == null || arr.Count == 0)
					{
						continue;
					}
					else
					{
						if (checkLine != null && checkLine != "")
						{
							if (((string)arr[0]) == checkLine)
							{
								continue;
							}
						}
						// cntLines is incremented only here, so every later line is treated as
						// data.
						if (cntLines == 0)
						{
							cntLines++;

							for (int i = 0; i < arr.Count; i++)
							{
								string v = arr[i] as string;
								// Header fields are lowercased before role matching.
								v = v.Trim().ToLower();
								if (Common.CheckName(PalletsColumnNames.barcodeColumn, v))
								{
									palletsBarcodeColumn = i;
								}
							}
							if (palletsBarcodeColumn < 0) // Не найден столбец штрихкодов
								return;
						}
						else
						{
							Pallet pallet = new Pallet();
							if (arr.Count <= palletsBarcodeColumn) // В файле не хватает столбцов
								continue;

							string barcode = arr[palletsBarcodeColumn] as string;
							// All spaces are removed, not only those at the ends. Example: "46 01
							// 23" becomes "460123".
							barcode = barcode.Replace(" ", "");
							if (barcode == null || barcode == "") // Пустая ячейка
								continue;

							pallet.Barcode = barcode;

							PalletsBook.Pallets.Add(pallet);
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads products into ProductsBook.Products. Without a packing id column every data row
		/// creates a new Product with one base packing "1". With a packing id column, rows are
		/// grouped: the product is found or created by id, otherwise by name, otherwise by barcode,
		/// and the row's packing is found or created under it, the first one becoming the base
		/// packing. Row values are then written either to the product, in base-only mode, or to the
		/// packing.
		/// </summary>
		public override void UpdateProductsBook()
		{
			string fileName = GetProductsFileName();
			if (fileName == null)
				return;

			string line;

			int productNameColumn = -1;
			int productIdColumn = -1;
			int productBarcodeColumn = -1;
			int productMarkingColumn = -1;
			int packingIdColumn = -1;
			int packingNameColumn = -1;
			int unitsQuantityColumn = -1;
			int remainsColumn = -1;
			int priceColumn = -1;
			int qtyPolicyColumn = -1;

			ArrayList additionalColumns = new ArrayList();
			ArrayList additionalColumnsName = new ArrayList();

			// Loaded once per call; null is accepted unless the header contains a quantity-policy
			// column.
			QuantityPolicyCollection quantityPolicies = Common.GetQuantityPolicies();

			string templateFileName = Path.Combine(Common.UploadTemplatesFolder, Path.GetFileName(fileName));
			StringCollection names = null;
			if (File.Exists(templateFileName))
			{
				names = new StringCollection();
				using (StreamReader reader = new StreamReader(templateFileName, System.Text.Encoding.GetEncoding(1251)))
				{
					while ((line = reader.ReadLine()) != null)
					{
						ArrayList arr1 = CsvParser.ParseLine(line);
						if (arr1 == null || arr1.Count == 0)
						{
							continue;
						}
						else
						{
							for (int i1 = 0; i1 < arr1.Count; i1++)
							{
								string v1 = arr1[i1] as string;
								string v2 = v1.Trim().ToLower();
								names.Add(v2);
							}
							break;
						}
					}
				}
			}
			using (StreamReader reader = new StreamReader(fileName, System.Text.Encoding.GetEncoding(1251)))
			{
				int cntLines = 0;
				int lineCnt = 0;
				// Source of ids for products that end up with no id but have a name, starting at
				// "1".
				int noIdCounter = 1;
				bool isCheckfound = false;

				// Control-line and template handling here match GetCells: lineCnt counts every
				// physical line and lines after the control line are ignored.
				while ((line = reader.ReadLine()) != null)
				{
					lineCnt++;
					ArrayList arr = CsvParser.ParseLine(line.Trim());
					if (arr == null || arr.Count == 0)
					{
						continue;
					}
					else
					{
						if (checkLine != null && checkLine != "")
						{
							if (((string)arr[0]) == checkLine)
							{
								int cntLinesChk = 0;
								try
								{
									cntLinesChk = Int32.Parse(((string)arr[1]).Trim());
								}
								catch (Exception exc)
								{
									throw new Exception("Выгрузка файла: '" + fileName + "'. Ошибка при получении количества строк из контрольной строки файла! " + exc.Message);
								}
								if (lineCnt != cntLinesChk)
									throw new Exception("Выгрузка файла: '" + fileName + "'. Значение количества строк в контрольной строке файла (" + cntLinesChk + ") не совпадает с числом строк в файле (" + lineCnt + ")!");
								isCheckfound = true;
								break;
							}
						}
						if (cntLines == 0)
						{
							if (names != null)
							{
								if (arr.Count < names.Count)
								{
									ArrayList nulls = new ArrayList();
									foreach (string v in names)
									{
										bool fnd = false;
										for (int i = 0; i < arr.Count; i++)
										{
											string v1 = arr[i] as string;
											string v2 = v1.Trim();
											v1 = v1.Trim().ToLower();
											if (v1 == v)
											{
												fnd = true;
												break;
											}
										}
										if (!fnd)
											nulls.Add(v);
									}
									throw new Exception("Выгрузка файла: '" + fileName + "'. В выгружаемом справочнике номменклатуры не хватает полей: " + string.Join(",", nulls.ToArray(typeof(string)) as string[]) + ". Проверьте файл описания формата выгрузки номенклатуры ('" + templateFileName + "')! Выгрузка не выполнена!");
								}
							}
							for (int i = 0; i < arr.Count; i++)
							{
								string v1 = arr[i] as string;
								// v2 keeps the original case and is used as the extra field name;
								// v1 is lowercased for template and role matching.
								string v2 = v1.Trim();
								v1 = v1.Trim().ToLower();
								if (names != null)
								{
									if (!names.Contains(v1))
									{
										throw new Exception("Выгрузка файла: '" + fileName + "'. Поле '" + v1 + "' не содержится в описании формата выгрузки номенклатуры (файл '" + templateFileName + "')! Выгрузка не выполнена!");
									}
								}
								if (Common.CheckName(ProductColumnNames.nameColumn, v1))
								{
									productNameColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.idColumn, v1))
								{
									productIdColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.barcodeColumn, v1))
								{
									productBarcodeColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.markingColumn, v1))
								{
									productMarkingColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.packingIdColumn, v1))
								{
									packingIdColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.packingNameColumn, v1))
								{
									packingNameColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.unitsQuantityColumn, v1))
								{
									unitsQuantityColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.remainsColumn, v1))
								{
									remainsColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.priceColumn, v1))
								{
									priceColumn = i;
								}
								else if (Common.CheckName(ProductColumnNames.qtyPolicyColumn, v1))
								{
									qtyPolicyColumn = i;
									if (quantityPolicies == null)
									{
										throw new Exception("Выгрузка файла: '" + fileName + ". Определен столбец " + v1 + ", а политики ввода количества не загружены! Выгрузка не выполнена!");
									}
								}
								else if (productNameColumn != -1 || productIdColumn != -1)
								{
									additionalColumns.Add(i);
									additionalColumnsName.Add(v2);
								}
							}
						}
						else
						{
							Product product = null;
							Packing packing = null;

							// Depends only on the header, so every data row in one file uses the
							// same mode.
							bool onlyBase = packingIdColumn == -1;
							if (onlyBase)
							{
								// In base-only mode a new product is added to the book before any
								// value is read; its Id comes from the id column below or from
								// noIdCounter at the end of the row.
								product = new Product();
								product.UnitId = "1";
								packing = new Packing();
								packing.Id = "1";
								packing.Name = LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\CsvConverter.cs:113");
								packing.UnitsQuantity = 1.0m;
								product.Packings.Add(packing);
								product.BasePackingId = packing.Id;
								ProductsBook.Products.Add(product);
							}
							else
							{
								if (productIdColumn != -1)
								{
									// A row too short to reach the id column yields "" and is
									// skipped.
									string productId = productIdColumn < arr.Count ? arr[productIdColumn] as string : "";
									productId = productId.Trim();
									if (productId == "")
										continue;
									// Reusing an existing product lets several rows with the same
									// id add different packings to it.
									product = ProductsBook.Products.FindById(productId);
									if (product == null)
									{
										product = new Product();
										product.Id = productId;
										product.UnitId = "1";
										ProductsBook.Products.Add(product);
									}
								}
								else if (productNameColumn != -1)
								{
									// An empty name leaves product null, and the row is skipped
									// after the lookups.
									string productName = productNameColumn < arr.Count ? arr[productNameColumn] as string : "";
									productName = productName.Trim();
									if (productName != "")
									{
										ProductCollection prodFound = ProductsBook.Products.FindByName(productName);
										if (prodFound.Count > 0)
											product = prodFound[0];
										else
										{
											product = new Product();
											// The id is the book's product count before the add.
											// Example: with 5 products already loaded, the new one
											// gets "5".
											product.Id = ProductsBook.Products.Count.ToString();
											product.UnitId = "1";
											ProductsBook.Products.Add(product);
										}
									}
								}
								else if (productBarcodeColumn != -1)
								{
									String barcode = productBarcodeColumn < arr.Count ? arr[productBarcodeColumn] as string : "";
									barcode = barcode.Trim();
									if (barcode != "")
									{
										ProductCollection prodFound = ProductsBook.Products.FindByBarcode(barcode);
										if (prodFound.Count > 0)
											product = prodFound[0];
										else
										{
											product = new Product();
											product.Id = ProductsBook.Products.Count.ToString();
											product.UnitId = "1";
											ProductsBook.Products.Add(product);
										}
									}
								}

								if (product == null)
									continue;

								// Rows without a packing id are skipped at this point.
								string packingId = packingIdColumn < arr.Count ? arr[packingIdColumn] as string : "";
								packingId = packingId.Trim();
								if (packingId == "")
									continue;
								packing = product.Packings.FindById(packingId);
								if (packing == null)
								{
									packing = new Packing();
									packing.Id = packingId;
									product.Packings.Add(packing);
									// The first packing created for a product becomes its base
									// packing; later ones do not replace it.
									if (product.BasePackingId == null || product.BasePackingId == "")
										product.BasePackingId = packing.Id;
								}
							}
							// Every field of the row is assigned by index to the first role that
							// matches; the roles are tested in a fixed order.
							for (int i = 0; i < arr.Count; i++)
							{
								string v = arr[i] as string;
								v = v.Trim();
								if (productNameColumn == i)
									product.Name = v;
								else if (productIdColumn == i)
									product.Id = v;
								else if (productBarcodeColumn == i)
								{
									if (onlyBase)
									{
										// The barcode always goes to the packing in both modes,
										// with all spaces removed.
										packing.Barcode = v.Replace(" ", "");
									}
									else
									{
										packing.Barcode = v.Replace(" ", "");
									}
								}
								else if (productMarkingColumn == i)
								{
									// Marking belongs to the product in base-only mode and to the
									// packing otherwise.
									if (onlyBase)
										product.Marking = v;
									else
										packing.Marking = v;
								}
								else if (packingIdColumn == i)
								{
									packing.Id = v;
								}
								else if (packingNameColumn == i)
								{
									packing.Name = v;
								}
								else if (unitsQuantityColumn == i)
								{
									// Defaults to 1 when parsing fails, for example on an empty
									// cell. Spaces are removed and the invariant culture is used,
									// so "1 000" gives 1000.
									decimal unitsQnt = 1.0M;
									try
									{
										unitsQnt = Convert.ToDecimal(v.Replace(" ", ""), CultureInfo.InvariantCulture);
									}
									catch (Exception exc)
									{
									}
									packing.UnitsQuantity = unitsQnt;
								}
								else if (remainsColumn == i)
								{

									double remains = 0; ;
									try
									{
										v = v.Trim();
										if (!String.IsNullOrEmpty(v))
										{
											v = v.Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
											remains = Convert.ToDouble(v);
										}
										if (onlyBase)
											product.SetField("Remains", remains);
										else
											packing.SetField("Remains", remains);
									}
									catch { };
								}
								else if (priceColumn == i)
								{
									// Parsed like remains, but SetField runs after the try, so an
									// unparsable price is stored as 0.
									double price = 0; ;
									try
									{
										v = v.Trim();
										if (!String.IsNullOrEmpty(v))
										{
											v = v.Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
											price = Convert.ToDouble(v);
										}
									}
									catch { };
									if (onlyBase)
										product.SetField("price", price);
									else
										packing.SetField("price", price);
								}
								else if (qtyPolicyColumn == i)
								{
									// The policy is matched by exact Id after spaces are removed;
									// an unknown id leaves the product's QuantityPolicy unchanged.
									if (quantityPolicies != null)
									{
										v = v.Replace(" ", "");
										if (v != "")
										{
											QuantityPolicy qtyPolicy = null;
											foreach (QuantityPolicy pol in quantityPolicies)
											{
												if (pol.Id == v)
												{
													qtyPolicy = pol;
													break;
												}
											}
											if (qtyPolicy != null)
												product.QuantityPolicy = qtyPolicy;
										}
									}
								}
							}
							// Extra fields use the original-case header names; empty values are
							// skipped, and non-empty ones go to the product or the packing
							// depending on the mode.
							for (int i = 0; i < additionalColumns.Count; i++)
							{
								string addName = additionalColumnsName[i] as string;
								int addValueNumber = (Int32)additionalColumns[i];
								string addValue = addValueNumber < arr.Count ? arr[addValueNumber] as string : null;
								if (addValue == null || addValue == "")
									continue;
								if (onlyBase)
									product.SetField(addName, addValue);
								else
									packing.SetField(addName, addValue);
							}

							// A product with neither id nor name leaves the row uncounted. A named
							// product without an id gets the next noIdCounter value. Example: the
							// first two unnamed-id products get "1" and "2".
							if (product.Id == null || product.Id == String.Empty)
							{
								if (product.Name == null || product.Name == string.Empty)
									continue;
								product.Id = noIdCounter.ToString();
								noIdCounter++;
							}

						}

						cntLines++;
					}
				}

				// As in GetCells, a missing control line rejects the file after the products have
				// already been added to the book.
				if (checkLine != null && checkLine != "")
				{
					if (!isCheckfound)
						throw new Exception("Выгрузка файла: '" + fileName + ". Не найдена контрольная строка.");
				}
			}

		}

		/// <summary>
		/// Replaces the units book with a single unit, id "1" with quantity 1, which is the UnitId
		/// given to every product created by UpdateProductsBook.
		/// </summary>
		public override void UpdateUnitsBook()
		{
			UnitsBook.Units.Clear();
			Unit u = new Unit();
			u.Id = "1";
			u.Name = "ед. изм.";
			u.Quantity = (double)1;
			UnitsBook.Units.Add(u);
		}

		/// <summary>
		/// Builds a Document from a file. The file name supplies the document name, id and type,
		/// and the matching DocumentType is made active in the session. "#" lines holding a {path}
		/// split the file into sections, and each section's first data line is its header. In
		/// sections whose path resolves to a DocumentItemCollection, and in data lying before any
		/// "#" line, rows become DocumentItems. In the other sections rows set session template
		/// values named {Section.Field}. Returns null if the file does not exist.
		/// </summary>
		public override Document GetDocument(string file)
		{
			if (!System.IO.File.Exists(file))
				return null;
			int docNameColumn = -1;
			int docIdColumn = -1;
			int packingIdColumn = -1;
			int firstCellColumn = -1;
			int secondCellColumn = -1;
			int ssccColumn = -1;
			int barcodesColumn = -1;
			int markingColumn = -1;
			int unitColumn = -1;
			int declaredColumn = -1;
			int currentColumn = -1;
			ArrayList additionalColumns = new ArrayList();
			ArrayList additionalColumnsName = new ArrayList();

			string docId = Path.GetFileNameWithoutExtension(file);
			Document document = new Document();
			document.Name = docId;
			document.CreateDate = DateTime.Now;
			// Scans for the leading run of letters, digits and whitespace. Example: "Receipt-7"
			// stops at '-', giving the type name "Receipt".
			int pos = 0;
			for (; pos < docId.Length; pos++)
			{
				if (!Char.IsLetterOrDigit(docId, pos) && !Char.IsWhiteSpace(docId, pos))
				{
					break;
				}
			}

			string docType = docId.Substring(0, pos);
			document.DocumentTypeName = docType.Trim();
			document.WarehouseId = "1";
			document.UserId = "";
			document.UserName = "";

			// The session's document type is reset, then set only when a type name matches
			// case-insensitively; dt is kept for typing extra item fields.
			Session.ActiveSession.DocumentType = null;
			DocumentType dt = null;
			foreach (DocumentType t in Alnotor.Warehouse.Environment.Instance.DocumentTypes)
			{
				if (t.Name.ToLower() == document.DocumentTypeName.ToLower())
				{
					Session.ActiveSession.DocumentType = t;
					dt = t;
					break;
				}
			}

			if (pos + 1 < docId.Length)
				document.Id = docId;
			else
				document.Id = docId;

			Hashtable templateNamesList = null;
			bool isUseHeadNamesList = false;
			string csvFile = file;
			// The upload template is chosen by type name. For each "#" section path it records the
			// lowercased names of the first data line that follows; data lines before any section
			// marker are not recorded.
			string templateFileName1 = Path.Combine(Common.UploadTemplatesFolder, docType + ".csv");
			if (File.Exists(templateFileName1))
			{
				templateNamesList = new Hashtable();
				isUseHeadNamesList = true;
				using (StreamReader reader = new StreamReader(templateFileName1, System.Text.Encoding.GetEncoding(1251)))
				{
					string variablePath = null, line1;
					int headCntLines = -1;
					while ((line1 = reader.ReadLine()) != null)
					{
						if (line1.TrimStart().StartsWith("#"))
						{
							int pos1 = line1.IndexOf('{');
							int pos2 = line1.IndexOf('}');
							if (pos1 != -1 && pos2 > pos1)
							{
								variablePath = line1.Substring(pos1, pos2 - pos1 + 1);
								// Reset to -1 so that the next data line, and only that one, is
								// stored as the section's header names.
								headCntLines = -1;
							}
						}
						else
						{
							ArrayList arr1 = CsvParser.ParseLine(line1.Trim());
							if (arr1 == null || arr1.Count == 0)
							{
								continue;
							}
							else
							{
								headCntLines++;
								if (headCntLines == 0)
								{
									if (variablePath != null)
									{
										StringCollection allnames = new StringCollection();
										for (int i1 = 0; i1 < arr1.Count; i1++)
										{
											string v1 = arr1[i1] as string;
											string v2 = v1.Trim().ToLower();
											allnames.Add(v2);
										}
										templateNamesList[variablePath] = allnames;
									}
								}
							}
						}
					}
				}
			}
			using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding(1251)))
			{
				string line;
				int index = -1;
				int cntLines = 0;
				// Stored before reading, so paths starting with {Document resolve to this document
				// while the file is processed.
				Session.ActiveSession.SetWithoutEvent("Document", document);
				string variablePath = null;
				bool isLast_CurrentItems = false;
				bool isCheckfound = false;
				// Section paths found in the file, compared with the template's sections after
				// reading.
				StringCollection alltempNames = new StringCollection();
				int lineCnt = 0;
				while ((line = reader.ReadLine()) != null)
				{
					lineCnt++;
					// A "#" line with a {path} starts a new section and resets index, so the next
					// data line is read as that section's header. A "#" line without braces
					// changes nothing but still counts in lineCnt.
					if (line.TrimStart().StartsWith("#"))
					{
						int pos1 = line.IndexOf('{');
						int pos2 = line.IndexOf('}');
						if (pos1 != -1 && pos2 > pos1)
						{
							variablePath = line.Substring(pos1, pos2 - pos1 + 1);
							alltempNames.Add(variablePath);
							index = -1;
						}
					}
					else
					{
						ArrayList arr = CsvParser.ParseLine(line.Trim());
						if (arr == null || arr.Count == 0)
						{
							continue;
						}
						else
						{
							if (checkLine != null && checkLine != "")
							{
								if (((string)arr[0]) == checkLine)
								{
									int cntLinesChk = 0;
									try
									{
										cntLinesChk = Int32.Parse(((string)arr[1]).Trim());
									}
									catch (Exception exc)
									{
										throw new Exception("Выгрузка файла: '" + csvFile + "'. Ошибка при получении количества строк из контрольной строки файла! " + exc.Message);
									}
									if (lineCnt != cntLinesChk)
										throw new Exception("Выгрузка файла: '" + csvFile + "'. Значение количества строк в контрольной строке файла (" + cntLinesChk + ") не совпадает с числом строк в файле (" + lineCnt + ")!");
									isCheckfound = true;
									break;
								}
							}
							// Position of the data line within the current section; 0 is the
							// header.
							index++;
							if (index == 0)
							{
								isLast_CurrentItems = false;
								if (variablePath != null)
								{
									// The mode is decided from what the session currently holds at
									// the section path.
									object tmpValue = Session.ActiveSession.FindTemplateValue(variablePath);
									if (tmpValue is DocumentItemCollection)
										isLast_CurrentItems = true;
								}
								else
									isLast_CurrentItems = true;

								// With a template, every section header must appear in it and
								// contain only listed names; an unlisted section aborts the
								// import.
								if (isUseHeadNamesList)
								{
									// Проверка заголовков
									if (templateNamesList.ContainsKey(variablePath))
									{
										StringCollection names = templateNamesList[variablePath] as StringCollection;
										if (arr.Count < names.Count)
										{
											ArrayList nulls = new ArrayList();
											foreach (string v in names)
											{
												bool fnd = false;
												for (int i = 0; i < arr.Count; i++)
												{
													string v1 = arr[i] as string;
													string v2 = v1.Trim();
													v1 = v1.Trim().ToLower();
													if (v1 == v)
													{
														fnd = true;
														break;
													}
												}
												if (!fnd)
													nulls.Add(v);
											}
											throw new Exception("Выгрузка файла: '" + csvFile + "'. В выгружаемом документе в секции " + variablePath + " не хватает полей: " + string.Join(",", nulls.ToArray(typeof(string)) as string[]) + ". Проверьте файл описания формата выгрузки документа ('" + templateFileName1 + "')! Выгрузка не выполнена!");
										}
										for (int i = 0; i < arr.Count; i++)
										{
											string v1 = arr[i] as string;
											string v2 = v1.Trim().ToLower();
											if (!names.Contains(v2))
											{
												throw new Exception("Выгрузка файла: '" + csvFile + "'. Поле '" + v2 + "' не содержится в описании формата выгрузки документа в секции " + variablePath + " (файл '" + templateFileName1 + "')! Выгрузка не выполнена!");
											}
										}
									}
									else
									{
										throw new Exception("Выгрузка файла: '" + csvFile + "'. Секция " + variablePath + " не содержится в описании формата выгрузки документа (файл '" + templateFileName1 + "')! Выгрузка не выполнена!");
									}
								}

								// Attribute section: every header field, trimmed, becomes an
								// attribute name bound to its column index.
								if (!isLast_CurrentItems)
								{
									additionalColumns.Clear();
									additionalColumnsName.Clear();
									for (int i = 0; i < arr.Count; i++)
									{
										string v = arr[i] as string;
										v = v.Trim();
										additionalColumns.Add(i);
										additionalColumnsName.Add(v);
									}
								}
								else
								{
									// Item section: header fields are mapped to item roles, and
									// the remaining ones become extra item fields.
									additionalColumns.Clear();
									additionalColumnsName.Clear();
									for (int i = 0; i < arr.Count; i++)
									{
										string v = arr[i] as string;
										v = v.Trim();

										if (Common.CheckName(DocumentColumnNames.nameColumn, v))
										{
											docNameColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.idColumn, v))
										{
											docIdColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.packingIdColumn, v))
										{
											packingIdColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.firstCellColumn, v))
										{
											firstCellColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.secondCellColumn, v))
										{
											secondCellColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.ssccColumn, v))
										{
											ssccColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.barcodesColumn, v))
										{
											barcodesColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.markingColumn, v))
										{
											markingColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.unitColumn, v))
										{
											unitColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.declaredColumn, v))
										{
											declaredColumn = i;
										}
										else if (Common.CheckName(DocumentColumnNames.currentColumn, v))
										{
											currentColumn = i;
										}
										else if (docNameColumn != -1 || docIdColumn != -1)
										{
											additionalColumns.Add(i);
											additionalColumnsName.Add(v);
										}
									}
								}
							}
							else
							{
								#region Строки
								if (arr.Count < cntLines)
								{
									continue;
								}
								// Each non-empty value is stored under {Section.Field}. Example:
								// in section "{Document}" with header "Comment", the value
								// "urgent" is written to "{Document.Comment}".
								if (!isLast_CurrentItems && variablePath != null && variablePath != "")
								{
									object conStr = Session.ActiveSession.FindTemplateValue(variablePath);
									for (int i = 0; i < additionalColumns.Count; i++)
									{
										string addName = additionalColumnsName[i] as string;
										int addValueNumber = (Int32)additionalColumns[i];
										string addValue = arr[addValueNumber] as string;
										if (addValue == null || addValue == "")
											continue;
										string path = "{" + variablePath.Trim(new char[] { '{', '}' }) + "." + addName + "}";

										Session.ActiveSession.SetTemplateValue(path, addValue);
										// A name field in the {Document} section also records the
										// file name without extension as the document's FileName
										// field, which ConvertDocumentWithTemplate then uses to
										// name its output file.
										if ((addName.ToLower() == "name" || addName.ToLower() == "имя") && variablePath == "{Document}")
										{
											document.SetField("FileName", docId);
										}
									}
								}
								else
								{
									string productName = null;
									string productId = null;
									string packingId = null;
									string barcode = null;
									string marking = null;
									string sscc = "";
									string first = "";
									string second = "";

									// Each value is read only if its column exists in this row.
									// sscc and the two cell ids default to "", the other values to
									// null.
									if (docNameColumn != -1 && docNameColumn < arr.Count)
										productName = (string)arr[docNameColumn];
									if (docIdColumn != -1 && docIdColumn < arr.Count)
										productId = (string)arr[docIdColumn];
									if (packingIdColumn != -1 && packingIdColumn < arr.Count)
										packingId = (string)arr[packingIdColumn];
									if (barcodesColumn != -1 && barcodesColumn < arr.Count)
										barcode = (string)arr[barcodesColumn];
									if (markingColumn != -1 && markingColumn < arr.Count)
										marking = (string)arr[markingColumn];
									if (ssccColumn != -1 && ssccColumn < arr.Count)
										sscc = (string)arr[ssccColumn];
									if (firstCellColumn != -1 && firstCellColumn < arr.Count)
										first = (string)arr[firstCellColumn];
									if (secondCellColumn != -1 && secondCellColumn < arr.Count)
										second = (string)arr[secondCellColumn];
									productName = productName == null ? null : productName.Trim();
									productId = productId == null ? null : productId.Trim();
									packingId = packingId == null ? null : packingId.Trim();
									barcode = barcode == null ? null : barcode.Trim();
									marking = marking == null ? null : marking.Trim();
									sscc = sscc == null ? null : sscc.Trim();
									first = first == null ? null : first.Trim();
									second = second == null ? null : second.Trim();

									DocumentItem itm = new DocumentItem();
									Product prod = null;

									// The product is resolved in a fixed order, and the first
									// match wins: id, product barcode, packing barcode, marking,
									// name. A packing-barcode match also replaces packingId with
									// that packing's id.
									if (productId != null && productId != "")
									{
										prod = ProductsBook.Products.FindById(productId);
									}
									if (prod == null && barcode != null && barcode != "")
									{
										ProductCollection prodFound = ProductsBook.Products.FindByBarcode(barcode);
										if (prodFound.Count > 0)
											prod = prodFound[0];
										else
										{
											foreach (Product pr in ProductsBook.Products)
											{
												PackingCollection pks = pr.Packings.FindByBarcode(barcode);
												if (pks.Count > 0)
												{
													prod = pr;
													packingId = pks[0].Id;
													break;
												}
											}
										}
									}
									if (prod == null && marking != null && marking != "")
									{
										ProductCollection prodFound = ProductsBook.Products.FindByMarking(marking);
										if (prodFound.Count > 0)
											prod = prodFound[0];
									}
									if (prod == null && productName != null && productName != "")
									{
										ProductCollection prodFound = ProductsBook.Products.FindByName(productName);
										if (prodFound.Count > 0)
											prod = prodFound[0];
									}

									if (prod == null && barcode == null && productName == "" && marking == "" && productId == "")
									{
										continue;
									}

									// Rows that match no product in ProductsBook are dropped
									// without an error.
									if (prod == null)
										continue;

									itm.ProductId = prod.Id;
									// A packing id that the product does not have leaves PackingId
									// unset; without a packing id the product's base packing is
									// used.
									if (packingId != null && packingId != "")
									{
										Packing pck = prod.Packings.FindById(packingId);
										if (pck != null)
											itm.PackingId = pck.Id;
									}
									else
										itm.PackingId = prod.BasePackingId;

									if (sscc != null && sscc != "")
										itm.SSCC = sscc;
									if (first != null && first != "")
										itm.FirstCellId = first;
									if (second != null && second != "")
										itm.SecondCellId = second;

									// Converted with the current culture. Parse errors, and rows
									// too short to reach the column, are caught and leave the
									// quantity unset.
									if (declaredColumn != -1)
									{
										try
										{
											decimal declQnt = Convert.ToDecimal(arr[declaredColumn]);
											itm.DeclaredQuantity = declQnt;
										}
										catch { };
									}
									if (currentColumn != -1)
									{
										try
										{
											decimal currQnt = Convert.ToDecimal(arr[currentColumn]);
											itm.CurrentQuantity = currQnt;
										}
										catch { };
									}

									// Получение доп. полей
									for (int i = 0; i < additionalColumns.Count; i++)
									{
										string addName = additionalColumnsName[i] as string;
										int addValueNumber = (Int32)additionalColumns[i];
										string addValue = addValueNumber < arr.Count ? arr[addValueNumber] as string : null;
										if (addValue == null || addValue == "")
											continue;

										object addValueObj = addValue;
										// If the active document type describes the column, the
										// value is converted with the invariant culture for Int32,
										// Int16, Single, Double or String; other types stay
										// strings. A failed conversion aborts the whole import
										// with the field name and value.
										if (dt != null)
										{
											FieldInfo fi = dt.Columns.FindByFieldName(addName);
											if (fi != null)
											{
												try
												{
													if (fi.FieldTypeCode == TypeCode.Int32)
														addValueObj = Convert.ToInt32(addValueObj, CultureInfo.InvariantCulture);
													else if (fi.FieldTypeCode == TypeCode.Int16)
														addValueObj = Convert.ToInt16(addValueObj, CultureInfo.InvariantCulture);
													else if (fi.FieldTypeCode == TypeCode.Single)
														addValueObj = Convert.ToSingle(addValueObj, CultureInfo.InvariantCulture);
													else if (fi.FieldTypeCode == TypeCode.Double)
														addValueObj = Convert.ToDouble(addValueObj, CultureInfo.InvariantCulture);
													else if (fi.FieldTypeCode == TypeCode.String)
														addValueObj = addValueObj.ToString();
												}
												catch (Exception exc)
												{
													throw new Exception("Ошибка при преобразовании поля '" + addName + "'. Значение: " + addValue + ". Тип поля: " + fi.FieldType + ". Описание: " + exc.Message);
												}
											}
										}

										itm.Fields.Add(addName, addValueObj);
									}

									if (itm.ProductId == null || itm.ProductId == String.Empty)
									{
										continue;
									}
									// The item goes into the list found at the section path; when
									// there is no path, or the path does not resolve to an IList,
									// it goes into DeclaredItems.
									IList lst = null;
									if (variablePath != null && variablePath != "")
									{
										lst = Session.ActiveSession.FindTemplateValue(variablePath) as IList;
									}
									if (lst == null)
										lst = document.DeclaredItems;
									lst.Add(itm);
								}
								#endregion
							}
						}
					}
				}
				// Every section named in the template must have appeared in the file; otherwise
				// the missing section paths are reported.
				if (isUseHeadNamesList)
				{
					// Проверка заголовков
					if (alltempNames.Count < templateNamesList.Count)
					{
						ArrayList nulls = new ArrayList();
						foreach (DictionaryEntry fn in templateNamesList)
						{
							string v = fn.Key as string;
							if (!alltempNames.Contains(v))
							{
								nulls.Add(v);
							}
						}
						throw new Exception("Выгрузка файла: '" + csvFile + "'. В выгружаемом документе не хватает секций: " + string.Join(",", nulls.ToArray(typeof(string)) as string[]) + ". Проверьте файл описания формата выгрузки документа ('" + templateFileName1 + "')! Выгрузка не выполнена!");
					}
				}
				// A missing control line is reported after all sections have been read.
				if (checkLine != null && checkLine != "")
				{
					if (!isCheckfound)
						throw new Exception("Выгрузка файла: '" + csvFile + ". Не найдена контрольная строка.");
				}
			}

			return document;
		}

		/// <summary>
		/// Writes doc to the download convert folder by walking a template. "#" lines and lines
		/// that parse to no fields are copied, and each section's header line is copied. That
		/// header is then filled: an attribute section gives one row of {Section.Field} values, and
		/// an item section gives one row per element of the collection at the section path. Data
		/// lines after a section's header are not written, and when checkLine is set a control line
		/// is appended.
		/// </summary>
		private void ConvertDocumentWithTemplate(Document doc, string templateFileName)
		{
			string fileName = doc.Name;
			if (fileName == null || fileName == String.Empty)
			{
				// The fallback name uses dots in the time, so it contains no ':'.
				fileName = "Документ " + DateTime.Now.ToString("dd.MM.yyyy HH.mm");
			}
			else
			{
				// Every invalid path character, plus '\\', ':' and '/', becomes '.'. Example:
				// "A/B:1" becomes "A.B.1".
				char[] ch = new char[Path.InvalidPathChars.Length + 3];
				Path.InvalidPathChars.CopyTo(ch, 0);
				ch[Path.InvalidPathChars.Length] = '\\';
				ch[Path.InvalidPathChars.Length + 1] = ':';
				ch[Path.InvalidPathChars.Length + 2] = '/';
				foreach (char c in ch)
				{
					fileName = fileName.Replace(c, '.');
				}
			}
			Session.ActiveSession.SetWithoutEvent("Document", doc);
			ArrayList attrCells = new ArrayList();
			ArrayList attrPath = new ArrayList();
			ArrayList attrName = new ArrayList();
			ArrayList attrFN = new ArrayList();
			string fn;
			// A FileName field, set during import, takes precedence over the document name.
			if (doc.Fields.FindByFieldName("FileName") != null)
			{
				fn = ReplacePathChars(doc.GetField("FileName") as string);
			}
			else
				fn = fileName;
			string fullFilename = Path.Combine(Common.DownloadConvertFolder, fn + ".csv");

			// The output file is overwritten if it already exists.
			using (StreamWriter w = new StreamWriter(fullFilename, false, System.Text.Encoding.GetEncoding(1251)))
			{
				using (StreamReader reader = new StreamReader(templateFileName, System.Text.Encoding.GetEncoding(1251)))
				{
					string variablePath = null, line;
					int index = -1;
					int lineCounter = 0;
					// Counts every line written so far, so the control line can state its own
					// position.
					int countOfLines = 0;
					bool isLast_CurrentItems = false;
					// Width of generated rows: the widest template data line seen so far, and at
					// least 2 when a control line is written. Being updated as lines are read,
					// rows for earlier sections can be narrower than later ones.
					int maxColumns = 1;
					if (checkLine != null && checkLine != "")
						maxColumns = 2;
					while ((line = reader.ReadLine()) != null)
					{
						lineCounter++;
						if (line.TrimStart().StartsWith("#"))
						{
							w.WriteLine(line);
							countOfLines++;
							int pos1 = line.IndexOf('{');
							int pos2 = line.IndexOf('}');
							if (pos1 != -1 && pos2 > pos1)
							{
								variablePath = line.Substring(pos1, pos2 - pos1 + 1);

								index = -1;
							}
						}
						else
						{
							ArrayList arr = CsvParser.ParseLine(line.Trim());
							if (arr == null || arr.Count == 0)
							{
								// Non-data lines are copied unchanged and counted toward the
								// control line total, as are "#" section lines.
								w.WriteLine(line);
								countOfLines++;
								continue;
							}
							else
							{
								if (checkLine != null && checkLine != "")
								{
									// Control lines in the template are dropped; a fresh one is
									// written at the end.
									if (((string)arr[0]) == checkLine)
									{
										continue;
									}
								}
								index++;

								if (arr.Count > maxColumns)
									maxColumns = arr.Count;

								if (index == 0)
								{
									w.WriteLine(line);
									countOfLines++;
									isLast_CurrentItems = false;
									if (variablePath != null)
									{
										object tmpValue = Session.ActiveSession.FindTemplateValue(variablePath);
										if (tmpValue is DocumentItemCollection)
											isLast_CurrentItems = true;
									}
									else
										isLast_CurrentItems = true;

									if (!isLast_CurrentItems)
									{
										attrCells.Clear();
										attrName.Clear();
										for (int i = 0; i < arr.Count; i++)
										{
											string v = arr[i] as string;
											v = v.Trim();
											if (v == "")
												continue;

											// Matches the import side, where "name" and "Имя" both
											// count as the document name attribute.
											if (v == "Имя")
												v = "Name";
											attrCells.Add(i);
											attrName.Add(v);
										}
									}
									else
									{
										attrCells.Clear();
										attrName.Clear();
										attrFN.Clear();
										attrPath.Clear();
										// Item headers become paths relative to {Item...}; an
										// unrecognised header is used directly as the path, that
										// is, as an item field name.
										for (int i = 0; i < arr.Count; i++)
										{
											string v = arr[i] as string;
											v = v.Trim();
											if (v == "")
												continue;

											attrFN.Add(v);
											if (Common.CheckName(DocumentColumnNames.nameColumn, v))
											{
												attrPath.Add("Product.Name");
											}
											else if (Common.CheckName(DocumentColumnNames.idColumn, v))
											{
												attrPath.Add("ProductId");
											}
											else if (Common.CheckName(DocumentColumnNames.packingIdColumn, v))
											{
												attrPath.Add("PackingId");
											}
											else if (Common.CheckName(DocumentColumnNames.firstCellColumn, v))
											{
												attrPath.Add("FirstCellId");
											}
											else if (Common.CheckName(DocumentColumnNames.secondCellColumn, v))
											{
												attrPath.Add("SecondCellId");
											}
											else if (Common.CheckName(DocumentColumnNames.ssccColumn, v))
											{
												attrPath.Add("SSCC");
											}
											else if (Common.CheckName(DocumentColumnNames.barcodesColumn, v))
											{
												attrPath.Add("Packing.Barcode");
											}
											else if (Common.CheckName(DocumentColumnNames.markingColumn, v))
											{
												attrPath.Add("Product.Marking");
											}
											else if (Common.CheckName(DocumentColumnNames.unitColumn, v))
											{
												attrPath.Add("Product.UnitId");
											}
											else if (Common.CheckName(DocumentColumnNames.declaredColumn, v))
											{
												attrPath.Add("DeclaredQuantity");
											}
											else if (Common.CheckName(DocumentColumnNames.currentColumn, v))
											{
												attrPath.Add("CurrentQuantity");
											}
											else
											{
												attrCells.Add(i);
												attrName.Add(v);
												attrPath.Add(v);
											}
										}
									}

									if (!isLast_CurrentItems && variablePath != null && variablePath != "")
									{
										string[] rasArr = new string[maxColumns];
										for (int i = 0; i < attrCells.Count; i++)
										{
											string addName = attrName[i] as string;
											int addValueNumber = (Int32)attrCells[i];
											string addValue = arr[addValueNumber] as string;

											if (addValue == null || addValue == "")
											{
												rasArr[i] = "\"\"";
												continue;
											}

											string path = "{" + variablePath.Trim(new char[] { '{', '}' }) + "." + addName + "}";
											// When the session has no value, a zero of the
											// document-type field's numeric type is used,
											// otherwise an empty string.
											object val = Session.ActiveSession.FindTemplateValue(path);
											if (val == null)
											{
												DocumentType dt = Alnotor.Warehouse.Environment.Instance.DocumentTypes.FindByName(doc.DocumentTypeName);
												if (dt != null)
												{
													FieldInfo fi = dt.Fields.FindByFieldName(addName);
													if (fi != null)
													{
														if (fi.FieldTypeCode == TypeCode.Int32 || fi.FieldTypeCode == TypeCode.Int16)
															val = 0;
														else if (fi.FieldTypeCode == TypeCode.Single)
															val = 0.0f;
														else if (fi.FieldTypeCode == TypeCode.Double)
															val = 0.0;
													}
												}
											}
											if (val == null)
												val = "";

											// Values are wrapped in quotes, with any quote inside
											// them doubled.
											rasArr[i] = "\"" + val.ToString().Replace("\"", "\"\"") + "\"";
										}
										// Padding so every generated row has maxColumns fields.
										for (int i = attrCells.Count; i < rasArr.Length; i++)
											rasArr[i] = "\"\"";
										w.WriteLine(string.Join(this.Separator.ToString(), rasArr));
										countOfLines++;
									}
									else
									{
										IEnumerable lst = Session.ActiveSession.FindTemplateValue(variablePath) as IEnumerable;
										if (lst != null)
										{

											foreach (object obj in lst)
											{
												// Each element becomes the session's "Item" before
												// its paths are resolved.
												Session.ActiveSession.SetWithoutEvent("Item", obj);

												string[] rasArr = new string[maxColumns];

												for (int i = 0; i < attrPath.Count; i++)
												{
													string itemPath = attrPath[i] as string;
													object val;
													if (itemPath != null && itemPath != String.Empty)
													{

														string varPath = "{Item." + itemPath + "}";
														val = Session.ActiveSession.FindTemplateValue(varPath);
														// Missing values fall back to typed zeros from the
														// document type's column descriptions; otherwise
														// Convert.ToString turns null into an empty string.
														if (val == null)
														{
															DocumentType dt = Alnotor.Warehouse.Environment.Instance.DocumentTypes.FindByName(doc.DocumentTypeName);
															if (dt != null)
															{
																FieldInfo fi = dt.Columns.FindByFieldName(itemPath);
																if (fi != null)
																{
																	if (fi.FieldTypeCode == TypeCode.Int32 || fi.FieldTypeCode == TypeCode.Int16)
																		val = 0;
																	else if (fi.FieldTypeCode == TypeCode.Single)
																		val = 0.0f;
																	else if (fi.FieldTypeCode == TypeCode.Double)
																		val = 0.0;
																}
															}
														}
														string val1 = Convert.ToString(val);
														val1 = "\"" + val1.Replace("\"", "\"\"") + "\"";
														rasArr[i] = val1;
													}
												}
												for (int i = attrPath.Count; i < rasArr.Length; i++)
													rasArr[i] = "\"\"";
												w.WriteLine(string.Join(this.Separator.ToString(), rasArr));
												countOfLines++;
											}
										}
									}
								}
							}
						}
					}
					// The control line holds the marker and countOfLines + 1, which is its own
					// line number. Example: after 6 written lines it carries "7", matching the
					// check performed by the readers.
					if (checkLine != null && checkLine != "")
					{
						string[] rasArr = new string[maxColumns];

						rasArr[0] = "\"" + checkLine + "\"";
						rasArr[1] = "\"" + (countOfLines + 1) + "\"";
						for (int i = 2; i < rasArr.Length; i++)
							rasArr[i] = "\"\"";
						w.WriteLine(string.Join(this.Separator.ToString(), rasArr));
						countOfLines++;
					}
				}
			}
		}

		/// <summary>
		/// Same replacement as used for document names; null is returned unchanged.
		/// </summary>
		private static string ReplacePathChars(string name)
		{
			if (name == null)
				return null;
			char[] ch = new char[Path.InvalidPathChars.Length + 3];
			Path.InvalidPathChars.CopyTo(ch, 0);
			ch[Path.InvalidPathChars.Length] = '\\';
			ch[Path.InvalidPathChars.Length + 1] = ':';
			ch[Path.InvalidPathChars.Length + 2] = '/';
			foreach (char c in ch)
			{
				name = name.Replace(c, '.');
			}
			return name;
		}

		/// <summary>
		/// Writes a document using a simpler template. The first parsed line's first field is the
		/// path of the row source, for example {Document.CurrentItems}, and the second parsed line
		/// lists one path per output column. One line is written per row without a header, and
		/// values are quoted only when needed. Throws if either template line is missing.
		/// </summary>
		private void ConvertNewDocument(Document doc)
		{
			string templateFileName = Path.Combine(Common.DownloadTemplatesFolder, doc.DocumentTypeName + ".csv");
			if (!File.Exists(templateFileName))
			{
				// Falls back to the generic template when there is none for the document type.
				templateFileName = Path.Combine(Common.DownloadTemplatesFolder, "Документ.csv");
				if (!File.Exists(templateFileName))
					throw new Exception("Файл шаблона не найден по пути: " + templateFileName);
			}
			using (StreamReader reader = new StreamReader(templateFileName, System.Text.Encoding.GetEncoding(1251)))
			{
				string line;
				int lineCounter = 0;
				string rowsPath = null;
				string[] fieldsArray = null;
				while ((line = reader.ReadLine()) != null)
				{
					ArrayList arr = CsvParser.ParseLine(line);
					if (arr == null || arr.Count == 0)
					{
						continue;
					}
					else
					{
						if (lineCounter == 0)
						{
							rowsPath = arr[0] as string;
							rowsPath = rowsPath.Trim();
						}
						else
						{
							fieldsArray = arr.ToArray(typeof(string)) as string[];
							break;
						}
						lineCounter++;
					}
				}
				if (rowsPath == null || rowsPath == string.Empty)
					throw new Exception("Ошибка обработки шаблона 'Документ.csv'. Не найден источник записей документа. Задайте источник записей в начале шаблона, например, '{Document.CurrentItems}'.");

				if (fieldsArray == null)
					throw new Exception("Ошибка обработки шаблона 'Документ.csv'. Не найден список полей. Задайте список полей второй строкой шаблона, например, '{Item.Product.Barcode};{Item.CurrentQuantity}'.");

				string fileName = doc.Name;
				if (fileName == null || fileName == String.Empty)
				{
					fileName = "Документ " + DateTime.Now.ToString("dd.MM.yyyy HH.mm");
				}
				else
				{
					char[] ch = new char[Path.InvalidPathChars.Length + 3];
					Path.InvalidPathChars.CopyTo(ch, 0);
					ch[Path.InvalidPathChars.Length] = '\\';
					ch[Path.InvalidPathChars.Length + 1] = ':';
					ch[Path.InvalidPathChars.Length + 2] = '/';
					foreach (char c in ch)
					{
						fileName = fileName.Replace(c, '.');
					}
				}
				Session.ActiveSession.SetWithoutEvent("Document", doc);
				// If the source path does not resolve to an IEnumerable, no output file is
				// created.
				IEnumerable rows = Session.ActiveSession.FindTemplateValue(rowsPath) as IEnumerable;
				if (rows != null)
				{
					string fullFilename = Path.Combine(Common.DownloadConvertFolder, fileName + ".csv");

					using (StreamWriter w = new StreamWriter(fullFilename, false, System.Text.Encoding.GetEncoding(1251)))
					{
						foreach (object obj in rows)
						{
							Session.ActiveSession.SetWithoutEvent("Item", obj);

							string[] rasArr = new string[fieldsArray.Length];

							for (int i = 0; i < fieldsArray.Length; i++)
							{
								string pth = fieldsArray[i];
								if (pth != null && pth != String.Empty)
								{
									object val = Session.ActiveSession.FindTemplateValue(pth);
									string val1 = Convert.ToString(val);
									bool useQuotes = false;
									// Quoting is triggered by a quote, ';' or ',' found after the
									// first character; embedded quotes are doubled. Example: a;b
									// is written as "a;b".
									if (val1.IndexOf('"') > 0)
									{
										useQuotes = true;
										val1 = val1.Replace("\"", "\"\"");
									}
									if (val1.IndexOf(';') > 0) useQuotes = true;
									if (val1.IndexOf(',') > 0) useQuotes = true;
									if (useQuotes) val1 = "\"" + val1 + "\"";
									rasArr[i] = val1;
								}
							}
							w.WriteLine(string.Join(this.Separator.ToString(), rasArr));
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the template named after the document type in the download templates folder,
		/// falling back to the generic template, and delegates the writing to
		/// ConvertDocumentWithTemplate.
		/// </summary>
		public override void ConvertDocument(Document doc)
		{
			bool isFound = false;
			string templateFileName = Path.Combine(Common.DownloadTemplatesFolder, doc.DocumentTypeName + ".csv");
			if (File.Exists(templateFileName))
				isFound = true;
			else
			{
				templateFileName = Path.Combine(Common.DownloadTemplatesFolder, "Документ.csv");
			}
			ConvertDocumentWithTemplate(doc, templateFileName);
		}

		/// <summary>
		/// Separator used when joining fields of generated lines.
		/// </summary>
		public char Separator
		{
			set
			{
				separator = value;
			}
			get { return separator; }
		}
	}
}
