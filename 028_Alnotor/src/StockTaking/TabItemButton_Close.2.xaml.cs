using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Alnotor.StockTaking
{
	/// <summary>
	/// Interaction logic for TabItemButton_Close.xaml
	/// </summary>
	public partial class TabItemButton_Close : System.Windows.Controls.Button
	{
		public TabItemButton_Close()
		{
			InitializeComponent();
		}
		//Закрывает владельца и себя
		protected override void	OnClick()
		{
			//Находим владельца - TabItem, затем его владельца - TabControl
			//Удаляем TabItem
			TabItem tabItem = this.FindParent<TabItem>();
			// Outside a TabItem the click does nothing at all, and Click is not raised.
			if (tabItem == null)
				return;

			TabControl tabControl = this.FindParent<TabControl>();
			if (tabControl != null)
				tabControl.Items.Remove(tabItem);

			// Click is raised only after the tab has already been removed.
			base.OnClick();
		}

		internal void PerformClick()
		{
			this.OnClick();
		}
	}
}
