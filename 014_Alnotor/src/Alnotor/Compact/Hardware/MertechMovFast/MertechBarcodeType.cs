using Alnotor.Barcoding;

namespace Alnotor.Compact.Hardware.MertechMovfast
{
    /// <summary>
    /// Represents a barcode type with its corresponding XBarcodeType and IntentBarcodeType names
    /// </summary>
    public class MertechBarcodeType
    {
        /// <summary>
        /// Canonical barcode type from Alnotor.Barcoding
        /// </summary>
        public BarcodeType BarcodeType { get; set; }

        /// <summary>
        /// XBarcodeType name as used by Mertech MOVFAST device
        /// </summary>
        public string XBarcodeType { get; set; }

        /// <summary>
        /// IntentBarcodeType name as used for barcode extraction from intents
        /// </summary>
        public string IntentBarcodeType { get; set; }

        /// <summary>
        /// Holds one barcode type with its device name and its intent name, stored as given and
        /// without checks.
        /// </summary>
        public MertechBarcodeType(BarcodeType barcodeType, string xBarcodeType, string intentBarcodeType)
        {
            BarcodeType = barcodeType;
            XBarcodeType = xBarcodeType;
            IntentBarcodeType = intentBarcodeType;
        }
    }
}
