namespace Alnotor.CompactForms
{
	/// <summary>
	/// A heading row of a list that cannot be chosen (the WinForms lists'; the Android lists have their own). Written
	/// from its callers (PrinterSelectAction's "Server printers" heading).
	/// </summary>
	public class SeparatorListItem : ListItem
	{
		public SeparatorListItem(string format, object tag)
			: base(format, tag)
		{
			CanSelect = false;
		}
	}
}
