namespace Alnotor.Compact.Hardware.Atol.SmartSlim;

/// <summary>
/// One symbology of the E3 scan engine's table (in no part; written from InternalConstE3, its only user): the engine's
/// name, the other names it is known by, the engine's code and the type the client knows it as.
/// </summary>
internal class E3SymbologyInfo
{
    public string Name { get; set; }
    public string[] Aliases { get; set; }
    public int InternalCode { get; set; }
    public Alnotor.Barcoding.BarcodeType BarcodeType { get; set; }
}
