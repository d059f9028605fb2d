using System;
using System.Reflection;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The choice of a new action's type (the algorithm's "add" command): the action types of the loaded assemblies,
	/// as the actions' palette lists them (its top actions and those with a display name), with their icons. In no part; written from its callers (ActionManager,
	/// ActionMainManager, GroupActionManager).
	/// </summary>
	public class CreateActionForm : Form
	{
		private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.List, MultiSelect = false };

		private CreateActionForm(ImageStorage imageStorage)
		{
			Text = MultiLang.TR.Translate("BLI5rw-2030", "action...");
			list.SmallImageList = imageStorage.ImageList;
			foreach (Type type in LoadedTypes())
				if (!type.IsAbstract && type.IsSubclassOf(typeof(Action)) && (type.GetCustomAttributes(typeof(DisplayTypeNameAttribute), false).Length > 0 || Array.IndexOf(ActionsControl.topActions, type) != -1))
				{
					TypeItem item = new TypeItem(type);
					list.Items.Add(new ListViewItem(item.ToString(), imageStorage.GetImageIndex(item.GetIconName())) { Tag = item });
				}
			list.Sorting = SortOrder.Ascending;
			list.DoubleClick += delegate { DialogResult = DialogResult.OK; };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(list);
			Controls.Add(ok);
		}

		/// <summary>The types of the assemblies loaded (those of a type that fails to load left out).</summary>
		internal static System.Collections.Generic.IEnumerable<Type> LoadedTypes()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
					if (type != null)
						yield return type;
			}
		}

		/// <summary>A new action of the type chosen; null when the choice is given up.</summary>
		public static Action CreateAction(ImageStorage imageStorage)
		{
			using (CreateActionForm form = new CreateActionForm(imageStorage))
			{
				if (form.ShowDialog() != DialogResult.OK || form.list.SelectedItems.Count == 0)
					return null;
				Action action = (Action)Activator.CreateInstance(((TypeItem)form.list.SelectedItems[0].Tag).Type);
				action.Id = Guid.NewGuid().ToString();
				return action;
			}
		}
	}
}
