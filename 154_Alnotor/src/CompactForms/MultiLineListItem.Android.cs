namespace Alnotor.CompactForms
{
	/// <summary>
	/// The Android list's item of text that may take several lines (the Android version of the shared
	/// MultiLineListItem, in no part: written from its Android callers, the adapters' "not selected" row and
	/// MenuListItem): the plain item's text row. DrawBorder, whether a line parts it from the next row, is kept for
	/// its callers: the plain text row draws no line.
	/// </summary>
	public class MultiLineListItem : ListItem
	{
		public MultiLineListItem(string text, object tag)
			: base(text, tag)
		{
		}

		public MultiLineListItem(TextBlock tb, object tag)
			: base(tb, tag)
		{
		}

		public bool DrawBorder { get; set; } = true;
	}
}
