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
        int _wraps;
        /// <summary>
        /// read new barcode from productsIndex.txt
        /// </summary>
        /// <returns></returns>
        public string GetNextBarcode()
        {
            _wraps = 0;
            while (_wraps < 2)
            {
                string line = GetNextNonEmptyLine();
                if (string.IsNullOrEmpty(line))
                {
                    break;
                }
                // Accepted lines have exactly two tab-separated fields; the first is '|'-separated and
                // the barcode is its last item.
                string[] parts = line.Split('\t');
                if (parts.Length != 2)
                {
                    // Skips rejected lines; a file with no valid line returns an empty barcode after a full pass.
                    continue;
                }

                string[] parts2 = parts[0].Split('|');
                if (parts2.Length <= 1)
                {
                    continue;
                }
                string barcode = parts2[parts2.Length-1];

                if (!IsValidBarcode(barcode))
                {
                    continue;
                }
                return barcode;
            }
            return "";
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
                // Reopens the file to loop from the start; an empty file keeps returning null.
                _wraps++;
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
            while (string.IsNullOrEmpty(line) && _wraps < 2);
            return line;
        }

    }
}
