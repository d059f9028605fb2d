/*
 * Imports spreadsheet workbooks into the warehouse reference books (products, pallets, shelf
 * cells) and into documents, and exports documents back to workbooks through a template. Each
 * import scans the used range of the first worksheet for a row of recognised column titles,
 * remembers their column positions, and then reads every following row by those positions.
 * GetDocument can take the column positions from an upload template with {Item.X} placeholders
 * instead of a header row. GetDocument resolves product rows against the ProductsBook inherited
 * from the base class, so the book's contents at call time decide which product each row maps to.
 * ConvertDocument fills a download template by evaluating cell expressions through the active
 * Session, expands list rows, rewrites formula ranges to match the expanded layout, and saves the
 * result to the download folder.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using NativeExcel;
using ExcelFormulaParser;
using Alnotor.Connectivity;
using Alnotor.DataCollection;
using Alnotor.Common;
using Alnotor.Warehouse;
using Environment = Alnotor.Warehouse.Environment;
using Session = Alnotor.Data.Session;
using Alnotor.ZalvaVik;
using Alnotor.Data;

namespace Alnotor.Connectivity.ExcelCsv
{
	/// <summary>
	/// Конвертер книг и документов в формат MS Excel
	/// </summary>
	public class XlsConverter : ConverterBase
	{
		//**************************ProductsBook
		public XlsConverter()
		{
		}

		public override string GetExtension()
		{
			return "xls";
		}

		/// <summary>
		/// Rebuilds ProductsBook from the products workbook and persists it. A missing file returns
		/// without touching the book, and a sheet without a name column throws before the book is
		/// cleared.
		/// </summary>
		public override void UpdateProductsBook()
		{
			string xlsFile = this.GetProductsFileName();
			if(!File.Exists(xlsFile))
				return;

			IWorkbook workBook = Factory.OpenWorkbook(xlsFile);
			if(workBook==null)
				throw new Exception(string.Format("Файл для конвертации отсутствует. ",xlsFile));
				
			// Only the worksheet at index 1 is read.
			IWorksheet workSheet = workBook.Worksheets[1];
			IRange usedRange = workSheet.UsedRange;
            
			int nCol = usedRange.Column;
			int nRow = usedRange.Row;
			// The end bounds are exclusive and the loops below use "<". For example, a used range
			// starting at column 3 with 4 columns gives nCols 7, so columns 3 to 6 are visited.
			int nCols = usedRange.Column + usedRange.Columns.Count;
			int nRows = usedRange.Row + usedRange.Rows.Count;
				
			// The value -1 means "not found". firstRow stays -1 until the first recognised title
			// is seen.
			int firstRow = -1;
			int nameColumnIndex = -1;
			int idColumnIndex = -1;
			int barcodeColumnIndex = -1;
			int markingColumnIndex = -1;
			int remainsColumnIndex = -1;
			int priceColumnIndex = -1;
				
			// other columns
			System.Collections.ArrayList names = new System.Collections.ArrayList();
			// names holds column indices and cols holds the matching header texts, paired by
			// position.
			System.Collections.ArrayList cols = new System.Collections.ArrayList();

			int lastRow = nRows;
			int row = nRow;
			// Header search: rows are scanned top-down until a row containing any recognised title
			// has been fully processed.
			while(row<lastRow)
			{
				int col = nCol;
				while(col<nCols)
				{
					IRange cell = workSheet.Cells[row,col];
					string str = cell.Value as string;
					if(str==null || str==string.Empty)
					{
						col++;
						continue;
					}

					str = str.Trim();
					// Matching uses the lower-cased copy, while the trimmed original text is what
					// an extra column is stored under.
					string ls = str.ToLower();
						
					if(Common.CheckName(ProductColumnNames.nameColumn,ls))
					{
						nameColumnIndex = col;
						if(firstRow==-1)
						{
							// On the first recognised title, data starts on the next row, and
							// setting lastRow to this row ends the outer loop once the rest of
							// this row has been scanned. For example, titles on row 3 give
							// firstRow 4, and no row after 3 is searched for titles.
							firstRow = row+1;
							lastRow = row;
						}
					}
					else
					if(Common.CheckName(ProductColumnNames.idColumn,ls))
					{
						idColumnIndex = col;
						if(firstRow==-1)
						{
							firstRow = row+1;
							lastRow = row;
						}
					}
					else
					if(Common.CheckName(ProductColumnNames.barcodeColumn,ls))
					{
						barcodeColumnIndex = col;
						if(firstRow==-1)
						{
							firstRow = row+1;
							lastRow = row;
						}
					}
					else
					if(Common.CheckName(ProductColumnNames.markingColumn,ls))
					{
						markingColumnIndex = col;
						if(firstRow==-1)
						{
							firstRow = row+1;
							lastRow = row;
						}
					}
					else
					if(Common.CheckName(ProductColumnNames.priceColumn,ls))
					{
						priceColumnIndex = col;
						if(firstRow==-1)
						{
							firstRow = row+1;
							lastRow = row;
						}
					}
					else
					if(Common.CheckName(ProductColumnNames.remainsColumn,ls))
					{
						remainsColumnIndex = col;
						if(firstRow==-1)
						{
							firstRow = row+1;
							lastRow = row;
						}
					}
					else
					if(nameColumnIndex!=-1 || idColumnIndex!=-1)
					{
						// An unrecognised title becomes an extra packing field only if the name or
						// id column was already found to its left in the same row. Unrecognised
						// titles further left are ignored.
						names.Add(col);
						cols.Add(str);
					}
					col++;
				}
				row++;
			}
			// Without a name column nothing is imported, and the existing book is left as it was.
			if(firstRow==-1 || nameColumnIndex==-1)
				throw new Exception(string.Format("Колонка для наименования отсутствует. ",xlsFile));

			// The book is rebuilt from scratch, so products absent from the sheet disappear.
			ProductsBook.Products.Clear();
			// key counts newly created products and supplies fallback identifiers.
			int key = 0;
			row = firstRow;
			while(row<nRows)
			{

				Product product = null;
				Packing packing = null;
				
				string id = null;

				// Convert.ToString of a null cell value returns an empty string, so when an id
				// column exists id is never null. It stays null only when the sheet has no id
				// column.
				if(idColumnIndex!=-1)
					id = Convert.ToString(workSheet.Cells[row,idColumnIndex].Value).Trim();
				
				if (id != null)
				{
					// A repeated product id does not create a second product. It adds a packing
					// numbered after the existing ones: a product with 1 packing gets a new
					// packing with Id and Name "2".
					product = ProductsBook.Products.FindById(id);

					if (product != null)
					{
						// Если есть такой код товара, то добавляем упаковку в имеющийся товар.

						packing = new Packing();
						
						packing.Id = Convert.ToString(product.Packings.Count + 1);
						packing.Name = packing.Id;
						packing.UnitsQuantity = 1.0m;
						
						product.Packings.Add(packing);
					}
				}

				if (product == null)
				{
					//Если нет такого кода товара, то создаем новый

					product = new Product();
					
					// Unit "1" is the single unit that UpdateUnitsBook creates.
					product.UnitId = "1";
					
					product.Id = id;
					// key advances for every new product, even when the id comes from the sheet.
					// Without an id column, successive rows get ids "1", "2", "3".
					key++;
					if(product.Id==null)
						product.Id = key.ToString();

					if(nameColumnIndex!=-1)
						product.Name = Convert.ToString(workSheet.Cells[row,nameColumnIndex].Value);

					// Every new product starts with base packing "1", named "шт", holding one
					// unit.
					packing = new Packing();
					packing.Id = "1";
					packing.Name = "шт";
					packing.UnitsQuantity = 1.0m;

					product.Packings.Add(packing);

					product.BasePackingId = packing.Id;

					ProductsBook.Products.Add(product);
				}
				
				// The barcode belongs to the current packing (new or added). The product-level
				// barcode is blanked.
				if(barcodeColumnIndex!=-1)
				{
					string barcode = Convert.ToString(workSheet.Cells[row,barcodeColumnIndex].Value);
					product.Barcode = "";
					packing.Barcode = barcode.Trim();
				}
				
				// The marking is kept on the product and blanked on the packing, the reverse of
				// the barcode.
				if(markingColumnIndex!=-1)
				{
					string marking = Convert.ToString(workSheet.Cells[row,markingColumnIndex].Value);
					product.Marking = marking.Trim();
					packing.Marking = "";
				}
					
				if(priceColumnIndex!=-1)
				{
					double price = 0;
					object objPrice = workSheet.Cells[row,priceColumnIndex].Value;
					if(objPrice!=null && !"".Equals(objPrice))
						try
					{
						price = Convert.ToDouble(objPrice);
					}catch{}
					
					packing.Fields.Add("price",price);
				}
					
				// "Remains" is added only when the cell converts. A conversion failure leaves the
				// field absent.
				if(remainsColumnIndex!=-1)
				{
					try
					{
						double remains = Convert.ToDouble(workSheet.Cells[row,remainsColumnIndex].Value);
						packing.Fields.Add("Remains",remains);
					}catch{}
				}
					
				// Extra columns are copied as raw cell values without conversion, and blank cells
				// are skipped.
				for(int i=0;i<names.Count;i++)
				{
					string name = cols[i] as string;
					int col = (int)names[i];
					object value = workSheet.Cells[row,col].Value;
					if(value == null || value is string && ((string)value)=="")
						continue;
					packing.Fields.Add(name,value);
				}
					
				// A blank id cell gives product.Id "" rather than null, so the fallback above did
				// not apply. For a named product, the packing id is then replaced by the running
				// key.
				if(product.Id==null || product.Id==string.Empty)
				{
					if(product.Name!=null && product.Name!=string.Empty)
						packing.Id = key.ToString();
				}

				row++;
			}
			// The book is persisted once, after all rows are read.
			ProductsBook.Persist();
		}
		
		//*******************************PalletsBook
		public override void UpdatePalletsBook()
		{
			// Rebuilds PalletsBook from the pallets workbook. A missing file or a missing barcode
			// title returns silently, and the existing pallets are cleared only after the title is
			// found.
			string xlsFile = this.GetPalletsFileName();
			if(!File.Exists(xlsFile))
				return;

			IWorkbook workBook = Factory.OpenWorkbook(xlsFile);
			if(workBook==null)
				throw new Exception(string.Format("Файл для конвертации отсутствует. ",xlsFile));
				
			IWorksheet workSheet = workBook.Worksheets[1];
			IRange usedRange = workSheet.UsedRange;
            
			int nCol = usedRange.Column;
			int nRow = usedRange.Row;
			int nCols = usedRange.Column + usedRange.Columns.Count;
			int nRows = usedRange.Row + usedRange.Rows.Count;
				
			int firstRow = -1;
			int barcodeColumnIndex = -1;

			int lastRow = nRows;
			int row = nRow;
			while(row<lastRow)
			{
				int col = nCol;
				while(col<nCols)
				{
					IRange cell = workSheet.Cells[row,col];
					string str = cell.Value as string;
					if(str==null || str==string.Empty)
					{
						col++;
						continue;
					}
					
					// Titles are trimmed and lower-cased before matching.
					str = str.Trim().ToLower();
						
					if(Common.CheckName(PalletsColumnNames.barcodeColumn,str))
					{
						barcodeColumnIndex = col;
						if(firstRow==-1)
						{
							firstRow = row+1;
							lastRow = row;
						}
					}
					col++;
				}
				row++;
			}
			if(firstRow==-1 || barcodeColumnIndex==-1)
				return;

			PalletsBook.Pallets.Clear();
			row = firstRow;
			while(row<nRows)
			{
				string barcode = Convert.ToString(workSheet.Cells[row,barcodeColumnIndex].Value);
				// Rows with a blank barcode cell are skipped instead of ending the loop.
				if(barcode==null || barcode==string.Empty)
				{
					row++;
					continue;
				}
				Pallet pallet = new Pallet();
				// All spaces are removed, so "12 34 5" is stored as "12345".
				pallet.Barcode = barcode.Replace(" ","");
				PalletsBook.Pallets.Add(pallet);
				row++;
			}
		}
		//Обновление единиц измерения
		public override void UpdateUnitsBook()
		{
			// The units book always ends up with exactly one unit, id "1" with quantity 1, which
			// is the UnitId every imported product receives.
			UnitsBook.Units.Clear();
			Unit unit = new Unit();
			unit.Id = "1";
			unit.Name = "ед. изм.";
			unit.Quantity = 1;
			UnitsBook.Units.Add(unit);

		}
		//таблички с полками
		public override CellCollection GetCells()
		{
			// Returns null when the cells file is missing, and an empty collection when the name
			// or barcode title is absent.
			string xmlFile = this.GetCellsFileName();
			if(!File.Exists(xmlFile))
				return null;

			IWorkbook workBook = Factory.OpenWorkbook(xmlFile);
			if(workBook==null)
				throw new Exception(string.Format("Файл {0} для конвертации отсутствует. ",xmlFile));
				

			IWorksheet workSheet = workBook.Worksheets[1];
			IRange usedRange = workSheet.UsedRange;
            
			int nCol = usedRange.Column;
			int nRow = usedRange.Row;
			int nCols = usedRange.Column + usedRange.Columns.Count;
			int nRows = usedRange.Row + usedRange.Rows.Count;
				
			int firstRow = -1;
			int nameColumnIndex = -1;
			int barcodeColumnIndex = -1;

			int lastRow = nRows;
			int row = nRow;
			while(row<lastRow)
			{
				int col = nCol;
				while(col<nCols)
				{
					IRange cell = workSheet.Cells[row,col];
					string str = cell.Value as string;
					if(str==null || str==string.Empty)
					{
						col++;
						continue;
					}
					str = str.Trim().ToLower();
						
					// The two title checks are independent rather than else-chained, so a title
					// matching both lists sets both columns.
					if(Common.CheckName(CellsColumnNames.nameColumn,str))
					{
						nameColumnIndex = col;
						if(firstRow==-1)
						{
							firstRow = row+1;
							lastRow = row;
						}
					}
					// The barcode title is recognised with the product column names, not a
					// cells-specific list.
					if(Common.CheckName(ProductColumnNames.barcodeColumn,str))
					{
						barcodeColumnIndex = col;
						if(firstRow==-1)
						{
							firstRow = row+1;
							lastRow = row;
						}
					}
					col++;
				}
				row++;
			}

			CellCollection cells = new CellCollection();
			if(firstRow==-1 || nameColumnIndex==-1 || barcodeColumnIndex==-1)
				return cells;

			row = firstRow;
			while(row<nRows)
			{
				string barcode = Convert.ToString(workSheet.Cells[row,barcodeColumnIndex].Value);
				if(barcode==null || barcode==string.Empty)
				{
					row++;
					continue;
				}
				// Trimming happens before the second emptiness check, so whitespace-only barcodes
				// are skipped too.
				barcode = barcode.Trim();
				if(barcode=="")
				{
					row++;
					continue;
				}
				Cell cell = new Cell();
				cell.Barcode = barcode;
				if(nameColumnIndex>-1)
				{
					// The shelf name is stored untrimmed, as read.
					cell.Name = Convert.ToString(workSheet.Cells[row,nameColumnIndex].Value);
				}
				else
				{
					cell.Name = "";
				}
				
				cells.Add(cell);
				row++;
			}
			return cells;
		}

		/// <summary>
		/// Builds one Document from a workbook whose file name begins with the document type name.
		/// Column positions come from an upload template named after the type when one exists,
		/// otherwise from a header row in the file itself. Each data row becomes a DocumentItem.
		/// </summary>
		public override Document GetDocument(string file)
		{
			//cut extention
			string name = Path.GetFileNameWithoutExtension(file);
			
			// The type name is the leading run of letters, digits and spaces in the file name.
			// "Приход_001.xls" stops at "_" and yields "Приход".
			int nc=0;
			while(nc<name.Length)
			{
				if(!char.IsLetterOrDigit(name,nc) && !char.IsWhiteSpace(name,nc))
				{
					break;
				}
				nc++;
			}

			string typeName = name.Substring(0,nc);
			typeName = typeName.Trim();//если был конец строки,уберем пробел.
			
			//вытаскиваем таблички с именами столбцов
			IWorkbook workBook = Factory.OpenWorkbook(file);
			if(workBook==null)
				throw new Exception(string.Format("Файл {0} для конвертации отсутствует. ",file));

			IWorksheet workSheet = workBook.Worksheets[1];
			IRange usedRange = workSheet.UsedRange;
            
			int nCol = usedRange.Column;
			int nRow = usedRange.Row;
			int nCols = usedRange.Column + usedRange.Columns.Count;
			int nRows = usedRange.Row + usedRange.Rows.Count;
				
			int firstRow = -1;
			int nameColumnIndex = -1;
			int idColumnIndex = -1;
			int tocellColumnIndex = -1;
			int fromcellColumnIndex = -1;
			int ssccColumnIndex = -1;
			int priceColumnIndex = -1;
			int barcodesColumnIndex = -1;
			int markingColumnIndex = -1;
			int unitColumnIndex = -1;
			int declaredColumnIndex = -1;
			int currentColumnIndex = -1;
			int finishColumnIndex = -1;
			// finishString is the cell text that marks the end of the data. It can only be set
			// from a template.
			string finishString = "";

			// other columns
			ArrayList names = new ArrayList();
			ArrayList cols = new ArrayList();
			// dict maps a column index to constant text from a {Item.X=value} placeholder. Such a
			// column uses that constant on every row instead of the sheet cell.
			Hashtable dict = new Hashtable();

			int lastRow = nRows;
			int row;
			
			// Template mode: placeholders in the template at the same coordinates describe the
			// upload file's columns.
			if(File.Exists(Path.Combine(Common.UploadTemplatesFolder,typeName + ".xls")))
			{
				IWorkbook workBook_t = Factory.OpenWorkbook(Path.Combine(Common.UploadTemplatesFolder,typeName + ".xls"));
				if(workBook_t==null)
					throw new Exception("Не удалось загрузить файл шаблона " + Path.Combine(Common.UploadTemplatesFolder,typeName + ".xls"));
				IWorksheet workSheet_t = workBook_t.Worksheets[1];
				IRange usedRange_t = workSheet_t.UsedRange;
				int nCol_t = usedRange_t.Column;
				int nRow_t = usedRange_t.Row;
				int nCols_t = usedRange_t.Column + usedRange_t.Columns.Count;
				int nRows_t = usedRange_t.Row + usedRange_t.Rows.Count;

				int row_t = nRow_t;
				while(row_t<nRows_t)
				{
					int col_t = nCol_t;
					while(col_t<nCols_t)
					{
						IRange cell = workSheet_t.Cells[row_t,col_t];
						string str = cell.Value as string;
						if(str==null || str==string.Empty)
						{
							col_t++;
							continue;
						}
						
						str = str.Trim();
						// "конец:" or "finish:" marks the stop column, and the text after the
						// colon is the stop value. "Конец: Итого" sets finishString to "Итого"; 6
						// is the length of "конец:".
						if(str.StartsWith("конец:") || str.StartsWith("Конец:"))
						{
							finishColumnIndex = col_t;
							finishString = str.Substring(6).Trim();
						}
						else if(str.StartsWith("finish:") || str.StartsWith("Finish:"))
						{
							finishColumnIndex = col_t;
							finishString = str.Substring("finish:".Length).Trim();
						}
						else if(str.StartsWith("{") && str.EndsWith("}"))
						{
							// Example: "{Item.price=10}" becomes "Item.price=10", which splits
							// into "Item", "price" and "10". item is "price", and "10" is stored
							// as that column's constant.
							str = str.Substring(1, str.Length-2);
							string[] items = str.Split(new char[]{'.', '='});
							// Only placeholders whose first part is "Item" are used. Others are
							// skipped entirely.
							if (items.Length > 1 && items[0] == "Item")
							{
								string item = items[1];
								if(str.IndexOf("=")!=-1)
								{
									string val = items[items.Length-1];
									dict[col_t] = val.Trim();
								}
								// Each property is recognised either by the configured localized
								// names or by its English property name.
								if(Common.CheckName(DocumentColumnNames.nameColumn, item) || item=="ProductName")
								{
									nameColumnIndex = col_t;
									// In template mode data starts on the placeholder row itself,
									// not the row after. The upload file's data rows line up with
									// the template's placeholder rows.
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.idColumn, item) || item == "ProductId")
								{
									idColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.firstCellColumn, item) || item == "FirstCellId")
								{
									fromcellColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.secondCellColumn, item) || item == "SecondCellId")
								{
									tocellColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.priceColumn, item) || item == "price")
								{
									priceColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.ssccColumn, item) || item == "SSCC")
								{
									ssccColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.barcodesColumn, item) || item == "Barcode")
								{
									barcodesColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.markingColumn, item) || item == "Marking")
								{
									markingColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.unitColumn, item) || item == "UnitId")
								{
									unitColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.declaredColumn, item) || item == "DeclaredQuantity")
								{
									declaredColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else if(Common.CheckName(DocumentColumnNames.currentColumn, item) || item == "CurrentQuantity")
								{
									currentColumnIndex = col_t;
									if(firstRow==-1)
										firstRow = row_t;
								}
								else
								{
									// An unrecognised Item property becomes an extra field named
									// by the property text, wherever it appears in the template.
									if(firstRow==-1)
										firstRow = row_t;
									names.Add(col_t);
									cols.Add(item);
								}
							}
						}//if startsWith({)
						col_t++;
					}
					row_t++;
				}
			}//if file.exists
			else 
			{
				// Header mode works like the products header search, except the cell text is
				// passed to CheckName untrimmed and in its original case.
				row = nRow;
				while(row<lastRow)
				{
					int col = nCol;
					while(col<nCols)
					{
						IRange cell = workSheet.Cells[row,col];
						string str = cell.Value as string;
						if(str==null || str==string.Empty)
						{
							col++;
							continue;
						}
						
						if(Common.CheckName(DocumentColumnNames.nameColumn,str))
						{
							nameColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.idColumn,str))
						{
							idColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.firstCellColumn,str))
						{
							fromcellColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.secondCellColumn,str))
						{
							tocellColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.priceColumn,str))
						{
							priceColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.ssccColumn,str))
						{
							ssccColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.barcodesColumn,str))
						{
							barcodesColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.markingColumn,str))
						{
							markingColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.unitColumn,str))
						{
							unitColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.declaredColumn,str))
						{
							declaredColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(Common.CheckName(DocumentColumnNames.currentColumn,str))
						{
							currentColumnIndex = col;
							if(firstRow==-1)
							{
								firstRow = row+1;
								lastRow = row;
							}
						}
						else
							if(nameColumnIndex!=-1 || idColumnIndex!=-1 || 
							barcodesColumnIndex!=-1 || markingColumnIndex!=-1 || 
							unitColumnIndex!=-1 || declaredColumnIndex!=-1 ||
							currentColumnIndex!=-1 || ssccColumnIndex!=-1 ||
							priceColumnIndex!=-1 || fromcellColumnIndex!=-1 ||
						tocellColumnIndex!=-1)
						{
							// An unrecognised title becomes an extra field only after some
							// recognised column has been found.
							names.Add(col);
							cols.Add(str);
						}
						col++;
					}
					row++;
				}
			}


			Document doc = new Document();
			doc.Name = name;
			// A case-insensitive match replaces typeName with the registered spelling. Without a
			// match the typed spelling is kept, and FindByName decides below.
			foreach(DocumentType dt in Environment.Instance.DocumentTypes)
			{
				if(dt.Name.ToLower()==typeName.ToLower())
				{
					typeName = dt.Name;
					break;
				}
			}
			
			doc.DocumentTypeName = typeName;

			// Imported documents always get warehouse "1" and an empty user.
			doc.WarehouseId = "1";
			doc.UserId = "";
			doc.UserName = "";

			// The document Id is the whole file name without extension.
			if(nc+1<name.Length)
				doc.Id = name;
			else
				doc.Id = name;

			// An unknown document type aborts the import with an exception.
			DocumentType docType = Environment.Instance.DocumentTypes.FindByName(doc.DocumentTypeName);
			if(docType==null)
				throw new Exception("Не найден тип документа '" + doc.DocumentTypeName + "'. Выгрузка не выполнена!");
			
			//подробности документа.
			if(firstRow==-1)
				throw new Exception(string.Format("Колонки документа в файле {0} не найдены. ",file));
			row = firstRow;
			while(row<nRows)
			{
				string    productId   = null,
					productName = null,
					barcodes    = null,
					marking     = null,
					cell        = "",
					tocell      = "",
					sscc        = "";
				
				double price = 0;
				
				if(finishColumnIndex!=-1)
				{
					// A row whose stop-column text equals finishString, ignoring case, ends the
					// import, and that row is not added.
					string finishItem = Convert.ToString(workSheet.Cells[row,finishColumnIndex].Value).Trim();
					if(string.Compare(finishItem, finishString, true) == 0)
						break;
				}
				if(nameColumnIndex!=-1)
				{
					// For every property, a template constant from dict takes precedence over the
					// cell value.
					if(dict.ContainsKey(nameColumnIndex))
						productName = dict[nameColumnIndex] as string;
					else
						productName = Convert.ToString(workSheet.Cells[row,nameColumnIndex].Value);
				}
				if(idColumnIndex!=-1)
				{
					if(dict.ContainsKey(idColumnIndex))
						productId = dict[idColumnIndex] as string;
					else
						productId = Convert.ToString(workSheet.Cells[row,idColumnIndex].Value);
				}
				
				if(barcodesColumnIndex!=-1)
				{
					if(dict.ContainsKey(barcodesColumnIndex))
						barcodes = dict[barcodesColumnIndex] as string;
					else
						barcodes = Convert.ToString(workSheet.Cells[row,barcodesColumnIndex].Value);
				}
				if(markingColumnIndex!=-1)
				{
					if(dict.ContainsKey(markingColumnIndex))
						marking = dict[markingColumnIndex] as string;
					else
						marking = Convert.ToString(workSheet.Cells[row,markingColumnIndex].Value);
				}
				if(ssccColumnIndex!=-1)
				{
					if(dict.ContainsKey(ssccColumnIndex))
						sscc = dict[ssccColumnIndex] as string;
					else
						sscc = Convert.ToString(workSheet.Cells[row,ssccColumnIndex].Value);
				}
				if(priceColumnIndex!=-1)
				{
					if(dict.ContainsKey(priceColumnIndex))
						price = Convert.ToDouble(dict[priceColumnIndex]);
					else
					{
						object objPrice = workSheet.Cells[row,priceColumnIndex].Value;
						if(objPrice!=null && !"".Equals(objPrice))
							try
						{
							price = Convert.ToDouble(objPrice);
						}catch{}
					}
				}
				
				if(fromcellColumnIndex!=-1)
				{
					if(dict.ContainsKey(fromcellColumnIndex))
						cell = dict[fromcellColumnIndex] as string;
					else
						cell = Convert.ToString(workSheet.Cells[row,fromcellColumnIndex].Value);
				}
				
				if(tocellColumnIndex!=-1)
				{
					if(dict.ContainsKey(tocellColumnIndex))
						tocell = dict[tocellColumnIndex] as string;
					else
						tocell = Convert.ToString(workSheet.Cells[row,tocellColumnIndex].Value);
				}

				// Values are trimmed. A null value stays null.
				productId = productId==null?null:productId.Trim();
				productName = productName==null?null:productName.Trim();
				barcodes = barcodes==null?null:barcodes.Trim();
				marking = marking==null?null:marking.Trim();
					
				
				tocell = tocell==null?null:tocell.Trim();
				cell = cell==null?null:cell.Trim();
					
					
				sscc = sscc==null?null:sscc.Trim();

				string packingId = "";
						
				DocumentItem docItem = new DocumentItem();
				// An explicit product id is used as is. Otherwise the product is looked up by
				// barcode, then marking, then name, then the fallback ids.
				if(productId!=null && productId!="")
				{
					docItem.ProductId = productId;
				}
				else
				{
					Product ware = null;
					if(barcodes!=null && barcodes!="")
					{
						// The barcode is matched first against product barcodes, then against
						// every product's packings. A packing match also fixes which packing the
						// item uses.
						ProductCollection prods = ProductsBook.Products.FindByBarcode(barcodes);

						if(prods.Count>0)
							ware = prods[0];
						else
						{
							//jumping each wares and looking for its packings.
							foreach(Product p in ProductsBook.Products)
							{
								PackingCollection packings = p.Packings.FindByBarcode(barcodes);
								if(packings.Count>0)
								{
									ware = p;
									packingId = packings[0].Id;
									break;
								}
							}
						}
					}
					if(ware==null && marking!=null && marking!="")
					{
						ProductCollection prods = ProductsBook.Products.FindByMarking(marking);
						if(prods.Count>0)
							ware = prods[0];
					}
					if(ware==null && productName!=null && productName!="")
					{
						ProductCollection prods = ProductsBook.Products.FindByName(productName);
						if(prods.Count>0)
							ware = prods[0];
					}
					if(ware==null)
					{
						// Rows with no match fall back to product "000000", then to product "*".
						ware = ProductsBook.Products.FindById("000000");
						if(ware==null)
							ware = ProductsBook.Products.FindById("*");
					}
					if(ware==null)
					{
						// Without even a fallback product, the item is written as product "*" with
						// packing "шт".
						docItem.ProductId = "*";
						docItem.PackingId = "шт";
					}
					else
					{
						// The base packing is used unless the barcode matched a specific packing.
						if(string.IsNullOrEmpty(packingId))
							packingId = ware.BasePackingId;
						docItem.ProductId = ware.Id;
						docItem.PackingId = packingId;
					}
				}
				if(sscc!=null && sscc!="")
					docItem.SSCC = sscc;
				
				if(cell!=null && cell!="")
					docItem.FirstCellId = cell;
					
				if(tocell!=null && tocell!="")
					docItem.SecondCellId = tocell;

				// The price goes into the item field "cost". It is added whenever a price column
				// exists, even when it is 0.
				if(priceColumnIndex!=-1)
					docItem.Fields.Add("cost",price);


				if(declaredColumnIndex!=-1)
				{
					// A quantity that fails to convert leaves the item's default value rather than
					// aborting.
					try
					{
						decimal d;
						if(dict.ContainsKey(declaredColumnIndex))
							d = Convert.ToDecimal(dict[declaredColumnIndex]);
						else
							d = Convert.ToDecimal(workSheet.Cells[row,declaredColumnIndex].Value);
						docItem.DeclaredQuantity = d;
					}catch{}
				}
						
				if(currentColumnIndex!=-1)
				{
					try
					{
						decimal d;
						if(dict.ContainsKey(currentColumnIndex))
							d = Convert.ToDecimal(dict[currentColumnIndex]);
						else
							d = Convert.ToDecimal(workSheet.Cells[row,currentColumnIndex].Value);
						docItem.CurrentQuantity = d;

					}catch{}
				}
						
				// Only items with a product id are added, and their extra fields are attached
				// here.
				if(docItem.ProductId!=null && docItem.ProductId!=string.Empty)
				{
					for(int i=0;i<names.Count;i++)
					{
						string fieldName = (string)cols[i];
						int col = (int)names[i];
						object value;
						if(dict.ContainsKey(col))
							value = dict[col];
						else
							value = workSheet.Cells[row,col].Value;
						
						if(value==null || value is string && ((string)value)=="")
							continue;
						
						// Extra fields defined in the document type are converted to that column's
						// type with the invariant culture, so "1.5" parses the same on any locale.
						// A failed conversion throws and aborts the import. Fields not defined
						// there are stored unconverted.
						FieldInfo fi = docType.Columns.FindByFieldName(fieldName);
						if(fi!=null)
						{
							try
							{
								if(fi.FieldTypeCode == TypeCode.Int32)
									value = Convert.ToInt32(value,CultureInfo.InvariantCulture);
								else
								if(fi.FieldTypeCode == TypeCode.Int16)
									value = Convert.ToInt16(value,CultureInfo.InvariantCulture);
								else
								if(fi.FieldTypeCode == TypeCode.Single)
									value = Convert.ToSingle(value,CultureInfo.InvariantCulture);
								else
								if(fi.FieldTypeCode == TypeCode.Double)
									value = Convert.ToDouble(value,CultureInfo.InvariantCulture);
								else
								if(fi.FieldTypeCode == TypeCode.String)
									value = value.ToString();
							}
							catch(Exception e)
							{
								throw new Exception("Ошибка при преобразовании поля '" + fieldName + "'. Значение: " + value + ". Тип поля: " + fi.FieldType + ". Описание: " + e.Message);
							}
						}
						docItem.Fields.Add(fieldName, value);
					}

					doc.DeclaredItems.Add(docItem);
				}
				row++;
			}
			return doc;
		}

		private string downloadTemplatesFolder;
		public string DownloadTemplatesFolder
		{
			get{return downloadTemplatesFolder;}
			set{downloadTemplatesFolder = value;}
		}

		public void BeginConvertDocuments()
		{

		}
		/// <summary>
		/// Converts a 1-based column number to letters, for columns 1 to 256. 28 becomes 27 after
		/// the decrement: 27/26-1 = 0 gives "A" and 27%26 = 1 gives "B", so the result is "AB". 26
		/// gives "Z" and 256 gives "IV".
		/// </summary>
		private string GetColumnName(int iColumn)
		{
			if(iColumn < 1 | iColumn > 256)
			{
				throw new ArgumentOutOfRangeException("iColumn", iColumn, "Value cannot be less than 1 and greater than than 256.");
			}
			
			iColumn--;
			string cName = iColumn >= 26?Convert.ToChar(65+(iColumn/26-1)).ToString():string.Empty;
			return cName + Convert.ToChar(65 + iColumn%26).ToString();
		}
		/// <summary>
		/// A single cell gives text like "B3". A block starting at row 3, column 2 with 3 rows and
		/// 3 columns gives "B3:D5".
		/// </summary>
		private string GetRangeName(IRange range)
		{
			if(range.Columns.Count==1 && range.Rows.Count==1)
				return GetColumnName(range.Column) + range.Row;
			else
				return GetColumnName(range.Column) + range.Row + ":" + GetColumnName(range.Column + range.Columns.Count-1) + (range.Row + range.Rows.Count-1);
		}

		/// <summary>
		/// Writes the document to a new workbook laid out by the download template for its type,
		/// falling back to "Документ.xls", and throws if neither exists.
		/// </summary>
		public override void ConvertDocument(Document doc)
		{
			string templ = Path.Combine(Common.DownloadTemplatesFolder, doc.DocumentTypeName+".xls");
			if(!File.Exists(templ))
			{
				templ = Path.Combine(Common.DownloadTemplatesFolder, "Документ.xls");
				if(!File.Exists(templ))
					throw new Exception("Файл шаблона не найден по пути: " + templ);
			}
			IWorkbook workBookT = Factory.OpenWorkbook(templ);
			if(workBookT==null)
				throw new Exception(string.Format("Не удалось открыть файл '{0}'",templ));
				
			IWorksheet workSheetT = workBookT.Worksheets[1];
			IRange usedRangeT = workSheetT.UsedRange;
            
			int nColT = usedRangeT.Column;
			int nRowT = usedRangeT.Row;
			int nColsT = usedRangeT.Column + usedRangeT.Columns.Count;
			int nRowsT = usedRangeT.Row + usedRangeT.Rows.Count;
				
			// A non-empty string in the first column of the template's used range turns that row
			// into a list row. The string names the Session value whose items fill it.
			Hashtable templVars = new Hashtable();
			IRange colT = usedRangeT.Columns[1];
			int i=nRowT;
			while(i<nRowsT)
			{
				IRange cell = colT.Rows[i];
				object val = cell.Value;
				if(val is string && ((string)val)!=string.Empty)
					templVars[i] = val;
				i++;
			}

			IWorkbook workBook = Factory.CreateWorkbook();
			IWorksheet workSheet = workBook.Worksheets.Add();
			string name = string.Format("{0} {1}",doc.DocumentTypeName, doc.CreateDate.ToString("dd.MM.yy HH.mm.ss"));
			// Sheet names are cut to 31 characters. The date part plus its separating space take
			// 18 characters, so type names longer than 13 characters are truncated.
			if(name.Length>31)
				name = name.Substring(0,31);
			workBook.Worksheets[1].Name = name;
			workSheet = workBook.Worksheets[1];

			// The document must be in the Session before any template cell is evaluated, because
			// the cell expressions read it from there.
			Session.ActiveSession.SetWithoutEvent("Document", doc);

			// lastRowsForColumn holds the item count written per template column,
			// mergeRangesByLastRow holds the output ranges of expanded lists for formula
			// rewriting, and mergedCells holds template cells already covered by a merge.
			Hashtable lastRowsForColumn = new Hashtable();
			Hashtable mergeRangesByLastRow = new Hashtable();
			Hashtable mergedCells = new Hashtable();
			i = nRowT;
			while(i<nRowsT)
			{
				// Column nColT only holds list markers and is not copied. Template column j is
				// written to output column j-1, so the whole layout shifts one column left.
				int j = nColT+1;
				while(j<nColsT)
				{
					if(mergedCells.ContainsKey(i+":"+j))
					{
						j++;
						continue;
					}
					IRange cellT = usedRangeT.Cells[i,j];
					IRange cell = workSheet.Cells[i,j-1];
					if(templVars.ContainsKey(i))
					{
						// datalist

						string templVarName = templVars[i] as string;
						string templ2 = cellT.Value as string;
						// If the named value is not enumerable, the cell gets only the template's
						// formatting and no value.
						IEnumerable dataList = Session.ActiveSession.FindTemplateValue(templVarName) as IEnumerable;
						if(dataList!=null)
						{
							int k = 1;
							IRange lastRow = cell;
							foreach(object item in dataList)
							{
								// "Item" is set before each row's expression is evaluated, so the
								// expression reads the current list element.
								Session.ActiveSession.SetWithoutEvent("Item", item);

								CopyCell(cellT, lastRow);
								if(templ2!=null && templ2!=string.Empty)
								{
									lastRow.Value = Session.ActiveSession.FindTemplateValue(templ2);
								}
								// Each item moves one row down. Three items starting at row 5 fill
								// rows 5, 6 and 7, leaving k at 4 and the stored count at 3.
								lastRow = workSheet.Cells[i+k,j-1];
								k++;
							}
							lastRowsForColumn[j] = k-1;
							// save merged ranges to correct link-formulas in this ranges.
							IRange rr = workSheet.Cells[i,j-1,i+k-2,j-1];
							mergeRangesByLastRow[i+rr.Rows.Count+":"+(j-1)] = rr;
						}
						else
						{
							CopyCell(cellT, cell);
						}
					}
					else
					{
						if(lastRowsForColumn.ContainsKey(j))
						{
							// Non-list cells in a column that held a list are pushed down by
							// count-1, so they land below the expanded block. With 3 items, a
							// template cell on row 6 goes to row 8. An empty list shifts nothing.
							int newRow = (int)lastRowsForColumn[j]-1;
							if(newRow<0)
								newRow = 0;
							cell = workSheet.Cells[i+newRow,j-1];
						}
						if(cellT.MergeCells)
						{
							// The merge is recreated at the template's own rows, moved one column
							// left. The list shift above does not apply to merged cells.
							IRange rangeT0 = cellT.MergeArea;
							IRange range = workSheet.Cells[rangeT0.Row, rangeT0.Column-1, rangeT0.Row+rangeT0.Rows.Count-1, rangeT0.Column-1+rangeT0.Columns.Count-1];
							for(int ii2=rangeT0.Row;ii2<rangeT0.Row+rangeT0.Rows.Count;ii2++)
							{
								for(int jj2=rangeT0.Column;jj2<rangeT0.Column+rangeT0.Columns.Count;jj2++)
								{
									// Every template cell in the merge area is marked so the loop
									// skips it.
									mergedCells[ii2+":"+jj2] = null;
								}
							}
							range.MergeCells = true;
							cell = range;
							
							CopyCell(cellT, cell);

							string templ2 = cellT.Value as string;
							if(templ2!=null && templ2 != string.Empty)
							{
								// A merged block's value goes into its top-left output cell.
								workSheet.Cells[cellT.MergeArea.Row,cellT.MergeArea.Column-1].Value = Session.ActiveSession.ProcessTemplate(templ2);
							}
						}
						else
						{
							CopyCell(cellT, cell);

							string templ2 = cellT.Value as string;
							if(templ2!=null && templ2 != string.Empty)
							{
								// Plain cells are evaluated with ProcessTemplate, whereas list
								// cells use FindTemplateValue per item.
								cell.Value = Session.ActiveSession.ProcessTemplate(templ2);
							}
						}
					}

					j++;
				}
				i++;
			}

			// recalc formulas
			// for each cell
			// parse formula to tokens
			// if type is range - token.key is range - set new range values to new token
			// if type is string - copy to current range name
			// then prepare new formula and set it	

			usedRangeT = workSheet.UsedRange;
            
			// The second pass walks the output sheet and rewrites every formula cell.
			nColT = usedRangeT.Column;
			nRowT = usedRangeT.Row;
			nColsT = usedRangeT.Column + usedRangeT.Columns.Count;
			nRowsT = usedRangeT.Row + usedRangeT.Rows.Count;

			i = nRowT;
			while(i<nRowsT)
			{
				int j = nColT;
				while(j<nColsT)
				{
					IRange cellT = workSheet.Cells[i,j];
					if(cellT.HasFormula)
					{
						try
						{
							// The formula is split into tokens and rebuilt token by token,
							// changing only range references.
							ExcelFormula f = new ExcelFormula(cellT.Formula as string);
							string newFormula = "";
							foreach(ExcelFormulaToken token in f)
							{
								string val = null;
								if(token.Subtype == ExcelFormulaTokenSubtype.Range)
								{
									int topRow = 0;
									int leftCol = 0;
									int bottomRow = 0;
									int rightCol = 0;
									NativeExcel.Core.CellRange.StringToRC1RC1(token.Value, ref topRow, ref leftCol, ref bottomRow, ref rightCol);

									// This key uses the same "row:column" text form as the keys
									// stored for expanded lists. A matching reference is replaced
									// by the whole expanded block.
									string rangeKey = (topRow+1).ToString() + ":" + leftCol;
									
									if(mergeRangesByLastRow.ContainsKey(rangeKey))
									{
										IRange newRange = mergeRangesByLastRow[rangeKey] as IRange;
										val = GetRangeName(newRange);
									}
									else
									{
										// Any other reference is resolved against the template
										// sheet and written back in A1 form.
										IRange _range = workSheetT.Range[topRow, leftCol, bottomRow, rightCol];
										val = GetRangeName(_range);
									}
								}
								else
								{
									// Start and stop tokens carry no parentheses in their value,
									// so "(" and ")" are added back here.
									if(token.Subtype == ExcelFormulaTokenSubtype.Stop)
										val = ")";
									else
									{
										if(token.Subtype == ExcelFormulaTokenSubtype.Range)
										{
											val = token.Value;
										}
										else
										{
											val = token.Value;
											if(token.Subtype == ExcelFormulaTokenSubtype.Start)
											{
												val += "(";
											}
										}
									}
								}
								newFormula += val;
							}

							cellT.Formula =  "=" + newFormula;
						}
						catch(Exception e)
						{
							// A formula that cannot be rebuilt keeps its text and gets a cell
							// note, and the export continues.
							cellT.AddComment("Ошибка при обработке формулы! " + e.Message);
						}
					}
					j++;
				}
				i++;
			}

			string docName = doc.Name;
			if(docName==null || docName==string.Empty)
			{
				// A document without a name is saved under "Документ" plus the current time to the
				// minute.
				docName = "Документ " + DateTime.Now.ToString("dd.MM.yyyy HH.mm");
			}
			else
			{
				// Invalid path characters, plus "\", ":" and "/", are each replaced by ".", so
				// "Заказ 1/2" becomes "Заказ 1.2".
				char[] chs = new char[Path.InvalidPathChars.Length + 3];
				Path.InvalidPathChars.CopyTo(chs, 0);
				chs[Path.InvalidPathChars.Length] = '\\';
				chs[Path.InvalidPathChars.Length+1] = ':';
				chs[Path.InvalidPathChars.Length+2] = '/';
				foreach(char ch in chs)
				{
					docName = docName.Replace(ch, '.');
				}
			}
			string path = Path.Combine(Common.DownloadConvertFolder, docName+".xls");

			try
			{
				workBook.SaveAs(path);
			}
			finally
			{
			}
		}
		public void EndConvertDocuments()
		{

		}
		/// <summary>
		/// A source border with no line is not copied, so the target border keeps whatever it
		/// already had.
		/// </summary>
		void CopyBorder(IBorder sourceBorder, IBorder resBorder)
		{
			if(sourceBorder.LineStyle != XlLineStyle.xlLineStyleNone)
			{
				resBorder.Color = sourceBorder.Color;
				resBorder.ColorIndex = sourceBorder.ColorIndex;
				resBorder.LineStyle = sourceBorder.LineStyle;
				resBorder.Weight = sourceBorder.Weight;
			}
		}
		
		/// <summary>
		/// Explicit border, alignment and font copies run inside a try and are skipped on failure.
		/// The format paste after the try always runs, and its exceptions propagate.
		/// </summary>
		void CopyCell(IRange sourceCell, IRange resCell)
		{
			try
			{
				CopyBorder(sourceCell.Borders[XlBordersIndex.xlDiagonalUp],resCell.Borders[XlBordersIndex.xlDiagonalUp]);
				CopyBorder(sourceCell.Borders[XlBordersIndex.xlDiagonalDown],resCell.Borders[XlBordersIndex.xlDiagonalDown]);
				CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeBottom],resCell.Borders[XlBordersIndex.xlEdgeBottom]);
				CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeLeft],resCell.Borders[XlBordersIndex.xlEdgeLeft]);
				CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeRight],resCell.Borders[XlBordersIndex.xlEdgeRight]);
				CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeTop],resCell.Borders[XlBordersIndex.xlEdgeTop]);
			
				resCell.VerticalAlignment = sourceCell.VerticalAlignment;
				resCell.HorizontalAlignment = sourceCell.HorizontalAlignment;
				resCell.Font.Bold = sourceCell.Font.Bold;
				resCell.Font.Color = sourceCell.Font.Color;
				resCell.Font.ColorIndex = sourceCell.Font.ColorIndex;
				resCell.Font.Family = sourceCell.Font.Family;
				resCell.Font.Italic = sourceCell.Font.Italic;
				resCell.Font.Name= sourceCell.Font.Name;
				resCell.Font.OutlineFont= sourceCell.Font.OutlineFont;
				resCell.Font.Shadow = sourceCell.Font.Shadow;
				resCell.Font.Size = sourceCell.Font.Size;
				resCell.Font.Strikethrough = sourceCell.Font.Strikethrough;
				resCell.Font.Subscript = sourceCell.Font.Subscript;
				resCell.Font.Superscript = sourceCell.Font.Superscript;
				resCell.Font.Underline = sourceCell.Font.Underline;
			}catch{}
			sourceCell.Copy(resCell, XlPasteType.xlPasteFormats);
		}
	}
}
