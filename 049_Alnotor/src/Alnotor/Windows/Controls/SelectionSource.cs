namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// What OpenSelection opens: the source to select from, with the item selected now.
	/// </summary>
	public class SelectionSource
	{
		public SelectionSource(object source, object selectedItem)
		{
			Source = source;
			SelectedItem = selectedItem;
		}

		public object Source { get; private set; }

		public object SelectedItem { get; private set; }
	}
}
