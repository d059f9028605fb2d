using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Eaf.Client.WPF
{
	/// <summary>
	/// A message box with buttons of its own captions.
	/// </summary>
	public static class MessageBox
	{
		/// <summary>
		/// Shows the message and returns the index of the pressed button, or -1 when the box is closed
		/// without one; the button at defaultButton is the default.
		/// </summary>
		public static int Show(string text, string caption, string[] buttons, int defaultButton)
		{
			int result = -1;
			Window window = new Window { Title = caption, SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterScreen };
			StackPanel buttonsPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
			for (int i = 0; i < buttons.Length; i++)
			{
				int index = i;
				Button button = new Button { Content = buttons[i], Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2), IsDefault = i == defaultButton };
				button.Click += (sender, e) => { result = index; window.Close(); };
				buttonsPanel.Children.Add(button);
			}
			StackPanel panel = new StackPanel { Margin = new Thickness(8) };
			panel.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 400, Margin = new Thickness(4) });
			panel.Children.Add(buttonsPanel);
			window.Content = panel;
			window.ShowDialog();
			return result;
		}
	}
}
