using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The header band of a dialog window: the window's title.
	/// </summary>
	public class DialogHeader : ContentControl
	{
		public DialogHeader()
		{
			Padding = new Thickness(8);
			Background = Brushes.White;
			FontWeight = FontWeights.Bold;
			Loaded += (sender, e) =>
			{
				Window window = Window.GetWindow(this);
				if (Content == null && window != null)
					Content = window.Title;
			};
		}
	}
}
