namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Класс, представляющий редактор для тега &lt;combineType>
  /// </summary>
  class CombineTypeEditor : EnumTypeEditor
  {
    public CombineTypeEditor()
      : base(typeof(CombineType))
    { }
  }

  internal class CombineTypeConverter : Alnotor.Warehouse.Design.StringEnumConverter
  {
    public CombineTypeConverter()
      : base(typeof(CombineType))
    { }
	}
}
