/*
 * Defines scanner kinds; zero, the default for unset fields, is Undefined.
 */
namespace Alnotor.Compact.Core.Zebra
{
    public enum TC8000ScannerType
    {
        Undefined = 0,
        CCD = 1,
        Imager = 2
    }
}
