/*
 * Gives TSPL and EZPL label code callers one entry point for printing a Data Matrix; each overload
 * only forwards to DataMatrixGS1BarcodeCreator. The five-argument form passes a null size, which
 * resolves to automatic sizing. The six-argument form passes a size name and keeps the default
 * CHAR_29 GS1 separator. The seven-argument form also passes a separator name, where only "GS"
 * changes the default.
 */
namespace Alnotor.Printing.Commands
{
    [Intellisense(true)]
    public static class TSPL
    {
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string data)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixTSPL2Barcode(offsetX, offsetY, mod, dpi, data, null);
        }

        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixTSPL2Barcode(offsetX, offsetY, mod, dpi, data, dmSize);
        }

        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data, string gs1Separator)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixTSPL2Barcode(offsetX, offsetY, mod, dpi, data, dmSize, gs1Separator);
        }
    }

    /// <summary>
    /// Same three overloads as TSPL, but the result is EZPL bitmap text, and the module size is
    /// scaled the same way.
    /// </summary>
    [Intellisense(true)]
    public static class EZPL
    {
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string data)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixEzplBarcode(offsetX, offsetY, mod, dpi, data, null);
        }

        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixEzplBarcode(offsetX, offsetY, mod, dpi, data, dmSize);
        }

        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data, string gs1Separator)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixEzplBarcode(offsetX, offsetY, mod, dpi, data, dmSize, gs1Separator);
        }
    }

}
