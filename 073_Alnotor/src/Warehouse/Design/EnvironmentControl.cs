/*
 * Presents a warehouse configuration as a DevExpress tree whose nodes map to object managers held
 * by an EnvironmentHost (envHost), to which most members delegate. The public constructors build
 * the main tree; the private constructor builds a second instance that shows one algorithm branch
 * inside an MDI child form, registered in the static TabForms by the algorithm manager's Id and
 * synced back to the main host when the form closes. Selection changes gather the selected
 * managers, sort them by sibling position through Compare, store them on the host and refresh the
 * commands manager's toolbars. Action rows are drawn as colorized images kept in a static cache
 * shared by height calculation and painting, and evicted images are disposed. cmdsManager must be
 * set, by SetCommandsManager or the tab constructor, before handlers that use it without a null
 * check run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

using Alnotor;
using Alnotor.Warehouse;
using Alnotor.Connectivity;
using Alnotor.Warehouse.Com.Design;
using Alnotor.Warehouse.Com.Design.Forms;
using Alnotor.Warehouse.Com.Design.EnvironmentTree;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Implements IComparer so OnSelectionChanged can pass this instance to Array.Sort and order
	/// managers by their node's index among its siblings.
	/// </summary>
	internal class EnvironmentControl : UserControl, IComparer
	{
		/// <summary>
		/// Passed as the second constructor argument when CloneObjectManager creates a fresh
		/// manager of the same type.
		/// </summary>
		private DocumentTypesHost documentTypesHost;
		/// <summary>
		/// Non-null only on instances built by the private constructor for a tab form; double click
		/// routing, breakpoint placement and reselection on enter all branch on it.
		/// </summary>
		private OwnerEnvironment ownerEnvironment;

		internal DevExpress.XtraBars.PopupMenu popupMenu;
		internal DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem btnAaaa;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem2;
		private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private BarEditItem barEditItem1;
        private RepositoryItemTextEdit repositoryItemTextEdit1;

		private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem1;
		private EnvironmentTree treeList;
		private TreeListColumn column;
		private NameEditRepositoryItem nameEditRepItem;
        private TreeListColumn jumpColumn;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shared by every instance: one entry per algorithm open in a tab, keyed by
        /// ActionMainManager.Id. CreateForm adds entries, and the closing paths (FormClosing,
        /// CloseTabForm, CloseTabForms) remove them.
        /// </summary>
        internal static Dictionary<string, AlgorithmFormData> TabForms = new Dictionary<string, AlgorithmFormData>(); 

        /// <summary>
        /// Makes this control fill a new plain form that becomes an MDI child of the main window,
        /// titled with the display text of the algorithm node's parent manager, showing only the
        /// documents branch. The form is stored in afd before afd is registered, so lookups through
        /// TabForms always find a form.
        /// </summary>
        private void CreateForm(ActionMainManager actionMainManager, EnvironmentControl target, AlgorithmFormData afd)
        {
            Form form = new Form();
            form.Text = (actionMainManager.ObjectNode.ParentNode.Tag as ObjectManager).GetDisplayText();
            form.BackColor = SystemColors.Window;
            form.ControlBox = true;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.FormClosing += EnvControlForm_FormClosing;
            // Adds this control to the form's Controls; CheckChanged later reads it back as
            // Controls[0], which holds because nothing else is added.
            Parent = form;
            EditorMainForm mainForm = target.EnvironmentHost.MainForm;
            form.MdiParent = mainForm;
            ConnectedToServer = target.ConnectedToServer;
            Dock = DockStyle.Fill;
            Location = new Point(0, 0);
            ShowConnectors = false;
            ShowDocumnets = true;
            ShowEnvrSettings = false;
            ShowLabels = false;
            ShowPallets = false;
            ShowPrinters = false;
            ShowUsers = false;
            ShowWarehouses = false;
            Size = mainForm.GetSizeForEnvironmentControl();
            TabIndex = 0;
            Visible = true;
            form.Enter += EnvControlForm_Enter;
            form.Leave += EnvControlForm_Leave;
            // Once MdiParent is set, form.Parent is the main window's MDI client area, so clicks
            // on that area reach this tab's handler.
            form.Parent.MouseClick += EnvControlForm_MouseClick;
            afd.Form = form;
            // The indexer overwrites any entry with the same Id; CreateEnvironmentControl returns
            // before reaching here when an entry already exists.
            TabForms[actionMainManager.Id] = afd;
            // An algorithm already changed before the tab opens has its tab marked changed on the
            // main form before the form is shown.
            if (actionMainManager.AlgorithmChanged)
            {
                mainForm.SetChangedTabAlgorithm(actionMainManager, true);
            }
            form.Show();
            form.BringToFront();
        }

        /// <summary>
        /// Every open tab subscribes to the same client area, so each handler checks that its own
        /// form is the active MDI child and only that one re-enters.
        /// </summary>
        private void EnvControlForm_MouseClick(object sender, MouseEventArgs e)
        {
            Control control = this.Parent;
            if (((Form)EnvironmentHost.MainForm).ActiveMdiChild == control)
            {
                EnvironmentControl1_Enter();
            }
        }

        /// <summary>
        /// Entering or leaving a tab refreshes the main environment control's toolbars so they
        /// follow whichever tree is active.
        /// </summary>
        private void EnvControlForm_Enter(object sender, EventArgs e)
        {
            EnvironmentHost.MainForm?.environmentControl1?.UpdateCommandsManager();
        }

        private void EnvControlForm_Leave(object sender, EventArgs e)
        {
            EnvironmentHost.MainForm?.environmentControl1?.UpdateCommandsManager();
        }

        /// <summary>
        /// Pushes a tab's edits back into the owning host, but only when the form title carries the
        /// " *" marker: "Receive *" proceeds, "Receive" returns at once. The actions of the root
        /// saving object, a document type or an operation, are replaced by those linked from the
        /// tab tree's first node, and the host then rebuilds the algorithm tree.
        /// </summary>
        private void CheckChanged(Form form)
        {
            string suffix = " *";
            if (!form.Text.EndsWith(suffix))
            {
                return;
            }

            if (form.Controls.Count == 0)
            {
                return;
            }
            EnvironmentControl envCntrl = form.Controls[0] as EnvironmentControl;
            if (envCntrl == null)
            {
                return;
            }

            OwnerEnvironment ownerEnvironment = (envCntrl?.ownerEnvironment);
            if (ownerEnvironment == null)
            {
                return;
            }

            ActionMainManager actionMainManager = ownerEnvironment.actionMainManager;
            if (actionMainManager == null)
            {
                return;
            }

            // The first root node of the tab tree is the algorithm branch that LoadTree built.
            TreeListNode node = envCntrl.TreeList.Nodes[0];

            IObjectManager objMngr = actionMainManager.GetRootSavingObj();
            DocumentTypeManager docMngr = objMngr as DocumentTypeManager;
            OperationManager opMngr = objMngr as OperationManager;
            DocumentTypesHost host = null;
            if (docMngr != null)
            {
                host = docMngr.Host;
                // The action list is emptied first so LinkActions fills it from the tab tree
                // instead of adding to the old actions.
                docMngr.DocumentType.Actions.Clear();
                host.LinkActions(docMngr.DocumentType, node);
            }
            else if (opMngr != null)
            {
                host = opMngr.Host;
                opMngr.Operation.Actions.Clear();
                host.LinkActions(opMngr.Operation, node);
            }

            // The flag is cleared before ReBuildAlgorithmTree, so the host sees this algorithm's
            // tree as not yet built.
            actionMainManager.AlgorithmTreeBuilded = false;
            host.ReBuildAlgorithmTree(actionMainManager);
        }

		/// <summary>
		/// Closes every tab form and returns true only if all of them closed. When one form stays
		/// open, the method returns false at once, leaving that entry and any later entries in
		/// TabForms.
		/// </summary>
		internal static bool CloseTabForms()
		{
			if (TabForms == null)
			{
				return true;
			}
			// Iterates a snapshot because entries are removed from the dictionary inside the loop.
			var tabArray = TabForms.ToArray();
			foreach (var tab in tabArray)
			{
				Form form = tab.Value.Form;
				form.Close();
				// A form that really closed has lost its window handle; a remaining handle or a
				// Cancel result means closing was refused.
				if (form.IsHandleCreated || form.DialogResult == DialogResult.Cancel)
				{
					return false;
				}
				TabForms.Remove(tab.Key);
			}

			TabForms.Clear();
			return true;
		}

		/// <summary>
		/// Puts back the tooltip controller saved in each AlgorithmFormData, reversing
		/// SetTabFormToolTipController; entries without a tree are skipped.
		/// </summary>
		internal static void RestoreTabFormToolTipController()
		{
			if (TabForms == null)
			{
				return;
			}
			var tabArray = TabForms.ToArray();
			foreach (var tab in tabArray)
			{
				AlgorithmFormData afd = tab.Value;
                TreeList tl = afd?.ActionMainManager?.ObjectNode?.TreeList;
				if (tl != null)
				{
					tl.ToolTipController = afd.ToolTipController;
				}
			}
		}

		/// <summary>
		/// Points every open tab's tree at the given tooltip controller, leaving the saved
		/// controller in each AlgorithmFormData untouched so Restore can put it back.
		/// </summary>
		internal static void SetTabFormToolTipController(ToolTipController toolTipController)
		{
			if (TabForms == null)
			{
				return;
			}
			var tabArray = TabForms.ToArray();
			foreach (var tab in tabArray)
			{
				AlgorithmFormData afd = tab.Value;
				TreeList tl = afd?.ActionMainManager?.ObjectNode?.TreeList;
				if (tl != null)
				{
					tl.ToolTipController = toolTipController;
				}
			}
		}

        /// <summary>
        /// Closes and forgets the tab for one algorithm; a null manager or an Id that isn't open
        /// does nothing.
        /// </summary>
        internal static void CloseTabForm(ActionMainManager amm)
        {
            if (TabForms == null || amm == null)
            {
                return;
            }
            string algorithmId = amm.Id;
            if (TabForms.ContainsKey(algorithmId))
            {
                TabForms[algorithmId].Form.Close();
                TabForms.Remove(algorithmId);
            }
        }

        /// <summary>
        /// Returns true without asking when nothing changed or the main form is closing forms
        /// without queries. Otherwise it asks Yes/No/Cancel: Yes returns the result of saving, No
        /// returns true, and Cancel returns false.
        /// </summary>
        private bool CanCloseForm(ActionMainManager amm)
        {
            if (!amm.AlgorithmChanged)
            {
                return true;
            }
            EditorMainForm mainForm = EnvironmentHost?.MainForm;
            if (mainForm != null && mainForm.closeFormsWithOutQuery)
            {
                return true;
            }
            ActivityManager activityManager = amm.GetActivityManager();
            IActivity activity = activityManager.Activity;
            string activityName = activity.Name;
            DialogResult dialogResult = MessageBox.Show(MultiLang.TR.Translate("BLIYXw-1834", "Save changes?"),
                activityName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {
                return activityManager.Save(false);
            }
            return dialogResult != DialogResult.Cancel;
        }

		/// <summary>
		/// Closing caused by the main window closing returns before any sync. Otherwise pending
		/// edits end, the host leaves the property grid, and a tracked form has its changes pushed
		/// back before its entry is removed.
		/// </summary>
		private void EnvControlForm_FormClosing(object sender, FormClosingEventArgs e)
		{
            Form tabForm = sender as Form;
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                return;
            }

			TreeList.CloseEditor();

            envHost.DisconnectFromGrid();

            if (tabForm == null)
            {
                return;
            }

			// SingleOrDefault yields a pair with a null Key when no entry holds this form, and
			// throws if more than one does.
			KeyValuePair<string, AlgorithmFormData> kv = TabForms.SingleOrDefault(kvp => kvp.Value.Form == tabForm);
			if (kv.Key != null)
			{
                CheckChanged(tabForm);
                TabForms.Remove(kv.Key);
			}
		}

		/// <summary>
		/// Builds the tab instance: same tree setup as the main control, plus the indicator column,
		/// 3D style and fixed row colors. Its host is cloned onto this tree with the owner
		/// environment, and it reuses the target's commands manager. BeforeExpand and DoubleClick
		/// tab handlers are not attached, so algorithm nodes expand in place inside a tab.
		/// </summary>
		private EnvironmentControl(EnvironmentControl target, ActionMainManager actionMainManager, OwnerEnvironment ownerEnvironment)
        {
            InitializeComponent();

            treeList.SetUndoRedo(this);

            treeList.LookAndFeel.UseDefaultLookAndFeel = false;
            treeList.LookAndFeel.Style = LookAndFeelStyle.Style3D;

            treeList.OptionsView.ShowIndicator = true;
            treeList.OptionsBehavior.AutoNodeHeight = false;
            treeList.Appearance.Row.BackColor = Color.White;
            treeList.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
            treeList.Appearance.FocusedRow.BackColor = treeList.Appearance.SelectedRow.BackColor;

            this.ownerEnvironment = ownerEnvironment;

			// The cloned host must exist before the name editor, the event subscriptions and
			// Initialize below use envHost.
			envHost = target.EnvironmentHost.Clone(treeList, ownerEnvironment);
			nameEditRepItem.SetEnvironmentHost(envHost);
			envHost.CopyBuffer.CopyEvent += new EventHandler(CopyBuffer_CopyEvent);
			envHost.ConnectorStateChanged += new EventHandler(envHost_ConnectorStateChanged);
			envHost.SelectedManagersChanged += new EventHandler(envHost_SelectedManagersChanged);

			envHost.Initialize(TreeList, ImagesLookup.ImageStorage);
			TreeList.StateImageList = ImagesLookup.ImageStorage.ImageList;
			barManager1.Images = ImagesLookup.ImageStorage.ImageList;

			treeList.CustomDrawNodeIndicator += new DevExpress.XtraTreeList.CustomDrawNodeIndicatorEventHandler(
				this.treeList_CustomDrawNodeIndicator);
			treeList.AfterExpand += treeList_AfterExpand;
			treeList.AfterCollapse += treeList_AfterCollapse;
            treeList.StateChanged += treeList_StateChanged;

			treeList.ToolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(ToolTipController_GetActiveObjectInfo);
			// Shares the target's manager directly, so commands are not registered a second time
			// as SetCommandsManager would.
			cmdsManager = target.cmdsManager;
		}

		/// <summary>
		/// Uses reflection to create a manager of the same concrete type from the wrapped object
		/// and documentTypesHost; a type without such a two-argument constructor makes Activator
		/// throw.
		/// </summary>
		private ObjectManager CloneObjectManager(ObjectManager om)
		{
			System.Type t = om.GetType();
			return (ObjectManager)Activator.CreateInstance(t,
				new object[] { om.Object, documentTypesHost });
		}

		/// <summary>
		/// Recursively copies a subtree into this tree, giving each new node a freshly created
		/// manager associated with it in the host.
		/// </summary>
		private void CopyNodes(TreeListNodes nodes, TreeListNode parent)
		{
			foreach (TreeListNode node in nodes)
			{
				ObjectManager om = CloneObjectManager(node.Tag as ObjectManager);
				TreeListNode newNode = treeList.AppendNode(om.Object, parent);
				envHost.Associate(om, newNode);
				if (node.HasChildren)
				{
					CopyNodes(node.Nodes, newNode);
				}
			}
		}

		private ActionMainManager LoadTree(TreeListNode node, ActionMainManager actionMainManager)
		{
		 	return envHost.BuildAlgoritmBranch(actionMainManager, node);
		}

		/// <summary>
		/// Collapses the algorithm node in the source tree. If the algorithm already has a tab,
		/// that form is brought forward and its existing manager returned; otherwise a tab control
		/// is created, the branch is loaded into it, and the form is created around it.
		/// </summary>
		internal ActionMainManager CreateEnvironmentControl(EnvironmentControl target, ActionMainManager actionMainManager, TreeListNode node)
		{
			actionMainManager.ObjectNode.Expanded = false;
			if (TabForms.ContainsKey(actionMainManager.Id))
			{
				Form form = TabForms[actionMainManager.Id].Form;
				form.BringToFront();
                AlgorithmFormData tafd = TabForms[actionMainManager.Id];
				return tafd.ActionMainManager;
			}

			OwnerEnvironment ownerEnvironment = new OwnerEnvironment(target, actionMainManager, node);
			EnvironmentControl env = new EnvironmentControl(target, actionMainManager, ownerEnvironment);
			ActionMainManager amm = env.LoadTree(node, actionMainManager);
            // AlgorithmFormData starts without a form; CreateForm assigns it before registering
            // the entry.
            env.CreateForm(actionMainManager, target, new AlgorithmFormData(null, amm, ownerEnvironment));
			return amm;
		}

		/// <summary>
		/// Maps a node to its copy in an open tab: when the algorithm has a tab, the tab manager's
		/// node is returned, otherwise the given node.
		/// </summary>
		internal static TreeListNode FindTabAlgorithmNode(TreeListNode node, ActionMainManager actionMainManager)
		{
			if (TabForms.ContainsKey(actionMainManager.Id))
			{
				AlgorithmFormData tafd = TabForms[actionMainManager.Id];
				return tafd.ActionMainManager.ObjectNode;
			}
			return node;
		}

		/// <summary>
		/// Shared by all instances: rendered colorized text images keyed by width, background ARGB,
		/// text and, when present, the debugger selector, so identical rows render once.
		/// </summary>
		private static readonly Cache<string, Image> codeCellsCache = new Cache<string, Image>(100, 20);
        private EnvironmentHost envHost;

		static EnvironmentControl()
		{
			// Evicted images are disposed through this handler, so cached images are owned by the
			// cache.
			codeCellsCache.Removed += CodeCellsCache_Removed;
		}

		/// <summary>
		/// Makes this tree the active one. A tab first reselects its algorithm node in the owning
		/// tree, then the main form's commands manager is reconnected to this host, the debugger
		/// tooltip is taken while debugging, and with a non-empty selection the edit control,
		/// toolbars, property grid and focus are refreshed for the first selected node.
		/// </summary>
		internal void EnvironmentControl1_Enter()
		{
			if (ownerEnvironment != null)
			{
				SelectNode(ownerEnvironment.node, ownerEnvironment.envHost);
			}

			// This local is the main form's commands manager and hides the field; the toolbar
			// update further down goes through this.cmdsManager instead.
			CommandsManager cmdsManager = envHost.MainForm.CommandsManager;
			if (cmdsManager == null)
			{
				return;
			}

			if (cmdsManager.Host != this.EnvironmentHost)
			{
				cmdsManager.ConnectToHost(this.EnvironmentHost, TreeList);
			}

			if (Debugger.Instance.Connected && TreeList.ToolTipController != Debugger.Instance.debuggerToolTipController)
			{
				TreeList.ToolTipController = Debugger.Instance.debuggerToolTipController;
			}
			this.EnvironmentHost.RefreshSelectedManagers();
			TreeListMultiSelection treeSelection = envHost.TreeList.Selection;
			if (treeSelection != null && treeSelection.Count > 0)
			{
				ShowEditCntrl(envHost.CurrentEditControl);
				this.cmdsManager.UpdateToolBars(envHost.GetContextCommands());
				TreeListNode node = treeSelection[0];
				ActionManager am = this.EnvironmentHost.GetManager(node) as ActionManager;
				if (am != null)
				{
					this.EnvironmentHost.PropertyGrid.SelectedObject = this.EnvironmentHost.GetComponentWrapper(am.Object);
					if (envHost.SelectedObject != am.Object)
					{
						envHost.SelectedObject = am.Object;
					}
				}
				if (!envHost.TreeList.Focused)
				{
					envHost.TreeList.Focus();
				}
			}
		}

		/// <summary>
		/// Selects exactly one node in the given host's tree unless it is already selected,
		/// expanding its parents and focusing it.
		/// </summary>
		internal void SelectNode(TreeListNode node, EnvironmentHost host)
		{
			TreeListMultiSelection tms = host.TreeList.Selection;
			if (tms != null && tms.Contains(node))
			{
				return;
			}
			try
			{
				host.TreeList.BeginInit();
				envHost.SelectNode(node);
                Debugger.ExpandParent(node);
				host.TreeList.SetFocusedNode(node);
				// The old selection is cleared while selection-change notifications are
				// suppressed, and the single node is added after they resume.
				host.TreeList.SuppressSelectionChanged();
				host.TreeList.Selection.Clear();
				host.TreeList.ResumeSelectionChanged();
				host.TreeList.Selection.Add(node);

				Focus();
			}
			catch
			{
			}
			finally
			{
				host.TreeList.EndInit();
			}
		}

        /// <summary>
        /// Builds a main tree instance; a non-null compare form gives the compare variant of the
        /// host. Unlike the tab constructor, it attaches BeforeExpand and DoubleClick so algorithm
        /// nodes can open in tabs.
        /// </summary>
        public EnvironmentControl(CompareConfigForm compareConfigForm)
        {
            InitializeComponent();

            treeList.SetUndoRedo(this);

            treeList.LookAndFeel.UseDefaultLookAndFeel = false;
            treeList.LookAndFeel.Style = LookAndFeelStyle.Style3D;
            treeList.OptionsView.ShowIndicator = true;

            if (compareConfigForm != null)
            {
                envHost = new EnviropmentHostForCompareConfig(this.treeList, compareConfigForm);
            }
            else
            {
                envHost = new EnvironmentHost(treeList);
            }
			nameEditRepItem.SetEnvironmentHost(envHost);
			envHost.CopyBuffer.CopyEvent += new EventHandler(CopyBuffer_CopyEvent);
			envHost.ConnectorStateChanged += new EventHandler(envHost_ConnectorStateChanged);
			envHost.SelectedManagersChanged+=new EventHandler(envHost_SelectedManagersChanged);			

			envHost.Initialize(TreeList, ImagesLookup.ImageStorage);
			TreeList.StateImageList = ImagesLookup.ImageStorage.ImageList;
			barManager1.Images = ImagesLookup.ImageStorage.ImageList;

			treeList.CustomDrawNodeIndicator += new DevExpress.XtraTreeList.CustomDrawNodeIndicatorEventHandler(
				this.treeList_CustomDrawNodeIndicator);
			treeList.AfterExpand += treeList_AfterExpand;
			treeList.AfterCollapse += treeList_AfterCollapse;
            treeList.StateChanged += treeList_StateChanged;

			treeList.ToolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(ToolTipController_GetActiveObjectInfo);
			treeList.BeforeExpand += new BeforeExpandEventHandler(this.TreeList_BeforeExpand);
			treeList.DoubleClick += new EventHandler(this.TreeList_DoubleClick);
		}

		/// <summary>
		/// Disposes each image the cache evicts; null values are skipped.
		/// </summary>
		private static void CodeCellsCache_Removed(object sender, RemoveFromCacheEventArgs<string, Image> e)
		{
			if (e.Value != null)
			{
				e.Value.Dispose();
			}
		}

		public EnvironmentControl()
            : this((CompareConfigForm)null)
        {
		}

		/// <summary>
		/// With tabs enabled, expanding an algorithm node is cancelled and the algorithm opens, or
		/// is brought forward, in its tab.
		/// </summary>
		private void TreeList_BeforeExpand(object sender, BeforeExpandEventArgs e)
		{
			if (!OpenAlgorithmInTab)
			{
				return;
			}
			ObjectManager om = envHost.GetManager(e.Node) as ObjectManager;
			if (om == null)
			{
				return;
			}

			ActionMainManager amm = om as ActionMainManager;
			if (amm != null)	// Вкладка
			{
				e.CanExpand = false;
				CreateEnvironmentControl(this, amm, e.Node);
			}
		}

		/// <summary>
		/// With tabs enabled, double clicking the first selected algorithm node opens its tab, but
		/// only when the node has no child nodes.
		/// </summary>
		private void TreeList_DoubleClick(object sender, EventArgs e)
		{
			if (!OpenAlgorithmInTab)
			{
				return;
			}
			TreeListMultiSelection selectedNodes = treeList.Selection;
			if (selectedNodes == null || selectedNodes.Count == 0)
			{
				return;
			}
			TreeListNode node = selectedNodes[0];
			ObjectManager om = envHost.GetManager(node) as ObjectManager;
			if (om == null)
			{
				return;
			}
			ActionMainManager amm = om as ActionMainManager;
			if (amm != null && !node.HasChildren)
			{
				CreateEnvironmentControl(this, amm, node);
			}
		}

		/// <summary>
		/// Uses the manager's comment as the node's preview text when the comment is non-empty.
		/// </summary>
		private void treeList_GetPreviewText(object sender, GetPreviewTextEventArgs e)
		{
			ObjectManager om = envHost.GetManager(e.Node) as ObjectManager;
			if (om == null)
			{
				return;
			}
			string comment = om.Comment;
			if (!string.IsNullOrEmpty(comment))
			{
				e.PreviewText = comment;
			}
		}


		/// <summary>
		/// Gives a tooltip only over cells whose manager has a non-empty comment; the cell info
		/// object identifies the node and column the tip belongs to.
		/// </summary>
		private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (!(e.SelectedControl is TreeList))
			{
				return;
			}
			TreeList tl = e.SelectedControl as TreeList;
			TreeListHitInfo hit = tl.CalcHitInfo(e.ControlMousePosition);
			if (hit.HitInfoType != HitInfoType.Cell)
			{
				return;
			}
			ObjectManager om = envHost.GetManager(hit.Node) as ObjectManager;
			if (om == null)
			{
				return;
			}

			object obj = new TreeListCellToolTipInfo(hit.Node, hit.Column, null);
			string toolTip = om.Comment;
			if (!string.IsNullOrEmpty(toolTip))
			{
				e.Info = new ToolTipControlInfo(obj, toolTip);
				return;
			}
		}

		/// <summary>
		/// True while the tree is in column sizing; any later state change clears it.
		/// </summary>
		private bool check;

		/// <summary>
		/// Example: entering ColumnSizing sets check to true, and the next change to any other
		/// state first resets it, then leaves it false.
		/// </summary>
		private void treeList_StateChanged(object sender, EventArgs e)
		{
			if (check == true)
			{
				check = false;
			}
			if (treeList.State == TreeListState.ColumnSizing)
			{
				check = true;
			}
		}

		/// <summary>
		/// Starts at the node itself when it has children, otherwise at its parent, and walks
		/// upward; the first collapsed node gives false. A leaf under expanded A under collapsed
		/// Root gives false, and a leaf with no parent gives true.
		/// </summary>
		private bool AllParentExpanded(TreeListNode node)
		{
			bool res = true;
            TreeListNode parentNode = null;
            if (node.HasChildren)
            {
                parentNode = node;
            }
            else
            {
				parentNode = ObjectManager.GetParentNode(node);
			}
			while (parentNode != null)
			{
				if (parentNode.Expanded == false)
				{
					res = false;
					break;
				}
				parentNode = ObjectManager.GetParentNode(parentNode);
            }
			return res;
        }

		private void ShowActionControls()
        {
        }

		private void HideActionContros()
		{
			envHost.HideActionsPanel();
		}

		/// <summary>
		/// Hides the actions panel once no document type or operation actions node is visible
		/// through fully expanded parents; operations are checked only when no document type
		/// matched.
		/// </summary>
		private void treeList_AfterCollapse(object sender, NodeEventArgs e)
		{
			bool haventExpanded = true;

			foreach (DocumentType dt in envHost.Environment.DocumentTypes)
			{
				TreeListNode node = envHost.GetView(dt.Actions);
				if (node != null && AllParentExpanded(node))
				{
					haventExpanded = false;
					break;
				}
			}

			if (haventExpanded)
			{
				foreach (Operation op in envHost.Environment.Operations)
				{
					TreeListNode node = envHost.GetView(op.Actions);
					if (node != null && AllParentExpanded(node))
					{
						haventExpanded = false;
						break;
					}
				}
			}
			if (haventExpanded)
			{
				HideActionContros();
			}
        }

        private void treeList_AfterExpand(object sender, NodeEventArgs e)
        {
        }

		protected CommandsManager cmdsManager;
		/// <summary>
		/// Rejects null, gives the host the same manager, registers all host commands, then
		/// refreshes selection and toolbars.
		/// </summary>
		public void SetCommandsManager(CommandsManager cmdsManager)
		{
			if (cmdsManager == null)
			{
				throw new System.ArgumentNullException("cmdsManager");
			}
			this.cmdsManager = cmdsManager;
			envHost.CommandsManager = cmdsManager;

			Command[] commands = envHost.GetAllCommands();
			this.cmdsManager.RegisterCommands(commands);

			OnSelectionChanged();
		}

		public void UpdateCommandsManager()
		{
			cmdsManager.UpdateToolBars(envHost.GetContextCommands());
		}

		public void SetStorageConnector(Alnotor.Warehouse.StorageConnector connector)
		{
			envHost.SetStorageConnector(connector);
			OnSelectionChanged();
		}

		public System.Windows.Forms.ImageList ImageList
		{
			get { return ImagesLookup.ImageStorage.ImageList; }
		}

		internal EnvironmentTree TreeList
		{
			get { return treeList; }
		}

		public bool ConnectedToServer
		{
			get { return envHost.ConnectedToServer; }
			set { envHost.ConnectedToServer = value; }
		}

		public ConnectorState GetConnectorState(string connectorId)
		{
			return envHost.GetConnectorState(connectorId);
		}

		public void SetConnectorState(string connectorId, ConnectorState state)
		{
			envHost.SetConnectorState(connectorId, state);
		
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.barManager1 = new DevExpress.XtraBars.BarManager();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.btnAaaa = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
			this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.barLargeButtonItem1 = new DevExpress.XtraBars.BarLargeButtonItem();
			this.popupMenu = new DevExpress.XtraBars.PopupMenu();


            this.treeList = new EnvironmentTree();
            this.column = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.nameEditRepItem = new NameEditRepositoryItem();
            this.jumpColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameEditRepItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            this.SuspendLayout(); 
			// 
			// barManager1
			// 
			this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("popupMenu", new System.Guid("20089319-a2a0-420d-b353-974ff4f8a3ca"))});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAaaa,
            this.barButtonItem1,
            this.barButtonItem2,
            this.barStaticItem1,
            this.barEditItem1,
            this.barLargeButtonItem1});
			this.barManager1.MaxItemId = 5;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
			// 
			// btnAaaa
			// 
			this.btnAaaa.Caption = MultiLang.TR.Translate("BLJEAg-2084", "Aaaa");
			this.btnAaaa.CategoryGuid = new System.Guid("20089319-a2a0-420d-b353-974ff4f8a3ca");
			this.btnAaaa.Id = 0;
			this.btnAaaa.Name = "btnAaaa";
			// 
			// barButtonItem1
			// 
			this.barButtonItem1.Caption = "barButtonItem1";
			this.barButtonItem1.Id = 0;
			this.barButtonItem1.Name = "barButtonItem1";
			// 
			// barButtonItem2
			// 
			this.barButtonItem2.Caption = "barButtonItem2";
			this.barButtonItem2.Id = 1;
			this.barButtonItem2.Name = "barButtonItem2";
			// 
			// barStaticItem1
			// 
			this.barStaticItem1.Caption = "barStaticItem1";
			this.barStaticItem1.Id = 2;
			this.barStaticItem1.Name = "barStaticItem1";
			this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barEditItem1
			// 
			this.barEditItem1.Caption = "barEditItem1";
			this.barEditItem1.Edit = this.repositoryItemTextEdit1;
			this.barEditItem1.Id = 3;
			this.barEditItem1.Name = "barEditItem1";
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// barLargeButtonItem1
			// 
			this.barLargeButtonItem1.Caption = "barLargeButtonItem1";
			this.barLargeButtonItem1.Id = 4;
			this.barLargeButtonItem1.Name = "barLargeButtonItem1";
			// 
			// popupMenu
			// 
			this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAaaa, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2, true)});
			this.popupMenu.Manager = this.barManager1;
			this.popupMenu.Name = "popupMenu";


			// 
			// treeList - General
			// 
            this.treeList.AllowDrop = true;
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.column,
            this.jumpColumn});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.MenuManager = this.barManager1;
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.AutoMoveRowFocus = true;
            this.treeList.OptionsBehavior.SmartMouseHover = false;
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsSelection.MultiSelect = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.IndicatorWidth = 120;
			// 
			// TreeList - Event Handlers
			// 
			this.treeList.DoubleClick += this.treeList_DoubleClick;
            this.treeList.FocusedNodeChanged += this.treeList_FocusedNodeChanged;
			this.treeList.MouseDown += this.treeList_MouseDown;
            this.treeList.ShowingEditor += this.treeList_ShowingEditor;
            this.treeList.FocusedColumnChanged += this.treeList_FocusedColumnChanged;
            this.treeList.KeyDown += this.treeList_KeyDown;
            this.treeList.CustomDrawNodeImages += this.treeList_CustomDrawNodeImages;
            this.treeList.CustomDrawNodeCell += this.treeList_CustomDrawNodeCell;
            this.treeList.CalcNodeHeight += this.TreeList_CalcNodeHeight;
            this.treeList.SelectionChanged += this.treeList_SelectionChanged;
            this.treeList.MouseDoubleClick += this.treeList_MouseDoubleClick;
            this.treeList.CellValueChanged += this.treeList_CellValueChanged;
			// 
			// TreeList - Appearance
			// 
            this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.nameEditRepItem});
            this.treeList.Size = new System.Drawing.Size(512, 304);
            this.treeList.EditorKeyDown += this.treeList_EditorKeyDown;
            this.treeList.TabIndex = 0;
			// 
			// column
			// 
            this.column.ColumnEdit = this.nameEditRepItem;
            this.column.FieldName = "Text";
            this.column.Name = "column";
            this.column.OptionsColumn.AllowFocus = false;
            this.column.OptionsColumn.AllowMove = false;
            this.column.OptionsColumn.AllowSort = false;
            this.column.VisibleIndex = 1;
            this.column.Width = 424;
			// 
			// nameEditRepItem
			// 
            this.nameEditRepItem.Name = "nameEditRepItem";
			// 
			// jumpColumn
			// 
            this.jumpColumn.Name = "jumpColumn";
            this.jumpColumn.FieldName = "Comment";
            this.jumpColumn.AppearanceCell.ForeColor = System.Drawing.Color.Green;
            this.jumpColumn.OptionsColumn.AllowEdit = false;
            this.jumpColumn.OptionsColumn.AllowMove = false;
            this.jumpColumn.OptionsColumn.AllowSort = false;
            this.jumpColumn.VisibleIndex = 2;
            this.jumpColumn.Width = 86;
			// 
			// repositoryItemTextEdit2
			// 
            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // EnvironmentControl
            // 
            this.Controls.Add(this.TreeList);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "EnvironmentControl";
            this.Size = new System.Drawing.Size(512, 304);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameEditRepItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Text width left for an action row: 38 and 18 per tree level come off the column width,
		/// then 16 per accumulated indent plus 2. Example: width 424, level 2, own indent 1 and
		/// parent group indent 1: 424-38-36=350, shift 2*16+2=34, result 316.
		/// </summary>
		private int GetNodeWidthForDrawing(CalcNodeHeightEventArgs e, ActionManager actionManager)
		{
			int w = column.VisibleWidth - 38 - e.Node.Level * 18;
			int indent = actionManager.Action.Indent;
			GroupAction parent = actionManager.Action.ParentGroup;
			while (parent != null)
			{
				indent += parent.Indent;
				parent = parent.ParentGroup;
			}
			int shift = indent * 16 + 2;
			int w1 = w - shift;
			return w1;
		}

		private string GetColorizedTextForNode(DcmtObjectManager manager)
		{
			string txt = manager.GetColorizedDisplayText();

			string resultText = TextColorizer.Current.FinalizeText(txt);
			return resultText;
		}
		
		/// <summary>
		/// A node flagged as changed in height takes the forced height. Action nodes take the
		/// height of their rendered text image, rendered at the width from GetNodeWidthForDrawing
		/// and stored in the shared cache; other nodes keep the default height.
		/// </summary>
		private void TreeList_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
		{
			EnvironmentTree tl = envHost.TreeList; // Принудительная перезапись ноды, если необходим просчет высоты для нее.
			ForCalcHeightNode fchn = tl.ChangedHeightNode;
			if (fchn != null && fchn.Node == e.Node)
			{
				e.NodeHeight = fchn.Height;
				return;
			}
			IObjectManager manager = envHost.GetManager(e.Node);
			if (manager == null)
			{
				return;
			}
			ActionManager actionManager = manager as ActionManager;
			if (actionManager != null)
			{
				Color c = treeList.Appearance.Row.BackColor;
				if (e.Node.Selected)
				{
					c = treeList.Appearance.SelectedRow.BackColor;
				}

				RtfSelector selector = null;
				// The color and selector chosen here become part of the cache key, so each
				// distinct pair gets its own image.
				if (Debugger.BRUSH_CURRENT_ACTION is SolidBrush)
				{
					c = (Debugger.BRUSH_CURRENT_ACTION as SolidBrush).Color;
				}
				selector = Debugger.Instance.RtfSelector;

				int w = GetNodeWidthForDrawing(e, actionManager);
				// A negative width (deep nesting in a narrow column) collapses the row to height 0
				// instead of rendering.
				if (w < 0)
				{
					e.NodeHeight = 0;
					return;
				}

				string txt = GetColorizedTextForNode(actionManager);

				// Example key without a selector: width 316, white background (ARGB -1) and text
				// "x" give "316_-1_x"; with a selector its string form is appended after one more
				// underscore.
				string key = "";
				if (selector == null)
				{
					key = string.Format("{0}_{1}_{2}", w, c.ToArgb(), txt);
				}
				else
				{
					key = string.Format("{0}_{1}_{2}_{3}", w, c.ToArgb(), txt, selector);
				}

				if (codeCellsCache.ContainsKey(key))
				{
					Image cached = codeCellsCache[key];
					if (cached != null)
					{
						e.NodeHeight = cached.Height;
						return;
					}
				}

				// On a miss the image is rendered once, its height becomes the row height, and it
				// stays in the cache for later passes.
				Image img2 = TextColorizer.Current.RenderImage(txt, w, c, selector);
				e.NodeHeight = img2.Height;
				codeCellsCache[key] = img2;
			}
		}

		/// <summary>
		/// Shows the manager's hit-specific tooltip text as a hint at the screen position of the
		/// mouse, but only over cells and only when that text is non-empty.
		/// </summary>
		private void TreeList_MouseMove(object sender, MouseEventArgs e)
		{
			TreeListHitInfo hit = treeList.CalcHitInfo(e.Location);
			if (hit.HitInfoType != HitInfoType.Cell)
			{
				return;
			}
			if (!(hit.Node.Tag is IObjectManager))
			{
				return;
			}
			IObjectManager om = hit.Node.Tag as IObjectManager;
			string info = om.GetToolTipInfo(hit);
			if (string.IsNullOrEmpty(info))
			{
				return;
			}

			ToolTipControlInfo tci = new ToolTipControlInfo(info, info, true, ToolTipIconType.Information);
			Point p = treeList.PointToScreen(e.Location);
			treeList.GetToolTipController().ShowHint(info, p);
		}

		private void treeList_EditorKeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Edits not made through ItemNameEdit are recorded for undo before the manager applies the
		/// new value, so undo holds the change.
		/// </summary>
		private void treeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (!(treeList.ActiveEditor is ItemNameEdit))
			{
				ObjectManager om = (ObjectManager)envHost.GetManager(e.Node);
				treeList.undoRedo.AddEditableText(om, e.Value as string);
				om.OnValueChanged(e.Value);
			}
		}

		/// <summary>
		/// Lets the manager handle a double click first and falls back to the focused node's Edit
		/// command. In a tab, the manager is looked up in the owner host by the node's object, so
		/// the main tree's manager handles it; the local manager is used when that lookup fails.
		/// </summary>
		protected virtual void OnTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (treeList == null || cmdsManager == null)
			{
				return;
			}

			bool handled = false;
			ObjectManager om = envHost.GetManager(treeList.FocusedNode) as ObjectManager;
			ObjectManager actionMainManagerObjectManager = om;
			if (ownerEnvironment != null)
			{
				// Для редактирования подветви в новом окошке
				// Просматриваем все открытые окна, поэтому envHost.GetManager(ownerEnvironment.node) as ObjectManager не работает
				EnvironmentHost oEnvHost = ownerEnvironment.envHost;
				ObjectManager om1 = treeList.FocusedNode.Tag as ObjectManager;
				om = oEnvHost.GetManager(om1.Object) as ObjectManager;
			}
			if (om == null)
			{
				om = actionMainManagerObjectManager;
			}
			if (om != null)
			{
				handled = om.OnDoubleClick();
			}
			if (!handled)
			{
				try
				{
					if (treeList.FocusedNode != null)
					{
						CommandCollection commands = envHost.GetContextCommands(treeList.FocusedNode);
						foreach (Command command in commands)
						{
							if (command.Name == "Edit")
							{
								// The command runs on the local manager even when the owner host's
								// manager was tried first.
								actionMainManagerObjectManager.ExecuteCommand(command, actionMainManagerObjectManager);
								break;
							}
						}
					}
				}
				catch (Exception err)
				{
					Log.Write(err);
				}
			}
		}

		/// <summary>
		/// Forwards to the virtual handler, which derived classes can override.
		/// </summary>
		private void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			OnTreeList_MouseDoubleClick(sender, e);
		}

		public EnvironmentHost EnvironmentHost
		{
			get { return envHost; }
		}

		public void SetEnvironment(Alnotor.Warehouse.Environment env)
		{
			envHost.SetEnvironment(env);
		}

		public void SetAuthorization(Alnotor.Warehouse.Authorization aut)
		{
			envHost.SetAuthorization(aut);
		}

		public void BuildTree()
		{
			envHost.BuildTree();
		}

		public ConfigErrorCollection CheckConfiguration()
		{
			return envHost.CheckConfiguration();
		}

		public Alnotor.Warehouse.Environment GetEnvironment()
		{
			return envHost.LinkEnvironmentWhereChanged();
		}

		public void ShowObjectNode(ConfigError error, bool selectNode)
		{
			envHost.ShowObjectNode(error.TargetObj, selectNode);
		}

		public void ShowObjectNode(object configObject)
		{
			envHost.ShowObjectNode(configObject);
		}

		/// <summary>
		/// Links the environment, printers, pallets and labels in that order; the returned objects
		/// are discarded and only the linking is wanted.
		/// </summary>
		public void LinkAll()
		{
			GetEnvironment();
			GetPrinters();
			GetPallets();
			GetLabels();
		}

		public Alnotor.Warehouse.LabelTemplateCollection GetLabels()
		{
			return envHost.LinkLabelTemplates();
		}

		public ServerEvents GetServerEvents()
		{
			return envHost.LinkServerEvents();
		}

		public ServerTasks GetServerTasks()
		{
			return envHost.LinkServerTasks();
		}

		public void SetPrinters(PrintersBook printers)
		{
			envHost.SetPrinters(printers);
		}

		public void SetCashRegisters(CashRegistersBook cashRegisters)
		{
			envHost.SetCashRegisters(cashRegisters);
		}

		public void SetCells(CellCollection cells)
		{
			envHost.SetCells(cells);
		}

		public void SetPallets(PalletsBook pallets)
		{
			envHost.SetPallets(pallets);
		}

		public void SetLabels(LabelTemplateCollection labels)
		{
			envHost.SetLabels(labels);
		}

		public void SetServerEvents(ServerEvents serverEvents)
		{
			envHost.SetServerEvents(serverEvents);
		}

		public void SetServerTasks(ServerTasks serverTasks)
		{
			envHost.SetServerTasks(serverTasks);
		}

		public void SetInvokeInfo(ServerEvents.InvokeInfoCollection invokeInfo)
		{
			envHost.SetInvokeInfo(invokeInfo);
		}

		public Alnotor.Warehouse.PrintersBook GetPrinters()
		{
			return envHost.LinkPrintersBook();
		}

		public Alnotor.Warehouse.CashRegistersBook GetCashRegisters()
		{
			return envHost.LinkCashRegistersBook();
		}

		public Alnotor.Warehouse.PalletsBook GetPallets()
		{
			return envHost.LinkPalletsBook();
		}

		/// <summary>
		/// These display flags live on the host; CreateForm sets them so a tab shows only the
		/// documents branch.
		/// </summary>
		public bool ShowEnvrSettings
		{
			get { return envHost.ShowEnvrSettings; }
			set { envHost.ShowEnvrSettings = value; }
		}

		public bool ShowDocumnets
		{
			get { return envHost.ShowDocuments; }
			set { envHost.ShowDocuments = value; }
		}

		public bool ShowWarehouses
		{
			get { return envHost.ShowWarehouses; }
			set { envHost.ShowWarehouses = value; }
		}

		public bool ShowUsers
		{
			get { return envHost.ShowUsers; }
			set { envHost.ShowUsers = value; }
		}

		public bool ShowPallets
		{
			get { return envHost.ShowPallets; }
			set { envHost.ShowPallets = value; }
		}

		public bool ShowPrinters
		{
			get { return envHost.ShowPrinters; }
			set { envHost.ShowPrinters = value; }
		}

		public bool ShowLabels
		{
			get { return envHost.ShowLabels; }
			set { envHost.ShowLabels = value; }
		}

		public bool ShowConnectors
		{
			get { return envHost.ShowConnectors; }
			set { envHost.ShowConnectors = value; }
		}

		/// <summary>
		/// Gates the BeforeExpand and DoubleClick handlers that open algorithms in tabs.
		/// </summary>
		public bool OpenAlgorithmInTab { get; set; }

		public Command[] GetAllCommands()
		{
			return envHost.GetAllCommands();
		}

		/// <summary>
		/// Subscriptions go straight to the host's Changed event.
		/// </summary>
		public event EventHandler Changed
		{
			add
			{
				envHost.Changed += value;
			}
			remove
			{
				envHost.Changed -= value;
			}
		}

		public CommandCollection GetContextCommands()
		{
			TreeListNode node;
			node = treeList.FocusedNode;
			return envHost.GetContextCommands(node);
		}

		/// <summary>
		/// Hands the focused node's manager and its first column display text to the name editor
		/// when one exists.
		/// </summary>
		private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			if (treeList.FocusedNode != null && nameEditRepItem.NameEdit != null)
			{
				IObjectManager manager = envHost.GetManager(treeList.FocusedNode);
                nameEditRepItem.NameEdit.SetObjectManager(manager, treeList.FocusedNode.GetDisplayText(0));
			}
		}

		/// <summary>
		/// Raises ShowEditControl with a caption: the translated "Features" label for the property
		/// grid, otherwise the node's Text cut to 20 characters plus "...". A 25-character name
		/// becomes 23 characters. Errors are logged, and the tree gets focus back whenever there
		/// are subscribers.
		/// </summary>
		private void ShowEditCntrl(Control editCntrl)
		{
			if (editCntrl == null)
			{
				return;
			}
			if (ShowEditControl != null)
			{
				if (treeList.FocusedNode != null)
				{
					try
					{
						string txt;
						if (editCntrl is EnvPropertyGrid)
						{
                            txt = MultiLang.TR.Translate("BLJH9Q-2139", "Features");
						}
						else
						{
							txt = (string)treeList.FocusedNode.GetValue("Text");
						}
						if (txt.Length > 20)
						{
							txt = txt.Substring(0, 20) + "...";
						}
						ShowEditControl(this, new ShowEditControlEventArgs(txt, editCntrl));
					}
					catch (Exception ex)
					{
						Log.Write(ex);
					}
				}

				treeList.Focus();
			}
		}

		public event ShowEditControlEventHandler ShowEditControl;

		public event ShowFormEventHandler ShowFormPage
		{
			add
			{
				envHost.ShowFormPage += value;
			}
			remove
			{
				envHost.ShowFormPage -= value;
			}
		}

		/// <summary>
		/// Syncs the host with the first selected node and the name editor. An empty selection
		/// clears the host's node and returns before the edit control and toolbars are refreshed.
		/// </summary>
		private void UpdateView()
		{
			if (treeList.Selection.Count > 0)
			{
				envHost.SelectNode(treeList.Selection[0]);
				if (nameEditRepItem.NameEdit != null)
				{
					IObjectManager manager = envHost.GetManager(treeList.Selection[0]);
                    nameEditRepItem.NameEdit.SetObjectManager(manager, treeList.Selection[0].GetDisplayText(0));
				}
			}
			else
			{
				envHost.SelectNode(null);
				return;
			}
			ShowEditCntrl(envHost.CurrentEditControl);
			cmdsManager.UpdateToolBars(envHost.GetContextCommands(TreeList.Selection[0]));
		}

		internal void propertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			// Only the first selected node's manager is notified.
			if (TreeList.Selection.Count == 0)
			{
				return;
			}
			IObjectManager om = TreeList.Selection[0].Tag as IObjectManager;
			if (om != null)
			{
				// The node is marked changed as its view is updated (the manager's OnChanged), and the host tells its
				// listeners: the configuration is changed (the main window's star); UpdateView alone left the edit unmarked.
				envHost.NotifyChanged(om);
			}
		}

		/// <summary>
		/// A change in the copy buffer refreshes toolbar state for the focused node.
		/// </summary>
		private void CopyBuffer_CopyEvent(object sender, EventArgs e)
		{
			cmdsManager.UpdateToolBars(envHost.GetContextCommands(TreeList.FocusedNode));
		}

		/// <summary>
		/// In a tab, re-enters when the owner tree no longer has the algorithm node selected,
		/// restoring that selection and the command connection.
		/// </summary>
		private void CheckSelectedAlgoritm()
		{
			if (ownerEnvironment != null && !ownerEnvironment.envHost.IsSelectedNode(ownerEnvironment.node))
			{
				EnvironmentControl1_Enter();
			}
		}

		/// <summary>
		/// Left or right click focuses the node under the mouse. A right click on a node outside
		/// the selection makes it the only selected node, while a right click inside a
		/// multi-selection keeps it; the popup is then rebuilt from context commands and finder
		/// items and shown only if it has links.
		/// </summary>
		protected virtual void OnTreeList_MouseDown(object sender, MouseEventArgs e)
		{
			CheckSelectedAlgoritm();
			TreeListHitInfo hitInfo = treeList.CalcHitInfo(new Point(e.X, e.Y));
			TreeListNode hitNode = hitInfo.Node;
			if (hitNode != null)
			{
				TreeList.FocusedNode = hitNode;
			}
			if (e.Button == MouseButtons.Right && hitNode != null && !TreeList.Selection.Contains(hitNode))
			{
				TreeList.Selection.Clear();
				TreeList.Selection.Add(hitNode);
			}

			if (e.Button == MouseButtons.Right && hitNode != null)
			{
                    // Ends any running edit before commands are computed, so they see the
                    // committed value.
                    treeList.EndCurrentEdit();

                    OnSelectionChanged();
                    cmdsManager.BuildPopup(popupMenu, envHost.GetContextCommands());
                    FinderDirections.BuildPopup(popupMenu, envHost, hitNode, barManager1,
                        new System.Action<OperationReferencesControl>(envHost.MainForm.AddOperationReferences));
                    if (popupMenu.ItemLinks.Count > 0)
                    {
                        popupMenu.ShowPopup(barManager1, TreeList.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
                    }
			}
		}

        internal void treeList_MouseDown(object sender, MouseEventArgs e)
        {
            OnTreeList_MouseDown(sender, e);
        }

        private void envHost_SelectedManagersChanged(object sender, EventArgs e)
        {
        }

		private void treeList_SelectionChanged(object sender, EventArgs e)
		{
            OnSelectionChanged();
		}

        /// <summary>
        /// Collects managers for every selected node plus the focused node when it is not selected.
        /// Example: selection {B, A} with C focused but unselected gives an array of 3, [B, A, C],
        /// which is then sorted by sibling index.
        /// </summary>
        internal void OnSelectionChanged()
        {
			if (treeList == null || cmdsManager == null)
            {
                return;
            }
			IObjectManager[] managers;
			if (treeList.Selection.Contains(treeList.FocusedNode))
			{
				managers = new IObjectManager[treeList.Selection.Count];
			}
			else
            {
				managers = new IObjectManager[treeList.Selection.Count + 1];
				managers[treeList.Selection.Count] = envHost.GetManager(treeList.FocusedNode);
			}
			for (int i = 0; i < treeList.Selection.Count; i++)
			{
				managers[i] = envHost.GetManager(treeList.Selection[i]);
            }
            Array.Sort(managers, this);
			envHost.SelectedManagers = managers;
			ShowEditCntrl(envHost.CurrentEditControl);
			cmdsManager.UpdateToolBars(envHost.GetContextCommands());
		}

		/// <summary>
		/// Refreshes the selection, then cancels the in-place editor when the focused manager's
		/// name is not editable.
		/// </summary>
		private void treeList_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (treeList.FocusedNode != null)
			{
				OnSelectionChanged();
				IObjectManager manager = envHost.GetManager(treeList.FocusedNode);
				e.Cancel = !manager.NameEditable;
			}
		}


		private void treeList_DoubleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// While debugging, F10 and F11 step; a failing step shows the debugger's error message.
		/// Only Delete, Insert, Tab and Home continue. Insert runs each selected node's Add command
		/// at once; Delete collects enabled Remove commands and, after one confirmation whose
		/// wording depends on the count, runs a single Remove through the host.
		/// </summary>
		private void treeList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (Debugger.Instance.Connected)
            {
                try
                {
                    if (e.KeyCode == Keys.F10)
                    {
                        Debugger.Instance.StepOver();
                    }
                    if (e.KeyCode == Keys.F11)
                    {
                        Debugger.Instance.StepInto();
                    }
                }
                catch
                {
                    Debugger.Instance.ShowErrorMessage();
                }
            }

			if (e.KeyCode != System.Windows.Forms.Keys.Delete
					&& e.KeyCode != System.Windows.Forms.Keys.Insert
					&& e.KeyCode != System.Windows.Forms.Keys.Tab
					&& e.KeyCode != System.Windows.Forms.Keys.Home)
			{
				return;
			}
			try
			{
				// Iterates a copy so commands that change the selection do not disturb the loop.
				ArrayList selection = new ArrayList(treeList.Selection);
				ArrayList deletingCommands = new ArrayList();

				foreach (TreeListNode node in selection)
				{
					IObjectManager manager = envHost.GetManager(node);
					CommandCollection commands = envHost.GetContextCommands(node);
					foreach (Command command in commands)
					{
						if (e.KeyCode == System.Windows.Forms.Keys.Insert && command.Name == "Add")
						{
							manager.ExecuteCommand(command, manager);
							break;
						}
						if (e.KeyCode == System.Windows.Forms.Keys.Delete
								&& command.Name == "Remove" && commands.IsEnabled(command))
						{
							deletingCommands.Add(command);
							break;
						}
					}
				}

				// The collected commands only decide whether a prompt appears and which wording it
				// uses; the host executes Remove once.
				if (deletingCommands.Count > 0)
				{
					if (deletingCommands.Count == 1)
					{
						if ((System.Windows.Forms.MessageBox.Show(MultiLang.TR.Translate("BLLpBw-2484", "Delete the selected item?"),
							MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"),
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes))
						{
							return;
						}
						envHost.ExecuteCommand(Commands.Remove);
					}
					else
					{
						if (System.Windows.Forms.MessageBox.Show(MultiLang.TR.Translate("BLLpEg-2485", "Delete selected items?"),
							MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"),
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						{
							return;
						}
						envHost.ExecuteCommand(Commands.Remove);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		private void envHost_TreeSelectionChanged(object sender, EventArgs e)
		{
			UpdateView();
		}

		/// <summary>
		/// A connector state change can alter which commands are available, so the toolbars are
		/// rebuilt.
		/// </summary>
		private void envHost_ConnectorStateChanged(object sender, EventArgs e)
		{
			cmdsManager.UpdateToolBars(envHost.GetContextCommands());
		}

		private void treeList_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
		}

		/// <summary>
		/// For action rows, and jump rows under an action, takes over image drawing. The state
		/// image is drawn here only at zero indent, since indented rows draw it inside the cell. A
		/// breakpoint dot is drawn when tabs are off, or on a tab instance, at a horizontal offset
		/// that differs between tab and main trees.
		/// </summary>
		private void treeList_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
		{
			IObjectManager om = envHost.GetManager(e.Node);
			ActionManager am = om as ActionManager;
			if (am == null && om is KeyJumpManager)
			{
				am = envHost.GetManager(e.Node.ParentNode) as ActionManager;
			}
			if (am != null)
			{
				int indent = am.Action.Indent;
				GroupAction parent = am.Action.ParentGroup;
				while (parent != null)
				{
					indent += parent.Indent;
					parent = parent.ParentGroup;
				}
                if (indent == 0 && e.Node.StateImageIndex > 0)
                {
                    System.Drawing.Image img = TreeList.StateImageList.Images[e.Node.StateImageIndex];
                    if (img != null)
                    {
                        e.Graphics.DrawImage(img, e.Bounds.Left, e.Bounds.Top + 3, 16, 16);
                    }
                }

				bool enableDrawingBreakPoint = Settings.CurrentSettings.OpenAlgorithmInTab ? (ownerEnvironment != null) : true;
				if (enableDrawingBreakPoint)
				{
					// Rechecks the node's own manager, so jump rows never get a breakpoint dot.
					if (envHost.GetManager(e.Node) is ActionManager)
					{
						if (Debugger.Instance.IsBreakpoint(am.Action))
						{
							bool tabForm = ownerEnvironment != null;
							using (SolidBrush brush = new SolidBrush(Color.FromArgb(250, Color.Maroon)))
							{
								// The graphics modes are saved and restored so the high-quality
								// settings do not leak into later painting.
								System.Drawing.Drawing2D.PixelOffsetMode mode = e.Graphics.PixelOffsetMode;
								System.Drawing.Drawing2D.SmoothingMode smoothingMode = e.Graphics.SmoothingMode;
								e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
								e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
								if (tabForm)
								{
									e.Graphics.FillEllipse(brush, new Rectangle(e.Bounds.X - 17, e.Bounds.Top, 16, 16));
								}
								else
								{
									e.Graphics.FillEllipse(brush, new Rectangle(e.Bounds.X - 71, e.Bounds.Top, 16, 16));
								}
								e.Graphics.PixelOffsetMode = mode;
								e.Graphics.SmoothingMode = smoothingMode;
							}
						}
					}
				}

				// Marking the event handled suppresses default image drawing for every action row,
				// including rows without a breakpoint.
				e.Handled = true;
				return;
			}
		}

		/// <summary>
		/// Always owner-draws the indicator: border lines, a white background or light yellow while
		/// a node link is dragged over this row. Unless the indicator is collapsed, action rows
		/// also get the action name, bold when important and not a jump, trimmed with an ellipsis
		/// on one line.
		/// </summary>
		private void treeList_CustomDrawNodeIndicator(object sender,
			DevExpress.XtraTreeList.CustomDrawNodeIndicatorEventArgs e)
		{
			e.Handled = true;

			Brush backBrush = Brushes.White;
			if (TreeList.NodeLinkMoving)
			{
				Point point = TreeList.PointToClient(Cursor.Position);
				RowInfo ri = TreeList.ViewInfo.GetRowInfoByPoint(point);
				if (ri != null && ri.Node == e.Node)
				{
					backBrush = Brushes.LightYellow;
				}
			}

			Rectangle cell = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1);

			e.Graphics.DrawLine(SystemPens.InactiveBorder, cell.Left, cell.Bottom, cell.Right, cell.Bottom);
			e.Graphics.DrawLine(SystemPens.InactiveBorder, cell.Right, cell.Bottom, cell.Right, cell.Top);

			e.Graphics.FillRectangle(backBrush, e.Bounds);

			if (treeList.IndicatorCollapsed)
			{
				return;
			}

			IObjectManager om = envHost.GetManager(e.Node);
			ActionManager am = om as ActionManager;
			if (am != null)
			{
				string text = am.Action.Name;
				Rectangle bounds = new Rectangle(e.Bounds.Left + 3, e.Bounds.Top, e.Bounds.Width - 6, e.Bounds.Height);
				Font f;
				if (am.IsImportant && !(om is KeyJumpManager))
				{
					f = e.Cache.GetFont(Font, FontStyle.Bold);
				}
				else
				{
					f = e.Cache.GetFont(Font, FontStyle.Regular);
				}
				StringFormat sf = new StringFormat(StringFormat.GenericDefault);
				sf.Trimming = StringTrimming.EllipsisCharacter;
				sf.FormatFlags |= StringFormatFlags.NoClip;
				sf.FormatFlags |= StringFormatFlags.NoWrap;
				e.Cache.Graphics.DrawString(text, f, Brushes.Black, bounds, sf);
			}
		}

		/// <summary>
		/// The comment column gets a "^^^^" suffix and green text, with only the background on
		/// selected action rows. In the main column, action and jump rows are drawn as cached
		/// colorized images, the document type under debugging gets a coral fill, and other rows
		/// keep default drawing with bold fonts for environments, predefined operations and the
		/// main test operation.
		/// </summary>
		private void treeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			if (e.Column == jumpColumn)
			{
				if (string.IsNullOrEmpty(e.CellText))
				{
					return;
				}
				
				e.CellText = e.CellText + "^^^^";

				e.Handled = true;
				e.Appearance.DrawBackground(e.Cache, e.Bounds);
				if (!e.Node.Selected)
				{
					e.Appearance.DrawString(e.Cache, e.CellText, e.Bounds, Brushes.Green);
				}
				else
                {
					IObjectManager om = envHost.GetManager(e.Node);
					if (om.Object is Alnotor.Warehouse.Action)
                    {
						return;
					}
					e.Appearance.DrawString(e.Cache, e.CellText, e.Bounds);
				}
				return;
			}


			if (e.Column != column)
			{
				return;
			}


			IObjectManager manager = envHost.GetManager(e.Node);



			ActionManager actionManager = manager as ActionManager;
			// For a jump row, layout and indent come from the parent action while the text comes
			// from the jump manager itself.
			DcmtObjectManager docObjMngr = actionManager;
			if (actionManager == null)
			{
				if (manager is KeyJumpManager)
				{
					actionManager = envHost.GetManager(e.Node.ParentNode) as ActionManager;
					docObjMngr = manager as DcmtObjectManager;
				}
				else
				{
					DocumentTypeManager dTypeManager = manager as DocumentTypeManager;
					if (dTypeManager != null)
					{
						bool forDebugging = Debugger.Instance.Connected
							&& Debugger.Instance.DebugDocument != null
							&& dTypeManager.DocumentType == Debugger.Instance.DebugDocument.DocumentType;
						if (forDebugging)
						{
							Rectangle r = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
							Rectangle textBounds = new Rectangle(r.Left + 3, r.Top, r.Width - 3, r.Height);
							e.Graphics.FillRectangle(Brushes.LightCoral, e.Bounds);
							if (e.Node.Selected)
							{
								using (var hb = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor))
								{
									using (Pen p = new Pen(hb))
									{
										e.Graphics.DrawRectangle(p, r.Left, r.Top, r.Width - 1, r.Height - 1);
									}
								}
							}
							e.Appearance.DrawString(e.Cache, e.CellText, textBounds, Brushes.Black);
							PosibleDrawIncorrectNodeMark(e, textBounds);
							e.Handled = true;
							return;
						}
					}
				}
			}

			if (actionManager != null)
			{
				int indent = actionManager.Action.Indent;
				GroupAction parent = actionManager.Action.ParentGroup;
				while (parent != null)
				{
					indent += parent.Indent;
					parent = parent.ParentGroup;
				}

				Color c = e.Appearance.BackColor;

				Brush bgColor = Brushes.White;
				if (TreeList.NodeLinkMoving)
				{
					Point point = TreeList.PointToClient(Cursor.Position);
					DevExpress.XtraTreeList.ViewInfo.RowInfo ri = TreeList.ViewInfo.GetRowInfoByPoint(point);
					if (ri != null && ri.Node == e.Node)
					{
						bgColor = Brushes.LightYellow;
						c = Color.LightYellow;
					}
				}

				e.Graphics.FillRectangle(bgColor, e.Bounds);
				bool drawImage = (indent > 0 && e.Node.StateImageIndex >= 0);
				// The image sits in slot indent-1: indent 2 puts it at Left+16 and starts the text
				// at Left+32.
				Rectangle imgBounds = new Rectangle(e.Bounds.Left + 16 * (indent - 1), e.Bounds.Top + 3, 16, 16);
				Rectangle textBounds;
				if (indent > 0)
				{
					textBounds = new Rectangle(imgBounds.Right, e.Bounds.Top, e.Bounds.Right - imgBounds.Right, e.Bounds.Height);
				}
				else
				{
					textBounds = e.Bounds;
				}
				// Inset 2 pixels from the text area; a negative width is clamped to 0, which later
				// skips rendering.
				Rectangle append = new Rectangle(textBounds.Left + 2, textBounds.Top + 2, textBounds.Width - 3, textBounds.Height - 2);
				if (append.Width < 0)
				{
					append.Width = 0;
				}


				e.Appearance.DrawBackground(e.Graphics, e.Cache, textBounds);

				RtfSelector selector = null;

				// The current debugger action is highlighted only while the debugger is idle, and
				// its color and selector also change the cache key.
				bool isCurrentNode = Debugger.Instance.Connected && actionManager.Action == Debugger.Instance.CurrentAction;
				if (isCurrentNode && Debugger.Instance.IsIdle())
				{
					if (Debugger.BRUSH_CURRENT_ACTION is SolidBrush)
					{
						c = (Debugger.BRUSH_CURRENT_ACTION as SolidBrush).Color;
					}
					e.Graphics.FillRectangle(Debugger.BRUSH_CURRENT_ACTION, e.Bounds);
					selector = Debugger.Instance.RtfSelector;
				}
				else if (!e.Node.Selected)
				{
					e.Graphics.FillRectangle(bgColor, e.Bounds);
				}

				if (drawImage)
				{
					Image img = TreeList.StateImageList.Images[e.Node.StateImageIndex];
					if (img != null)
					{
						e.Graphics.DrawImage(img, imgBounds);
					}
				}

				if (e.Node.Selected)
				{
					using (var hb = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor))
					{
						using (Pen p = new Pen(hb))
						{
							e.Graphics.DrawRectangle(p, textBounds.Left, textBounds.Top, textBounds.Width - 1, textBounds.Height - 1);
						}
					}
				}

				Font font;
				if (actionManager.IsImportant && !(manager is KeyJumpManager))
				{
					font = e.Cache.GetFont(Font, FontStyle.Bold);
				}
				else
				{
					font = e.Cache.GetFont(Font, FontStyle.Regular);
				}
				StringFormat format = new StringFormat(StringFormat.GenericDefault);
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.FormatFlags |= StringFormatFlags.NoClip;

				ForCalcHeightNode chng = treeList.ChangedHeightNode;
				// && binds tighter than ||. A row whose height is being recalculated, or that is
				// open in a MyMemo editor, is blanked instead of painted from the cache.
				if (chng != null && chng.Node == e.Node || (treeList.ActiveEditor != null && treeList.ActiveEditor is MyMemo && (treeList.ActiveEditor as MyMemo).EditingNode == e.Node))
				{
					e.Graphics.FillRectangle(Brushes.White, append);
				}
				else
				{
					string txt = GetColorizedTextForNode(docObjMngr);

					string key = "";
					if (selector == null)
					{
						key = string.Format("{0}_{1}_{2}", append.Width, c.ToArgb(), txt);
					}
					else
					{
						key = string.Format("{0}_{1}_{2}_{3}", append.Width, c.ToArgb(), txt, selector);
					}
					bool gotCachedImage = false;
					if (codeCellsCache.ContainsKey(key))
					{
						Image cached = codeCellsCache[key];
						if (cached != null)
						{
							e.Graphics.DrawImage(cached, append.Left, append.Top - 1);
							gotCachedImage = true;
						}
					}
					if (!gotCachedImage)
					{
						// A zero width renders nothing and stores nothing.
						if (append.Width > 0)
						{
							Image img2 = TextColorizer.Current.RenderImage(txt, append.Width, c, selector);
							e.Graphics.DrawImage(img2, append.Left, append.Top - 1);
							codeCellsCache[key] = img2;
						}
					}
				}

				PosibleDrawIncorrectNodeMark(e, append);

				e.Handled = true;
				return;
			}

			if (manager is EnvironmentManager)
			{
				e.Appearance.Font = e.Cache.GetFont(e.Appearance.Font, FontStyle.Bold);
			}
			else
			if (manager is OperationManager)
			{
				OperationManager om =
						manager as OperationManager;
				if (om.IsPredefined)
				{
					e.Appearance.Font = e.Cache.GetFont(e.Appearance.Font, FontStyle.Bold);
				}
				else if (om.Object is TestOperation)
				{
					TestOperation to = om.Object as TestOperation;
					if (to != null && to.IsMainOperation)
					{
						e.Appearance.Font = e.Cache.GetFont(e.Appearance.Font, FontStyle.Bold);
					}
				}
			}

			PosibleDrawIncorrectNodeMark(e, new Rectangle(e.Bounds.Left + 3, e.Bounds.Top,
				e.Bounds.Width - 8, e.Bounds.Height));
		}

		/// <summary>
		/// For nodes the host marks incorrect, draws a red hatched bar 3 pixels high, 5 pixels
		/// above the bottom, as wide as the measured text but never wider than the bounds; the
		/// rendering origin aligns the hatch with the text start.
		/// </summary>
		private void PosibleDrawIncorrectNodeMark(CustomDrawNodeCellEventArgs e, Rectangle textBounds)
		{
			if (!envHost.IsCorrect(e.Node))
			{
				using (var hb = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent30, Color.Red, Color.Transparent))
				{
					e.Graphics.RenderingOrigin = new Point(textBounds.Left, textBounds.Top);
					int stringWidth = (int)e.Graphics.MeasureString(e.CellText, e.Appearance.Font, 0).Width;
					if (stringWidth > textBounds.Width)
					{
						stringWidth = textBounds.Width;
					}
					e.Graphics.FillRectangle(hb, textBounds.Left, textBounds.Bottom - 5, stringWidth, 3);
				}
			}
		}

		/// <summary>
		/// Orders managers by their node's index among its siblings. Non-managers or top-level
		/// nodes compare equal, and nodes under different parents are compared only by index: X at
		/// index 2 under P against Y at index 0 under Q gives a positive result.
		/// </summary>
		public int Compare(object x, object y)
		{
			IObjectManager ioX = x as IObjectManager;
			IObjectManager ioY = y as IObjectManager;

			if (ioX == null || ioY == null)
			{
				return 0;
			}
			TreeListNode tnX = envHost.GetView(ioX);
			TreeListNode tnY = envHost.GetView(ioY);
            if (tnX.ParentNode == null || tnY.ParentNode == null)
            {
                return 0;
            }
            return tnX.ParentNode.Nodes.IndexOf(tnX).CompareTo(tnY.ParentNode.Nodes.IndexOf(tnY));
		}
	}
}
