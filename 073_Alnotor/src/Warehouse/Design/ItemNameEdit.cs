using System;
using DevExpress.XtraEditors;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The in-place editor of a tree node's name (NameEditRepositoryItem): the name it commits goes to the
	/// node's manager (SetName) and into the undo history. Written from its callers.
	/// </summary>
	internal class ItemNameEdit : MemoEdit
	{
		private EnvironmentHost envHost;
		private ObjectManager manager;
		private string oldName;

		public void SetEnvironment(EnvironmentHost envHost)
		{
			this.envHost = envHost;
		}

		public void SetObjectManager(IObjectManager manager, string name)
		{
			this.manager = manager as ObjectManager;
			this.oldName = name;
		}

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			if (manager != null && Text != oldName && manager.SetName(Text, oldName))
			{
				envHost.TreeList.undoRedo.AddSetName(envHost, manager, Text, oldName);
				oldName = Text;
			}
		}
	}
}
