namespace Alnotor.Windows.Controls
{
    /// <summary>The grid's edits written into the worksheet's cells (grid indexes are 0-based, the range's 1-based).</summary>
    public partial class ExcelDataAdapter
    {
        public void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
        {
            if (this.worksheet == null)
                return;
            this.worksheet.Range[rowIndex + 1, columnIndex + 1].Value = value;
            if (Changed != null)
                Changed(this, System.EventArgs.Empty);
        }

        public void ClearDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
        {
            SetDataAt(spreadsheet, rowIndex, columnIndex, null);
        }

        public bool ClearRow(Spreadsheet spreadsheet, int rowIndex)
        {
            if (this.worksheet == null || rowIndex >= this.worksheet.Range.Rows.Count)
                return false;
            SetDataAt(spreadsheet, rowIndex, 0, null);
            this.worksheet.Range.Rows[rowIndex + 1].Value = null;
            return true;
        }
    }
}
