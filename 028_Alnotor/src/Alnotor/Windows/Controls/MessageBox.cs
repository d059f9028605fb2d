using System.Windows;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The desktop tools' message box with the standard button sets, shown through the Eaf client's button box.
	/// </summary>
	public static class MessageBox
	{
		/// <summary>
		/// Shows the message with buttons of the given captions and returns the pressed one's index (-1: none).
		/// </summary>
		public static int Show(string text, string caption, string[] buttons, int defaultButton)
		{
			return Alnotor.Eaf.Client.WPF.MessageBox.Show(text, caption, buttons, defaultButton);
		}

		public static int Show(string text, string caption, string[] buttons)
		{
			return Show(text, caption, buttons, 0);
		}

		/// <summary>
		/// Shows the message with the buttons of the set; closing the box without a button gives None.
		/// </summary>
		public static MessageBoxResult Show(string text, string caption, MessageBoxButton button)
		{
			string[] captions;
			MessageBoxResult[] results;
			switch (button)
			{
				case MessageBoxButton.OKCancel: captions = new[] { "OK", "Отмена" }; results = new[] { MessageBoxResult.OK, MessageBoxResult.Cancel }; break;
				case MessageBoxButton.YesNo: captions = new[] { "Да", "Нет" }; results = new[] { MessageBoxResult.Yes, MessageBoxResult.No }; break;
				case MessageBoxButton.YesNoCancel: captions = new[] { "Да", "Нет", "Отмена" }; results = new[] { MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel }; break;
				default: captions = new[] { "OK" }; results = new[] { MessageBoxResult.OK }; break;
			}
			int pressed = Show(text, caption, captions, 0);
			return pressed < 0 ? MessageBoxResult.None : results[pressed];
		}
	}
}
