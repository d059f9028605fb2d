/*
 * Closes the window that contains these buttons: the first button sets its DialogResult to true
 * and the second to false. The window is found by walking up the logical parents; if there is
 * none, nothing happens.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.StockTaking
{
	/// <summary>
	/// Interaction logic for OkCancelButtons.xaml
	/// </summary>
	public partial class OkCancelButtons : UserControl
	{
		public OkCancelButtons()
		{
			this.InitializeComponent();
		}

		private void Close(Nullable<bool> result)
		{
			FrameworkElement parent = this.Parent as FrameworkElement;
			while (parent != null)
			{
				Window window = parent as Window;
				if (window != null)
				{
					window.DialogResult = result;
					window.Close();
					break;
				}
				else
					parent = parent.Parent as FrameworkElement;
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.Close(true);
		}

		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
			this.Close(false);
		}
	}
}
