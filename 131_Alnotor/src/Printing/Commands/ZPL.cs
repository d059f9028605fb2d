/*
 * Provides the same three Data Matrix overloads for ZPL, returning a ^FO…^GFA…^FS field. The size
 * and separator arguments act as in the TSPL and EZPL classes: null size means automatic, and the
 * separator defaults to CHAR_29.
 */
namespace Alnotor.Printing.Commands
{
    [Intellisense(true)]
    public static class ZPL
    {
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string data)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixZPLBarcode(offsetX, offsetY, mod, dpi, data, null);
        }

        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixZPLBarcode(offsetX, offsetY, mod, dpi, data, dmSize);
        }

        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data, string gs1Separator)
        {
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixZPLBarcode(offsetX, offsetY, mod, dpi, data, dmSize, gs1Separator);
        }
    }
}
