/*
 * Manages the algorithm node of a designer tree, whose object is an action collection and whose
 * children are action managers. It gathers and runs commands: add, copy, cut, paste, move and
 * renumber. Editing commands are disabled while the owning document type is in debug mode, and Add
 * is hidden when algorithms open in a tab. Paste either inserts separate actions after the context
 * item, with fresh ids and unique names, or replaces the whole collection. A lazily cached parent
 * node is used to find the owning document type or activity manager.
 */
namespace Alnotor.Warehouse.Design
{
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Nodes;
	using Alnotor.Common;
	using MultiLang;
	using System.Collections.Generic;

	//Менеджер чистым алгоритмом без Действия
	class ActionMainManager : DcmtObjectManager
	{
		internal ActionMainManager ownerManager; // на будущее, если надо от админки из алгоритма лезть в оглавление

		public ActionMainManager(ActionCollection actions, DocumentTypesHost host)
			: base(actions, host)
		{
			// Each manager instance gets its own fresh Guid string.
			this.Id = System.Guid.NewGuid().ToString();
		}

		#region Свойства

		internal string Id {get; set;}

		public ActionCollection Actions
		{
			// Returns null when the managed object is not an ActionCollection.
			get { return Object as ActionCollection; }
		}

		public override IObjectManager[] CreateChildManagers()
		{
			ObjectManagerCollection col = new ObjectManagerCollection();
			// Creates one child manager per action through the host, in collection order.
			foreach (Action a in Actions)
			{
				col.Add(Host.CreateObjectManager(a));
			}
			return col.ToArray();
		}

		protected override bool ShouldPasteCommandBeEnabled()
		{
			if (IsDebugCurrentDoc)
				return false;
			return base.ShouldPasteCommandBeEnabled();
		}

		/// <summary>
		/// Filled on first lookup from the tree node's parent and not refreshed after that. Both
		/// Get methods read the same cached node, and only the one matching the node's Tag type
		/// returns non-null.
		/// </summary>
		internal TreeListNode parentNode { get; set; }

		public DocumentTypeManager GetDocumentTypeManager()
		{
			DocumentTypeManager dtm = null;
			if (parentNode == null)
				parentNode = this.ObjectNode.ParentNode;
			if (parentNode != null)
				dtm = parentNode.Tag as DocumentTypeManager;
			return dtm;
		}

		public ActivityManager GetActivityManager()
		{
			ActivityManager am = null;
			if(parentNode == null)
				parentNode = this.ObjectNode.ParentNode;
			if(parentNode != null)
				am = parentNode.Tag as ActivityManager;
			return am;
		}

		bool IsDebugCurrentDoc
		{
			get
			{
				DocumentTypeManager dtm = GetDocumentTypeManager();
				if (dtm == null)
					return false;
				return dtm.IsDebugCurrentDoc;
			}
		}

		/// <summary>
		/// False when there is no main form, or when the main form belongs to this environment and
		/// opens algorithms in a tab.
		/// </summary>
		bool CanAddCommand
		{ get
			{
				EnvironmentHost eh = Host.EnvironmentHost;
				if (eh?.MainForm == null)
					return false;

				if (eh.MainForm.EnvironmentHost == eh && eh.MainForm.OpenAlgorithmInTab == true)
					return false;
				return true;
			}
		}

		protected override string GetAddText() { return TR.Translate("BLI5rw-2030", "action..."); }

		protected EnvironmentHost GetEnvironmentHost(DesignHost dh)
		{
			if (dh is EnvironmentHost)
				return dh as EnvironmentHost;
			if (dh is DocumentTypesHost)
				return (dh as DocumentTypesHost).EnvironmentHost;
			return null;
		}

		#region Флаги связанные с изменением Алгоритма

		internal bool AlgorithmTreeBuilded { get; set; }

		bool algorithmChanged;
		/// <summary>
		/// The setter keeps AlgorithmTreeBuilded as the inverse. Marking the algorithm changed
		/// clears it, and clearing the change flag sets it.
		/// </summary>
		public bool AlgorithmChanged
		{
			get { return algorithmChanged; }
			set 
			{ 
				algorithmChanged = value;
				AlgorithmTreeBuilded = !value;
			}
		}
		#endregion

		#endregion

		#region Команды

