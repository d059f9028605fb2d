using System;
using System.IO;

namespace Alnotor.Diagnostics
{
    /// <summary>
    /// Supplies barcodes from productsIndex.txt in the database folder, reading line by line and
    /// starting over at end of file.
    /// </summary>
    public class ProductIndexData
    {
        private static ProductIndexData _instance;
        public static ProductIndexData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ProductIndexData();
                }
                return _instance;
            }
        }

        private ProductIndexData()
        {
        }

        private static string _indexFileName;
        public static string GetIndexFileName()
        {
            if (_indexFileName == null)
            {
                _indexFileName = Path.Combine(ExternalInterface.CoreUtils.GetDataBaseFolder(), "productsIndex.txt");
            }
            return _indexFileName;
        }


        StreamReader _sr;
        /// <summary>
        /// read new barcode from productsIndex.txt
        /// </summary>
        /// <returns></returns>
        public string GetNextBarcode()
        {
            string line = GetNextNonEmptyLine();
            // Accepted lines have exactly two tab-separated fields; the first is '|'-separated and
            // the barcode is its last item.
            string[] parts = line.Split('\t');
            if (parts.Length != 2)
            {
                // Recurses per rejected line; a file with no valid line never returns and
                // eventually overflows the stack.
                return GetNextBarcode();
            }

            string[] parts2 = parts[0].Split('|');
            if (parts2.Length <= 1)
            {
                return GetNextBarcode();
            }
            string barcode = parts2[parts2.Length-1];

            if (!IsValidBarcode(barcode))
            {
                return GetNextBarcode();
            }
            return barcode;
        }

        public bool Exists
        {
            get
            {
                return File.Exists(GetIndexFileName());
            }
        }

        private bool IsValidBarcode(string barcode)
        {
            if (string.IsNullOrEmpty(barcode))
            {
                return false;
            }
            foreach (char c in barcode)
            {
                if (!Char.IsDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        private StreamReader GetStreamReader()
        {
            if (_sr == null)
            {
                _sr = new StreamReader(GetIndexFileName());
            }
            return _sr;
        }

        private string GetNextLine()
        {
            string line = GetStreamReader().ReadLine();
            if (line == null)
            {
                // Reopens the file to loop from the start; an empty file keeps returning null and
                // GetNextNonEmptyLine then spins forever.
                _sr.Close();
                _sr = null;
                line = GetStreamReader().ReadLine();
            }
            return line;
        }

        private string GetNextNonEmptyLine()
        {
            string line = "";
            do
            {
                line = GetNextLine();
            }
            while (string.IsNullOrEmpty(line));
            return line;
        }

    }
}
