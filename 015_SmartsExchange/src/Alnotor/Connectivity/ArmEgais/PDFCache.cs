using System.Collections.Generic;

namespace Alnotor.Connectivity.ArmEgais
{
    /// <summary>
    /// What is known of one excise mark, by its PDF417 code.
    /// </summary>
    public class PDFInfo
    {
        public string PDF417;
        public string FormA;
        public string AlcoCode;
        public string AlcoName;
        public string BottlingDate;
        public string DataMatrix;
        public string SerialNumber;
    }

    /// <summary>
    /// Process-wide cache of mark data by PDF417 code.
    /// </summary>
    public class PDFCache
    {
        public static readonly PDFCache Instance = new PDFCache();

        readonly Dictionary<string, PDFInfo> items = new Dictionary<string, PDFInfo>();

        public void Add(PDFInfo info)
        {
            lock (items)
                items[info.PDF417] = info;
        }

        /// <summary>
        /// The cached data, or null for an unknown or empty code.
        /// </summary>
        public PDFInfo Lookup(string pdf417)
        {
            if (string.IsNullOrEmpty(pdf417))
                return null;
            PDFInfo info;
            lock (items)
                return items.TryGetValue(pdf417, out info) ? info : null;
        }
    }
}
