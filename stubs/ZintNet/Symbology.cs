// Stand-in for ZintNet's Symbology enum (the barcode kinds ZintNetLib.CreateBarcode draws): only the kinds the
// callers name.
namespace ZintNet
{
    public enum Symbology
    {
        Invalid,
        DataMatrix,
        // 120's designer also names these: DataMatrix_GS1 is drawn as DataMatrix in GS1 mode; the DataBar
        // kinds have no encoder here (CreateBarcode refuses them, the designer draws its error mark)
        DataMatrix_GS1,
        DatabarExpanded,
        DatabarExpandedStacked,
        DatabarLimited,
        DatabarOmni,
        DatabarOmniStacked,
        DatabarStacked,
        DatabarTruncated,
    }
}
