namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Normal is zero and is the value of an unset field.
  /// </summary>
  public enum EANSupplementsMode
  {
    Normal = 0,
    Demand = 1,
    // The Intermec scanner's names (122): the add-on digits may follow, or must.
    Optional = Normal,
    Required = Demand,
    // The Symbol scanners' names (081, 094): add-on digits told apart by the scanner, or always there.
    AutoDiscriminate = Normal,
    Always = Demand,
    AutoRecognize = Normal,
    AllwaysPresented = Demand,
    // The Symbol MT2000's (146): the code is decoded at once, without waiting for add-on digits.
    ImmediatelyDecode = 2
  }
}
