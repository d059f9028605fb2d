/*
 * Names the four converter kinds of the ExcelCsv code: Excel, Xlsx, Csv and Xml.
 */
namespace Alnotor.Connectivity.ExcelCsv
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ConverterType
    {
        Excel,
        Xlsx,
        Csv,
        Xml
    }
}
