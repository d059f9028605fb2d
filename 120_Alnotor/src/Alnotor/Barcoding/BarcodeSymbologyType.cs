using System.ComponentModel;

namespace Alnotor.Barcoding
{
    /// <summary>
    /// Used as a list of types for barcode symbology. The TypeConverterAttribute is used to map the descriptions to the values.
    /// </summary>
    [TypeConverter(typeof(BarcodeSymbologyTypeConverter))]
    public enum BarcodeSymbologyType
    {
        /// <summary>
        /// Members take their values from their position, with None as 0, the default. Inserting a
        /// member shifts every later value.
        /// </summary>
        None,
        ENA8,
        EAN13,
        /// <summary>
        /// The Description text is used instead of the member name.
        /// </summary>
        [Description("EAN128 (GS1-128)")]
        EAN128,
        Code11,
        Code39,
        Code128A,
        Code128B,
        Code128C,
        Codabar,
        MSI,
        UPCA,
        UPCE0,
        UPCE1,
        UPCSupp2,
        UPCSupp5,
        PostNet,
        Industrial2of5,
        Interleaved2of5,
        Matrix2of5,
        QRCode,
        QRCode1251,
        QRCodeUTF8,
        DatabarExpanded,
        DatabarExpandedStacked,
        DatabarLimited,
        DatabarOmni,
        DatabarOmniStacked,
        DatabarStacked,
        DatabarTruncated,
        DataMatrix,
        [Description("GS1 DataMatrix")]
        DataMatrix_GS1,
        Aztec,
    }
}
