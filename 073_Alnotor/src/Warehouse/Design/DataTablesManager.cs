/*
 * Builds the Tables node of the designer tree and keeps its children matched to the environment's
 * table collection. At tree build time CreateChildManagers makes one DataTableManager for each
 * table. Later, TableAdded and TableRemoved events from the EnvTablesManager add or drop single
 * child nodes without rebuilding the branch.
 */
using DevExpress.XtraTreeList.Nodes;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.Design
{
	[ComVisible(false)]
	class DataTablesManager : EnvObjectManager
	{
		private DocumentTableInfoCollection tables;

		public DataTablesManager(DocumentTableInfoCollection tables, EnvironmentHost envHost) : base(new object(), envHost)  
		{
			this.tables = tables;
			EnvTablesManager envTablesMgr = envHost.GetManager(tables) as EnvTablesManager;
			if (envTablesMgr != null)
			{
				envTablesMgr.TableAdded += new TableEventHandler(envTablesMgr_TableAdded);
				envTablesMgr.TableRemoved += new TableEventHandler(envTablesMgr_TableRemoved);
			}
		}

		public DocumentTableInfoCollection Tables
		{
			get { return tables;}
		}

		public override IObjectManager[] CreateChildManagers() 
		{
			ObjectManagerCollection om = new ObjectManagerCollection();
			foreach (DocumentTableInfo table in Tables)
				om.Add(new DataTableManager(table, Host));

			return om.ToArray();
		}

		#region ObjectManager members

		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLIY8A-1848", "Tables");
		}

		public override string GetIconName()
		{
			return "Документы";
		}

		#endregion


		#region event handlers

		private void envTablesMgr_TableAdded(object sender, DocumentTableInfo table)
		{
			DataTableManager dtm = new DataTableManager(table, Host);
			// The node starts with the placeholder text "..". Associate links it to the new
			// manager, and UpdateView then writes the real display text.
			TreeListNode objNode = Host.TreeList.AppendNode(new object[] {".."}, this.ObjectNode);
			Host.Associate(dtm, objNode);
			dtm.UpdateView();
		}

		private void envTablesMgr_TableRemoved(object sender, DocumentTableInfo table)
		{
			DataTableManager tableMgr = null;

			// Only direct children are searched, and matching is by reference on the table info
			// object. If nothing matches, the removal is ignored.
			foreach (TreeListNode objNode in this.ObjectNode.Nodes)
			{
				DataTableManager om = Host.GetManager(objNode) as DataTableManager;
				if (om != null && om.TableInfo == table)
				{
					tableMgr = om;
					break;
				}
			}
			if (tableMgr == null)
				return;

			// EditControl is null while no form is open, so the cast gives null and Close is
			// skipped.
			var ioMgrForm = tableMgr.EditControl as TableForm;
			if( ioMgrForm != null )
				ioMgrForm.Close();

			// The node is removed from the tree before the manager is detached from the host,
			// while ObjectNode can still resolve it.
			tableMgr.ObjectNode.ParentNode.Nodes.Remove(tableMgr.ObjectNode);
			Host.Deassociate(tableMgr);
		}

		#endregion
	}
}
