// Stand-in for ZintNet's Symbology enum (the barcode kinds ZintNetLib.CreateBarcode draws): only the kinds the
// callers name.
namespace ZintNet
{
    public enum Symbology
    {
        Invalid,
        DataMatrix,
    }
}
