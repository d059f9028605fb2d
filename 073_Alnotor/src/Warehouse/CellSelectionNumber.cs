namespace Alnotor.Warehouse
{
	/// <summary>
	/// Which of the selection cells a tag names (&lt;firstSelectionCell>, &lt;lastSelectionCell>, ...); written from
	/// its caller CellSelectionNumberEditor, which offers First and Second.
	/// </summary>
	public enum CellSelectionNumber
	{
		First,
		Second
	}
}
