/*
 * Connects a Worksheet wrapper to the Spreadsheet control. RebuildContent takes the worksheet from
 * the spreadsheet's DataSource when it is a Worksheet. It copies each used-range column's name,
 * title, colours, width and alignment into the control, then calls Update to publish the last row
 * and column indexes. GetDataAt turns the control's zero-based indexes into the range's one-based
 * ones to read cell values.
 */
using System;
using System.Windows.Media;


using Alnotor.Excel;

namespace Alnotor.Windows.Controls
{
    public partial class ExcelDataAdapter : Spreadsheet_IDataAdapter
    {
        private Worksheet worksheet = null;

        public ExcelDataAdapter(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        public ExcelDataAdapter()
        {
        }

        public Worksheet Worksheet
        {
            get
            {
                return worksheet;
            }
        }

        /// <summary>
        /// A Worksheet in DataSource replaces the one given to the constructor, so the control's
        /// current source wins.
        /// </summary>
        public void RebuildContent(Spreadsheet spreadsheet)
        {
            if (spreadsheet.DataSource is Worksheet)
            {
                if (spreadsheet.DataSource != this.worksheet)
                {
                    this.worksheet = spreadsheet.DataSource as Worksheet;
                }
            }
            // Range columns are counted from 1 and control columns from 0, so range column i goes
            // to control column i - 1; for example, range column 1 fills control column 0.
            for (int i = 1; i <= this.worksheet.Range.Columns.Count; i++)
            {
                NativeExcel.IRangeColumn c = this.worksheet.Range.Columns[i];
                string name = "Колонка " + i;
                // GetProperties(int) creates and stores a ColumnProperties when none exists for
                // this index, so a rebuild adds an entry for every used column to the worksheet's
                // column properties.
                ColumnProperties p = this.worksheet.GetProperties(i);
                if (p != null)
                {
                    name = p.Name;
                    spreadsheet.SetColumnTitle(i - 1, p.Title);
                    spreadsheet.SetColumnBackground(i - 1, p.Background);
                    spreadsheet.SetColumnForeground(i - 1, p.Foreground);
                }
                // When the property name is null or empty, no name is set and the control keeps
                // its existing column name.
                if (name != null && name.Length > 0)
                    spreadsheet.SetColumnName(i - 1, name);

                /* 
                 * Столь вопиющий подход к выравниванию текста обусловлен тем, что NativeExcel.XLSX
                 * возвращает высоту колонки некорректно. Тестировалось на MS Excel 2007.
                 * Разность составляет порядка 0,17 мм. Некритичное для начала решение.
                 * Перевод осуществляется по формуле, предоставленной разработчиком NativeExcel.XLSX:
                 * http://nativeexcel.codeplex.com/Thread/View.aspx?ThreadId=226916
                 */
                spreadsheet.SetColumnWidth(i - 1, (c.Width * 7) + 5);
                spreadsheet.SetColumnAlignment(i - 1, ExcelOperations.ConvertAlignment(c.HorizontalAlignment));
            }
            this.Update(spreadsheet);
        }

        public void Update(Spreadsheet spreadsheet)
        {
            if (this.worksheet != null)
            {
                // Indexes are counts minus one; a range of 20 used rows gives a last row index of
                // 19.
                spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, this.worksheet.Range.Rows.Count - 1);
                spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, this.worksheet.Range.Columns.Count - 1);
            }
        }

        public void Refresh(Spreadsheet spreadsheet)
        {
        }

        public object GetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            if (this.worksheet == null)
                return null;

            // Calls with indexes at or beyond the used range's counts return null. Otherwise a
            // call such as (0, 0) reads Rows[1][1].
            if (this.worksheet.Range.Columns.Count > columnIndex)
                if (this.worksheet.Range.Rows.Count > rowIndex)
                    return this.worksheet.Range.Rows[rowIndex + 1][columnIndex + 1].Value;
                else
                    return null;
            else
                return null;
        }

        /// <summary>
        /// Every cell is reported as editable.
        /// </summary>
        public bool CanSetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            return true;
        }

        public virtual void BeforePasteRange(int[] rowIndexes, int[] columnIndexes)
        {
        }

        public object GetRow(Spreadsheet spreadsheet, int rowIndex)
        {
            return null;
        }

        /// <summary>
        /// Each cell uses its column's brush; subclasses can override this to colour single cells.
        /// </summary>
        public virtual System.Windows.Media.Brush GetForeground(Spreadsheet spreadsheet, int rowIndex, int columnIndex, System.Windows.Media.Brush defaultColumnBrush)
        {
            return defaultColumnBrush;
        }

        /// <summary>
        /// Every value is accepted.
        /// </summary>
        public bool Validate(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
        {
            return true;
        }

        public event EventHandler Changed;
    }
}
