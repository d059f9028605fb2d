/*
 * Binds designer Command objects to DevExpress toolbar buttons and popup menu items.
 * RegisterCommands creates one disabled button for each new command name, links it into a bar
 * chosen by the command's group, and records it in two name-keyed tables. UpdateToolBars later
 * enables, labels and shows those buttons from the host's current command collection, then packs
 * the visible bars into one dock row. BuildPopup makes short-lived items for context menus. Clicks
 * go to the host's ExecuteCommand, except that an unconnected debugger-connect click first opens a
 * menu of connection targets. ConnectToHost must run before clicks or updates, since both use the
 * stored host.
 */
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;

using System;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Управляет командами и тулбарами, знает и умеет сетить свои команды в тулбары
	/// </summary>
	internal class CommandsManager
	{
		/// <summary>
		/// Set by ConnectToHost and null until then.
		/// </summary>
		private EnvironmentHost envHost;
		protected TreeList treeList;

		private BarManager barManager;
		private Bar mainToolBar;
		private Bar contextToolBar;
		private Bar connectorsToolBar;
		private Bar editToolBar;
		private Bar navigateBar;
		private Bar debugBar;
		private Bar actionsBar;

		/// <summary>
		/// Command by name. Only RegisterCommands fills it, and the first command registered under
		/// a name is kept.
		/// </summary>
		private Hashtable nameToCmd = new Hashtable();
		/// <summary>
		/// Button by command name. Both RegisterCommands and RegisterCommand fill it, and a later
		/// registration replaces the earlier button.
		/// </summary>
		private Hashtable cmdNameToItem = new Hashtable();
		private BarSubItem debugMenuItem;

		private ImageStorage imageStorage;

		public CommandsManager(
			BarManager barManager, 
			Bar mainToolBar, 
			Bar contextToolBar, 
			Bar connectorsToolBar, 
			Bar editToolBar, 
			Bar navigateBar, 
			Bar debugBar,
			Bar actionsBar,
			BarSubItem debugMenuItem,
			ImageStorage imageStorage )
		{
			this.barManager = barManager;
			this.mainToolBar = mainToolBar;
			this.contextToolBar = contextToolBar;
			this.connectorsToolBar = connectorsToolBar;
			this.editToolBar = editToolBar;
			this.navigateBar = navigateBar;

			this.debugBar = debugBar;
			this.actionsBar = actionsBar;

			this.debugMenuItem = debugMenuItem;

			this.imageStorage = imageStorage;
		}

		public Bar ActionsBar
		{
			get
			{
				return actionsBar;
			}
		}

		/// <summary>
		/// Получает доступ к менеджеру тулбаров
		/// </summary>
		/// <remarks>Используется для создания popup-меню</remarks>
		public BarManager BarManager
		{
			get{ return barManager; }
		}

		/// <summary>
		/// Получает доступ к пункту, в котором расположены команды отладки
		/// </summary>
		public BarSubItem DebugMenuItem
		{
			get{ return debugMenuItem; }
		}

		/// <summary>
		/// Returns the first item linked directly in the sub-item with the given Name, or null.
		/// Nested sub-menus are not searched.
		/// </summary>
		public BarItem GetItemLink(BarSubItem subItem, string name)
		{
			foreach (BarItemLink barItem in subItem.ItemLinks)
			{
				if (barItem.Item.Name == name)
					return barItem.Item;
			}
			return null;
		}

		/// <summary>
		/// Подключает контроллер к хосту, присоединяя текущий TreeList
		/// к TreeList хоста
		/// </summary>
		/// <param name="host">Хост</param>
		public void ConnectToHost(EnvironmentHost host, TreeList treeList)
		{
			// The focus handlers are unhooked from the previous tree list before the new one is
			// hooked, so switching hosts leaves no duplicate subscriptions.
			if(this.treeList != null)
			{
				this.treeList.GotFocus -= new EventHandler(treeList_GotFocus);
				this.treeList.LostFocus -= new EventHandler(treeList_LostFocus);
			}

			this.envHost = host;
			this.treeList = treeList;

			this.treeList.GotFocus += new EventHandler(treeList_GotFocus);
			this.treeList.LostFocus += new EventHandler(treeList_LostFocus);
		}

		/// <summary>
		/// Получить хост, с которым в данный момент работает менеджер
		/// </summary>
		public EnvironmentHost Host
		{
			get
			{
				return envHost;
			}
		}

		/// <summary>
		/// Зарегистрирует новые команды, создаст для них кнопки и
		/// допишет их в существующие тулбары
		/// </summary>
		/// <param name="commands"></param>
		public void RegisterCommands(Command[] commands)
		{
			barManager.BeginInit();

			// Removing before adding keeps exactly one handler, however often RegisterCommands
			// runs.
			barManager.ShortcutItemClick -= new ShortcutItemClickEventHandler(barManager_ShortcutItemClick);
			barManager.ShortcutItemClick += new ShortcutItemClickEventHandler(barManager_ShortcutItemClick);

			foreach (Command cmd in commands)
			{
				// A name that is already registered is skipped entirely, so its existing button
				// and bar placement stay.
				if(!nameToCmd.ContainsKey(cmd.Name))
				{
					nameToCmd.Add(cmd.Name, cmd);

					int imageIndex = imageStorage.GetImageIndex(cmd.IconName);
					BarButtonItem item = new BarButtonItem(barManager, cmd.MenuText, imageIndex);

					item.Hint = cmd.MenuText;
					item.Tag = cmd;
					if (cmd.Group == "context")
						item.PaintStyle = BarItemPaintStyle.CaptionInMenu;
					item.ItemShortcut = new BarShortcut(cmd.Shortcut);
					item.ItemClick += new ItemClickEventHandler(item_ItemClick);

					// Buttons start disabled until UpdateToolBars enables the ones in the current
					// command collection.
					item.Enabled = false;

					barManager.Items.Add(item);
					cmdNameToItem[cmd.Name] = item;

					LinkPersistInfo link = new LinkPersistInfo(item, false);
					// A command whose group matches none of these still gets a button, but that
					// button is linked into no bar.
					if (cmd.Group == "edit")
						mainToolBar.LinksPersistInfo.Add(link);
					else if (cmd.Group == "connector")
						connectorsToolBar.LinksPersistInfo.Add(link);
					else if (cmd.Group == "ident")
						editToolBar.LinksPersistInfo.Add(link);
					else if (cmd.Group == "navigate")
						navigateBar.LinksPersistInfo.Add(link);
					else if (cmd.Group == "debug")
						debugBar.LinksPersistInfo.Add(link);
					else if (cmd.Group == "context")
						contextToolBar.LinksPersistInfo.Add(link);
				}
			}

			barManager.EndInit();
		}

		void barManager_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
		{
			// Shortcuts act only while the host's tree list has focus, so key combinations pressed
			// in other controls are not taken as commands.
			if (envHost.TreeList.Focused)
				e.Cancel = false;
			else
				e.Cancel = true;
		}

		/// <summary>
		/// Зарегистрирует одну дополнительную команду, которая уже была создана в UI и расположена
		/// в тулбаре, но тем не менее необходимо связать ней событие нажатия и информацию о команде
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="barItem"></param>
		public void RegisterCommand(Command cmd, BarButtonItem barItem)
		{
			// Unlike RegisterCommands, this neither adds the command to the name table nor sets
			// the button's Tag. The click handler needs a Command Tag, which UpdateToolBars
			// assigns while the command is in the current collection.
			cmdNameToItem[cmd.Name] = barItem;
			barItem.ItemClick += new ItemClickEventHandler(item_ItemClick);
		}

		public void RegisterSaveItemButton(BarButtonItem barItem)
		{
			// The save button runs Commands.SaveItem whatever its Tag holds.
			barItem.ItemClick += new ItemClickEventHandler(SaveItem_ItemClick);
		}

		/// <summary>
		/// Получает кнопку (BarButtonItem) по команде
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		public BarButtonItem GetCommandItem( Command command )
		{
			// Returns null for a name that was never registered, because Hashtable indexing gives
			// null for a missing key.
			return cmdNameToItem[command.Name] as BarButtonItem;
		}

		CommandCollection currentCommands;

		/// <summary>
		/// Compares only membership and enabled state. The same commands in a different order count
		/// as equal, and no redraw happens.
		/// </summary>
		private bool CommandsEquals( CommandCollection commands )
		{
			if (currentCommands == null || currentCommands.Count != commands.Count)
				return false;

			foreach (Command cmd in commands)
			{
				if (!currentCommands.Contains(cmd))
					return false;
				if (currentCommands.IsEnabled(cmd) != commands.IsEnabled(cmd))
					return false;
			}

			return true;
		}

		public void UpdateToolBars( CommandCollection commands )
		{
			if (CommandsEquals(commands))
				return;

			// Stored before the redraw, because the parameterless UpdateToolBars reads it and can
			// also be called on its own.
			currentCommands = commands;
			UpdateToolBars();
		}

		/// <summary>
		/// A bar is shown only when at least one of its linked items is enabled. A bar whose
		/// buttons are all disabled is hidden.
		/// </summary>
		private void SetVisible(Bar bar)
		{
			bool visibleIfCommands = false;
			foreach (LinkPersistInfo info in bar.LinksPersistInfo)
			{
				if (info.Item.Enabled)
				{
					visibleIfCommands = true;
					break;
				}
			}
			bar.Visible = visibleIfCommands;
		}

		/// <summary>
		/// Copies hint, enabled state and, as the caption, the hint from the toolbar save button to
		/// the file-menu save item.
		/// </summary>
		private void CheckSaveItem()
		{
			BarButtonItem fileItem = Commands.SaveItemButtonFile;
			BarButtonItem toolStripItem = Commands.SaveItemButton;

			fileItem.Caption = toolStripItem.Hint;
			fileItem.Hint = toolStripItem.Hint;
			fileItem.Enabled = toolStripItem.Enabled;
		}

		/// <summary>
		/// Обновляет тулбары, сетая им текущие команды
		/// </summary>
		public void UpdateToolBars()
		{
			// Nothing is touched while the main form is missing or its panels are hidden.
			// currentCommands keeps its value, so a later call redraws from it.
			if (envHost.MainForm == null || !envHost.MainForm.panellsVisible)
				return;

			// Every command button is reset first, so commands absent from the current collection
			// end up disabled and blank.
			foreach (BarItem item in barManager.Items)
			{
				if (item.Tag is Command)
				{
					item.Enabled = false;
					item.Hint = "";
					item.Caption = "";
				}
			}

			if (currentCommands == null)
				return;

			foreach (Command cmd in currentCommands)
			{
				// Menu-only commands leave their buttons in the reset state.
				if (cmd.Place == CommandPlace.AllExceptToolbar)
					continue;

				BarItem item = GetCommandItem(cmd);

				if (item == null)
					continue;

				// The Tag is rewritten from the collection, which gives buttons bound by
				// RegisterCommand the Command that their click handler needs.
				item.Tag = cmd;
				item.Caption = cmd.MenuText;
				item.Hint = cmd.Hint;
				if (string.IsNullOrEmpty(cmd.Hint))
				{
					item.Hint = cmd.MenuText;
				}
				if(currentCommands.IsEnabled(cmd))
					item.Enabled = true;
			}

			// The main and navigate bars are not passed to SetVisible, so their visibility stays
			// as it was.
			SetVisible(contextToolBar);
			SetVisible(connectorsToolBar);

			SetVisible(editToolBar);

			SetVisible(debugBar);

			// Visible bars are packed left to right into dock row 0, in a fixed order starting at
			// column 1. For example, when only the navigate and edit bars are visible, they get
			// columns 1 and 2.
			int col = 1;

			if (navigateBar.Visible)
			{
				navigateBar.DockRow = 0;
				navigateBar.DockCol = col++;
				navigateBar.BarItemVertIndent = 0;
			}

			if (connectorsToolBar.Visible)
			{
				connectorsToolBar.DockRow = 0;
				connectorsToolBar.DockCol = col++;
				connectorsToolBar.BarItemVertIndent = 0;
			}

			if (debugBar.Visible)
			{
				debugBar.DockRow = 0;
				debugBar.DockCol = col++;
				debugBar.BarItemVertIndent = 0;
			}

			if (editToolBar.Visible)
			{
				editToolBar.DockRow = 0;
				editToolBar.DockCol = col++;
				editToolBar.BarItemVertIndent = 0;
			}

			if (contextToolBar.Visible)
			{
				contextToolBar.DockRow = 0;
				contextToolBar.DockCol = col++;
				contextToolBar.BarItemVertIndent = 0;
			}

			// Toolstrip
			CheckSaveItem();
		}

		public void BuildPopup( PopupMenu popupMenu, CommandCollection commands )
		{
			// Rebuilds the menu from scratch. Old command items that are not registered toolbar
			// buttons are removed from both managers, then one new item is made for each command
			// that is not toolbar-only.
			popupMenu.Manager.BeginInit();

			ArrayList oldItems = new ArrayList();
			foreach (LinkPersistInfo oldLink in popupMenu.LinksPersistInfo)
			{
				BarItem oldItem = oldLink.Item;
				if (oldItem != null && oldItem.Tag is Command && !cmdNameToItem.ContainsValue(oldItem))
					oldItems.Add(oldItem);
			}
			popupMenu.LinksPersistInfo.Clear();
			foreach (BarItem oldItem in oldItems)
			{
				barManager.Items.Remove(oldItem);
				popupMenu.Manager.Items.Remove(oldItem);
			}
			Hashtable groups = new Hashtable();

			foreach (Command cmd in commands)
			{
				// Null entries and toolbar-only commands are skipped.
				if (cmd == null || cmd.Place == CommandPlace.Toolbar)
					continue;

				int imageIndex = imageStorage.GetImageIndex(cmd.IconName);

				BarButtonItem item = new BarButtonItem(barManager, cmd.MenuText, imageIndex);
				bool beginGroup = false;

				// A separator goes before the first item of each group. A group whose commands are
				// not adjacent gets a separator only at its first item.
				if (!groups.ContainsKey(cmd.Group))
				{
					beginGroup = true;
				}

				item.Tag = cmd;
				item.Caption = cmd.MenuText;
				item.Enabled = commands.IsEnabled(cmd);
				item.ItemClick += new ItemClickEventHandler(item_ItemClick);
				item.PaintStyle = BarItemPaintStyle.CaptionInMenu;

				popupMenu.Manager.Items.Add(item);

				LinkPersistInfo link = new LinkPersistInfo(item, beginGroup);
				popupMenu.LinksPersistInfo.Add(link);

				if (beginGroup)
					groups[cmd.Group] = item;
			}

			popupMenu.Manager.EndInit();
		}

		public Command GetCommand(string cmdName)
		{
			return nameToCmd[cmdName] as Command;
		}

        #region Debug Toolbar

		/// <summary>
		/// Включение подключения отладчика из меню
		/// </summary>
		/// <param name="isWinClient">Подключение к клиенту на ПК</param>
		private void DebuggerConnect(bool isWinClient)
		{
			CreatorPlatformRPC.UseSocketPlatform = !isWinClient;

			if(!isWinClient)
			{
				CreatorPlatformRPC.MSSrerver = false;
				if(!IPAdressEditForm.SetIpAdressAndPort())
				{
					return;
				}
			}

			envHost.ExecuteCommand(Commands.DebuggerConnect);
		}

		/// <summary>
		/// Включение подключения отладчика к серверу
		/// </summary>
		private void DebuggerConnectToServer()
		{
			CreatorPlatformRPC.UseSocketPlatform = true;

            // The server address from the app settings is tried first. Whether the server dialog
            // must edit the address depends on GetIpAdress returning a non-empty result for it.
            string ip = Host.Connector.GetCurrentAppSettings().MSServerAddress;
            string rpc =  IPAdressEditForm.GetIpAdress(ip);

			bool needEditingIP = true;

			if(!string.IsNullOrEmpty(rpc))
			{
				SocketRPC.IPAdress = rpc;
				needEditingIP = false;
			}

			if (!IPAdressServerEditForm.SetIpAdressAndPort(needEditingIP))
			{
				return;
			}

			CreatorPlatformRPC.MSSrerver = true;

			envHost.ExecuteCommand(Commands.DebuggerConnect);
		}

		private bool CheckDebugerCommandClick(BarItem sender, Command cmd, ItemClickEventArgs icEv)
		{
			// Returns true when it takes over the click, which happens only for the
			// debugger-connect command while no debugger is connected. In that case it finds the
			// clicked bar control through a non-public BarControl property by reflection. It then
			// drops a context menu below that control and leaves the actual connect to the chosen
			// entry.
			if (cmd != Commands.DebuggerConnect || Debugger.Instance.Connected)
				return false;

			if (sender == null || icEv.Link == null)
				return false;

			var linkType = icEv.Link.GetType();
			var propBarControl = linkType.GetProperty("BarControl", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty);
			var ctrl = (DevExpress.XtraBars.Controls.CustomControl) propBarControl.GetValue(icEv.Link);

			ContextMenu contextMenu = new ContextMenu();
			contextMenu.MenuItems.Add(MultiLang.TR.Translate("BLJVaw-2195", "PC Client"), 
				new EventHandler((s, e2) =>
				{
					DebuggerConnect(true);
				}));

			contextMenu.MenuItems.Add(MultiLang.TR.Translate("BLJVbg-2196", "Android Client"), 
				new EventHandler((s, e2) =>
				{
					DebuggerConnect(false);
				}));

		    // If reading the app settings fails, the server entry is left out and the menu is
		    // still shown.
		    try
		    {
			    bool connectToMSServer = Host.Connector.GetCurrentAppSettings().Mode ==
			                        Alnotor.Infrastructure.AppInstanceMode.Server;
				if (connectToMSServer)
				{
					contextMenu.MenuItems.Add(MultiLang.TR.Translate("BLJVaA-2194", "ZalvaVik Server"), 
						new EventHandler((s, e2) =>
						{
							DebuggerConnectToServer();
						}));
				}
		    }
		    catch
		    {}
			contextMenu.Show(ctrl, new Point(0, ctrl.Height));

			return true;
		}

		private void SaveItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Runs the save command through the host unless the debugger check has taken over the
			// click.
			var cmd = Commands.SaveItem;
			if (cmd == null)
				return;

			if (CheckDebugerCommandClick(e.Item, cmd, e))
				return;

			envHost.ExecuteCommand(Commands.SaveItem);
		}

		#endregion

		private void item_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Items whose Tag is not a Command are ignored.
			Command cmd = e.Item.Tag as Command;
			if (cmd == null)
				return;

			if (CheckDebugerCommandClick(e.Item, cmd, e))
				return;

			envHost.ExecuteCommand(cmd);
		}

		private void TreeList_SelectionChanged(object sender, EventArgs e)
		{
			// Takes the host's context commands; UpdateToolBars redraws only if they differ from
			// the current set.
			CommandCollection commands = envHost.GetContextCommands();
			UpdateToolBars(commands);
		}

		private void treeList_GotFocus(object sender, EventArgs e)
		{
		}

		private void treeList_LostFocus(object sender, EventArgs e)
		{
		}
	}
}
