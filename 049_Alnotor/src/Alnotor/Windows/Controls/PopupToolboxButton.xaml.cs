/*
 * Split button: the main button runs its current Command, and the arrow opens a context menu of
 * the items given in XAML, placed below the control. Choosing a menu item that has a command
 * copies that command onto the main button, so later presses repeat it. Click handlers are
 * attached to the items each time the menu opens and removed when it closes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Alnotor.Windows.Controls
{
	[
	ContentProperty("Items")
	]
	public partial class PopupToolboxButton : UserControl
	{
		public PopupToolboxButton()
		{
			InitializeComponent();
			// ContextMenu comes from the XAML, so this subscription must come after
			// InitializeComponent.
			ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);
		}

		/// <summary>
		/// Only items that carry a command were subscribed on open, so only those are unsubscribed;
		/// items that are not a MenuItem are skipped.
		/// </summary>
		void ContextMenu_Closed(object sender, RoutedEventArgs e)
		{
			foreach (MenuItem menuItem in ContextMenu.Items.OfType<MenuItem>())
			{
				if (menuItem.Command != null)
					menuItem.Click -= new RoutedEventHandler(menuItem_Click);
			}
		}

		void menuItem_Click(object sender, RoutedEventArgs e)
		{
			mainButton.Command = (sender as MenuItem).Command;
		}

		public ItemCollection Items
		{
			get { return ContextMenu.Items; }
		}

		public ICommand Command
		{
			get { return mainButton.Command; }
			set { mainButton.Command = value; }
		}

		private void OpenContextMenu()
		{
			foreach (MenuItem menuItem in ContextMenu.Items.OfType<MenuItem>())
				if (menuItem.Command != null)
					menuItem.Click += new RoutedEventHandler(menuItem_Click);

			ContextMenu.PlacementTarget = this;
			ContextMenu.Placement = PlacementMode.Bottom;
			ContextMenu.IsOpen = true;
		}

		private void arrowButton_Click(object sender, RoutedEventArgs e)
		{
			OpenContextMenu();
			e.Handled = true;
		}

		private void mainButton_Click(object sender, RoutedEventArgs e)
		{
			// When no command is assigned, the main button acts like the arrow and only opens the
			// menu.
			if (Command == null) OpenContextMenu();
		}
	}
}
