/*
 * Binds bar items to command names and enables only those named in the commands passed to SetMenu.
 * Register must be called for each item first. A click then maps the item back to its name and
 * runs that name through the environment host.
 */
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for MenuManager.
	/// </summary>
	internal class MenuManager
	{
		BarManager barManager;
		DocumentTypesHost host;
		/// <summary>
		/// The two tables map names and items in both directions, and Register writes to both.
		/// </summary>
		Hashtable nameToItem = new Hashtable();
		Hashtable itemToName = new Hashtable();
		
		public MenuManager(BarManager barManager, DocumentTypesHost host)
		{
			this.barManager = barManager;
			this.host = host;
		}

		public void SetMenu(CommandCollection commands)
		{
		    // Every registered item is disabled first, so a null command set leaves all of them
		    // disabled.
		    foreach (BarItem item in itemToName.Keys)
			{
				item.Enabled = false;
			}
			if (commands == null)
				return;
			foreach (Command command in commands)
			{
				// Commands with no registered item are ignored.
				BarItem item = nameToItem[command.Name] as BarItem;
				if (item != null)
				{
                    item.Enabled = true;
                }
            }
		}
		
		public void Register(string opName, BarItem item)
		{
			nameToItem[opName] = item;
			itemToName[item] = opName;
			
			item.ItemClick += new ItemClickEventHandler(item_ItemClick);
		}

		private void item_ItemClick(object sender, ItemClickEventArgs e)
		{
			string name = itemToName[e.Item] as string;
			if (name == null)
				return;
			host.EnvironmentHost.ExecuteCommand(name);
		}
	}
}
