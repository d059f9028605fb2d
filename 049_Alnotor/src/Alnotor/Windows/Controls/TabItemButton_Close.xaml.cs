/*
 * Close button placed inside a tab header: when AutoClose is true, its Close command removes the
 * enclosing TabItem from its TabControl.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Alnotor.Eaf.Client.WPF;
using Alnotor.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for TabItemButton_Close.xaml
	/// </summary>
	public partial class TabItemButton_Close : UserControl
	{
		private bool autoClose = true;
		public TabItemButton_Close()
		{
			InitializeComponent();
		}
		public bool AutoClose
		{
			get { return autoClose; }
			set { autoClose = value;}
		}

		private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
		private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (autoClose)
			{
				var tab = this.FindParent<TabItem>();
				if (tab == null) return;
				var tabControl = this.FindParent<TabControl>();
				if (tabControl != null)
					tabControl.Items.Remove(tab);
			}
			// The command is marked handled even when AutoClose is false or no tab is found, so it
			// does not route any further up the tree.
			e.Handled = true;
		}


	}
}
