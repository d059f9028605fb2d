// Stand-in for NativeExcel, a commercial .NET library for XLS workbooks (not served by any registry), with the
// Excel-like object model that 029's and 053's converters call: Factory, IWorkbook, IWorksheets, IWorksheet, IRange,
// IFont, IBorder, the Xl* enumerations and Core.CellRange.StringToRC1RC1. The work is handed on to NPOI: workbooks are
// read with NPOI's WorkbookFactory (XLS or XLSX), created as XLS, and written back in their own format. Indexes are
// 1-based as in Excel; a range's Cells/Rows/Columns indexers count from its own top-left cell. Only the members the
// callers use are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NpoiWorkbook = NPOI.SS.UserModel.IWorkbook;
using NpoiSheet = NPOI.SS.UserModel.ISheet;
using NpoiFont = NPOI.SS.UserModel.IFont;

namespace NativeExcel
{
    public enum XlLineStyle
    {
        xlLineStyleNone = -4142, xlContinuous = 1, xlDash = -4115, xlDashDot = 4, xlDashDotDot = 5, xlDot = -4118,
        xlDouble = -4119, xlSlantDashDot = 13
    }

    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10,
        xlInsideVertical = 11, xlInsideHorizontal = 12
    }

    public enum XlPasteType { xlPasteAll = -4104, xlPasteValues = -4163, xlPasteFormats = -4122 }

    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159, xlShiftUp = -4162 }

    public enum XlHAlign
    {
        xlHAlignGeneral = 1, xlHAlignLeft = -4131, xlHAlignCenter = -4108, xlHAlignRight = -4152, xlHAlignFill = 5,
        xlHAlignJustify = -4130, xlHAlignCenterAcrossSelection = 7, xlHAlignDistributed = -4117
    }

    public enum XlVAlign { xlVAlignTop = -4160, xlVAlignCenter = -4108, xlVAlignBottom = -4107, xlVAlignJustify = -4130, xlVAlignDistributed = -4117 }

    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2, xlUnderlineStyleDouble = -4119 }

    /// <summary>Opens and creates workbooks.</summary>
    public static class Factory
    {
        /// <summary>Reads an XLS or XLSX file; the file is not kept open.</summary>
        public static IWorkbook OpenWorkbook(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new Workbook(WorkbookFactory.Create(stream));
        }

        /// <summary>A new XLS workbook without worksheets.</summary>
        public static IWorkbook CreateWorkbook()
        {
            return new Workbook(new HSSFWorkbook());
        }
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        void SaveAs(string fileName);
    }

    public interface IWorksheets : IEnumerable
    {
        int Count { get; }
        /// <summary>The worksheet by its 1-based position.</summary>
        IWorksheet this[int index] { get; }
        IWorksheet this[string name] { get; }
        /// <summary>Appends a new worksheet.</summary>
        IWorksheet Add();
    }

    public interface IWorksheet
    {
        string Name { get; set; }
        /// <summary>All cells of the sheet; index it by [row, column], [row1, column1, row2, column2] or "A1:B2".</summary>
        IRange Cells { get; }
        /// <summary>The same as Cells, for Range[...] addressing.</summary>
        IRange Range { get; }
        /// <summary>From the first to the last row and column that hold a cell (A1 on an empty sheet).</summary>
        IRange UsedRange { get; }
        IHPageBreaks HPageBreaks { get; }
        IPageSetup PageSetup { get; }
        /// <summary>Removes the sheet from its workbook.</summary>
        void Delete();
    }

    public interface IComment
    {
        /// <summary>Setting it writes the comment onto the cell.</summary>
        string Text { get; set; }
    }

    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }

    /// <summary>The sheet's print settings. Margins are in points; areas and titles are A1 addresses ("$1:$2").</summary>
    public interface IPageSetup
    {
        double TopMargin { get; set; }
        double BottomMargin { get; set; }
        double LeftMargin { get; set; }
        double RightMargin { get; set; }
        double HeaderMargin { get; set; }
        double FooterMargin { get; set; }
        string LeftHeader { get; set; }
        string CenterHeader { get; set; }
        string RightHeader { get; set; }
        string LeftFooter { get; set; }
        string CenterFooter { get; set; }
        string RightFooter { get; set; }
        bool CenterHorizontally { get; set; }
        bool CenterVertically { get; set; }
        bool FitToPages { get; set; }
        int FitToPagesTall { get; set; }
        int FitToPagesWide { get; set; }
        XlPageOrientation Orientation { get; set; }
        int PaperSize { get; set; }
        string PrintArea { get; set; }
        bool PrintGridLines { get; set; }
        bool PrintHeadings { get; set; }
        string PrintTitleColumns { get; set; }
        string PrintTitleRows { get; set; }
        int Zoom { get; set; }
    }

    public interface IHPageBreaks
    {
        /// <summary>Puts a page break above the range's first row.</summary>
        void Add(IRange before);
    }

    public interface IRange : IEnumerable
    {
        IRange this[int row, int column] { get; }
        IRange this[int row1, int column1, int row2, int column2] { get; }
        IRange this[string address] { get; }
        /// <summary>In a Rows (Columns) range, the index-th row (column); otherwise the index-th cell, row by row.</summary>
        IRange this[int index] { get; }
        int Row { get; }
        int Column { get; }
        IRangeRows Rows { get; }
        IRangeColumns Columns { get; }
        IRange Cells { get; }
        /// <summary>Cells in a cell range, rows in a Rows range, columns in a Columns range.</summary>
        int Count { get; }
        IRange EntireRow { get; }
        IRange EntireColumn { get; }
        /// <summary>The first cell's value: string, double, bool, DateTime (date formats) or null; setting it sets every cell.</summary>
        object Value { get; set; }
        /// <summary>The first cell's formula ("=A1+1"), or its value as text; a value starting with "=" sets a formula.</summary>
        object Formula { get; set; }
        bool HasFormula { get; }
        /// <summary>The first cell's value as shown.</summary>
        string Text { get; }
        bool MergeCells { get; set; }
        IRange MergeArea { get; }
        double RowHeight { get; set; }
        double ColumnWidth { get; set; }
        bool WrapText { get; set; }
        bool ShrinkToFit { get; set; }
        /// <summary>The first cell's value as shown: a formula's result rather than its formula (as Value).</summary>
        object DisplayValue { get; }
        string NumberFormat { get; set; }
        XlHAlign HorizontalAlignment { get; set; }
        XlVAlign VerticalAlignment { get; set; }
        IFont Font { get; }
        IBorders Borders { get; }
        void Merge();
        /// <summary>Inserts rows (columns) of the range's size before it, shifting the rest down (right).</summary>
        void Insert();
        void Delete();
        void Delete(XlDeleteShiftDirection shift);
        void Copy(IRange destination);
        void Copy(IRange destination, XlPasteType what);
        void AddComment(string text);
        /// <summary>A comment on the first cell, written when its Text is set.</summary>
        IComment AddComment();
        /// <summary>
        /// The range as a table: with columnNames the first row names the columns (a repeated or empty name throws);
        /// with columnTypes a column whose values are all numbers, dates or booleans gets that type, else every
        /// column is a string column of the cells' text.
        /// </summary>
        System.Data.DataTable GetDataTable(bool columnNames, bool columnTypes);
    }

    public interface IRangeRows : IRange
    {
        new IRangeRow this[int index] { get; }
    }

    public interface IRangeColumns : IRange
    {
        new IRangeColumn this[int index] { get; }
    }

    public interface IRangeRow : IRange { }

    public interface IRangeColumn : IRange
    {
        /// <summary>The column's width in characters, as ColumnWidth.</summary>
        double Width { get; }
    }

    public interface IBorders
    {
        IBorder this[XlBordersIndex index] { get; }
    }

    public interface IBorder
    {
        XlLineStyle LineStyle { get; set; }
        XlBorderWeight Weight { get; set; }
        /// <summary>The palette index of the colour, as ColorIndex (the XLS format keeps no other).</summary>
        int Color { get; set; }
        int ColorIndex { get; set; }
    }

    public interface IFont
    {
        string Name { get; set; }
        double Size { get; set; }
        bool Bold { get; set; }
        bool Italic { get; set; }
        bool Strikethrough { get; set; }
        bool Subscript { get; set; }
        bool Superscript { get; set; }
        XlUnderlineStyle Underline { get; set; }
        /// <summary>The palette index of the colour, as ColorIndex.</summary>
        int Color { get; set; }
        int ColorIndex { get; set; }
        /// <summary>The font family kind (0 none, 1 roman, 2 swiss, 3 modern, 4 script, 5 decorative), kept for XLSX only.</summary>
        int Family { get; set; }
        /// <summary>Outline and shadow (Macintosh font effects): not kept.</summary>
        bool OutlineFont { get; set; }
        bool Shadow { get; set; }
    }

    internal class Workbook : IWorkbook, IWorksheets
    {
        internal readonly NpoiWorkbook Book;
        private readonly Dictionary<string, ICellStyle> derivedStyles = new Dictionary<string, ICellStyle>();
        private readonly Dictionary<string, NpoiFont> derivedFonts = new Dictionary<string, NpoiFont>();

        internal Workbook(NpoiWorkbook book)
        {
            Book = book;
        }

        public IWorksheets Worksheets { get { return this; } }

        public void SaveAs(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                Book.Write(stream, false);
        }

        public int Count { get { return Book.NumberOfSheets; } }

        public IWorksheet this[int index] { get { return new Worksheet(this, Book.GetSheetAt(index - 1)); } }

        public IWorksheet this[string name]
        {
            get
            {
                NpoiSheet sheet = Book.GetSheet(name);
                return sheet == null ? null : new Worksheet(this, sheet);
            }
        }

        public IWorksheet Add()
        {
            int n = Book.NumberOfSheets + 1;
            while (Book.GetSheet("Sheet" + n) != null) n++;
            return new Worksheet(this, Book.CreateSheet("Sheet" + n));
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++) yield return this[i];
        }

        /// <summary>
        /// A style like the given one with one change (the key names it), made once and reused, so that formatting
        /// cell by cell does not run into the format's limit on styles.
        /// </summary>
        internal ICellStyle DeriveStyle(ICellStyle from, string key, Action<ICellStyle> change)
        {
            key = from.Index + "|" + key;
            ICellStyle style;
            if (!derivedStyles.TryGetValue(key, out style))
            {
                style = Book.CreateCellStyle();
                style.CloneStyleFrom(from);
                change(style);
                derivedStyles[key] = style;
            }
            return style;
        }

        /// <summary>The style of another workbook's cell, copied into this one once.</summary>
        internal ICellStyle ImportStyle(Workbook source, ICellStyle from)
        {
            if (source == this) return from;
            return DeriveStyle(Book.GetCellStyleAt(0), "import:" + source.GetHashCode() + ":" + from.Index, s => s.CloneStyleFrom(from));
        }

        /// <summary>A font like the given one with one change (the key names it), made once and reused.</summary>
        internal NpoiFont DeriveFont(NpoiFont from, string key, Action<NpoiFont> change)
        {
            key = from.Index + "|" + key;
            NpoiFont font;
            if (derivedFonts.TryGetValue(key, out font)) return font;
            font = derivedFonts[key] = Book.CreateFont();
            font.FontName = from.FontName;
            font.FontHeight = from.FontHeight;
            font.IsBold = from.IsBold;
            font.IsItalic = from.IsItalic;
            font.IsStrikeout = from.IsStrikeout;
            font.TypeOffset = from.TypeOffset;
            font.Underline = from.Underline;
            font.Color = from.Color;
            font.Charset = from.Charset;
            change(font);
            return font;
        }
    }

    internal class Worksheet : IWorksheet, IHPageBreaks
    {
        internal readonly Workbook Book;
        internal readonly NpoiSheet Sheet;

        internal Worksheet(Workbook book, NpoiSheet sheet)
        {
            Book = book;
            Sheet = sheet;
        }

        internal int MaxRows { get { return Book.Book.SpreadsheetVersion.MaxRows; } }
        internal int MaxColumns { get { return Book.Book.SpreadsheetVersion.MaxColumns; } }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Book.Book.SetSheetName(Book.Book.GetSheetIndex(Sheet), value); }
        }

        public IRange Cells { get { return new Core.CellRange(this, 1, 1, MaxRows, MaxColumns, Core.RangeKind.Cells); } }

        public IRange Range { get { return Cells; } }

        public IRange UsedRange
        {
            get
            {
                int r1 = int.MaxValue, r2 = 0, c1 = int.MaxValue, c2 = 0;
                foreach (IRow row in Sheet)
                {
                    if (row.FirstCellNum < 0) continue;
                    r1 = Math.Min(r1, row.RowNum + 1);
                    r2 = Math.Max(r2, row.RowNum + 1);
                    c1 = Math.Min(c1, row.FirstCellNum + 1);
                    c2 = Math.Max(c2, row.LastCellNum);
                }
                for (int i = 0; i < Sheet.NumMergedRegions; i++)
                {
                    CellRangeAddress merged = Sheet.GetMergedRegion(i);
                    r1 = Math.Min(r1, merged.FirstRow + 1);
                    r2 = Math.Max(r2, merged.LastRow + 1);
                    c1 = Math.Min(c1, merged.FirstColumn + 1);
                    c2 = Math.Max(c2, merged.LastColumn + 1);
                }
                if (r2 == 0) return new Core.CellRange(this, 1, 1, 1, 1, Core.RangeKind.Cells);
                return new Core.CellRange(this, r1, c1, r2, c2, Core.RangeKind.Cells);
            }
        }

        public IHPageBreaks HPageBreaks { get { return this; } }

        public IPageSetup PageSetup { get { return new PageSetup(this); } }

        public void Delete()
        {
            Book.Book.RemoveSheetAt(Book.Book.GetSheetIndex(Sheet));
        }

        public void Add(IRange before)
        {
            Sheet.SetRowBreak(before.Row - 2);
        }
    }

    /// <summary>The print settings of an NPOI sheet.</summary>
    internal class PageSetup : IPageSetup
    {
        private readonly Worksheet sheet;

        internal PageSetup(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        private NpoiSheet Sheet { get { return sheet.Sheet; } }
        private IPrintSetup Print { get { return sheet.Sheet.PrintSetup; } }
        private double Margin(MarginType type) { return Sheet.GetMargin(type) * 72; }
        private void Margin(MarginType type, double points) { Sheet.SetMargin(type, points / 72); }

        public double TopMargin { get { return Margin(MarginType.TopMargin); } set { Margin(MarginType.TopMargin, value); } }
        public double BottomMargin { get { return Margin(MarginType.BottomMargin); } set { Margin(MarginType.BottomMargin, value); } }
        public double LeftMargin { get { return Margin(MarginType.LeftMargin); } set { Margin(MarginType.LeftMargin, value); } }
        public double RightMargin { get { return Margin(MarginType.RightMargin); } set { Margin(MarginType.RightMargin, value); } }
        public double HeaderMargin { get { return Print.HeaderMargin * 72; } set { Print.HeaderMargin = value / 72; } }
        public double FooterMargin { get { return Print.FooterMargin * 72; } set { Print.FooterMargin = value / 72; } }
        public string LeftHeader { get { return Sheet.Header.Left; } set { Sheet.Header.Left = value; } }
        public string CenterHeader { get { return Sheet.Header.Center; } set { Sheet.Header.Center = value; } }
        public string RightHeader { get { return Sheet.Header.Right; } set { Sheet.Header.Right = value; } }
        public string LeftFooter { get { return Sheet.Footer.Left; } set { Sheet.Footer.Left = value; } }
        public string CenterFooter { get { return Sheet.Footer.Center; } set { Sheet.Footer.Center = value; } }
        public string RightFooter { get { return Sheet.Footer.Right; } set { Sheet.Footer.Right = value; } }
        public bool CenterHorizontally { get { return Sheet.HorizontallyCenter; } set { Sheet.HorizontallyCenter = value; } }
        public bool CenterVertically { get { return Sheet.VerticallyCenter; } set { Sheet.VerticallyCenter = value; } }
        public bool FitToPages { get { return Sheet.FitToPage; } set { Sheet.FitToPage = value; } }
        public int FitToPagesTall { get { return Print.FitHeight; } set { Print.FitHeight = (short)value; } }
        public int FitToPagesWide { get { return Print.FitWidth; } set { Print.FitWidth = (short)value; } }
        public XlPageOrientation Orientation
        {
            get { return Print.Landscape ? XlPageOrientation.xlLandscape : XlPageOrientation.xlPortrait; }
            set { Print.Landscape = value == XlPageOrientation.xlLandscape; }
        }
        public int PaperSize { get { return Print.PaperSize; } set { Print.PaperSize = (short)value; } }
        private int Index { get { return sheet.Book.Book.GetSheetIndex(Sheet); } }
        public string PrintArea
        {
            get
            {
                string area = sheet.Book.Book.GetPrintArea(Index);
                return area == null ? "" : area.Substring(area.IndexOf('!') + 1);
            }
            set
            {
                if (string.IsNullOrEmpty(value)) sheet.Book.Book.RemovePrintArea(Index);
                else sheet.Book.Book.SetPrintArea(Index, value);
            }
        }
        public bool PrintGridLines { get { return Sheet.IsPrintGridlines; } set { Sheet.IsPrintGridlines = value; } }
        public bool PrintHeadings { get { return Sheet.IsPrintRowAndColumnHeadings; } set { Sheet.IsPrintRowAndColumnHeadings = value; } }
        public string PrintTitleColumns
        {
            get { return Sheet.RepeatingColumns == null ? "" : Sheet.RepeatingColumns.FormatAsString(); }
            set { Sheet.RepeatingColumns = string.IsNullOrEmpty(value) ? null : CellRangeAddress.ValueOf(value); }
        }
        public string PrintTitleRows
        {
            get { return Sheet.RepeatingRows == null ? "" : Sheet.RepeatingRows.FormatAsString(); }
            set { Sheet.RepeatingRows = string.IsNullOrEmpty(value) ? null : CellRangeAddress.ValueOf(value); }
        }
        public int Zoom { get { return Print.Scale; } set { Print.Scale = (short)value; } }
    }

    namespace Core
    {
        internal enum RangeKind { Cells, Rows, Columns }

        /// <summary>
        /// Address parsing. The two library versions the callers were written against pass the four results as ref
        /// (029, 053's XlsConverter) and as out (053's DefaultXlsDocumentConverter); one type cannot declare both, so
        /// the ref form stands here and CellRange declares the out form.
        /// </summary>
        public class CellAddress
        {
            /// <summary>"B3", "$B$3:D7" or "Sheet!B3:D7" as 1-based first row, first column, last row, last column.</summary>
            public static void StringToRC1RC1(string address, ref int row1, ref int column1, ref int row2, ref int column2)
            {
                if (address.IndexOf('!') >= 0) address = address.Substring(address.LastIndexOf('!') + 1);
                CellRangeAddress range = CellRangeAddress.ValueOf(address.Replace("$", ""));
                row1 = range.FirstRow + 1;
                column1 = range.FirstColumn + 1;
                row2 = range.LastRow + 1;
                column2 = range.LastColumn + 1;
            }
        }

        /// <summary>A rectangle of cells of a worksheet (1-based, inclusive).</summary>
        public class CellRange : CellAddress, IRangeRows, IRangeColumns, IRangeRow, IRangeColumn, IBorders, IFont
        {
            private readonly Worksheet sheet;
            private readonly int r1, c1, r2, c2;
            private readonly RangeKind kind;

            internal CellRange(Worksheet sheet, int row1, int column1, int row2, int column2, RangeKind kind)
            {
                this.sheet = sheet;
                r1 = Math.Min(row1, row2);
                r2 = Math.Max(row1, row2);
                c1 = Math.Min(column1, column2);
                c2 = Math.Max(column1, column2);
                this.kind = kind;
            }

            public static void StringToRC1RC1(string address, out int row1, out int column1, out int row2, out int column2)
            {
                row1 = column1 = row2 = column2 = 0;
                CellAddress.StringToRC1RC1(address, ref row1, ref column1, ref row2, ref column2);
            }

            private CellRange Sub(int row1, int column1, int row2, int column2, RangeKind rangeKind = RangeKind.Cells)
            {
                return new CellRange(sheet, r1 + row1 - 1, c1 + column1 - 1, r1 + row2 - 1, c1 + column2 - 1, rangeKind);
            }

            public IRange this[int row, int column] { get { return Sub(row, column, row, column); } }

            public IRange this[int row1, int column1, int row2, int column2] { get { return Sub(row1, column1, row2, column2); } }

            public IRange this[string address]
            {
                get
                {
                    int row1 = 0, column1 = 0, row2 = 0, column2 = 0;
                    CellAddress.StringToRC1RC1(address, ref row1, ref column1, ref row2, ref column2);
                    return Sub(row1, column1, row2, column2);
                }
            }

            public IRange this[int index]
            {
                get
                {
                    int width = c2 - c1 + 1;
                    if (kind == RangeKind.Rows) return Sub(index, 1, index, width);
                    if (kind == RangeKind.Columns) return Sub(1, index, r2 - r1 + 1, index);
                    return this[(index - 1) / width + 1, (index - 1) % width + 1];
                }
            }

            public int Row { get { return r1; } }
            public int Column { get { return c1; } }
            IRangeRow IRangeRows.this[int index] { get { return (CellRange)this[index]; } }
            IRangeColumn IRangeColumns.this[int index] { get { return (CellRange)this[index]; } }
            public double Width { get { return ColumnWidth; } }
            public IRangeRows Rows { get { return new CellRange(sheet, r1, c1, r2, c2, RangeKind.Rows); } }
            public IRangeColumns Columns { get { return new CellRange(sheet, r1, c1, r2, c2, RangeKind.Columns); } }
            public IRange Cells { get { return new CellRange(sheet, r1, c1, r2, c2, RangeKind.Cells); } }

            public int Count
            {
                get
                {
                    if (kind == RangeKind.Rows) return r2 - r1 + 1;
                    if (kind == RangeKind.Columns) return c2 - c1 + 1;
                    return (r2 - r1 + 1) * (c2 - c1 + 1);
                }
            }

            public IRange EntireRow { get { return new CellRange(sheet, r1, 1, r2, sheet.MaxColumns, RangeKind.Rows); } }
            public IRange EntireColumn { get { return new CellRange(sheet, 1, c1, sheet.MaxRows, c2, RangeKind.Columns); } }

            public IEnumerator GetEnumerator()
            {
                for (int i = 1; i <= Count; i++) yield return this[i];
            }

            private ICell FirstCell(bool create)
            {
                IRow row = sheet.Sheet.GetRow(r1 - 1) ?? (create ? sheet.Sheet.CreateRow(r1 - 1) : null);
                if (row == null) return null;
                return row.GetCell(c1 - 1) ?? (create ? row.CreateCell(c1 - 1) : null);
            }

            /// <summary>Every cell of the range that exists (with create, every cell, made where missing).</summary>
            private IEnumerable<ICell> EachCell(bool create)
            {
                for (int r = r1; r <= Math.Min(r2, sheet.MaxRows); r++)
                {
                    IRow row = sheet.Sheet.GetRow(r - 1) ?? (create ? sheet.Sheet.CreateRow(r - 1) : null);
                    if (row == null) continue;
                    for (int c = c1; c <= c2; c++)
                    {
                        ICell cell = row.GetCell(c - 1) ?? (create ? row.CreateCell(c - 1) : null);
                        if (cell != null) yield return cell;
                    }
                }
            }

            private static object ValueOf(ICell cell, CellType type)
            {
                switch (type)
                {
                    case CellType.Numeric:
                        if (DateUtil.IsCellDateFormatted(cell)) return cell.DateCellValue;
                        return cell.NumericCellValue;
                    case CellType.String: return cell.StringCellValue;
                    case CellType.Boolean: return cell.BooleanCellValue;
                    case CellType.Formula: return ValueOf(cell, cell.CachedFormulaResultType);
                    case CellType.Error: return FormulaError.ForInt(cell.ErrorCellValue).String;
                    default: return null;
                }
            }

            private static void SetValue(ICell cell, object value)
            {
                if (value == null) cell.SetBlank();
                else if (value is string) cell.SetCellValue((string)value);
                else if (value is bool) cell.SetCellValue((bool)value);
                else if (value is DateTime) cell.SetCellValue((DateTime)value);
                else if (value is IConvertible && !(value is char) && !(value is Enum) &&
                         Type.GetTypeCode(value.GetType()) >= TypeCode.SByte && Type.GetTypeCode(value.GetType()) <= TypeCode.Decimal)
                    cell.SetCellValue(Convert.ToDouble(value));
                else cell.SetCellValue(value.ToString());
            }

            public object Value
            {
                get
                {
                    ICell cell = FirstCell(false);
                    return cell == null ? null : ValueOf(cell, cell.CellType);
                }
                set
                {
                    foreach (ICell cell in EachCell(true)) SetValue(cell, value);
                }
            }

            public object Formula
            {
                get
                {
                    ICell cell = FirstCell(false);
                    if (cell == null) return "";
                    if (cell.CellType == CellType.Formula) return "=" + cell.CellFormula;
                    return Convert.ToString(ValueOf(cell, cell.CellType), System.Globalization.CultureInfo.InvariantCulture);
                }
                set
                {
                    string text = value as string;
                    foreach (ICell cell in EachCell(true))
                    {
                        if (text != null && text.StartsWith("=")) cell.SetCellFormula(text.Substring(1));
                        else SetValue(cell, value);
                    }
                }
            }

            public bool HasFormula
            {
                get
                {
                    ICell cell = FirstCell(false);
                    return cell != null && cell.CellType == CellType.Formula;
                }
            }

            public System.Data.DataTable GetDataTable(bool columnNames, bool columnTypes)
            {
                var table = new System.Data.DataTable();
                int first = columnNames ? 2 : 1, height = r2 - r1 + 1, width = c2 - c1 + 1;
                for (int c = 1; c <= width; c++)
                {
                    Type type = null;
                    for (int r = first; columnTypes && r <= height; r++)
                    {
                        object value = this[r, c].Value;
                        if (value == null) continue;
                        if (value is string || (type != null && type != value.GetType())) { type = typeof(string); break; }
                        type = value.GetType();
                    }
                    string name = columnNames ? this[1, c].Text : "";
                    if (columnNames && (name.Length == 0 || table.Columns.Contains(name)))
                        throw new ArgumentException("The first row holds no column name, or a repeated one, in column " + c + ".");
                    table.Columns.Add(columnNames ? name : "Column" + c, type ?? typeof(string));
                }
                for (int r = first; r <= height; r++)
                {
                    var values = new object[width];
                    for (int c = 1; c <= width; c++)
                    {
                        IRange cell = this[r, c];
                        values[c - 1] = cell.Value == null ? (object)DBNull.Value : table.Columns[c - 1].DataType == typeof(string) ? cell.Text : cell.Value;
                    }
                    table.Rows.Add(values);
                }
                return table;
            }

            public string Text
            {
                get
                {
                    ICell cell = FirstCell(false);
                    return cell == null ? "" : new DataFormatter().FormatCellValue(cell);
                }
            }

            private CellRangeAddress MergedRegion()
            {
                for (int i = 0; i < sheet.Sheet.NumMergedRegions; i++)
                {
                    CellRangeAddress merged = sheet.Sheet.GetMergedRegion(i);
                    if (merged.IsInRange(r1 - 1, c1 - 1)) return merged;
                }
                return null;
            }

            public bool MergeCells
            {
                get { return MergedRegion() != null; }
                set
                {
                    if (value) Merge();
                    else
                        for (int i = sheet.Sheet.NumMergedRegions - 1; i >= 0; i--)
                            if (sheet.Sheet.GetMergedRegion(i).Intersects(new CellRangeAddress(r1 - 1, r2 - 1, c1 - 1, c2 - 1)))
                                sheet.Sheet.RemoveMergedRegion(i);
                }
            }

            public IRange MergeArea
            {
                get
                {
                    CellRangeAddress merged = MergedRegion();
                    if (merged == null) return new CellRange(sheet, r1, c1, r1, c1, RangeKind.Cells);
                    return new CellRange(sheet, merged.FirstRow + 1, merged.FirstColumn + 1, merged.LastRow + 1, merged.LastColumn + 1, RangeKind.Cells);
                }
            }

            public void Merge()
            {
                if (r1 == r2 && c1 == c2) return;
                MergeCells = false;
                sheet.Sheet.AddMergedRegion(new CellRangeAddress(r1 - 1, r2 - 1, c1 - 1, c2 - 1));
            }

            public double RowHeight
            {
                get
                {
                    IRow row = sheet.Sheet.GetRow(r1 - 1);
                    return row == null ? sheet.Sheet.DefaultRowHeightInPoints : row.HeightInPoints;
                }
                set
                {
                    for (int r = r1; r <= r2; r++)
                        (sheet.Sheet.GetRow(r - 1) ?? sheet.Sheet.CreateRow(r - 1)).HeightInPoints = (float)value;
                }
            }

            public double ColumnWidth
            {
                get { return sheet.Sheet.GetColumnWidth(c1 - 1) / 256.0; }
                set
                {
                    for (int c = c1; c <= Math.Min(c2, sheet.MaxColumns); c++) sheet.Sheet.SetColumnWidth(c - 1, (int)(value * 256));
                }
            }

            // Formatting: read from the first cell's style; a change gives every cell of the range a style with it.

            private ICellStyle Style
            {
                get
                {
                    ICell cell = FirstCell(false);
                    return cell != null ? cell.CellStyle : sheet.Book.Book.GetCellStyleAt(0);
                }
            }

            private void ChangeStyle(string key, Action<ICellStyle> change)
            {
                foreach (ICell cell in EachCell(true)) cell.CellStyle = sheet.Book.DeriveStyle(cell.CellStyle, key, change);
            }

            public bool WrapText
            {
                get { return Style.WrapText; }
                set { ChangeStyle("wrap" + value, s => s.WrapText = value); }
            }

            public bool ShrinkToFit
            {
                get { return Style.ShrinkToFit; }
                set { ChangeStyle("shrink" + value, s => s.ShrinkToFit = value); }
            }

            public object DisplayValue { get { return Value; } }

            public string NumberFormat
            {
                get { return Style.GetDataFormatString(); }
                set
                {
                    short format = sheet.Book.Book.CreateDataFormat().GetFormat(value);
                    ChangeStyle("format" + format, s => s.DataFormat = format);
                }
            }

            private static readonly Dictionary<HorizontalAlignment, XlHAlign> HAligns = new Dictionary<HorizontalAlignment, XlHAlign>
            {
                { NPOI.SS.UserModel.HorizontalAlignment.General, XlHAlign.xlHAlignGeneral },
                { NPOI.SS.UserModel.HorizontalAlignment.Left, XlHAlign.xlHAlignLeft },
                { NPOI.SS.UserModel.HorizontalAlignment.Center, XlHAlign.xlHAlignCenter },
                { NPOI.SS.UserModel.HorizontalAlignment.Right, XlHAlign.xlHAlignRight },
                { NPOI.SS.UserModel.HorizontalAlignment.Fill, XlHAlign.xlHAlignFill },
                { NPOI.SS.UserModel.HorizontalAlignment.Justify, XlHAlign.xlHAlignJustify },
                { NPOI.SS.UserModel.HorizontalAlignment.CenterSelection, XlHAlign.xlHAlignCenterAcrossSelection },
                { NPOI.SS.UserModel.HorizontalAlignment.Distributed, XlHAlign.xlHAlignDistributed },
            };

            private static readonly Dictionary<VerticalAlignment, XlVAlign> VAligns = new Dictionary<VerticalAlignment, XlVAlign>
            {
                { NPOI.SS.UserModel.VerticalAlignment.Top, XlVAlign.xlVAlignTop },
                { NPOI.SS.UserModel.VerticalAlignment.Center, XlVAlign.xlVAlignCenter },
                { NPOI.SS.UserModel.VerticalAlignment.Bottom, XlVAlign.xlVAlignBottom },
                { NPOI.SS.UserModel.VerticalAlignment.Justify, XlVAlign.xlVAlignJustify },
                { NPOI.SS.UserModel.VerticalAlignment.Distributed, XlVAlign.xlVAlignDistributed },
            };

            private static TKey KeyOf<TKey, TValue>(Dictionary<TKey, TValue> map, TValue value)
            {
                foreach (KeyValuePair<TKey, TValue> pair in map)
                    if (pair.Value.Equals(value)) return pair.Key;
                return default(TKey);
            }

            public XlHAlign HorizontalAlignment
            {
                get { return HAligns[Style.Alignment]; }
                set
                {
                    HorizontalAlignment alignment = KeyOf(HAligns, value);
                    ChangeStyle("halign" + alignment, s => s.Alignment = alignment);
                }
            }

            public XlVAlign VerticalAlignment
            {
                get { return VAligns[Style.VerticalAlignment]; }
                set
                {
                    VerticalAlignment alignment = KeyOf(VAligns, value);
                    ChangeStyle("valign" + alignment, s => s.VerticalAlignment = alignment);
                }
            }

            public IBorders Borders { get { return this; } }

            public IBorder this[XlBordersIndex index] { get { return new Border(this, index); } }

            private class Border : IBorder
            {
                private readonly CellRange range;
                private readonly XlBordersIndex index;

                internal Border(CellRange range, XlBordersIndex index)
                {
                    this.range = range;
                    this.index = index;
                }

                private static readonly Dictionary<BorderStyle, XlLineStyle> LineStyles = new Dictionary<BorderStyle, XlLineStyle>
                {
                    { BorderStyle.None, XlLineStyle.xlLineStyleNone },
                    { BorderStyle.Thin, XlLineStyle.xlContinuous },
                    { BorderStyle.Dashed, XlLineStyle.xlDash },
                    { BorderStyle.DashDot, XlLineStyle.xlDashDot },
                    { BorderStyle.DashDotDot, XlLineStyle.xlDashDotDot },
                    { BorderStyle.Dotted, XlLineStyle.xlDot },
                    { BorderStyle.Double, XlLineStyle.xlDouble },
                    { BorderStyle.SlantedDashDot, XlLineStyle.xlSlantDashDot },
                };

                private static readonly Dictionary<BorderStyle, XlBorderWeight> Weights = new Dictionary<BorderStyle, XlBorderWeight>
                {
                    { BorderStyle.Hair, XlBorderWeight.xlHairline },
                    { BorderStyle.Thin, XlBorderWeight.xlThin },
                    { BorderStyle.Medium, XlBorderWeight.xlMedium },
                    { BorderStyle.Thick, XlBorderWeight.xlThick },
                };

                // The inside borders of a range are kept on its cells' bottom and right edges; the two diagonals share
                // one line style.
                private BorderStyle Get(ICellStyle s)
                {
                    switch (index)
                    {
                        case XlBordersIndex.xlEdgeLeft: return s.BorderLeft;
                        case XlBordersIndex.xlEdgeTop: return s.BorderTop;
                        case XlBordersIndex.xlEdgeRight:
                        case XlBordersIndex.xlInsideVertical: return s.BorderRight;
                        case XlBordersIndex.xlDiagonalDown:
                        case XlBordersIndex.xlDiagonalUp: return s.BorderDiagonalLineStyle;
                        default: return s.BorderBottom;
                    }
                }

                private short GetColor(ICellStyle s)
                {
                    switch (index)
                    {
                        case XlBordersIndex.xlEdgeLeft: return s.LeftBorderColor;
                        case XlBordersIndex.xlEdgeTop: return s.TopBorderColor;
                        case XlBordersIndex.xlEdgeRight:
                        case XlBordersIndex.xlInsideVertical: return s.RightBorderColor;
                        case XlBordersIndex.xlDiagonalDown:
                        case XlBordersIndex.xlDiagonalUp: return s.BorderDiagonalColor;
                        default: return s.BottomBorderColor;
                    }
                }

                private void Set(BorderStyle style, short? color)
                {
                    range.ChangeStyle("border" + index + style + color, s =>
                    {
                        switch (index)
                        {
                            case XlBordersIndex.xlEdgeLeft: s.BorderLeft = style; if (color.HasValue) s.LeftBorderColor = color.Value; break;
                            case XlBordersIndex.xlEdgeTop: s.BorderTop = style; if (color.HasValue) s.TopBorderColor = color.Value; break;
                            case XlBordersIndex.xlEdgeRight:
                            case XlBordersIndex.xlInsideVertical: s.BorderRight = style; if (color.HasValue) s.RightBorderColor = color.Value; break;
                            case XlBordersIndex.xlDiagonalDown:
                            case XlBordersIndex.xlDiagonalUp:
                                s.BorderDiagonalLineStyle = style;
                                s.BorderDiagonal = style == BorderStyle.None ? BorderDiagonal.None
                                    : index == XlBordersIndex.xlDiagonalUp ? BorderDiagonal.Forward : BorderDiagonal.Backward;
                                if (color.HasValue) s.BorderDiagonalColor = color.Value;
                                break;
                            default: s.BorderBottom = style; if (color.HasValue) s.BottomBorderColor = color.Value; break;
                        }
                    });
                }

                public XlLineStyle LineStyle
                {
                    get
                    {
                        BorderStyle style = Get(range.Style);
                        XlLineStyle line;
                        return LineStyles.TryGetValue(style, out line) ? line : XlLineStyle.xlContinuous;
                    }
                    set
                    {
                        BorderStyle style = KeyOf(LineStyles, value);
                        if (style == BorderStyle.Thin && Weights.ContainsKey(Get(range.Style))) style = Get(range.Style);
                        Set(style, null);
                    }
                }

                public XlBorderWeight Weight
                {
                    get
                    {
                        XlBorderWeight weight;
                        return Weights.TryGetValue(Get(range.Style), out weight) ? weight : XlBorderWeight.xlThin;
                    }
                    set
                    {
                        BorderStyle current = Get(range.Style);
                        if (current == BorderStyle.None || !Weights.ContainsKey(current)) return;
                        Set(KeyOf(Weights, value), null);
                    }
                }

                public int Color
                {
                    get { return GetColor(range.Style); }
                    set { Set(Get(range.Style), (short)value); }
                }

                public int ColorIndex
                {
                    get { return Color; }
                    set { Color = value; }
                }
            }

            public IFont Font { get { return this; } }

            private NpoiFont NpoiFontOf { get { return Style.GetFont(sheet.Book.Book); } }

            private void ChangeFont(string key, Action<NpoiFont> change)
            {
                foreach (ICell cell in EachCell(true))
                {
                    NpoiFont font = sheet.Book.DeriveFont(cell.CellStyle.GetFont(sheet.Book.Book), key, change);
                    cell.CellStyle = sheet.Book.DeriveStyle(cell.CellStyle, "font" + font.Index, s => s.SetFont(font));
                }
            }

            string IFont.Name
            {
                get { return NpoiFontOf.FontName; }
                set { ChangeFont("name" + value, f => f.FontName = value); }
            }

            double IFont.Size
            {
                get { return NpoiFontOf.FontHeightInPoints; }
                set { ChangeFont("size" + value, f => f.FontHeightInPoints = value); }
            }

            bool IFont.Bold
            {
                get { return NpoiFontOf.IsBold; }
                set { ChangeFont("bold" + value, f => f.IsBold = value); }
            }

            bool IFont.Italic
            {
                get { return NpoiFontOf.IsItalic; }
                set { ChangeFont("italic" + value, f => f.IsItalic = value); }
            }

            bool IFont.Strikethrough
            {
                get { return NpoiFontOf.IsStrikeout; }
                set { ChangeFont("strike" + value, f => f.IsStrikeout = value); }
            }

            bool IFont.Subscript
            {
                get { return NpoiFontOf.TypeOffset == FontSuperScript.Sub; }
                set
                {
                    if (value || NpoiFontOf.TypeOffset == FontSuperScript.Sub)
                        ChangeFont("sub" + value, f => f.TypeOffset = value ? FontSuperScript.Sub : FontSuperScript.None);
                }
            }

            bool IFont.Superscript
            {
                get { return NpoiFontOf.TypeOffset == FontSuperScript.Super; }
                set
                {
                    if (value || NpoiFontOf.TypeOffset == FontSuperScript.Super)
                        ChangeFont("super" + value, f => f.TypeOffset = value ? FontSuperScript.Super : FontSuperScript.None);
                }
            }

            XlUnderlineStyle IFont.Underline
            {
                get
                {
                    switch (NpoiFontOf.Underline)
                    {
                        case FontUnderlineType.None: return XlUnderlineStyle.xlUnderlineStyleNone;
                        case FontUnderlineType.Double:
                        case FontUnderlineType.DoubleAccounting: return XlUnderlineStyle.xlUnderlineStyleDouble;
                        default: return XlUnderlineStyle.xlUnderlineStyleSingle;
                    }
                }
                set
                {
                    FontUnderlineType type = value == XlUnderlineStyle.xlUnderlineStyleNone ? FontUnderlineType.None
                        : value == XlUnderlineStyle.xlUnderlineStyleDouble ? FontUnderlineType.Double : FontUnderlineType.Single;
                    ChangeFont("underline" + type, f => f.Underline = type);
                }
            }

            int IFont.Color
            {
                get { return NpoiFontOf.Color; }
                set { ChangeFont("color" + value, f => f.Color = (short)value); }
            }

            int IFont.ColorIndex
            {
                get { return NpoiFontOf.Color; }
                set { ChangeFont("color" + value, f => f.Color = (short)value); }
            }

            int IFont.Family
            {
                get
                {
                    var font = NpoiFontOf as NPOI.XSSF.UserModel.XSSFFont;
                    return font == null ? 0 : font.Family;
                }
                set
                {
                    if (NpoiFontOf is NPOI.XSSF.UserModel.XSSFFont)
                        ChangeFont("family" + value, f => ((NPOI.XSSF.UserModel.XSSFFont)f).Family = value);
                }
            }

            // Outline and shadow are not in NPOI's font model: they read as off and are not kept.
            bool IFont.OutlineFont { get { return false; } set { } }

            bool IFont.Shadow { get { return false; } set { } }

            // Rows and columns.

            private bool IsEntireRows { get { return c1 == 1 && c2 >= sheet.MaxColumns; } }

            public void Insert()
            {
                if (IsEntireRows)
                {
                    if (r1 - 1 <= sheet.Sheet.LastRowNum)
                        sheet.Sheet.ShiftRows(r1 - 1, sheet.Sheet.LastRowNum, r2 - r1 + 1, true, false);
                }
                else
                    ShiftColumns(c1, c2 - c1 + 1);
            }

            public void Delete()
            {
                Delete(IsEntireRows ? XlDeleteShiftDirection.xlShiftUp : XlDeleteShiftDirection.xlShiftToLeft);
            }

            public void Delete(XlDeleteShiftDirection shift)
            {
                for (int r = r1; r <= Math.Min(r2, sheet.MaxRows); r++)
                {
                    IRow row = sheet.Sheet.GetRow(r - 1);
                    if (row == null) continue;
                    for (int c = c1; c <= c2; c++)
                    {
                        ICell cell = row.GetCell(c - 1);
                        if (cell != null) row.RemoveCell(cell);
                    }
                }
                if (shift == XlDeleteShiftDirection.xlShiftUp)
                {
                    if (r2 <= sheet.Sheet.LastRowNum)
                        sheet.Sheet.ShiftRows(r2, sheet.Sheet.LastRowNum, -(r2 - r1 + 1), true, false);
                }
                else
                    ShiftColumns(c2 + 1, -(c2 - c1 + 1));
            }

            /// <summary>Moves the cells of rows r1..r2 from column 'from' on by n columns (left when negative).</summary>
            private void ShiftColumns(int from, int n)
            {
                for (int r = r1; r <= Math.Min(r2, sheet.Sheet.LastRowNum + 1); r++)
                {
                    IRow row = sheet.Sheet.GetRow(r - 1);
                    if (row == null || row.LastCellNum < from) continue;
                    int last = row.LastCellNum;
                    if (n > 0)
                        for (int c = last; c >= from; c--) MoveCell(row, c, c + n);
                    else
                        for (int c = from; c <= last; c++) MoveCell(row, c, c + n);
                }
            }

            private static void MoveCell(IRow row, int from, int to)
            {
                ICell source = row.GetCell(from - 1);
                ICell old = row.GetCell(to - 1);
                if (old != null) row.RemoveCell(old);
                if (source == null) return;
                ICell target = row.CreateCell(to - 1);
                target.CellStyle = source.CellStyle;
                if (source.CellType == CellType.Formula) target.SetCellFormula(source.CellFormula);
                else SetValue(target, ValueOf(source, source.CellType));
                row.RemoveCell(source);
            }

            public void Copy(IRange destination)
            {
                Copy(destination, XlPasteType.xlPasteAll);
            }

            /// <summary>Copies the cells onto the destination's top-left corner, in the same or another workbook.</summary>
            public void Copy(IRange destination, XlPasteType what)
            {
                var target = (CellRange)destination;
                for (int r = r1; r <= Math.Min(r2, sheet.Sheet.LastRowNum + 1); r++)
                {
                    IRow row = sheet.Sheet.GetRow(r - 1);
                    if (row == null) continue;
                    for (int c = c1; c <= Math.Min(c2, (int)row.LastCellNum); c++)
                    {
                        ICell source = row.GetCell(c - 1);
                        if (source == null) continue;
                        ICell cell = ((CellRange)target[r - r1 + 1, c - c1 + 1]).FirstCell(true);
                        if (what != XlPasteType.xlPasteValues)
                            cell.CellStyle = target.sheet.Book.ImportStyle(sheet.Book, source.CellStyle);
                        if (what == XlPasteType.xlPasteFormats) continue;
                        if (source.CellType == CellType.Formula && what == XlPasteType.xlPasteAll) cell.SetCellFormula(source.CellFormula);
                        else SetValue(cell, ValueOf(source, source.CellType));
                    }
                }
            }

            public void AddComment(string text)
            {
                ICell cell = FirstCell(true);
                IDrawing drawing = sheet.Sheet.DrawingPatriarch ?? sheet.Sheet.CreateDrawingPatriarch();
                IClientAnchor anchor = sheet.Book.Book.GetCreationHelper().CreateClientAnchor();
                anchor.Col1 = c1;
                anchor.Row1 = r1 - 1;
                anchor.Col2 = c1 + 3;
                anchor.Row2 = r1 + 3;
                NPOI.SS.UserModel.IComment comment = drawing.CreateCellComment(anchor);
                comment.String = sheet.Book.Book.GetCreationHelper().CreateRichTextString(text);
                cell.CellComment = comment;
            }

            public IComment AddComment()
            {
                return new CellComment(this);
            }

            private class CellComment : IComment
            {
                private readonly CellRange range;
                private string text;

                internal CellComment(CellRange range)
                {
                    this.range = range;
                }

                public string Text
                {
                    get { return text; }
                    set { text = value; range.AddComment(value); }
                }
            }
        }
    }
}
