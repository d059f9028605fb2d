using System;
using Alnotor.Egais;
using Alnotor.Warehouse;

namespace SmartsExchange
{
    /// <summary>
    /// One mark or one position line of an aggregation: what a warehouse document item or an EGAIS
    /// mark carries (codes, certificates, box, status, quantity).
    /// </summary>
    public class LineDoc
    {
        public string PackId;
        public string CellId;
        public string AlcoName;
        public string AlcCode;
        public string BarcodePDF417;
        public string BarcodeDataMatrix;
        public string SerialNumber;
        public string Party;
        public string Producer;
        public string ProductId;
        public Product AlcoProduct;
        public string BoxNumber;
        public decimal Quantity;
        public StatusProduct Status;
        public DateTime? DateOfBottling;
        /// <summary>Form A certificate.</summary>
        public string FARegId;
        /// <summary>Form B certificate.</summary>
        public string FB;
        public string DocumentId;
        /// <summary>Set when the line was matched to a waybill position.</summary>
        public bool IsChecked;

        /// <summary>
        /// The position a line belongs to: alcohol code, Form A and Form B.
        /// </summary>
        public string Key
        {
            get { return AlcCode + "|" + FARegId + "|" + FB; }
        }
    }
}