		static System.Type[] supportedChildTypes = new System.Type[] { typeof(Action), typeof(ActionCollection) };

		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			// Add is offered for any context item, outside debug mode, when CanAddCommand allows
			// it.
			if (IsDebugCurrentDoc == false && CanAddCommand)
				commands.Add(Commands.Add);
			// For an action child, Copy always stays enabled. Paste also requires buffer contents
			// that fit the child's supported types.
			if (contextItem is ActionManager)
			{
				commands.Add(Commands.Copy);
				commands.Add(Commands.Cut, !IsDebugCurrentDoc);
				commands.Add(Commands.Paste, Host.CopyBuffer.CanPaste(contextItem.SupportedChildTypes) && !IsDebugCurrentDoc);
				commands.Add(Commands.Up, !IsDebugCurrentDoc);
				commands.Add(Commands.Down, !IsDebugCurrentDoc);
			}
			if (contextItem == this)
			{
				commands.Add(Commands.Copy);
				commands.Add(Commands.Paste, ShouldPasteCommandBeEnabled());
				commands.Add(DocumentTypeManager.Renumerate);
			}
			base.CollectCommands(commands, contextItem);
		}

		#region Множественный выбор в Навигаторе
		public override System.Type[] SupportedChildTypes
		{
			get { return supportedChildTypes; }
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if (command == Commands.Add)
			{
				// When the context item is not an ActionManager, it becomes null and AddAction
				// inserts at the start of this node.
				AddAction(contextItem as ActionManager);
				return true;
			}
			if (command == DocumentTypeManager.Renumerate && contextItem == this)
			{
				return ExecRenumerate();
			}
			return base.ExecuteCommand(command, contextItem);
		}
		#endregion

		/// <summary>
		/// Запрос на перенумерование всех нодов дерева, при подтверждении, выполняется полное перенумерование дерева
		/// </summary>
		private bool ExecRenumerate()
		{
			// The change is reported only when Host.Renumerate says it renumbered.
			bool renumerated = Host.Renumerate(this.ObjectNode.Nodes);
			if (renumerated)
				Host.NotifyChanged(this);
			return renumerated;
		}
		#endregion

		//С целью сохранения уникальности
		private void AssignActionId(ActionCollection actions)
		{
			// Recurses into groups so every nested action also gets a new id.
			foreach (Action a in actions)
			{
				a.Id = System.Guid.NewGuid().ToString();
				if (a is GroupAction)
				{
					AssignActionId((a as GroupAction).Actions);
				}
			}
		}

		private List<TreeListNode> GetTreeNodes(TreeListNode parentNode)
		{
			// Takes a snapshot of the children so ClearActions can remove nodes without walking
			// the NextNode chain it is modifying.
			List<TreeListNode> result = new List<TreeListNode>();
			TreeListNodes nodes = parentNode.Nodes;
			if (nodes == null) return result;
			TreeListNode tln = nodes.FirstNode;
			while(tln != null)
			{
				result.Add(tln);
				tln = tln.NextNode;
			}
			return result;
		}

		private void ClearActions(DocumentTypesHost Host, TreeListNode parentNode)
		{
			try
			{
				EnvironmentTree et = Host.TreeList as EnvironmentTree;

#pragma warning disable 612, 618
                // Opens an undo group so all removals become one undo step. The finally block
                // closes the group even if a removal throws.
                if (et != null) et.undoRedo.CreateGroupRemoveNodeUndoRedo(Host.TreeList);
#pragma warning restore 612, 618

                List<TreeListNode> listNodes = GetTreeNodes(parentNode);
                foreach (TreeListNode tln in listNodes)
				{
					Action action = (tln.Tag as ObjectManager).Object as Action;
					Host.ActionNameChanging(tln, action, null, action.Name); // подписываем
					Host.RemoveNode(tln);
				}
			}
			finally
			{
				EnvironmentTree et = Host.TreeList as EnvironmentTree;
#pragma warning disable 612, 618
                if (et != null) et.undoRedo.AddGroupRemoveNodeUndoRedo();
#pragma warning restore 612, 618
			}
		}

		// заменяем коллекцию действий
		private void ReplaceActionsCollection(ActionCollection acts)
		{
			// Clears the tree first and then the model collection, and rebuilds both at indices
			// 0..n-1.
			ClearActions(Host, ObjectNode);

			ActionCollection this_acts = (ActionCollection)this.Object;
			this_acts.Clear();

			int index = 0;
			foreach (Action a in acts)
			{
				ActionManager am = Host.CreateObjectManager(a) as ActionManager;
				TreeListNode tn = Host.AddNode(am, ObjectNode, index);

				Host.OnActionAdded(index, am);

				Host.TreeList.MakeNodeVisible(tn);
				Host.RecursiveCreateObjectManagers(am, true);
				Host.UpdateView(a);
				index++;
			}
			Host.NotifyChanged(this);
			UpdateView(); // обновляем View самого ActionMainManager
		}

