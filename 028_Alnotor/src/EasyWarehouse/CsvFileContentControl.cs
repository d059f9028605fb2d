using Alnotor.EasyWarehouse3;

namespace Alnotor.EasyWarehouse
{
    /// <summary>
    /// The tab of a CSV file: the Excel file control, which reads a .csv path as one sheet.
    /// </summary>
    public class CsvFileContentControl : ExcelFileContentControl
    {
        public CsvFileContentControl(string path)
            : base(path)
        {
        }
    }
}
