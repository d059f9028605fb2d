/*
 * Opens a spreadsheet file with NativeExcel when constructed and wraps each of its worksheets in a
 * Worksheet, in the library's order. The list is built once in the constructor and not refreshed
 * here, and Worksheets returns that same list, so callers that change it change this object's
 * view.
 */
using System.Collections.Generic;

namespace Alnotor.Excel
{
    public class Workbook
    {
        private string path = "";
        private NativeExcel.IWorkbook workbook = null;
        private List<Worksheet> worksheets = new List<Worksheet>();

        public Workbook(string path)
        {
            this.path = path;

            workbook = NativeExcel.Factory.OpenWorkbook(path);

            foreach (NativeExcel.IWorksheet wsh in workbook.Worksheets)
            {
                Worksheet ws = new Worksheet(wsh);
                worksheets.Add(ws);
            }
        }

        #region Properties

        public string Path
        {
            get 
            {
                return path;
            }
        }

        public NativeExcel.IWorkbook Book
        {
            get
            {
                return workbook;
            }
        }

        public List<Worksheet> Worksheets
        {
            get
            {
                return worksheets;
            }
        }
        
        #endregion

    }
}
