/*
 * Manages the operations section of the design tree. It offers commands to add, paste and group
 * operations, and it creates an OperationManager node for each new or pasted operation. Selection
 * goes to the host, and validation goes to the selected child where there is one. New operations
 * come from the virtual CreateOperationObject, and pasted ones must pass the virtual CheckType, so
 * a subclass can change the operation kind without touching the add and paste paths. The
 * AddDirFields command and the OperationCollection child type exist only when the constructor
 * found a project folder service.
 */
using System;
using System.Linq;

using Alnotor.Warehouse;

using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design {
	/// <summary>
	/// Менеджер операций, определяющий секцию операций
	/// </summary>
	class OperationsManager: EnvObjectManager, Alnotor.Warehouse.Design.IParentDirDocTypesOrOperations {
		public OperationsManager(OperationCollection docTypes, EnvironmentHost envHost): base (docTypes, envHost) {
		    // The service is looked up for TypeActivities.Operations; a subclass constructor runs
		    // after this one and may replace it.
		    this.ProjectFolderService = DocumentTypeOrOperationsProjectFolderService.GetServise(envHost, TypeActivities.Operations);
		}

		/// <summary>
		/// Null means no folder service, which hides the AddDirFields command and limits
		/// SupportedChildTypes to Operation.
		/// </summary>
		internal IProjectFolderService ProjectFolderService { get; set; }

		public OperationCollection Operations {
			get { return this.Object as OperationCollection; }
		}


		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem) {
			commands.Add(Commands.AddOperation);
			commands.Add(Commands.Paste);
			// AddDirFields is offered only when a folder service exists, matching the second entry
			// in SupportedChildTypes.
			if (ProjectFolderService != null) 
			    commands.Add(Commands.AddDirFields);
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem) {
			// Paste and any other command fall through to the base class; AddDirFields is
			// delegated with this section as parent and no further arguments.
			if (command == Commands.AddOperation)
				return AddOperation();

			else if (command == Commands.AddDirFields)
				return DirDocTypesOrOperationsManager.AddDirActivites(this, null, null, null, false);

			else
				return base.ExecuteCommand(command, contextItem);
		}

        /// <summary>
        /// Overridden to make the add path create a different operation type.
        /// </summary>
        protected virtual Operation CreateOperationObject() {
            return new Operation();
        }

        /// <summary>
        /// Builds the operation, names it and attaches a manager node under parentNode. It then
        /// registers the node with the debugger, undo and change tracking, and selects it. The
        /// manager is returned for CreateIActivityManager.
        /// </summary>
        private OperationManager AddOperation(TreeListNode parentNode) {
            Operation op = this.CreateOperationObject();
            // The unique name is computed against this section's own child nodes, using the
            // translated word for Operation as the base, even when parentNode is a different node.
            op.Name = this.Host.DocumentTypesHost.FindNewName(MultiLang.TR.Translate("BLIKYA-1163", "Operation"), "Name", this.ObjectNode.Nodes);

            OperationManager eom = new OperationManager(op, this.Host.DocumentTypesHost);
            TreeListNode et = this.Host.DocumentTypesHost.AddNode(eom, parentNode);
            // Builds the child managers below the new operation so its subtree appears in the
            // tree.
            this.Host.DocumentTypesHost.RecursiveCreateObjectManagers(op, false);

            // The index is the node's position in the whole tree list, which is what the connected
            // debugger receives.
            int i = this.ObjectNode.TreeList.GetNodeIndex(et);
            if (Debugger.Instance.Connected)
                Debugger.Instance.OperationAdd(i, eom);

            // The insertion is registered as a paste, so undo removes the new node.
            this.Host.TreeList.undoRedo.AddPaste(this.Host, et);
            this.Host.NotifyChanged(eom);
            this.Host.SelectNewNode(et);
            return eom;
        }

        private bool AddOperation() {
            this.AddOperation(this.ObjectNode);
            return true;
        }

        public override void UpdateView() {
            base.UpdateView();
        }

		public override string GetDisplayText() {
			return MultiLang.TR.Translate("BLJepg-2367", "Operations");
		}

		public override string GetIconName() {
			return "Процедуры и функции";
		}

		/// <summary>
		/// Selecting the collection itself clears the selection instead of passing it upward.
		/// </summary>
		public override void Select(TreeListNode node) {
			// Особый случай - выбран непосредственно OperationCollection,
			// черт его знает почему.
			if (node.Tag is OperationCollection) {
				this.Host.DocumentTypesHost.Select(null);
				return;
			}

			// Посылаем [выбранную] ноду наверх по дереву. Менеджер [предка], скорее
			// всего EnvObjectManager, поймет, [кто] же должен показать свойства в
			// PropertyGrid.
			this.Host.DocumentTypesHost.Select(node);
		}


		/// <summary>
		/// Дочерние элементы, создание которых поддерживает данный менеджер
		/// </summary>
		public override Type[] SupportedChildTypes {
			// Built on each read, so the result follows the current folder service.
			get {
				if (this.ProjectFolderService != null)
				    return new Type[] { typeof(Operation), typeof(OperationCollection) };
				else
				    return new Type[] { typeof(Operation) };
			}
		}

		public override void Paste(IObjectManager om) {
			base.Paste(om, this.Host.DocumentTypesHost);
		}

		/// <summary>
		/// The match is exact, so a subclass of Operation fails here; the out value names the
		/// expected type for the error message.
		/// </summary>
		protected virtual Boolean CheckType(object pasteObj, out string operatinType) {
			operatinType = "Operation";
			if (pasteObj.GetType() == typeof(Operation))
				return true;
			else
				return false;
		}

		public override TreeListNode PasteItem(object pasteObj) {

			string objType = null;
			// Both tests must pass, so a subclass that overrides CheckType narrows what this
			// method accepts.
			if (pasteObj is Operation && CheckType(pasteObj, out objType)) {
                    Operation op = (Operation)pasteObj;
                    // Operations with these three fixed names are not pasted at all, and the
                    // method returns null.
                    if (op.Name == "При старте работы" || op.Name == "Перед завершением работы" || op.Name == "При авторизации в системе")
                        return null;
                    // A clashing name is replaced with a unique one among the section's child
                    // nodes before the manager is built.
                    if (this.Operations.FindByName(op.Name) != null) {
                        op.Name = this.Host.DocumentTypesHost.FindNewName(op.Name, "Name", this.ObjectNode.Nodes);
                    }
				    OperationManager eom = new OperationManager(op, this.Host.DocumentTypesHost);
				    // The default position comes from GetLastDirPosition; a selected operation
				    // overrides it, so the copy lands right after that operation.
				    int i = DirDocTypesOrOperationsManager.GetLastDirPosition(this.Host, this.ObjectNode);

                    // Если у процедуры есть родитель, то новую вставляем после процедуры. По идее,
                    // об этом нужно думать не здесь, а в методе DefaultHost.AddNode.
                    if (this.Host.SelectedObject is Operation) {
                        TreeListNode node = this.Host.GetView(this.Host.SelectedObject);
                        i = this.ObjectNode.Nodes.IndexOf(node) + 1;
                    }
				    TreeListNode tln = this.Host.DocumentTypesHost.AddNode(eom, this.ObjectNode, i);

				    this.Host.SelectNewNode(tln);

				    int ind = this.ObjectNode.TreeList.GetNodeIndex(tln);
				    if (Debugger.Instance.Connected)
					    Debugger.Instance.OperationAdd(ind, eom);

				    return tln;
			}
			else
				throw new InvalidOperationException("pasteObj must be " + objType);
		}

		public override bool Validate(string propertyName, object newValue, object oldValue) {
			// When a node is selected and its manager is a DcmtObjectManager, that manager alone
			// decides; otherwise the base check applies.
			if (this.ObjectNode.TreeList.Selection.Count > 0) {
				TreeListNode node = this.ObjectNode.TreeList.Selection[0];
				DcmtObjectManager manager = node.Tag as DcmtObjectManager;
				if (manager != null)
					return manager.Validate(propertyName, newValue, oldValue);
			}
			return base.Validate(propertyName, newValue, oldValue);
		}


        #region IParentDirDocTypesOrOperations Members

        EnvironmentHost IParentDirDocTypesOrOperations.Host {
            get { return this.Host; }
        }

        EnvObjectManager IParentDirDocTypesOrOperations.ParentManager {
            get { return this; }
        }

        System.Collections.IList IParentDirDocTypesOrOperations.DocTypesOrOperations {
            get { return this.Operations; }
        }

        /// <summary>
        /// Creates and inserts a brand new operation under parentNode rather than wrapping an
        /// existing one.
        /// </summary>
        ActivityManager IParentDirDocTypesOrOperations.CreateIActivityManager(TreeListNode parentNode) {
            return AddOperation(parentNode);
        }

        /// <summary>
        /// Wraps an existing activity without inserting a node; the cast uses as, so a
        /// non-Operation activity is passed on as null.
        /// </summary>
        ActivityManager IParentDirDocTypesOrOperations.CreateIActivityManager(IActivity activity) {
            return new OperationManager(activity as Operation, this.Host.DocumentTypesHost);
        }

        void IParentDirDocTypesOrOperations.AddNewIActivity(IActivity activity) {
            var op = activity as Operation;
            // Adds only operations, and each only once, so repeated calls with the same object
            // leave the collection unchanged.
            if (op != null && !this.Operations.Contains(op))
                this.Operations.Add(op);
        }

        System.Collections.IList IParentDirDocTypesOrOperations.CreateCollectionBase() {
            return new OperationCollection();
        }

        IProjectFolderService IParentDirDocTypesOrOperations.GetProjectFolderService() {
            return ProjectFolderService;
        }

        /// <summary>
        /// Hands the operation and its node to the host for linking; a non-Operation activity is
        /// passed as null.
        /// </summary>
        public void LinkActivity(IActivity activity, TreeListNode docNode) {
            var op = activity as Operation;
            this.Host.DocumentTypesHost.LinkOperation(op, docNode);
        }

        /// <summary>
        /// Supplies OperationComparison as the ordering used for the folder nodes of this section.
        /// </summary>
        Comparison<DirDocTypesOrOperationsNode> IParentDirDocTypesOrOperations.ComparisonNodes {
            get { return new Comparison<DirDocTypesOrOperationsNode>(DirDocTypesOrOperationsNode.OperationComparison); }
        }
        #endregion


    }
}
