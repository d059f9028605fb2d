/*
 * Loads workbooks into DataSets and writes session data to Excel through templates, without
 * needing Excel itself. LoadToDataTables turns each worksheet into a DataTable and stores the
 * name, alignment and width of each column in its ExtendedProperties. SaveWithTemplate copies the
 * first template sheet row by row into a new or existing workbook. Rows whose marker cell resolves
 * to a collection are handed to FillTable, which repeats the block once per item. FillTable
 * records where each expanded column landed in a shared dictionary, and formulas in later rows are
 * rewritten to point at those output ranges, so a table must come above the formulas that sum it.
 * SaveInteractive shows the save dialog and then takes either the plain spreadsheet export or the
 * template path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using Alnotor.Windows.Controls;
using Alnotor.Data;
using NativeExcel;
using ExcelFormulaParser;

namespace Alnotor.Excel
{
    /// <summary>
    /// Предоставляет базовые операции для сохранения таблиц DataTable в Excel-формате. Microsoft Excel не требуется.
    /// </summary>
    public static class ExcelOperations
    {
        /// <summary>
        /// Возвращает абсолютный путь к папке с Excel-шаблонами по умолчанию.
        /// </summary>
        public static string DefaultExcelTemplatesPath
        {
            get
            {
                // Built from the application base directory; nothing here checks that the folder
                // exists.
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelTemplates");
            }
        }

        /// <summary>
        /// Null until assigned; the first SaveInteractive overload adds user templates only when
        /// this is set and the directory exists.
        /// </summary>
        static string _userTemplatesPath;
        /// <summary>
        /// Устанавливает или возвращает абсолютный локальный путь к пользовательским Excel-шаблонам.
        /// </summary>
        public static string UserTemplatesPath { get => _userTemplatesPath; set => _userTemplatesPath = value; }

        /// <summary>
        /// Runs only when the range and the table have the same number of columns. The Add calls
        /// reject keys that are already present, so a second call on the same table throws.
        /// </summary>
        public static void FillExtendedProperties(DataTable tbl, IRange range)
        {
            if (range.Columns.Count == tbl.Columns.Count)
                for (int i = 1; i <= range.Columns.Count; i++)
                {
                    // Range columns are 1-based and DataTable columns are 0-based, hence the i -
                    // 1.
                    var dc = tbl.Columns[i - 1];

                    // Empty names are not stored, so consumers must handle the property being
                    // absent.
                    if (!String.IsNullOrEmpty(dc.ColumnName))
                        dc.ExtendedProperties.Add(Alnotor.Windows.Controls.Spreadsheet.ColumnNameProperty, dc.ColumnName);

                    TextAlignment tal = TextAlignment.Left;

                    // Alignment is read from the first row of the range only and mapped as in
                    // ConvertAlignment; values not listed fall back to Justify.
                    switch (range[1, i].HorizontalAlignment)
                    {
                        case XlHAlign.xlHAlignCenter: tal = TextAlignment.Center; break;
                        case XlHAlign.xlHAlignCenterAcrossSelection: tal = TextAlignment.Center; break;
                        case XlHAlign.xlHAlignDistributed: tal = TextAlignment.Justify; break;
                        case XlHAlign.xlHAlignFill: tal = TextAlignment.Justify; break;
                        case XlHAlign.xlHAlignGeneral: tal = TextAlignment.Left; break;
                        case XlHAlign.xlHAlignJustify: tal = TextAlignment.Justify; break;
                        case XlHAlign.xlHAlignLeft: tal = TextAlignment.Left; break;
                        case XlHAlign.xlHAlignRight: tal = TextAlignment.Right; break;
                        default: tal = TextAlignment.Justify; break;
                    }

                    dc.ExtendedProperties.Add(Alnotor.Windows.Controls.Spreadsheet.ColumnAlignmentProperty, tal);
                    // Converts the Excel width to a pixel-like width: a column width of 10 becomes
                    // 10 * 7 + 5 = 75.
                    dc.ExtendedProperties.Add(Alnotor.Windows.Controls.Spreadsheet.ColumnWidthProperty, range.Columns[i].ColumnWidth * 7.0 + 5);
                }
        }

        /// <summary>
        /// Center across selection becomes Center; Distributed, Fill and Justify become Justify;
        /// General and Left become Left; Right stays Right; any other value becomes Justify.
        /// </summary>
        public static TextAlignment ConvertAlignment(XlHAlign align)
        {
            TextAlignment tal;

            switch (align)
            {
                case XlHAlign.xlHAlignCenter: tal = TextAlignment.Center; break;
                case XlHAlign.xlHAlignCenterAcrossSelection: tal = TextAlignment.Center; break;
                case XlHAlign.xlHAlignDistributed: tal = TextAlignment.Justify; break;
                case XlHAlign.xlHAlignFill: tal = TextAlignment.Justify; break;
                case XlHAlign.xlHAlignGeneral: tal = TextAlignment.Left; break;
                case XlHAlign.xlHAlignJustify: tal = TextAlignment.Justify; break;
                case XlHAlign.xlHAlignLeft: tal = TextAlignment.Left; break;
                case XlHAlign.xlHAlignRight: tal = TextAlignment.Right; break;
                default: tal = TextAlignment.Justify;break;
            }

            return tal;
        }

        public static bool TryAutoExportInventory(string path)
        {
            return false;
        }

        /// <summary>
        /// Copies page settings in the listed order. The empty catch swallows the first failing
        /// property, so settings before it are applied and those after it are left as they were.
        /// </summary>
        static void CopyPageOptions(IPageSetup source, IPageSetup dest)
        {
            try
            {
                dest.BottomMargin = source.BottomMargin;
                dest.CenterFooter = source.CenterFooter;
                dest.CenterHeader = source.CenterHeader;
                dest.CenterHorizontally = source.CenterHorizontally;
                dest.CenterVertically = source.CenterVertically;
                dest.FitToPages = source.FitToPages;
                dest.FitToPagesTall = source.FitToPagesTall;
                dest.FitToPagesWide = source.FitToPagesWide;
                dest.FooterMargin = source.FooterMargin;
                dest.HeaderMargin = source.HeaderMargin;
                dest.LeftFooter = source.LeftFooter;
                dest.LeftHeader = source.LeftHeader;
                dest.LeftMargin = source.LeftMargin;
                dest.Orientation = source.Orientation;
                dest.PaperSize = source.PaperSize;
                dest.PrintArea = source.PrintArea;
                dest.PrintGridLines = source.PrintGridLines;
                dest.PrintHeadings = source.PrintHeadings;
                dest.PrintTitleColumns = source.PrintTitleColumns;
                dest.PrintTitleRows = source.PrintTitleRows;
                dest.RightFooter = source.RightFooter;
                dest.RightHeader = source.RightHeader;
                dest.RightMargin = source.RightMargin;
                dest.TopMargin = source.TopMargin;
                dest.Zoom = source.Zoom;
            }
            catch { }
        }

        /// <summary>
        /// Turns a 1-based column number from 1 to 256 into letters. For 28, the decremented value
        /// 27 gives 'A' + (27 / 26 - 1) = 'A' and 'A' + 27 % 26 = 'B', so "AB". For 256 it gives
        /// "IV". Single letters come out for 1 to 26.
        /// </summary>
        static string GetColumnName(int iColumn)
        {
            if (iColumn < 1 || iColumn > 256)
                throw new ArgumentOutOfRangeException("iColumn", iColumn, "Value cannot be less than 1 and greater than than 256.");

            iColumn--;

            string sFirst = iColumn >= 26 ? System.Convert.ToChar('A' + (iColumn / 26 - 1)).ToString() : string.Empty;
            return sFirst + System.Convert.ToChar('A' + iColumn % 26);
        }

        /// <summary>
        /// A single cell gives an address such as "B3". A larger range gives "first:last", where
        /// the last cell is the start plus the count minus one, so 3 columns by 5 rows from B3 give
        /// "B3:D7".
        /// </summary>
        static string GetRangeName(IRange range)
        {
            if (range.Columns.Count == 1 && range.Rows.Count == 1)
                return GetColumnName(range.Column) + range.Row.ToString();
            else
                return GetColumnName(range.Column) + range.Row.ToString() + ":"
                    + GetColumnName(range.Column + range.Columns.Count - 1) + (range.Row + range.Rows.Count - 1).ToString();
        }

        /// <summary>
        /// Always returns the "first:last" form, even for one cell: (2, 3, 2, 3) gives "B3:B3".
        /// </summary>
        static string GetRangeName(int firstColumn, int firstRow, int lastColumn, int lastRow)
        {
            return GetColumnName(firstColumn) + firstRow + ":" + GetColumnName(lastColumn) + lastRow;
        }

        /// <summary>
        /// Only a border that has a line style is copied, so a destination border is left untouched
        /// when the source has none.
        /// </summary>
        static void CopyBorder(IBorder sourceBorder, IBorder resBorder)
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
        /// Copies borders, alignment, row height, wrapping, font and number format property by
        /// property, then pastes formats.
        /// </summary>
        static void CopyCell(IRange sourceCell, IRange resCell)
        {
            try
            {
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlDiagonalDown], resCell.Borders[XlBordersIndex.xlDiagonalDown]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlDiagonalUp], resCell.Borders[XlBordersIndex.xlDiagonalUp]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeBottom], resCell.Borders[XlBordersIndex.xlEdgeBottom]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeLeft], resCell.Borders[XlBordersIndex.xlEdgeLeft]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeRight], resCell.Borders[XlBordersIndex.xlEdgeRight]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeTop], resCell.Borders[XlBordersIndex.xlEdgeTop]);
                resCell.VerticalAlignment = sourceCell.VerticalAlignment;
                resCell.HorizontalAlignment = sourceCell.HorizontalAlignment;
                resCell.RowHeight = sourceCell.RowHeight;
                resCell.WrapText = sourceCell.WrapText;
                resCell.ShrinkToFit = sourceCell.ShrinkToFit;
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
                resCell.NumberFormat = sourceCell.NumberFormat;
            }
            catch { }
            
            // Outside the try, so a failure of the format paste reaches the caller, while errors
            // in the explicit copy above are swallowed.
            sourceCell.Copy(resCell, XlPasteType.xlPasteFormats);
        }

        /// <summary>
        /// Makes one table per worksheet from its used range, named after the sheet, in the order
        /// the workbook lists them. The DataSet is named after the file path.
        /// </summary>
        public static DataSet LoadToDataTables(string path)
        {
            DataSet result = new DataSet();
            result.DataSetName = path;
            IWorkbook workbook = Factory.OpenWorkbook(path);

            foreach (IWorksheet ws in workbook.Worksheets)
            {
                IRange range = ws.UsedRange;
                DataTable tbl = range.GetDataTable(false, false);
                tbl.TableName = ws.Name;
                FillExtendedProperties(tbl, range);
                result.Tables.Add(tbl);
            }

            return result;
        }

        /// <summary>
        /// Returns false when the template cannot be opened or has no first sheet, and true after
        /// the output is saved. Template column A holds markers: it is not copied, and every output
        /// cell lands one column to the left of its template cell.
        /// </summary>
        public static bool SaveWithTemplate(Session session, string templatePath, string outPath, string sheetName, bool append)
        {
            IWorkbook templateWorkBook;

            templateWorkBook = Factory.OpenWorkbook(templatePath);

            if (templateWorkBook == null)
                return false;

            IWorksheet sourceSheet;

            sourceSheet = templateWorkBook.Worksheets[1];

            if (sourceSheet == null)
                return false;

            IWorkbook resWorkbook = null;            
            IWorksheet resSheet = null;            

            // A name longer than 13 characters is cut to its first 12, so a 14-character name
            // keeps 12. With the space and the 17-character timestamp, the result is at most 13 +
            // 1 + 17 = 31 characters, which is Excel's sheet-name limit.
            if (sheetName.Length > 13)
                sheetName = sheetName.Substring(0, 12);

            // Dots replace colons in the time because Excel does not allow colons in sheet names.
            sheetName = String.Format("{0} {1}", sheetName, DateTime.Now.ToString("dd.MM.yy HH.mm.ss"));
            
            // Append only opens an output file that already exists; otherwise a fresh workbook is
            // created below.
            if (append)
            {
                FileInfo fi = new FileInfo(outPath);
                
                if (fi.Exists)
                    resWorkbook = Factory.OpenWorkbook(outPath);
            }
            
            if (resWorkbook == null)
            {
                resWorkbook = Factory.CreateWorkbook();

                // A new workbook is reduced to exactly one sheet. Sheets are deleted from the last
                // one down so that the remaining indexes stay valid.
                if (resWorkbook.Worksheets.Count == 0)
                    resWorkbook.Worksheets.Add();
                else
                    for (int ws = resWorkbook.Worksheets.Count; ws > 1; ws--)
                        resWorkbook.Worksheets[ws].Delete();

                resWorkbook.Worksheets[1].Name = sheetName;
                resSheet = resWorkbook.Worksheets[1];                
            }
            else
            {
                // The timestamped name only matches an existing sheet when it was created in the
                // same second; otherwise a new sheet is added.
                resSheet = resWorkbook.Worksheets[sheetName];

                if (resSheet == null)
                {
                    resSheet = resWorkbook.Worksheets.Add();
                    resSheet.Name = sheetName;                    
                }
            }

            CopyPageOptions(sourceSheet.PageSetup, resSheet.PageSetup);

            IRange usedRange = sourceSheet.UsedRange;

            // Next output row to write. It is taken from the first used template row, so output
            // starts at the same row number as the template content.
            int rowOffset = -1;
            IRangeRows rows = usedRange.Rows;

            // Maps a template cell address such as "C5" to the output range that FillTable
            // produced for that column. It is read later when formulas are rewritten.
            Dictionary<string, IRange> sourceCellToResRange = new Dictionary<string, IRange>();

            for(int row = 1; row <= rows.Count; row++)
            {
                IRange curRow = rows[row];

                if(rowOffset == -1)
                    rowOffset = curRow.Row;

                IRange curCell = curRow[1, curRow.Column];
                // Non-string cell values reach FindTemplateValue as null.
                object dataValue = session.FindTemplateValue(curCell.Value as string);

                // A collection value turns this row into a repeated block; any other value means
                // the row is copied once.
                if (dataValue != null && dataValue is System.Collections.ICollection)
                {
                    // Builds the name of the loop counter from the marker text with dots and
                    // braces removed: "{Data.Items}" gives "DataItemsIndex".
                    string indexName = curCell.Value.ToString().Replace(".", "").Replace("{", "").Replace("}", "").Trim() + "Index";
                    IRange sourceMergeArea = curCell.MergeArea;
                    int tableHeight;

                    // Without a merge area the block is the cells to the right of the marker in
                    // this row.
                    if ((sourceMergeArea) == null)
                        tableHeight = FillTable(session, dataValue as System.Collections.ICollection, curRow[1, curRow.Column + 1, 1, curRow.Columns.Count],
                            resSheet, rowOffset, sourceCellToResRange, indexName);
                    else
                    {
                        // A marker merged over n rows makes the block n rows tall, and the loop
                        // then skips the other n - 1 template rows.
                        tableHeight = FillTable(session, dataValue as System.Collections.ICollection, curRow[1, curRow.Column + 1, 1 + sourceMergeArea.Rows.Count - 1, curRow.Columns.Count],
                            resSheet, rowOffset, sourceCellToResRange, indexName);
                        row += sourceMergeArea.Rows.Count-1;
                    }

                    // Advances by items × block height, so an empty collection writes no rows and
                    // the template row disappears from the output.
                    rowOffset += tableHeight;
                }
                else
                {
                    for(int column=1; column <= curRow.Columns.Count; column++)
                    {
                        IRange curColumn = curRow.Columns[column];

                        int columnNumber = curColumn.Column;

                        // Column 1 holds the markers and is never copied.
                        if (columnNumber == 1)
                            continue;

                        IRange resultCell;

                        if (curColumn.MergeCells)
                        {
                            // For a merge C5:E6 read at template row 5 with rowOffset 10, the
                            // output range is rows 10 to 11 and columns 2 to 3 + 3 - 2 = 4, that
                            // is B10:D11.
                            IRange resRange = resSheet.Cells[rowOffset + curColumn.MergeArea.Row - curColumn.Row, curColumn.MergeArea.Column - 1,
                                rowOffset + curColumn.MergeArea.Row - curColumn.Row + curColumn.MergeArea.Rows.Count - 1, curColumn.MergeArea.Column + curColumn.MergeArea.Columns.Count - 2];
                            resRange.MergeCells = true;
                            CopyCell(curColumn, resRange);

                            resultCell = resRange;
                            
                            // Skips the remaining columns of the merge so each merged area is
                            // written once.
                            column += curColumn.MergeArea.Columns.Count-1;
                            
                        }
                        else
                        {
                            CopyCell(curColumn, resSheet.Cells[rowOffset, columnNumber-1]);
                            resultCell = resSheet.Cells[rowOffset, columnNumber - 1];
                        }

                        string curColumnTemplate = curColumn.Value as string;
                        
                        // Only non-empty string values are written, after ProcessTemplate fills in
                        // their placeholders.
                        if (curColumnTemplate != null && curColumnTemplate != "")
                            resultCell.Value = session.ProcessTemplate(curColumnTemplate);

                        if (row == 0)
                            resultCell.ColumnWidth = curColumn.ColumnWidth;

                        // Rebuilds the formula from its tokens. A range that matches an expanded
                        // table column is replaced by that column's output range. Other ranges are
                        // parsed and re-emitted in "first:last" form. Function starts get "(" and
                        // stop tokens become ")".
                        if (curColumn.HasFormula)
                        {
                            try
                            {
                                ExcelFormula ef = new ExcelFormula(curColumn.Formula as string);
                                string res= "";

                                foreach(ExcelFormulaToken curItem in ef)
                                {
                                    string resToAdd;

                                    // The token text must equal a key built by GetRangeName, such
                                    // as "C5"; lookup is case-sensitive, so "$C$5" or "c5" do not
                                    // match.
                                    if (curItem.Subtype == ExcelFormulaTokenSubtype.Range && sourceCellToResRange.ContainsKey(curItem.Value))
                                    {
                                        resToAdd = GetRangeName(sourceCellToResRange[curItem.Value]);
                                    }
                                    else if(curItem.Subtype == ExcelFormulaTokenSubtype.Stop)
                                        resToAdd = ")";
                                    else if (curItem.Subtype == ExcelFormulaTokenSubtype.Range)
                                    {
                                        int firstRow;
                                        int firstColumn;
                                        int lastRow;
                                        int lastColumn;
                                       
                                        NativeExcel.Core.CellRange.StringToRC1RC1(curItem.Value, out firstRow, out firstColumn, out lastRow, out lastColumn);
                                        string res1=GetRangeName(firstColumn, firstRow, lastColumn, lastRow);
                                        resToAdd= res1;
                                    }
                                    else
                                    {
                                        resToAdd = curItem.Value;

                                        if (curItem.Subtype == ExcelFormulaTokenSubtype.Start)
                                            resToAdd += "(";
                                    }                                    

                                    res += resToAdd;
                                }

                                resultCell.Formula = "=" + res;
                            }                            
                            catch(Exception ex)
                            {
                                // On any parsing or assignment error the formula is left unset,
                                // and the message is attached to the cell as an Excel comment.
                                IComment er= resultCell.AddComment();
                                er.Text = "Ошибка при обработке формулы! " + ex.Message;
                            }                            
                        }
                    }

                    // One output row per template row.
                    rowOffset++;
                }
            }

            resWorkbook.SaveAs(outPath);

            return true;
        }

        /// <summary>
        /// Writes the block once per item and returns items × block rows. For each item, session
        /// "Item" holds the item and the counter named indexName holds its 1-based position, so
        /// placeholders in the block can refer to them.
        /// </summary>
        static int FillTable(Session session, System.Collections.ICollection dataCollection, IRange sourceRange, IWorksheet resSheet,
            int startRow, Dictionary<string, IRange> sourceCellToResRange, string indexName)
        {
            int endRow = 0;
            int iteration = 0;

            foreach (object current in dataCollection)
            {
                iteration++;
                session["Item"] = current;

                session[indexName] = iteration;

                int curColumn = 0;

                foreach (IRange curSourceCell in sourceRange)
                {
                    // Places each source cell at the same offset inside the current block, shifted
                    // one column left like the rest of the output.
                    CopyCell(curSourceCell, resSheet.Cells[startRow + curSourceCell.Row - sourceRange.Row, curSourceCell.Column - 1]);
                    curColumn++;
                }

                IRange middleResult = resSheet.Cells[startRow, sourceRange.Column - 1, startRow + sourceRange.Rows.Count - 1,
                    sourceRange.Column - 1 + sourceRange.Columns.Count];

                foreach (IRange resRange in middleResult)
                {
                    string resValue = resRange.DisplayValue as string;
                    // Empty and non-string display values are left as copied.
                    if (resValue == string.Empty) continue;
                    string numberFormat = resRange.NumberFormat;
                    string strValue = resRange.DisplayValue as string;

                    if (strValue == null)
                        continue;

                    // A cell that is a single "{...}" placeholder, ignoring outer whitespace, gets
                    // the raw looked-up value, so numbers and dates keep their type. If the lookup
                    // yields null or throws, the cell falls through to text substitution below.
                    if (strValue.TrimStart(new char[0]).StartsWith("{") && strValue.TrimEnd(new char[0]).EndsWith("}"))
                    {
                        try
                        {
                            object resultFromDataset = session.FindTemplateValue(resRange.DisplayValue as string);

                            if (resultFromDataset != null)
                            {
                                resRange.Value = resultFromDataset;
                                // The format saved before the assignment is reapplied each time,
                                // because the cell must keep the template's format.
                                resRange.NumberFormat = numberFormat;
                                continue;
                            }
                        }
                        catch
                        {
                        }
                    }

                    string shortTemplate = session.ProcessTemplate(resRange.DisplayValue as string);

                    resRange.Value = shortTemplate;
                    resRange.NumberFormat = numberFormat;
                }

                // With a 2-row block, 3 items and startRow 10, rows 10-11, 12-13 and 14-15 are
                // written, leaving endRow 6 and startRow 16.
                int deltaRows = sourceRange.Rows.Count;
                endRow += deltaRows;
                startRow += deltaRows;
            }

            // After the loop, startRow - endRow is the first written row again. In the example
            // above, template cell C5 maps to B10:B15. An empty collection records nothing, so
            // formulas that refer to it keep the template address.
            if (dataCollection.Count > 0)
                foreach (IRange curSourceCell in sourceRange)
                {
                    IRange resCells = resSheet.Cells[startRow - endRow, curSourceCell.Column - 1, startRow - 1, curSourceCell.Column - 1];
                    sourceCellToResRange[GetRangeName(curSourceCell)] = resCells;
                }

            return endRow;
        }

        /// <summary>
        /// The given main template is listed first, followed by each "*.xls" file found in the user
        /// template directory.
        /// </summary>
        public static void SaveInteractive(Spreadsheet spreadsheet, Session session, string mainTemplateName, string sheetname)
        {
            var templates = new System.Collections.Specialized.StringCollection();
            templates.Add(mainTemplateName);

            if (!UserTemplatesPath.IsEmptyOrNull())
            {
                if (Directory.Exists(UserTemplatesPath))
                {
                    string[] files = Directory.GetFiles(UserTemplatesPath, "*.xls");
                    foreach (string file in files)
                        templates.Add(file);
                }
            }

            SaveInteractive(spreadsheet, session, templates, sheetname);
        }

        public static void SaveInteractive(Spreadsheet spreadsheet, Session session, System.Collections.Specialized.StringCollection templates, string sheetname)
        {
            try
            {
                // True when no template list is given or the list is empty; only then is the list
                // passed to the window.
                bool onlyTemplates = !(templates != null && templates.Count > 0);
                SaveToExcelTemplateWindow saveTemplateWindow = new SaveToExcelTemplateWindow(onlyTemplates);
                // The suggested output file name is the sheet name plus ".xls".
                saveTemplateWindow.ResultFilePath = sheetname + ".xls";                

                if (!onlyTemplates)
                    saveTemplateWindow.KnownTemplateFiles = templates;

                // With no spreadsheet, the window is put into template-only mode, because the
                // direct export below needs a spreadsheet.
                if (spreadsheet == null)
                    saveTemplateWindow.OnlyTemplateMode = true;

                bool? dlgResult = saveTemplateWindow.ShowDialog();

                // A cancelled dialog or an empty path ends the method; a null dialog result with a
                // path goes on to save.
                if (dlgResult == false || saveTemplateWindow.ResultFilePath.IsEmptyOrNull()) return;

                // The wait cursor is reset to the arrow both after the save and in the catch.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                if (!saveTemplateWindow.UseTemplate)
                    spreadsheet.SaveToExcel(saveTemplateWindow.ResultFilePath, sheetname, saveTemplateWindow.AppendSheet);
                else
                    ExcelOperations.SaveWithTemplate(session, saveTemplateWindow.TemplateFilePath, saveTemplateWindow.ResultFilePath, sheetname, saveTemplateWindow.AppendSheet);

                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                // Any exception, including one from the dialog, is shown to the user instead of
                // propagating.
                Alnotor.Windows.Controls.MessageBox.Show("Ошибка при выгрузке в документ. " + ex.Message, "", MessageBoxButton.OK);                
            }
            
        }

        /// <summary>
        /// Shared for all callers for the life of the process: for each column object, a dictionary
        /// from property key to value.
        /// </summary>
        static Dictionary<object, Dictionary<object, object>> excelPropsTable = new Dictionary<object, Dictionary<object, object>>();

        /// <summary>
        /// Adds or overwrites the value, creating the per-column dictionary on first use.
        /// </summary>
        public static void SetProperty(IRangeColumn col, object prop, object value)
        {
            if (excelPropsTable.ContainsKey(col))
            {
                Dictionary<object, object> list = excelPropsTable[col];
                if (list.ContainsKey(prop))
                    list[prop] = value;
                else
                    list.Add(prop, value);
            }
            else
            {
                Dictionary<object, object> list = new Dictionary<object, object>();
                list.Add(prop, value);
                excelPropsTable.Add(col, list);
            }
        }

        /// <summary>
        /// Returns null when either the column or the property is unknown, so a stored null cannot
        /// be told apart from a missing entry.
        /// </summary>
        public static object GetProperty(IRangeColumn col, object prop)
        {
            if (excelPropsTable.ContainsKey(col))
            {
                Dictionary<object, object> list = excelPropsTable[col];
                if (list.ContainsKey(prop))
                    return list[prop];
                return null;
            }
            else
                return null;
        }
    }
}
