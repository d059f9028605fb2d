using Alnotor.Warehouse.Compact;
using ActionInfoAttribute = Alnotor.Warehouse.Compact.ActionInfoAttribute;
using ActionInfoPropertiesAttribute = Alnotor.Warehouse.Compact.ActionInfoPropertiesAttribute;
using ActionInfoPropertyAttribute = Alnotor.Warehouse.Compact.ActionInfoPropertyAttribute;
using ReportDataColumnAttribute = Alnotor.Warehouse.Compact.ReportDataColumnAttribute;
using ReportParameterAttribute = Alnotor.Warehouse.Compact.ReportParameterAttribute;

namespace Alnotor.Printing.Commands
{
    /// <summary>
    /// Some simple methods to create the ZPL commands
    /// </summary>
    [Intellisense(true, ContextInfo = ContextInfo.InCode)]
    public static class ZPL
    {	
        #region 2d barcodes

        /// <summary>
        /// Creates command for datamatrix 2d barcode for zpl printer language
        /// </summary>
        /// <param name="offsetX">X-offset in dots</param>
        /// <param name="offsetY">Y-offset in dots</param>
        /// <param name="mod">0,1 - 0,99 is smallest, 1 is for printers 300 dpi, 0,9 - for printers 200 dpi, 0,75 - for printers 150 dpi</param>
        /// <param name="dpi">Printer dots-per-inch</param>
        /// <param name="data">Barcode data</param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string data)
        {
            // A null size lets the creator choose the matrix size, and its default GS1 separator
            // applies. The documented default is "`". Write mod as a float, for example 0.9f for
            // 200 dpi.
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixZPLBarcode(offsetX, offsetY, mod, dpi, data, null);
        }


        /// <summary>
        /// Creates command for datamatrix 2d barcode for zpl printer language
        /// </summary>
        /// <param name="offsetX">X-offset in dots</param>
        /// <param name="offsetY">Y-offset in dots</param>
        /// <param name="mod">0,1 - 0,99 is smallest, 1 is for printers 300 dpi, 0,9 - for printers 200 dpi, 0,75 - for printers 150 dpi</param>
        /// <param name="dpi">Printer dots-per-inch</param>
        /// <param name="dmSize">Datamatrix size. Default value is null</param>
        /// <param name="data">Barcode data</param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data)
        {
            IPrinter printer = ActionSession.ActiveSession["_Printer_"] as IPrinter;
            // dmSize comes before data in this method but after data in the creator call. Both are
            // strings, so swapping them still compiles and silently produces a wrong barcode.
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixZPLBarcode(offsetX, offsetY, mod, dpi, data, dmSize);
        }

        /// <summary>
        /// Creates command for datamatrix 2d barcode for zpl printer language
        /// </summary>
        /// <param name="offsetX">X-offset in dots</param>
        /// <param name="offsetY">Y-offset in dots</param>
        /// <param name="mod">0,1 - 0,99 is smallest, 1 is for printers 300 dpi, 0,9 - for printers 200 dpi, 0,75 - for printers 150 dpi</param>
        /// <param name="dpi">Printer dots-per-inch</param>
        /// <param name="dmSize">Datamatrix size. Default value is null</param>
        /// <param name="data">Barcode data</param>
        /// <param name="gs1Separator">GS1 separator. Default value: "`"</param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data, string gs1Separator)
        {
            IPrinter printer = ActionSession.ActiveSession["_Printer_"] as IPrinter;
            // The same dmSize and data swap applies here. gs1Separator is forwarded as the last
            // argument.
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixZPLBarcode(offsetX, offsetY, mod, dpi, data, dmSize, gs1Separator);
        }
        #endregion
    }
}
