/*
 * Fills an Excel template with a document's data through NativeExcel and saves it as an .xls file.
 * ConvertDocument picks the template by document type, copies it into the export folder and passes
 * FillWorksheet two sheets: the first sheet of the untouched template, read for formats and page
 * blocks, and the first sheet of the copy, which is rewritten. FillWorksheet makes three passes.
 * It reads the marker column for PAGE_BEGIN/PAGE_END sections and collection templates, then
 * expands collections into rows or pages and evaluates cell templates through the active Session,
 * and finally widens formula references over the expanded rows. The session variables Document,
 * Item, PageItems and PAGE_NUMBER carry data to the templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Warehouse;
using NativeExcel;
using System.IO;
using System.Collections;
using Alnotor.Data;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Конвертер Excel документов по шаблонам через NativeExcel
    /// </summary>
    public class DefaultXlsDocumentConverter : IXlsDocumentConverter
    {
        public DefaultXlsDocumentConverter()
        {
        }

        public DataStorage Connector { get; set; }

        /// <summary>
        /// Stores a value in the active session without raising its change event, the same call
        /// FillWorksheet and MakePage use to publish Document, Item, PageItems and PAGE_NUMBER to
        /// the templates.
        /// </summary>
        public void SetSessionVariable(string name, object val)
        {
            Session.ActiveSession.SetWithoutEvent(name, val);
        }
        public virtual string GetDocumentName(Document doc)
        {
            string outputDocName = doc.Name;
            // A null or empty name is replaced by "Документ" plus the current time to the minute.
            // Two unnamed documents converted within the same minute therefore share a name, and
            // the second conversion overwrites the first file.
            if ((outputDocName == null) || (outputDocName == string.Empty))
            {
                outputDocName = String.Format("Документ {0}", DateTime.Now.ToString("dd.MM.yyyy HH.mm"));
            }
            else
            {
                // Every character that is invalid in a file name or a path, plus \, : and /,
                // becomes a dot; for example "Act 1/2: final" becomes "Act 1.2. final".
                List<char> forbChars = new List<char>();
                forbChars.AddRange(Path.GetInvalidFileNameChars());
                forbChars.AddRange(Path.GetInvalidPathChars());
                forbChars.Add('\\');
                forbChars.Add(':');
                forbChars.Add('/');
                foreach (char forbiddenChar in forbChars)
                {
                    outputDocName = outputDocName.Replace(forbiddenChar, '.');
                }
            }

            return outputDocName;
        }
        /// <summary>
        /// Конвертация документа по шаблону и сохранение его в файл <paramref name="outputDocName"/>
        /// </summary>
        /// <param name="downloadConvertFolder">Папка экспорта документов</param>
        /// <param name="templPath">Путь к файлу шаблона</param>
        /// <param name="doc">Документ</param>
        /// <param name="outputDocName">Имя выходного файла (без расширения)</param>
        public virtual void ConvertDocument(string downloadConvertFolder, string templPath, Document doc, string outputDocName)
        {
            // The output always gets the .xls extension and goes into the export folder, so
            // outputDocName must already be a valid file name, as GetDocumentName produces.
            string docPath = Path.Combine(downloadConvertFolder, outputDocName + ".xls");
            // The template is copied over any existing file of that name. The copy, not the
            // template, is what gets filled and saved.
            File.Copy(templPath, docPath, true);
            // Вторым шагом откроем документ в формате Excel и внесем в него данные из накладной
            IWorkbook templateBook = Factory.OpenWorkbook(templPath);
            // The template is also opened on its own, because FillWorksheet reads row formats and
            // page blocks from the unmodified template while rows in the copy shift as they are
            // inserted.
            if (templateBook == null)
                throw new Exception(String.Format("Не удалось открыть файл '{0}'", templPath));

            IWorksheet templateSheet = templateBook.Worksheets[1];

            IWorkbook wb = Factory.OpenWorkbook(docPath);
            if (wb == null)
                throw new Exception(String.Format("Не удалось открыть файл '{0}'", docPath));

            IWorksheet ws = wb.Worksheets[1];
            // The sheet is renamed to the document type plus its creation time, cut to 31
            // characters, the longest sheet name Excel accepts.
            string docTypeName = string.Format("{0} {1}", doc.DocumentTypeName, doc.CreateDate.ToString("dd.MM.yy HH.mm.ss"));
            if (docTypeName.Length > 31)
                docTypeName = docTypeName.Substring(0, 31);
            ws.Name = docTypeName;
            // FillWorksheet changes the copy only in memory; nothing reaches disk until SaveAs.
            FillWorksheet(doc, templateSheet, ws);
            wb.SaveAs(docPath);
        }

        /// <summary>
        /// Fills worksheet in place and uses templateWorksheet only as a source of row formats and
        /// page blocks. Column 1 of the used range is a marker column that holds PAGE_BEGIN,
        /// PAGE_END or a collection template for its row. Value processing skips it, and the method
        /// deletes it at the end, so real content starts in the second column.
        /// </summary>
        public void FillWorksheet(Document doc, IWorksheet templateWorksheet, IWorksheet worksheet)
        {
            // определим используемые границы
            IRange r = worksheet.UsedRange;
            int startColumn = r.Column;
            int startRow = r.Row;
            // Bounds are half-open. A used range starting at A1 with 10 rows and 6 columns gives
            // lastRow 11 and lastColumn 7, so the loops visit rows 1..10 and columns 1..6.
            int lastColumn = r.Column + r.Columns.Count;
            int lastRow = r.Row + r.Rows.Count;

            //вначале просто посчитаем, какие- есть шаблоны страниц (секция PAGE_BEGIN)
            Hashtable pageBeginTemplates = new Hashtable();
            // Pass one stores one entry per row index. The entry is a SheetPage for a collection
            // template inside a PAGE_BEGIN section, or the plain template string for one outside
            // any section.
            SheetPage currentPage = null;
            IRange sheetCol = r.Columns[1];
            for (int row = startRow; row < lastRow; row++)
            {
                string rowTemplate = ((IRange)sheetCol.Rows[row]).Value as string;
                if (rowTemplate == "PAGE_BEGIN")
                {
                    // A section starts at its PAGE_BEGIN row; its EndRow is filled in when
                    // PAGE_END is seen.
                    currentPage = new SheetPage();
                    currentPage.StartRow = row;
                }
                else
                    if ((rowTemplate != null) && (rowTemplate != string.Empty) && (rowTemplate != "PAGE_END"))
                    {
                        // The same SheetPage object is stored under every template row of a
                        // section, so a later template row inside the same section overwrites its
                        // Template and TemplateRowIndex.
                        if (currentPage != null)
                        {
                            rowTemplate = rowTemplate.Trim();
                            int delimIndex = rowTemplate.IndexOf(':'); //если указано "<#PageItems>:5", то на одной печатной странице будет выведено не более 5 страниц документа
                            if (delimIndex > -1)
                            {
                                string tmplt = rowTemplate.Substring(0, delimIndex);
                                // Traced: "{Items:5}" splits at the colon into "{Items" and "5",
                                // because the length drops the final character, so Template
                                // becomes "{Items}" and RowsPerPage becomes 5. A count that does
                                // not parse leaves RowsPerPage at 0, which never equals the item
                                // counter (at least 1 when compared), so the whole section prints
                                // as one page.
                                string rcnt = rowTemplate.Substring(delimIndex + 1, rowTemplate.Length - delimIndex - 2);
                                int rowsPerPage = 0;
                                if (int.TryParse(rcnt, out rowsPerPage))
                                    currentPage.RowsPerPage = rowsPerPage;
                                currentPage.Template = tmplt + "}";
                            }
                            else
                                currentPage.Template = rowTemplate;

                            currentPage.TemplateRowIndex = row;
                            pageBeginTemplates[row] = currentPage;
                        }
                        else
                        {
                            // Outside a section the marker text itself is the collection template,
                            // and it expands without page breaks.
                            pageBeginTemplates[row] = rowTemplate;
                        }
                    }
                    else
                        if (rowTemplate == "PAGE_END")
                        {
                            // PAGE_END closes the section that was opened last.
                            currentPage.EndRow = row;
                        }
            }
            // Templates evaluated below reach the document through the session variable Document.
            Session.ActiveSession.SetWithoutEvent("Document", doc);
            // expandedCellInfo maps the "row:column" key of the last item row of an expanded
            // collection to the range that covers all its item rows, so pass three can widen
            // formula references. mergedCells holds "row:column" keys of merged cells already
            // handled.
            Hashtable expandedCellInfo = new Hashtable();
            Hashtable mergedCells = new Hashtable();
            // onPageBreak is true from a PAGE_BEGIN row up to the row before PAGE_END. Cells in
            // page sections are therefore left for MakePage instead of being evaluated here.
            bool onPageBreak = false;
            for (int row = startRow; row < lastRow; row++)
            {

                string pageBreak = worksheet.Cells[row, 1].Value as string;
                if (pageBreak == "PAGE_BEGIN")
                {
                    onPageBreak = true;
                }
                else
                    if (pageBreak == "PAGE_END")
                    {
                        onPageBreak = false;
                    }
                for (int col = startColumn + 1; col < lastColumn; col++)
                {
                    // Cells inside a merge area met earlier are skipped, so only the top-left cell
                    // of each merged block is evaluated.
                    if (mergedCells.ContainsKey(string.Format("{0}:{1}", row, col)))
                    {
                        continue;
                    }
                    IRange sourceCell = worksheet.Cells[row, col];
                    // A row whose marker holds a collection template is expanded. Its template is
                    // looked up again for each column until an expansion moves the loop past the
                    // row.
                    if (pageBeginTemplates.ContainsKey(row))
                    {
                        string template;
                        SheetPage page = null;
                        int nextStart = 0;
                        if (pageBeginTemplates[row] is SheetPage)
                        {
                            page = pageBeginTemplates[row] as SheetPage;
                            template = page.Template;
                            // For a section nextStart is its PAGE_END row; for a plain collection
                            // it is the row after the template row.
                            nextStart = page.EndRow;
                        }
                        else
                        {
                            template = pageBeginTemplates[row] as string;
                            nextStart = row + 1;
                        }

                        object templValue = Session.ActiveSession.FindTemplateValue(template);
                        // Only a result that implements IEnumerable is expanded. For any other
                        // value this cell stays unchanged and the lookup repeats for the next
                        // column. A string result also counts, since string implements
                        // IEnumerable, and would be expanded one character per row.
                        if (templValue is IEnumerable)
                        {

                            // collSize counts the item rows inserted so far over all pages. The
                            // first item of each page reuses an existing row (the template row or
                            // the template row of the copied page), so only the later items insert
                            // a row at sourceCell's row.
                            int collSize = 0;
                            int rowOffset = row;
                            int destRow = row;
                            int itemCounter = 0;
                            int pageNumber = 1;
                            ArrayList items = new ArrayList();
                            foreach (object item in (templValue as IEnumerable))
                            {
                                items.Add(item);
                                //добавим строки для элементов

                                if (itemCounter > 0)
                                {
                                    ((IRange)sourceCell.EntireRow).Insert();
                                    collSize++;
                                }
                                // The formats of the template row, including its merged-cell
                                // shapes, are copied onto the item's row.
                                CopyRow(templateWorksheet, worksheet, rowOffset, destRow, startColumn, lastColumn);
                                itemCounter++;
                                int totalInsertCount = collSize;
                                //если печатаем как отдельные страницы
                                if ((page != null) && (page.RowsPerPage == itemCounter))
                                {
                                    // When a page is full, the next page block starts just after
                                    // the current section's end, shifted by the item rows inserted
                                    // so far. Traced with a section on rows 2..6, template row 4
                                    // and RowsPerPage 3: after three items collSize is 2, so
                                    // startPageRow is 6 + 2 + 1 = 9.
                                    int startPageRow = nextStart + totalInsertCount + 1;
                                    // pageOffsetRow is where this page's header starts: the first
                                    // item row minus the template row's distance from PAGE_BEGIN,
                                    // which in the trace is 4 - (4 - 2) = 2.
                                    int pageOffsetRow = destRow - (page.TemplateRowIndex - page.StartRow);
                                    // MakePage needs items to still hold this page's elements, so
                                    // the list is cleared only afterwards.
                                    MakePage(worksheet, destRow, startColumn, startPageRow - 1, lastColumn, items, pageOffsetRow, pageNumber);
                                    items.Clear();

                                    // A horizontal page break goes before the new block, so each
                                    // group of items prints on its own page.
                                    worksheet.HPageBreaks.Add(worksheet.Cells[startPageRow, startColumn].EntireRow);

                                    for (int col2 = startColumn + 1; col2 < lastColumn; col2++)
                                    {
                                        // Each column's item rows on this page are stored under
                                        // the key of their last row, so a template formula that
                                        // refers to that cell widens to all the page's rows.
                                        IRange anchorCell = worksheet.Cells[destRow, col2, destRow + itemCounter - 1, col2];
                                        expandedCellInfo[string.Format("{0}:{1}", destRow + anchorCell.Rows.Count - 1, col2)] = anchorCell;
                                    }

                                    // One row is inserted per template row of the section. The
                                    // loop runs from PAGE_END up to PAGE_BEGIN and inserts at the
                                    // same position, which leaves the copied heights in template
                                    // order. nextStart moves down by the same count.
                                    for (int i = page.EndRow; i >= page.StartRow; i--)
                                    {
                                        ((IRange)worksheet.Cells[startPageRow, 1].EntireRow).Insert();
                                        IRange sourceSheetCell0 = templateWorksheet.Cells[i, 1];
                                        ((IRange)worksheet.Cells[startPageRow, 1].EntireRow).RowHeight
                                            = ((IRange)sourceSheetCell0.EntireRow).RowHeight;
                                        nextStart++;
                                    }
                                    // The whole section is then copied from the unmodified
                                    // template sheet into the new rows, so the next page starts
                                    // from the same template cells as the first.
                                    IRange pageRange = worksheet.Cells[startPageRow, startColumn, startPageRow + (page.EndRow - page.StartRow), lastColumn];
                                    templateWorksheet.Cells[page.StartRow, startColumn, page.EndRow, lastColumn].Copy(pageRange);
                                    // The next item goes to the template row of the copy, 9 + (4 -
                                    // 2) = 11 in the trace. sourceCell moves there, so later
                                    // inserts happen inside the new page.
                                    startPageRow += (page.TemplateRowIndex - page.StartRow);
                                    sourceCell = worksheet.Cells[startPageRow, col];

                                    destRow = startPageRow;
                                    itemCounter = 0;
                                    pageNumber++;
                                }
                            }
                            //..разобрать последнюю страницу
                            if (items.Count > 0)
                            {
                                // The last, partly filled page is evaluated and recorded like a
                                // full one. It ends at nextStart + collSize and gets a page break
                                // after it.
                                if (page != null)
                                {
                                    int pageOffsetRow = destRow - (page.TemplateRowIndex - page.StartRow);
                                    MakePage(worksheet, destRow, startColumn, nextStart + collSize, lastColumn, items, pageOffsetRow, pageNumber);
                                    items.Clear();

                                    worksheet.HPageBreaks.Add(worksheet.Cells[nextStart + collSize + 1, startColumn].EntireRow);
                                    for (int col2 = startColumn + 1; col2 < lastColumn; col2++)
                                    {
                                        IRange anchorCell = worksheet.Cells[destRow, col2, destRow + itemCounter - 1, col2];
                                        expandedCellInfo[string.Format("{0}:{1}", destRow + anchorCell.Rows.Count - 1, col2)] = anchorCell;
                                    }
                                }
                                else
                                {
                                    // Without a section there is no header, so evaluation starts
                                    // at the first item row.
                                    int pageOffsetRow = destRow;
                                    MakePage(worksheet, destRow, startColumn, nextStart + collSize, lastColumn, items, pageOffsetRow, pageNumber);
                                    items.Clear();
                                }
                            }
                            else //ничего не напечаталось
                            {
                                ((IRange)worksheet.Cells[destRow, startColumn].EntireRow).Delete();
                            }
                            if (page == null)
                            {
                                // For a plain collection the key is the last item row of the
                                // expanded range, which is where the template's single row now
                                // refers when pass three runs.
                                for (int col2 = startColumn + 1; col2 < lastColumn; col2++)
                                {
                                    // The range spans the template row plus every inserted row.
                                    // For example, a template on row 5 with 3 items gives rows
                                    // 5..7 and the key "7:column".
                                    IRange anchorCell = worksheet.Cells[row, col2, row + collSize, col2];
                                    expandedCellInfo[string.Format("{0}:{1}", row + anchorCell.Rows.Count - 1, col2)] = anchorCell;
                                }
                            }
                            // Setting col to lastColumn ends the column loop because the whole row
                            // has been handled. row then jumps past the inserted rows (or to the
                            // section's end), and the loop increment moves on to the next
                            // unprocessed row.
                            col = lastColumn;
                            row = (page == null) ? row + collSize : collSize + nextStart;

                            // The used range is read again because inserts extend the sheet.
                            // onPageBreak is cleared because MakePage has already evaluated the
                            // section.
                            r = worksheet.UsedRange;
                            lastRow = r.Row + r.Rows.Count;
                            onPageBreak = false;
                        }
                    }
                    else
                    {
                        // Every cell of the merge area, this one included, is marked before
                        // evaluation so the loop skips the rest of the area. col2 walks the area's
                        // rows and row2 its columns, which gives the same "row:column" keys as the
                        // check above.
                        if ((sourceCell.MergeCells))
                        //взять левую верхнюю ячейку
                        {
                            IRange anchorCell = sourceCell.MergeArea;
                            for (int col2 = anchorCell.Row; col2 < (anchorCell.Row + (anchorCell.Rows.Count)); ++col2)
                            {
                                for (int row2 = anchorCell.Column; row2 < (anchorCell.Column + (anchorCell.Columns.Count)); ++row2)
                                {
                                    mergedCells[string.Format("{0}:{1}", col2, row2)] = null;
                                }
                            }
                        }

                        // Plain cells outside page sections are evaluated in place through the
                        // session's template engine.
                        if (!onPageBreak)
                        {
                            ProcessCellTemplate(sourceCell);
                        }
                    }
                }
            }


            //выполнить преобразования формул

            r = worksheet.UsedRange;
            // Pass three takes its bounds from the final, expanded sheet, and this time it
            // includes the marker column.
            startColumn = r.Column;
            startRow = r.Row;
            lastColumn = r.Column + r.Columns.Count;
            lastRow = r.Row + r.Rows.Count;

            for (int r1 = startRow; r1 < lastRow; r1++)
                for (int c1 = startColumn; c1 < lastColumn; c1++)
                {
                    IRange cellRef = worksheet.Cells[r1, c1];

                    if (cellRef.HasFormula)
                    {
                        try
                        {
                            // Each formula is split into tokens and rebuilt. Only range references
                            // change. Every other token is copied back as it was, function starts
                            // get their "(" again and function stops are written as ")".
                            ExcelFormulaParser.ExcelFormula frm = new ExcelFormulaParser.ExcelFormula(cellRef.Formula as string);
                            string formulaText = "";
                            foreach (var tok in frm)
                            {
                                string tokValue = null;
                                if (tok.Subtype == ExcelFormulaParser.ExcelFormulaTokenSubtype.Range)
                                {
                                    int clmn1, row1, clmn2, row2;
                                    // The reference is parsed into numeric coordinates, and the
                                    // first two form a key in the same "a:b" form as
                                    // expandedCellInfo. On a match, a reference such as the cell
                                    // of the last item row becomes the address of the whole
                                    // expanded range, such as B5:B7.
                                    NativeExcel.Core.CellRange.StringToRC1RC1(tok.Value, out clmn1, out clmn2, out row1, out row2);
                                    string rng = string.Format("{0}:{1}", clmn1, clmn2);
                                    if (expandedCellInfo.ContainsKey(rng))
                                    {
                                        IRange anchorCell = expandedCellInfo[rng] as IRange;
                                        tokValue = GetRangeName(anchorCell);
                                    }
                                    else
                                    {
                                        // Otherwise the reference is rebuilt from its parsed
                                        // coordinates through GetRangeName, which writes a plain
                                        // A1 address without $ markers.
                                        IRange anchorCell = worksheet.Range[clmn1, clmn2, row1, row2];
                                        tokValue = GetRangeName(anchorCell);
                                    }
                                }
                                else
                                    if (tok.Subtype == ExcelFormulaParser.ExcelFormulaTokenSubtype.Stop)
                                    tokValue = ")";
                                else if (tok.Subtype == ExcelFormulaParser.ExcelFormulaTokenSubtype.Range)
                                {
                                    tokValue = tok.Value;
                                }
                                else
                                {
                                    tokValue = tok.Value;
                                    if (tok.Subtype == ExcelFormulaParser.ExcelFormulaTokenSubtype.Start)
                                        tokValue += "(";
                                }

                                formulaText += tokValue;
                            }
                            cellRef.Formula = "=" + formulaText;
                        }
                        catch (Exception ex)
                        {
                            // A formula that cannot be parsed or rebuilt gets a cell comment with
                            // the error, and the conversion goes on.
                            cellRef.AddComment(string.Format("Ошибка при обработке формулы '{0}'! {1}", cellRef.Formula, ex.Message));
                        }
                    }
                }

            ((IRange)worksheet.Cells["A1:A1"].EntireColumn).Delete(XlDeleteShiftDirection.xlShiftToLeft);
        }

        /// <summary>
        /// Looks for "&lt;DocumentTypeName&gt;.xls" in the templates folder and falls back to
        /// "Документ.xls" there. If neither file exists it throws, and the message names only the
        /// fallback path.
        /// </summary>
        public virtual void ConvertDocument(string downloadConvertFolder, string downloadTemplatesFolder, Document doc)
        {

            string templPath = Path.Combine(downloadTemplatesFolder, doc.DocumentTypeName + ".xls");
            if (!File.Exists(templPath))
            {
                templPath = Path.Combine(downloadTemplatesFolder, "Документ.xls");
                if (!File.Exists(templPath))
                    throw new Exception(String.Format("Файл шаблона не найден по пути '{0}'", templPath));
            }


            string outputDocName = GetDocumentName(doc);

            ConvertDocument(downloadConvertFolder, templPath, doc, outputDocName);
        }

        #region Вспомогательные методы

        /// <summary>
        /// Копирование формата границы
        /// </summary>
        /// <param name="sourceBorder"></param>
        /// <param name="resBorder"></param>
        private void CopyBorder(IBorder sourceBorder, IBorder resBorder)
        {
            resBorder.Color = sourceBorder.Color;
            resBorder.ColorIndex = sourceBorder.ColorIndex;
            resBorder.LineStyle = sourceBorder.LineStyle;
            resBorder.Weight = sourceBorder.Weight;
        }

        /// <summary>
        /// Копировать формат ячейки
        /// </summary>
        /// <param name="sourceCell">источник</param>
        /// <param name="resCell">назначение</param>
        private void CopyCell(IRange sourceCell, IRange resCell)
        {
            // Копируем границы
            try
            {
                // Borders, alignment, font and sizes are copied inside a try whose failures are
                // ignored. A property that fails stops the rest of this block but not the number
                // format and the format paste below.
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlDiagonalDown], resCell.Borders[XlBordersIndex.xlDiagonalDown]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlDiagonalUp], resCell.Borders[XlBordersIndex.xlDiagonalUp]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeBottom], resCell.Borders[XlBordersIndex.xlEdgeBottom]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeLeft], resCell.Borders[XlBordersIndex.xlEdgeLeft]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeRight], resCell.Borders[XlBordersIndex.xlEdgeRight]);
                CopyBorder(sourceCell.Borders[XlBordersIndex.xlEdgeTop], resCell.Borders[XlBordersIndex.xlEdgeTop]);

                // выравнивание
                resCell.VerticalAlignment = sourceCell.VerticalAlignment;
                resCell.HorizontalAlignment = sourceCell.HorizontalAlignment;
                // начертание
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
                // высота строки
                resCell.RowHeight = sourceCell.RowHeight;
                resCell.ColumnWidth = sourceCell.ColumnWidth;
                resCell.WrapText = sourceCell.WrapText;
            }
            catch
            { }
            // формат чисел
            resCell.NumberFormat = sourceCell.NumberFormat;

            // The format paste runs outside the try, so its failures reach the caller.
            sourceCell.Copy(resCell, XlPasteType.xlPasteFormats);
        }

        /// <summary>
        /// Получить буквенное имя столбца
        /// </summary>
        /// <param name="iColumn"></param>
        /// <returns></returns>
        private string GetColumnName(int iColumn)
        {
            // Accepts 1..256, the column limit of the .xls format, and builds at most two letters.
            // For 28 the zero-based value is 27, the prefix is 65 + 27/26 - 1 = 'A' and the suffix
            // is 65 + 27 % 26 = 'B', giving "AB"; 256 gives "IV".
            if ((iColumn < 1) || (iColumn > 256))
                throw new ArgumentOutOfRangeException("iColumn", iColumn,
                    "Value cannot be less than 1 and greater than than 256.");

            // Convert to 0 based
            iColumn--;

            string strCol;
            // Simple case - letters before character between y and z
            if (iColumn < 26)
                strCol = string.Empty;
            else //for columns over 26 we need to prefix the letter
                strCol = Convert.ToChar(65 + (iColumn / 26 - 1)).ToString();

            //add the next letter to the return string
            return strCol + Convert.ToChar(65 + (iColumn % 26)).ToString();
        }

        /// <summary>
        /// Получить буквенно-цифровое название диапазона ячеек
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private string GetRangeName(IRange range)
        {
            // A single cell gives an address such as "C4". A block gives its two corners: column
            // 2, row 3, one column and four rows gives "B3:B6".
            if (range.Columns.Count == 1 && range.Rows.Count == 1)
            {
                return GetColumnName(range.Column) + range.Row.ToString();
            }
            else
            {
                return GetColumnName(range.Column) + range.Row.ToString()
                    + ":" + GetColumnName(range.Column + range.Columns.Count - 1) +
                    (range.Row + range.Rows.Count - 1).ToString(); ;
            }
        }
        /// <summary>
        /// Свойства
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        private void CopyProperties(object source, object dest)
        {
            // Copies by reflection each public instance property that can be both read and
            // written. Both objects must have exactly the same runtime type; otherwise an
            // exception with an empty message is thrown.
            Type sourceType = source.GetType();
            Type destinationType = dest.GetType();

            if (sourceType != destinationType)
                throw new Exception("");

            System.Reflection.PropertyInfo[] properties = sourceType.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (System.Reflection.PropertyInfo prop in properties)
            {
                if (prop.CanRead && prop.CanWrite)
                {
                    object val = prop.GetValue(source, null);
                    prop.SetValue(dest, val, null);
                }
            }
        }

        private void CopyRow(IWorksheet sourceWorksheet, IWorksheet destWorksheet, int sourceRow, int destRow, int startColumn, int lastColumn)
        {
            // Columns start after startColumn, which skips the marker column. A merged source cell
            // makes a merge of the same size on destRow, anchored at the merge area's first
            // column, before the cell's formats are copied.
            for (int i = startColumn + 1; i < lastColumn; i++)
            {
                IRange sourceSheetCell = sourceWorksheet.Cells[sourceRow, i];
                IRange destSheetCell = destWorksheet.Cells[destRow, i];
                if (sourceSheetCell.MergeCells)
                {
                    IRange ma = sourceSheetCell.MergeArea;
                    destWorksheet.Cells[destRow, ma.Column, destRow + ma.Rows.Count - 1, ma.Column + ma.Columns.Count - 1].MergeCells = true;
                }
                CopyCell(sourceSheetCell, destSheetCell);
            }
        }

        private void ProcessCellTemplate(IRange sourceCell)
        {
            // Only non-empty string values go to the session's template engine, so numbers, dates
            // and empty cells stay as they are. A result the cell refuses to take is dropped
            // without error.
            string message = (sourceCell.Value as string);
            if ((message != null) && (message != string.Empty))
            {
                object result = Session.ActiveSession.ProcessTemplate(message);

                try
                {
                    sourceCell.Value = result;
                }
                catch { }
            }
        }

        private void MakePage(IWorksheet worksheet, int startRow, int startColumn, int endRow, int lastColumn, IEnumerable collection, int startPageRow, int pageNumber)
        {
            // PAGE_NUMBER and PageItems are set first, so header cells can show the page number
            // and refer to this page's items.
            Session.ActiveSession.SetWithoutEvent("PAGE_NUMBER", pageNumber);
            Session.ActiveSession.SetWithoutEvent("PageItems", collection);

            //обработаем начало страницы
            for (int i = startPageRow; i < startRow; i++)
            {
                // Header rows run from startPageRow up to the first item row. When the two are
                // equal, as for a plain collection, there is no header.
                for (int j = startColumn + 1; j < lastColumn; j++)
                {
                    IRange sourceSheetCell = worksheet.Cells[i, j];
                    ProcessCellTemplate(sourceSheetCell);
                }
            }

            int rowOffset = 0;
            foreach (object item in collection)
            {
                // Item is rebound before each row, so the templates on row startRow + n see the
                // n-th element. Unlike the header loop, this loop includes startColumn.
                Session.ActiveSession.SetWithoutEvent("Item", item);
                //обработаем ячейки
                for (int i = startColumn; i < lastColumn; i++)
                {

                    IRange sourceSheetCell = worksheet.Cells[startRow + rowOffset, i];
                    ProcessCellTemplate(sourceSheetCell);
                }
                rowOffset++;
            }
            //обработаем конец страницы
            for (int i = rowOffset; i < endRow; i++)
            {
                for (int j = startColumn + 1; j < lastColumn; j++)
                {
                    IRange sourceSheetCell = worksheet.Cells[i, j];
                    ProcessCellTemplate(sourceSheetCell);
                }
            }
        }
        #endregion


        /// <summary>
        /// Describes one PAGE_BEGIN…PAGE_END section found in pass one. StartRow and EndRow are the
        /// marker rows and TemplateRowIndex is the row of its collection template. Template is the
        /// expression without any per-page count, and RowsPerPage is the number of items per
        /// printed page, 0 when no count was given.
        /// </summary>
        class SheetPage
        {
            public int StartRow;
            public int EndRow;
            public int TemplateRowIndex;
            public string Template;
            public int RowsPerPage;
            private IRange TemplateRow;
        }
    }

}
