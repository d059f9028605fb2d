using System.Windows;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The window that shows an element as a dialog.
	/// </summary>
	public class DialogContainer : Window
	{
		public DialogContainer()
		{
			SizeToContent = SizeToContent.WidthAndHeight;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			ShowInTaskbar = false;
		}
	}
}
