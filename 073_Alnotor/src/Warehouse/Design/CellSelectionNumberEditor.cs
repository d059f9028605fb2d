using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
  /// <summary>
  /// Класс, представляющий редактор для тегов &lt;firstSelectionCell>, &lt;lastSelectionCell>, ...
  /// </summary>
  class CellSelectionNumberEditor : ListableValueEditor
  {
    /// <summary>
    /// Passes no enum type because the list is supplied by GetListValues.
    /// </summary>
    public CellSelectionNumberEditor() : base(null) {}

    /// <summary>
		/// Возвращает список перечисления
		/// </summary>
		/// <param name="filter">Фильтр</param>
    protected override object[] GetListValues(string filter = null)
    {
      // Offers only First and Second, in this order.
      return new object[] { CellSelectionNumber.First, CellSelectionNumber.Second};
    }
  }
}
