using Alnotor.Xml;
using System.Globalization;

namespace Alnotor.Excel
{
    public class FileImportFormatField
    {
        private string name;
        private string columnIndex;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        /// <summary>
        /// Empty or null gives 0. A numeric string is returned as written. Otherwise letters are read
        /// as spreadsheet column letters with 'A' = 0 and no case folding, e.g. "C" gives 2, "Z" gives
        /// 25 and "AA" gives 26.
        /// </summary>
        public int GetColumnIndex()
        {
            if (ColumnIndex == null || ColumnIndex.Length == 0)
                return 0;

            double d = 0;
            if (double.TryParse(ColumnIndex, NumberStyles.Integer, null, out d))
                return (int)d;
            
            int ret = 0;
            foreach (char c in this.ColumnIndex)
                ret = ret * 26 + (c - 'A' + 1);
            return ret - 1;
        }

        private FileImportFormatFieldAliasesCollection aliases = new FileImportFormatFieldAliasesCollection();
        
        public FileImportFormatFieldAliasesCollection Aliases
        {
            get { return aliases; }
        }


    }
}
