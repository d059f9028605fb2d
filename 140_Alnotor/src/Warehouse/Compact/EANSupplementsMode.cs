namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Normal is zero and is the value of an unset field.
  /// </summary>
  public enum EANSupplementsMode
  {
    Normal = 0,
    Demand = 1
  }
}
