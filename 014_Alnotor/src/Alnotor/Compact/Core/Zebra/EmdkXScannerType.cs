/*
 * Scanner hardware kind; Undefined is 0 and so the default.
 */
namespace Alnotor.Compact.Core.Zebra
{
    public enum EmdkXScannerType
    {
        Undefined,
        CCD,
        Imager
    }
}