		protected override void Paste(IObjectManager om, DesignHost host)
		{
			object[] items = Host.CopyBuffer.Paste(Host.EnvironmentHost, true);
			TreeListNode parentNode = ObjectNode;
			// Nothing is pasted when the buffer yields nothing or this manager has no tree node.
			if (items == null || parentNode == null) return;
			// This is -1 when the context item's view is not a direct child, so pasted nodes then
			// start at position 0.
			int index = parentNode.Nodes.IndexOf(host.GetView(om));
			List<TreeListNode> pasted_tln = new List<TreeListNode>();
			foreach (object obj in items)
			{
				if (obj is Action)
				{
					TreeListNode tln = PasteAction(obj as Action);
					if (tln != null)
					{
                        Host.EnvironmentHost.TreeList.undoRedo.AddPaste(Host.EnvironmentHost, tln);
						pasted_tln.Add(tln);
					}
				}
				else if (obj is ActionCollection)
				{
					// A pasted collection replaces everything and stops processing. Actions pasted
					// earlier in the loop are then not repositioned.
					ReplaceActionsCollection((ActionCollection)obj);
					return;
				}
			}
			foreach (TreeListNode tln in pasted_tln)
			{
				ObjectManager om2 = tln.Tag as ObjectManager;
				object o = om2.Object;
				// Each node moves to index+1 and index advances. With the context item at 2, three
				// pasted nodes land at 3, 4 and 5.
				ObjectNode.TreeList.SetNodeIndex(tln, index + 1);

				// Keeps the content collection's order in step with the tree order.
				if (ContentObject != null && (ContentObject as object is CollectionBase) && (!(o is ActionCollection)))
				{
					int indexCont = ContentObject.IndexOf(o);
					if (indexCont >= 0)
					{
						(ContentObject as object as CollectionBase).ChangeItemIndex(indexCont, index + 1);
					}
				}
				index++;
				ObjectNode.TreeList.MakeNodeVisible(tln);
				host.RecursiveCreateObjectManagers(o, true);
				host.UpdateView(o);
			}
			pasted_tln.Clear();
		}

		private TreeListNode PasteAction(Action action)
		{
			ActionManager am = Host.CreateObjectManager(action) as ActionManager;
			// AddNode without an index appends the node, and Paste repositions it afterwards.
			TreeListNode result = Host.AddNode(am, ObjectNode);

			// Only a non-empty name is made unique among this node's children.
			if (!string.IsNullOrEmpty(action.Name))
				action.Name = Host.FindNewName(action.Name, "Name", ObjectNode.Nodes, result);

			//А также изменить Id всех Action для предотвращения дубликатов
			action.Id = System.Guid.NewGuid().ToString();

			GroupAction ga = action as GroupAction;
			if (ga != null)
				AssignActionId(ga.Actions);

			int index = ObjectNode.TreeList.GetNodeIndex(result);

			// A connected debugger is told about the new action at its node index.
			if (Debugger.Instance.Connected)
				Debugger.Instance.ActionAdd(index, am);

			return result;
		}

		public override TreeListNode PasteItem(object obj)
		{
			Action a = obj as Action;
			if (a != null)
				return PasteAction(a);
			return null;
		}

		private void AddAction(ActionManager om)
		{
			Action action = CreateActionForm.CreateAction(Host.ImageStorage);
			if (action == null)
				return;
			int nodeIndex;
			// The new action goes right after the selected action in that action's parent:
			// selecting index 1 gives index 2.
			if (om != null)
				nodeIndex = om.ObjectNode.ParentNode.Nodes.IndexOf(om.ObjectNode) + 1;
			else
				nodeIndex = 0;
			TreeListNode parentNode;
			if (om != null)
				parentNode = om.ObjectNode.ParentNode;
			else
				parentNode = ObjectNode;
			ActionManager am = Host.CreateObjectManager(action) as ActionManager;
			TreeListNode tn = Host.AddNode(am, parentNode, nodeIndex);


#pragma warning disable 612, 618
            EnvironmentHost envHost = Host.EnvironmentHost;
            // Records the insertion as an undoable paste.
            envHost.TreeList.undoRedo.AddPaste(envHost, tn);
#pragma warning restore 612, 618

			Host.OnActionAdded(nodeIndex, am);

			tn.Expanded = false;
			Host.UpdateView(action);
			Host.SelectNewNode(tn);
		}

		public override bool CanDrop(object target)
		{
			return target is Action;
		}

		public override bool CanBeCopied
		{ 
			get 
			{	
				return false; 
			} 
		}

		public override string GetDisplayText()
		{
			return TR.Translate("BLI5sw-2031", "Algorithm");
		}

		public override string GetIconName()
		{
			return "Алгоритм обработки";
		}

		public override void OnSaved()
		{
			base.OnSaved();
			// Clearing the flag also sets AlgorithmTreeBuilded and removes the tab's changed
			// marker.
			AlgorithmChanged = false;
			Host.EnvironmentHost?.MainForm?.SetChangedTabAlgorithm(this, false);
		}
  }
}
