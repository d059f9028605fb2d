namespace Alnotor.Printing.Commands
{
    /// <summary>
    /// Overloads differ only in optional dmSize and gs1Separator; note that dmSize comes before
    /// data in the longer overloads.
    /// </summary>
    [Intellisense(true)]
    public class CPCL
    {
        /// <summary>
        /// CPCL Datamatrix print from variables. Datamatrix size is selected automatically
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        /// <param name="mod"></param>
        /// <param name="dpi"></param>
        /// <param name="data">Data for print in datamatrix</param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string data)
        {
            // A null size means the symbol size is picked automatically from the data length.
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixCPCLBarcode(offsetX, offsetY, mod, dpi, data, null);
        }

        /// <summary>
        /// CPCL Datamatrix print from dmSize. Datamatrix will be not limitted minimum size that selected
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        /// <param name="mod"></param>
        /// <param name="dpi"></param>
        /// <param name="dmSize"></param>
        /// <param name="data"></param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data)
        {
            // dmSize must be one of the DmSizes strings such as "16x16" or "8x32"; any other value
            // falls back to automatic size.
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixCPCLBarcode(offsetX, offsetY, mod, dpi, data, dmSize);
        }

        /// <summary>
        /// CPCL Datamatrix print from dmSize. Datamatrix will be not limitted minimum size that selected
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>
        /// <param name="mod"></param>
        /// <param name="dpi"></param>
        /// <param name="dmSize"></param>
        /// <param name="data"></param>
        /// <param name="gs1Separator">can be "CHAR_29" or "GS"</param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data, string gs1Separator)
        {
            // Only "GS" selects the GS separator; every other value, including "CHAR_29", uses
            // CHAR_29.
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixCPCLBarcode(offsetX, offsetY, mod, dpi, data, dmSize, gs1Separator);
        }
    }
}
