using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The host of the configuration tree that EnvironmentControl creates over its tree list: the configuration
	/// (Environment) it edits. Written from its callers; so far the members the built files call (Clipboard
	/// checks the configuration a copy came from against Environment.Id unless AdvancedEditMode is on).
	/// </summary>
	public partial class EnvironmentHost : DesignHost
	{
		private Alnotor.Warehouse.Environment environment;

		private readonly DocumentTypesHost documentTypesHost;

		public EnvironmentHost(TreeList treeList)
			: base(treeList)
		{
			documentTypesHost = new DocumentTypesHost(this);
		}

		/// <summary>The host of the document types, operations and their algorithms in this tree.</summary>
		public DocumentTypesHost DocumentTypesHost
		{
			get { return documentTypesHost; }
		}

		/// <summary>The database the configuration comes from (SetStorageConnector).</summary>
		public StorageConnector Connector { get; private set; }

		public void SetStorageConnector(StorageConnector connector)
		{
			Connector = connector;
		}

		/// <summary>The designer works on a server's database (EnvironmentControl sets it).</summary>
		public bool ConnectedToServer { get; set; }

		public Alnotor.Warehouse.Environment Environment
		{
			get { return environment; }
		}

		/// <summary>
		/// Nothing in the parts sets it: the designer edits in the ordinary mode.
		/// </summary>
		public bool AdvancedEditMode { get; set; }

		public void SetEnvironment(Alnotor.Warehouse.Environment environment)
		{
			this.environment = environment;
		}

		/// <summary>The configuration's users and warehouses, for the property grid's lists of them.</summary>
		public UserCollection LinkUsers()
		{
			return environment == null ? null : environment.Users;
		}

		public WarehouseCollection LinkWarehouses()
		{
			return environment == null ? null : environment.Warehouses;
		}

		/// <summary>The algorithm object lies in one of the configuration's test operations.</summary>
		public bool IsTestOperation(object action)
		{
			Operation operation = documentTypesHost.GetActivityByAction(action as Action) as Operation;
			return operation != null && documentTypesHost.TestOperations.Contains(operation);
		}

		/// <summary>The server's events and connectors that the designer edits (SetServerEvents).</summary>
		public ServerEvents ServerEvents { get; private set; }

		public void SetServerEvents(ServerEvents serverEvents)
		{
			ServerEvents = serverEvents;
		}

		/// <summary>The label templates of the database (SetLabels), for the printers' models.</summary>
		public LabelTemplateCollection Labels { get; private set; }

		public void SetLabels(LabelTemplateCollection labels)
		{
			Labels = labels;
		}

		/// <summary>
		/// The label templates as the tree holds them (the labels' section and its printer models' folders), each
		/// filed under the folder it is in; with no labels' section in the tree, those set.
		/// </summary>
		public LabelTemplateCollection LinkLabelTemplates()
		{
			TreeListNode labelsNode = null;
			foreach (TreeListNode node in TreeList.Nodes)
				foreach (TreeListNode section in node.Nodes)
					if (GetManager(section) != null && GetManager(section).GetType() == typeof(LabelsManager))
						labelsNode = section;
			if (labelsNode == null)
				return Labels;
			Labels = new LabelTemplateCollection(LinkLabels(labelsNode.Nodes, null));
			return Labels;
		}

		/// <summary>The labels of these nodes and of the folders among them, each with its folder's name.</summary>
		internal List<LabelTemplate> LinkLabels(TreeListNodes nodes, string dirName)
		{
			List<LabelTemplate> labels = new List<LabelTemplate>();
			foreach (TreeListNode node in nodes)
			{
				LabelManager label = GetManager(node) as LabelManager;
				DirLabelsManager folder = GetManager(node) as DirLabelsManager;
				if (label != null)
				{
					label.Label.DirName = dirName;
					labels.Add(label.Label);
				}
				else if (folder != null)
					labels.AddRange(LinkLabels(node.Nodes, folder.DirName));
			}
			return labels;
		}
	}
}
