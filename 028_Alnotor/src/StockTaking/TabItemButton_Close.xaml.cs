/*
 * Closes the tab it sits in: a click removes the enclosing TabItem from the enclosing TabControl,
 * then raises the normal click; outside any TabItem it returns without raising Click.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Alnotor.Eaf;
using Alnotor.Eaf.Client;
using Microsoft.Win32;


namespace Alnotor.StockTaking
{
	public partial class TabItemButton_Close : Button
	{
		public TabItemButton_Close()
		{
			InitializeComponent();
		}
		
		protected override void OnClick()
		{
			var tabItem = this.FindParent<TabItem>();
			if (tabItem == null) return;
			var tabControl = this.FindParent<TabControl>();
			if (tabControl != null)
			{
				tabControl.Items.Remove(tabItem);
			}
			base.OnClick();
		}
		
		internal void PerformClick()
		{
			this.OnClick();
		}
	}
}
