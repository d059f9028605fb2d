using System;
using System.Data;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Alnotor.Excel (086) references WPF, which Mono lacks, so its reading code runs in a domain of its own, as in
    /// EafTests: an XLS workbook made here is read through 086's Workbook into a DataTable. (086's CSV reader stores
    /// the columns' widths under the WPF spreadsheet's ColumnWidthProperty, so it does not run here.)
    /// </summary>
    public class ExcelTests
    {
        public class Runner : MarshalByRefObject
        {
            public string ReadXls(string path)
            {
                var book = new Alnotor.Excel.Workbook(path);
                Alnotor.Excel.Worksheet sheet = book.Worksheets[0];
                DataTable table = sheet.Range.GetDataTable(true, true);
                return string.Join("|", sheet.Name, table.Columns[0].ColumnName, table.Columns[1].DataType.Name, table.Rows.Count,
                    table.Rows[1][0], table.Rows[1][1], sheet.GetCell(3, 2).Value);
            }
        }

        [Fact]
        public void XlsWorkbookIsReadIntoADataTable()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ExcelTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain domain = AppDomain.CreateDomain("excel", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                string xls = Path.Combine(folder, "items.xls");
                NativeExcel.IWorkbook made = NativeExcel.Factory.CreateWorkbook();
                NativeExcel.IWorksheet madeSheet = made.Worksheets.Add();
                madeSheet.Name = "Товары";
                madeSheet.Cells[1, 1].Value = "Barcode";
                madeSheet.Cells[1, 2].Value = "Quantity";
                madeSheet.Cells[2, 1].Value = "4600001";
                madeSheet.Cells[2, 2].Value = 2;
                madeSheet.Cells[3, 1].Value = "4600002";
                madeSheet.Cells[3, 2].Value = 5.5;
                made.SaveAs(xls);

                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                // The first row names the columns, a column of numbers is a number column; the worksheet's cells by 1-based row and column.
                Assert.Equal("Товары|Barcode|Double|2|4600002|5.5|5.5", runner.ReadXls(xls));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }
    }
}
