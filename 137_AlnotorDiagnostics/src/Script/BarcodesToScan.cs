using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Alnotor.Diagnostics.Script
{
    /// <summary>
    /// Fallback barcode source read once from BarcodeList.txt next to the assembly, served
    /// round-robin.
    /// </summary>
    internal class BarcodesToScan
    {
        private static BarcodesToScan _instance;
        public static BarcodesToScan Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BarcodesToScan();
                    _instance.Load();
                }
                return _instance;
            }
        }

        List<string> _barcodeList = new List<string>();
        BarcodesToScan()
        {
        }

        int _counter;
        private static string _barcodeListFileName;
        private static string GetBarcodeListFileName()
        {
            if (_barcodeListFileName == null)
            {
                string codeBaseDirectory = Assembly.GetExecutingAssembly().GetName().CodeBase;
                Uri appStartupPath = new Uri(codeBaseDirectory);
                codeBaseDirectory = appStartupPath.LocalPath;
                if (!String.IsNullOrEmpty(codeBaseDirectory))
                {
                    codeBaseDirectory = Path.GetDirectoryName(codeBaseDirectory);
                }

                _barcodeListFileName = Path.Combine(codeBaseDirectory, "BarcodeList.txt");
            }
            return _barcodeListFileName;
        }

        public void Load()
        {
            _barcodeList.Clear();
            if (!File.Exists(GetBarcodeListFileName()))
            {
                return;
            }

            using (StreamReader sr = new StreamReader(GetBarcodeListFileName()))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    _barcodeList.Add(line);
                }
            }
            _counter = 0;
        }

        public string GetNextBarcode()
        {
            // When the product index file exists it always takes priority over the list.
            if (ProductIndexData.Instance.Exists)
            {
                return ProductIndexData.Instance.GetNextBarcode();
            }
            if (_barcodeList.Count <= 0)
            {
                // Empty list yields an empty barcode, which is passed to the scan as is.
                return "";
            }
            // Wraps to the start, e.g. with 3 barcodes the fourth call returns the first again.
            if (_counter >= _barcodeList.Count)
            {
                _counter = 0;
            }
            string barcode = _barcodeList[_counter];
            _counter++;
            return barcode;
        }
    }
}
