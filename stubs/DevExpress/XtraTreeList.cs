// Stand-in for DevExpress.XtraTreeList (DevExpress WinForms tree list): a control over a WinForms TreeView. Each
// TreeListNode keeps a value per column and is shown by a TreeNode whose text is the display text of the first
// visible column (GetNodeDisplayValue may supply it). Only the members the designer (073) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public enum TreeListState { Regular, Editing, ColumnSizing, NodeSizing, ColumnPressed, ColumnButtonPressed, ColumnDragging, NodeDragging }
	public enum HitInfoType { None, Empty, Cell, Button, StateImage, SelectImage, Column, ColumnButton, ColumnEdge, BehindColumn, RowIndicator, RowIndicatorEdge, Row, ColumnPanel, Node }

	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
	public delegate void NodeEventHandler(object sender, NodeEventArgs e);
	public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
	public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
	public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);
	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
	public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);
	public delegate void CustomDrawNodeIndicatorEventHandler(object sender, CustomDrawNodeIndicatorEventArgs e);
	public delegate void CalcNodeHeightEventHandler(object sender, CalcNodeHeightEventArgs e);
	public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
	public delegate void GetPreviewTextEventHandler(object sender, GetPreviewTextEventArgs e);
	public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(TreeListNode node) { Node = node; }
		public TreeListNode Node { get; private set; }
	}

	public class FocusedNodeChangedEventArgs : NodeEventArgs
	{
		public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
		public TreeListNode OldNode { get; private set; }
	}

	public class BeforeExpandEventArgs : NodeEventArgs
	{
		public BeforeExpandEventArgs(TreeListNode node) : base(node) { CanExpand = true; }
		public bool CanExpand { get; set; }
	}

	public class BeforeCollapseEventArgs : NodeEventArgs
	{
		public BeforeCollapseEventArgs(TreeListNode node) : base(node) { CanCollapse = true; }
		public bool CanCollapse { get; set; }
	}

	public class CellValueChangedEventArgs : NodeEventArgs
	{
		public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; }
		public TreeListColumn Column { get; private set; }
		public object Value { get; private set; }
	}

	public class GetNodeDisplayValueEventArgs : NodeEventArgs
	{
		public GetNodeDisplayValueEventArgs(TreeListColumn column, TreeListNode node) : base(node) { Column = column; }
		public TreeListColumn Column { get; private set; }
		public object Value { get; set; }
	}

	public class GetPreviewTextEventArgs : NodeEventArgs
	{
		public GetPreviewTextEventArgs(TreeListNode node) : base(node) { }
		public string PreviewText { get; set; }
	}

	public class GetStateImageEventArgs : NodeEventArgs
	{
		public GetStateImageEventArgs(TreeListNode node) : base(node) { }
		public int NodeImageIndex { get; set; }
	}

	public class CalcNodeHeightEventArgs : NodeEventArgs
	{
		public CalcNodeHeightEventArgs(TreeListNode node, int height) : base(node) { NodeHeight = height; }
		public int NodeHeight { get; set; }
	}

	public class FocusedColumnChangedEventArgs : EventArgs
	{
		public FocusedColumnChangedEventArgs(TreeListColumn old, TreeListColumn column) { OldColumn = old; Column = column; }
		public TreeListColumn Column { get; private set; }
		public TreeListColumn OldColumn { get; private set; }
	}

	/// <summary>The painting of a node part: the handler may draw it itself and set Handled.</summary>
	public class CustomDrawEventArgs : EventArgs
	{
		public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
		{
			Cache = cache; Bounds = bounds; Appearance = appearance;
		}
		public GraphicsCache Cache { get; private set; }
		public Graphics Graphics { get { return Cache.Graphics; } }
		public Rectangle Bounds { get; private set; }
		public AppearanceObject Appearance { get; private set; }
		public bool Handled { get; set; }
	}

	public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, string text)
			: base(cache, bounds, appearance) { Node = node; Column = column; CellText = text; }
		public TreeListNode Node { get; private set; }
		public TreeListColumn Column { get; private set; }
		public string CellText { get; set; }
		public bool Focused { get; set; }
	}

	public class CustomDrawNodeImagesEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeImagesEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node)
			: base(cache, bounds, appearance) { Node = node; SelectImageIndex = node.SelectImageIndex; StateImageIndex = node.StateImageIndex; }
		public TreeListNode Node { get; private set; }
		public int SelectImageIndex { get; set; }
		public int StateImageIndex { get; set; }
		public Rectangle SelectRect { get; set; }
		public Rectangle StateRect { get; set; }
	}

	public class CustomDrawNodeIndicatorEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeIndicatorEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node)
			: base(cache, bounds, appearance) { Node = node; }
		public TreeListNode Node { get; private set; }
		public bool IsNodeIndicator { get { return Node != null; } }
		public object ObjectArgs { get; set; }
		public ImageCollection ImageList { get; set; }
		public int ImageIndex { get; set; }
	}

	public class TreeListOptionsView
	{
		public bool ShowIndicator { get; set; } = true;
		public bool ShowColumns { get; set; } = true;
		public bool ShowHorzLines { get; set; } = true;
		public bool ShowVertLines { get; set; } = true;
		public bool ShowRoot { get; set; } = true;
		public bool ShowButtons { get; set; } = true;
		public bool ShowFocusedFrame { get; set; } = true;
		public bool ShowPreview { get; set; }
		public bool ShowSummaryFooter { get; set; }
		public bool AutoWidth { get; set; } = true;
		public bool EnableAppearanceEvenRow { get; set; }
		public bool EnableAppearanceOddRow { get; set; }
		public bool ShowCheckBoxes { get; set; }
	}

	public class TreeListOptionsBehavior
	{
		public bool Editable { get; set; } = true;
		public bool AutoNodeHeight { get; set; } = true;
		public bool AutoMoveRowFocus { get; set; }
		public bool SmartMouseHover { get; set; } = true;
		public bool DragNodes { get; set; }
		public bool ImmediateEditor { get; set; } = true;
		public bool AllowExpandOnDblClick { get; set; } = true;
		public bool EnableFiltering { get; set; }
		public bool ResizeNodes { get; set; } = true;
		public bool AllowIncrementalSearch { get; set; }
		public bool KeepSelectedOnClick { get; set; } = true;
		public bool CloseEditorOnLostFocus { get; set; } = true;
		public bool ShowToolTips { get; set; } = true;
		public bool AutoPopulateColumns { get; set; } = true;
	}

	public class TreeListOptionsSelection
	{
		public bool MultiSelect { get; set; }
		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool EnableAppearanceFocusedRow { get; set; } = true;
		public bool InvertSelection { get; set; }
		public bool UseIndicatorForSelection { get; set; }
	}

	public class TreeListOptionsMenu
	{
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
	}

	public class TreeListAppearanceCollection
	{
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedCell { get; } = new AppearanceObject();
		public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
		public AppearanceObject Empty { get; } = new AppearanceObject();
		public AppearanceObject EvenRow { get; } = new AppearanceObject();
		public AppearanceObject OddRow { get; } = new AppearanceObject();
		public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
		public AppearanceObject TreeLine { get; } = new AppearanceObject();
		public AppearanceObject Preview { get; } = new AppearanceObject();
	}

	/// <summary>The selected nodes.</summary>
	public class TreeListMultiSelection : ICollection
	{
		readonly TreeList tree;
		readonly List<TreeListNode> nodes = new List<TreeListNode>();
		internal TreeListMultiSelection(TreeList tree) { this.tree = tree; }
		public int Count { get { return nodes.Count; } }
		public TreeListNode this[int index] { get { return nodes[index]; } }
		public bool Contains(TreeListNode node) { return nodes.Contains(node); }
		public int IndexOf(TreeListNode node) { return nodes.IndexOf(node); }
		public void Add(TreeListNode node) { if (node != null && !nodes.Contains(node)) { nodes.Add(node); tree.OnSelectionChanged(); } }
		public void Add(IEnumerable list) { foreach (TreeListNode n in list) if (!nodes.Contains(n)) nodes.Add(n); tree.OnSelectionChanged(); }
		public void Remove(TreeListNode node) { if (nodes.Remove(node)) tree.OnSelectionChanged(); }
		public void Clear() { if (nodes.Count == 0) return; nodes.Clear(); tree.OnSelectionChanged(); }
		public void Set(TreeListNode node) { nodes.Clear(); if (node != null) nodes.Add(node); tree.OnSelectionChanged(); }
		public void Set(IEnumerable list) { nodes.Clear(); Add(list); }
		public IEnumerator GetEnumerator() { return nodes.ToArray().GetEnumerator(); }
		internal void Drop(TreeListNode node) { nodes.Remove(node); }
		internal void Seed(TreeListNode node) { nodes.Add(node); }
		public void CopyTo(Array array, int index) { ((ICollection)nodes).CopyTo(array, index); }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return nodes; } }
	}

	/// <summary>What lies under a point of the tree.</summary>
	public class TreeListHitInfo
	{
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
		public HitInfoType HitInfoType { get; internal set; }
		public Point MousePoint { get; internal set; }
		/// <summary>The bounds of the node's row in the tree.</summary>
		public Rectangle Bounds
		{
			get
			{
				if (Node == null || Node.TreeNode.TreeView == null) return Rectangle.Empty;
				Rectangle b = Node.TreeNode.Bounds;
				TreeView view = Node.TreeNode.TreeView;
				return new Rectangle(view.Left + b.Left, view.Top + b.Top, b.Width, b.Height);
			}
		}
	}

	public class TreeList : DevExpress.XtraEditors.Container.EditorContainer, ISupportInitialize
	{
		readonly TreeView view = new TreeView();
		readonly TreeListNodes nodes;
		readonly TreeListColumnCollection columns;
		readonly TreeListMultiSelection selection;
		readonly RepositoryItemCollection repository = new RepositoryItemCollection();
		TreeListNode focused;
		int updateCount;
		int lastId;
		object stateImages, selectImages;
		ToolTipController toolTip;
		TreeListState state = TreeListState.Regular;
		TreeListNode editingNode;
		bool clickOnFocused;

		public TreeList()
		{
			nodes = new TreeListNodes(this, null);
			columns = new TreeListColumnCollection(this);
			selection = new TreeListMultiSelection(this);
			view.Dock = DockStyle.Fill;
			view.HideSelection = false;
			view.FullRowSelect = true;
			view.BorderStyle = BorderStyle.None;
			view.AfterSelect += (s, e) => SetFocusedNode(NodeOf(e.Node));
			view.BeforeExpand += (s, e) => { var a = new BeforeExpandEventArgs(NodeOf(e.Node)); if (BeforeExpand != null) BeforeExpand(this, a); e.Cancel = !a.CanExpand; };
			view.BeforeCollapse += (s, e) => { var a = new BeforeCollapseEventArgs(NodeOf(e.Node)); if (BeforeCollapse != null) BeforeCollapse(this, a); e.Cancel = !a.CanCollapse; };
			view.AfterExpand += (s, e) => { if (AfterExpand != null) AfterExpand(this, new NodeEventArgs(NodeOf(e.Node))); };
			view.AfterCollapse += (s, e) => { if (AfterCollapse != null) AfterCollapse(this, new NodeEventArgs(NodeOf(e.Node))); };
			view.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) view.SelectedNode = e.Node; };
			// As the library's: a click on the focused node's cell, or F2, shows the editor
			view.MouseDown += (s, e) => { TreeListHitInfo hit = CalcHitInfo(e.Location); clickOnFocused = e.Button == MouseButtons.Left && e.Clicks == 1 && hit.HitInfoType == HitInfoType.Cell && hit.Node == focused && ActiveEditor == null; OnMouseDown(e); };
			view.MouseUp += (s, e) => { OnMouseUp(e); if (clickOnFocused && CalcHitInfo(e.Location).Node == focused) ShowEditor(); clickOnFocused = false; };
			view.MouseMove += (s, e) => OnMouseMove(e);
			view.MouseClick += (s, e) => OnMouseClick(e);
			view.MouseDoubleClick += (s, e) => { OnMouseDoubleClick(e); OnDoubleClick(e); };
			view.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled && e.KeyData == Keys.F2) ShowEditor(); };
			view.KeyUp += (s, e) => OnKeyUp(e);
			view.KeyPress += (s, e) => OnKeyPress(e);
			view.GotFocus += (s, e) => OnGotFocus(e);
			view.LostFocus += (s, e) => OnLostFocus(e);
			view.DragEnter += (s, e) => OnDragEnter(e);
			view.DragOver += (s, e) => OnDragOver(e);
			view.DragDrop += (s, e) => OnDragDrop(e);
			view.ItemDrag += (s, e) => { var n = NodeOf((TreeNode)e.Item); if (n != null) DoDragDrop(n, DragDropEffects.Move | DragDropEffects.Copy); };
			Controls.Add(view);
		}

		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListColumnCollection Columns { get { return columns; } }
		public TreeListMultiSelection Selection { get { return selection; } }
		public RepositoryItemCollection RepositoryItems { get { return repository; } }
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
		public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
		public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
		public object MenuManager { get; set; }
		public int IndicatorWidth { get; set; } = -1;
		public int RowHeight { get; set; } = -1;
		public string KeyFieldName { get; set; }
		public string ParentFieldName { get; set; }
		public object DataSource { get; set; }
		public TreeListColumn FocusedColumn { get; set; }
		public BorderStyle BorderStyle { get { return view.BorderStyle; } set { view.BorderStyle = value; } }
		public TreeListState State { get { return state; } }
		public DevExpress.XtraEditors.BaseEdit ActiveEditor { get; private set; }
		public bool IsUnboundMode { get { return DataSource == null; } }
		/// <summary>The inner WinForms tree that shows the nodes.</summary>
		public TreeView TreeView { get { return view; } }

		public event FocusedNodeChangedEventHandler FocusedNodeChanged;
		public event NodeEventHandler AfterExpand;
		public event NodeEventHandler AfterCollapse;
		public event NodeEventHandler AfterFocusNode;
		public event NodeEventHandler NodeChanged;
		public event BeforeExpandEventHandler BeforeExpand;
		public event BeforeCollapseEventHandler BeforeCollapse;
		public event EventHandler SelectionChanged;
		public event EventHandler StateChanged;
		public event CellValueChangedEventHandler CellValueChanged;
		public event CellValueChangedEventHandler CellValueChanging;
		public event GetNodeDisplayValueEventHandler GetNodeDisplayValue;
		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
		public event CustomDrawNodeIndicatorEventHandler CustomDrawNodeIndicator;
		public event CalcNodeHeightEventHandler CalcNodeHeight;
		public event FocusedColumnChangedEventHandler FocusedColumnChanged;
		public event GetPreviewTextEventHandler GetPreviewText;
		public event GetStateImageEventHandler GetStateImage;
		public event GetStateImageEventHandler GetSelectImage;
		public event CancelEventHandler ShowingEditor;
		public event EventHandler ShownEditor;
		public event EventHandler HiddenEditor;
		public event KeyEventHandler EditorKeyDown;
		public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;

		public ImageList StateImageList { get { return stateImages as ImageList; } set { stateImages = value; view.StateImageList = value; } }
		public object SelectImageList { get { return selectImages; } set { selectImages = value; view.ImageList = value as ImageList; } }

		public override ToolTipController ToolTipController
		{
			get { return toolTip ?? (toolTip = new ToolTipController()); }
			set { toolTip = value; }
		}

		public ToolTipController GetToolTipController() { return ToolTipController; }

		public TreeListNode FocusedNode
		{
			get { return focused; }
			set { SetFocusedNode(value); }
		}

		public void SetFocusedNode(TreeListNode node)
		{
			if (node == focused) return;
			TreeListNode old = focused;
			focused = node;
			if (node != null && view.SelectedNode != node.TreeNode) view.SelectedNode = node.TreeNode;
			if (!OptionsSelection.MultiSelect || (ModifierKeys & (Keys.Control | Keys.Shift)) == 0) selection.Set(node);
			else selection.Add(node);
			if (AfterFocusNode != null && node != null) AfterFocusNode(this, new NodeEventArgs(node));
			if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, node));
		}

		protected internal virtual void OnSelectionChanged() { if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty); }

		internal int NextId() { return lastId++; }

		internal static TreeListNode NodeOf(TreeNode node) { return node == null ? null : node.Tag as TreeListNode; }

		public void BeginInit() { }
		public void EndInit() { }
		public void BeginUpdate() { updateCount++; view.BeginUpdate(); }
		public void EndUpdate() { if (updateCount > 0) { updateCount--; view.EndUpdate(); } if (updateCount == 0) RefreshTexts(nodes); }
		public void BeginUnboundLoad() { BeginUpdate(); }
		public void EndUnboundLoad() { EndUpdate(); }
		public void BeginSort() { }
		public void EndSort() { }
		public void LayoutChanged() { RefreshTexts(nodes); }
		public void RefreshDataSource() { RefreshTexts(nodes); }
		public void InvalidateNode(TreeListNode node) { if (node != null) node.RefreshText(); }
		public void InvalidateNodes() { RefreshTexts(nodes); }
		public void RefreshNode(TreeListNode node) { InvalidateNode(node); }
		public void ForceInitialize() { }
		/// <summary>The editor's value, once the editor validates it (Validating, Validated) and ValidatingEditor takes it, goes to the node's cell.</summary>
		public bool PostEditor()
		{
			DevExpress.XtraEditors.BaseEdit editor = ActiveEditor;
			if (editor == null || !editor.IsModified) return true;
			if (!editor.DoValidate()) return false;
			var v = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(editor.EditValue);
			if (ValidatingEditor != null) ValidatingEditor(this, v);
			if (!v.Valid) return false;
			TreeListColumn column = MainColumn;
			if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(column, editingNode, v.Value));
			editingNode.SetValue(column, v.Value);
			editor.IsModified = false;
			if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(column, editingNode, v.Value));
			return true;
		}

		public void CloseEditor() { if (PostEditor()) HideEditor(); }
		public void CancelCurrentEdit() { HideEditor(); }
		public void EndCurrentEdit() { CloseEditor(); }

		/// <summary>The editor goes without posting its value.</summary>
		public void HideEditor()
		{
			DevExpress.XtraEditors.BaseEdit editor = ActiveEditor;
			if (editor == null) return;
			ActiveEditor = null;
			state = TreeListState.Regular;
			editor.KeyDown -= Editor_KeyDown;
			editor.Leave -= Editor_Leave;
			Controls.Remove(editor);
			view.Focus();
			if (HiddenEditor != null) HiddenEditor(this, EventArgs.Empty);
			if (StateChanged != null) StateChanged(this, EventArgs.Empty);
		}

		/// <summary>When ShowingEditor lets it, the column's editor (its repository item's, a text editor without one) is shown over the focused node with the cell's value.</summary>
		public void ShowEditor()
		{
			if (focused == null || ActiveEditor != null || !OptionsBehavior.Editable) return;
			var e = new CancelEventArgs();
			if (ShowingEditor != null) ShowingEditor(this, e);
			if (e.Cancel) return;
			TreeListColumn column = MainColumn;
			DevExpress.XtraEditors.BaseEdit editor = (column == null || column.ColumnEdit == null ? new RepositoryItemTextEdit() : column.ColumnEdit).CreateEditor();
			editingNode = focused;
			editor.EditValue = focused.GetValue(column);
			editor.IsModified = false;
			Rectangle b = focused.TreeNode.Bounds;
			editor.Bounds = new Rectangle(view.Left + b.Left, view.Top + b.Top, Math.Max(view.ClientSize.Width - b.Left, b.Width), b.Height + 4);
			ActiveEditor = editor;
			state = TreeListState.Editing;
			Controls.Add(editor);
			editor.BringToFront();
			(editor.Controls.Count > 0 ? editor.Controls[0] : editor).Focus();
			editor.KeyDown += Editor_KeyDown;
			editor.Leave += Editor_Leave;
			if (ShownEditor != null) ShownEditor(this, EventArgs.Empty);
			if (StateChanged != null) StateChanged(this, EventArgs.Empty);
		}

		/// <summary>Keys the editor does not take: Enter closes it with its value, Escape without.</summary>
		void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			RaiseEditorKeyDown(e);
			if (e.Handled || ActiveEditor == null || ActiveEditor.IsNeededKey(e)) return;
			if (e.KeyData == Keys.Enter) { e.SuppressKeyPress = true; CloseEditor(); }
			else if (e.KeyData == Keys.Escape) { e.SuppressKeyPress = true; HideEditor(); }
		}

		void Editor_Leave(object sender, EventArgs e) { if (OptionsBehavior.CloseEditorOnLostFocus) CloseEditor(); }

		internal void RaiseEditorKeyDown(KeyEventArgs e) { if (EditorKeyDown != null) EditorKeyDown(this, e); }

		/// <summary>The first visible column: its display text is the node's text.</summary>
		internal TreeListColumn MainColumn
		{
			get
			{
				TreeListColumn best = null;
				foreach (TreeListColumn c in columns)
					if (c.VisibleIndex >= 0 && (best == null || c.VisibleIndex < best.VisibleIndex)) best = c;
				return best ?? (columns.Count > 0 ? columns[0] : null);
			}
		}

		internal string DisplayText(TreeListNode node, TreeListColumn column)
		{
			object value = column == null ? (node.Values.Count > 0 ? node.Values[0] : null) : node.GetValue(column);
			if (GetNodeDisplayValue != null && column != null)
			{
				var e = new GetNodeDisplayValueEventArgs(column, node) { Value = value };
				GetNodeDisplayValue(this, e);
				value = e.Value;
			}
			return value == null ? "" : value.ToString();
		}

		void RefreshTexts(TreeListNodes list)
		{
			if (updateCount > 0) return;
			foreach (TreeListNode n in list) { n.RefreshText(); RefreshTexts(n.Nodes); }
		}

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			TreeListNodes target = parentNode == null ? nodes : parentNode.Nodes;
			TreeListNode node = target.Add(nodeData);
			// As DevExpress's, a tree with nodes has a focused (and selected) node: the first one added.
			if (focused == null) { focused = node; selection.Seed(node); }
			return node;
		}

		public TreeListNode AppendNode(object nodeData, int parentNodeId)
		{
			return AppendNode(nodeData, FindNodeByID(parentNodeId));
		}

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
		{
			TreeListNode n = AppendNode(nodeData, parentNode);
			n.Tag = tag;
			return n;
		}

		public void DeleteNode(TreeListNode node) { if (node != null) node.Owner.Remove(node); }
		public void ClearNodes() { nodes.Clear(); }
		public void DeleteSelectedNodes() { foreach (TreeListNode n in selection) DeleteNode(n); }

		internal void Forget(TreeListNode node)
		{
			selection.Drop(node);
			if (focused == node) { TreeListNode old = focused; focused = NodeOf(view.SelectedNode); if (focused == node) focused = null; if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, focused)); }
		}

		public TreeListNode FindNodeByID(int id) { return Find(nodes, n => n.Id == id); }
		public TreeListNode FindNodeByFieldValue(string fieldName, object value) { return Find(nodes, n => Equals(n.GetValue(fieldName), value)); }
		public TreeListNode FindNodeByKeyID(object keyID) { return Find(nodes, n => Equals(n.Tag, keyID)); }

		internal static TreeListNode Find(TreeListNodes list, Predicate<TreeListNode> match)
		{
			foreach (TreeListNode n in list)
			{
				if (match(n)) return n;
				TreeListNode found = Find(n.Nodes, match);
				if (found != null) return found;
			}
			return null;
		}

		public int GetNodeIndex(TreeListNode node) { return node == null ? -1 : node.Owner.IndexOf(node); }

		public void SetNodeIndex(TreeListNode node, int index) { if (node != null) node.Owner.Move(node, index); }

		/// <summary>Moves a node (with its children) under another parent (null: the root).</summary>
		public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode) { return MoveNode(sourceNode, destinationNode, false); }

		public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode, bool modifySource)
		{
			if (sourceNode == null) return false;
			for (TreeListNode p = destinationNode; p != null; p = p.ParentNode) if (p == sourceNode) return false;
			sourceNode.Owner.Detach(sourceNode);
			(destinationNode == null ? nodes : destinationNode.Nodes).Attach(sourceNode, -1);
			return true;
		}

		public TreeListNode CopyNode(TreeListNode sourceNode, TreeListNode destinationNode, bool cloneChildren)
		{
			TreeListNode copy = AppendNode(sourceNode.Values.ToArray(), destinationNode);
			copy.Tag = sourceNode.Tag;
			if (cloneChildren) foreach (TreeListNode child in sourceNode.Nodes) CopyNode(child, copy, true);
			return copy;
		}

		public void MakeNodeVisible(TreeListNode node) { if (node != null) node.TreeNode.EnsureVisible(); }
		public void ExpandAll() { view.ExpandAll(); }
		public void CollapseAll() { view.CollapseAll(); }

		/// <summary>The shown rows from the first node down to the bottom of the control, with their bounds.</summary>
		public global::DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo ViewInfo
		{
			get
			{
				var rows = new ArrayList();
				for (TreeNode n = view.Nodes.Count > 0 ? view.Nodes[0] : null; n != null && n.Bounds.Top < view.ClientSize.Height; n = n.NextVisibleNode)
					rows.Add(new global::DevExpress.XtraTreeList.ViewInfo.RowInfo(new Rectangle(view.Left + n.Bounds.Left, view.Top + n.Bounds.Top, n.Bounds.Width, n.Bounds.Height)) { Node = NodeOf(n) });
				return new global::DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo(rows);
			}
		}

		/// <summary>The node's position among the shown (expanded) nodes, -1 when hidden.</summary>
		public int GetVisibleIndexByNode(TreeListNode node)
		{
			int index = 0;
			for (TreeNode n = view.Nodes.Count > 0 ? view.Nodes[0] : null; n != null; n = n.NextVisibleNode, index++)
				if (n == node.TreeNode) return index;
			return -1;
		}

		public TreeListNode GetNodeByVisibleIndex(int index)
		{
			for (TreeNode n = view.Nodes.Count > 0 ? view.Nodes[0] : null; n != null; n = n.NextVisibleNode, index--)
				if (index == 0) return NodeOf(n);
			return null;
		}

		public int TopVisibleNodeIndex
		{
			get { return view.TopNode == null ? 0 : GetVisibleIndexByNode(NodeOf(view.TopNode)); }
			set { TreeListNode n = GetNodeByVisibleIndex(value); if (n != null) view.TopNode = n.TreeNode; }
		}

		public TreeListHitInfo CalcHitInfo(Point pt)
		{
			var info = new TreeListHitInfo { MousePoint = pt, HitInfoType = HitInfoType.Empty };
			TreeViewHitTestInfo ht = view.HitTest(pt);
			if (ht.Node != null)
			{
				info.Node = NodeOf(ht.Node);
				info.Column = MainColumn;
				switch (ht.Location)
				{
					case TreeViewHitTestLocations.PlusMinus: info.HitInfoType = HitInfoType.Button; break;
					case TreeViewHitTestLocations.Image: info.HitInfoType = HitInfoType.SelectImage; break;
					case TreeViewHitTestLocations.StateImage: info.HitInfoType = HitInfoType.StateImage; break;
					default: info.HitInfoType = HitInfoType.Cell; break;
				}
			}
			return info;
		}

		/// <summary>Lays out the nodes' strings once more (column values changed).</summary>
		public void RefreshCell(TreeListNode node, TreeListColumn column) { InvalidateNode(node); }

		internal void RaiseCalcHeight(TreeListNode node) { if (CalcNodeHeight != null) CalcNodeHeight(this, new CalcNodeHeightEventArgs(node, view.ItemHeight)); }

		public override ContextMenuStrip ContextMenuStrip { get { return view.ContextMenuStrip; } set { view.ContextMenuStrip = value; } }
		public override bool AllowDrop { get { return view.AllowDrop; } set { view.AllowDrop = value; } }
		public override bool Focused { get { return view.Focused; } }
		public new bool Focus() { return view.Focus(); }
		public override Font Font { get { return base.Font; } set { base.Font = value; view.Font = value; } }
	}

	/// <summary>The tool tip of the tree's items.</summary>
	public class TreeListColumnCollection : CollectionBase
	{
		readonly TreeList tree;
		internal TreeListColumnCollection(TreeList tree) { this.tree = tree; }
		public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
		public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
		public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
		public void Add(TreeListColumn column) { column.TreeList = tree; column.AbsoluteIndex = Count; List.Add(column); }
		public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) Add(c); }
		public int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
		public bool Contains(TreeListColumn column) { return List.Contains(column); }
		public void Remove(TreeListColumn column) { List.Remove(column); }
		public TreeListColumn ColumnByFieldName(string fieldName)
		{
			foreach (TreeListColumn c in List) if (c.FieldName == fieldName) return c;
			return null;
		}
		public TreeListColumn ColumnByName(string name)
		{
			foreach (TreeListColumn c in List) if (c.Name == name) return c;
			return null;
		}
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowFocus { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool ReadOnly { get; set; }
		public bool FixedWidth { get; set; }
		public bool ShowInCustomizationForm { get; set; } = true;
	}

	public class TreeListColumn : Component
	{
		public TreeList TreeList { get; internal set; }
		public int AbsoluteIndex { get; internal set; }
		public string Name { get; set; }
		public string FieldName { get; set; }
		public string Caption { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public bool Visible { get { return VisibleIndex >= 0; } set { if (!value) VisibleIndex = -1; else if (VisibleIndex < 0) VisibleIndex = 0; } }
		public int Width { get; set; } = 75;
		public int MinWidth { get; set; }
		public int VisibleWidth { get { return Width; } }
		public RepositoryItem ColumnEdit { get; set; }
		public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
		public FormatInfo Format { get; } = new FormatInfo();
		public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
		public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
		public Type ColumnType { get; set; }
		public int SortIndex { get; set; } = -1;
	}
}

namespace DevExpress.XtraTreeList.Data
{
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>A node: its column values, its children, and the TreeNode that shows it.</summary>
	public class TreeListNode
	{
		readonly TreeListNodes nodes;
		readonly TreeNode treeNode = new TreeNode();
		int stateImage = -1, selectImage = -1, image = -1;
		bool isChecked;

		internal TreeListNode(TreeList tree, int id)
		{
			TreeList = tree;
			Id = id;
			treeNode.Tag = this;
			nodes = new TreeListNodes(tree, this);
		}

		public TreeList TreeList { get; private set; }
		public int Id { get; private set; }
		public object Tag { get; set; }
		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListNode ParentNode { get { return Owner == null ? null : Owner.ParentNode; } }
		public TreeListNodes Owner { get; internal set; }
		public bool HasChildren { get { return nodes.Count > 0; } set { } }
		public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
		public TreeListNode RootNode { get { return ParentNode == null ? this : ParentNode.RootNode; } }
		internal TreeNode TreeNode { get { return treeNode; } }
		internal List<object> Values { get; } = new List<object>();

		public bool Expanded
		{
			get { return treeNode.IsExpanded; }
			set { if (value) treeNode.Expand(); else treeNode.Collapse(); }
		}

		public bool Visible { get; set; } = true;
		public bool Focused { get { return TreeList.FocusedNode == this; } }
		public bool Selected
		{
			get { return TreeList.Selection.Contains(this); }
			set { if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); }
		}

		public bool Checked { get { return isChecked; } set { isChecked = value; treeNode.Checked = value; } }
		public CheckState CheckState { get { return isChecked ? CheckState.Checked : CheckState.Unchecked; } set { Checked = value == CheckState.Checked; } }

		public int StateImageIndex
		{
			get { return stateImage; }
			set { stateImage = value; treeNode.StateImageIndex = value; }
		}

		public int ImageIndex
		{
			get { return image; }
			set { image = value; treeNode.ImageIndex = value; }
		}

		public int SelectImageIndex
		{
			get { return selectImage; }
			set { selectImage = value; treeNode.SelectedImageIndex = value; }
		}

		public TreeListNode FirstNode { get { return nodes.FirstNode; } }
		public TreeListNode LastNode { get { return nodes.LastNode; } }

		public TreeListNode NextNode
		{
			get { int i = Owner.IndexOf(this); return i + 1 < Owner.Count ? Owner[i + 1] : null; }
		}

		public TreeListNode PrevNode
		{
			get { int i = Owner.IndexOf(this); return i > 0 ? Owner[i - 1] : null; }
		}

		/// <summary>The next node in the whole tree (children first).</summary>
		public TreeListNode NextVisibleNode { get { return TreeList.NodeOf(treeNode.NextVisibleNode); } }
		public TreeListNode PrevVisibleNode { get { return TreeList.NodeOf(treeNode.PrevVisibleNode); } }

		public object this[object columnID]
		{
			get { return GetValue(columnID); }
			set { SetValue(columnID, value); }
		}

		int IndexOf(object columnID)
		{
			if (columnID is TreeListColumn) return ((TreeListColumn)columnID).AbsoluteIndex;
			if (columnID is int) return (int)columnID;
			if (columnID is string)
			{
				TreeListColumn c = TreeList.Columns.ColumnByFieldName((string)columnID) ?? TreeList.Columns.ColumnByName((string)columnID);
				return c == null ? -1 : c.AbsoluteIndex;
			}
			return -1;
		}

		public object GetValue(object columnID)
		{
			int i = IndexOf(columnID);
			return i >= 0 && i < Values.Count ? Values[i] : null;
		}

		public void SetValue(object columnID, object value)
		{
			int i = IndexOf(columnID);
			if (i < 0) return;
			while (Values.Count <= i) Values.Add(null);
			Values[i] = value;
			RefreshText();
		}

		public string GetDisplayText(object columnID)
		{
			int i = IndexOf(columnID);
			TreeListColumn column = i >= 0 && i < TreeList.Columns.Count ? TreeList.Columns[i] : null;
			return TreeList.DisplayText(this, column);
		}

		public void ExpandAll() { treeNode.ExpandAll(); }
		public void Expand() { treeNode.Expand(); }
		public void Collapse() { treeNode.Collapse(); }

		public bool HasAsParent(TreeListNode node)
		{
			for (TreeListNode p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true;
			return false;
		}

		internal void RefreshText()
		{
			string text = TreeList.DisplayText(this, TreeList.MainColumn);
			if (treeNode.Text != text) treeNode.Text = text;
		}
	}

	/// <summary>The children of a node (or the roots of the tree).</summary>
	public class TreeListNodes : IEnumerable
	{
		readonly TreeList tree;
		readonly List<TreeListNode> list = new List<TreeListNode>();

		internal TreeListNodes(TreeList tree, TreeListNode parent) { this.tree = tree; ParentNode = parent; }

		public TreeList TreeList { get { return tree; } }
		public TreeListNode ParentNode { get; private set; }
		public int Count { get { return list.Count; } }
		public TreeListNode this[int index] { get { return list[index]; } }
		public TreeListNode FirstNode { get { return list.Count > 0 ? list[0] : null; } }
		public TreeListNode LastNode { get { return list.Count > 0 ? list[list.Count - 1] : null; } }
		public int IndexOf(TreeListNode node) { return list.IndexOf(node); }
		public bool Contains(TreeListNode node) { return list.Contains(node); }
		public IEnumerator GetEnumerator() { return list.ToArray().GetEnumerator(); }

		TreeNodeCollection Shown { get { return ParentNode == null ? tree.TreeView.Nodes : ParentNode.TreeNode.Nodes; } }

		/// <summary>Adds a node; an object array gives its column values, other data its first value.</summary>
		public TreeListNode Add(object nodeData)
		{
			var node = new TreeListNode(tree, tree.NextId());
			if (nodeData is object[]) node.Values.AddRange((object[])nodeData);
			else if (nodeData != null) node.Values.Add(nodeData);
			Attach(node, -1);
			return node;
		}

		public TreeListNode Add(params object[] nodeData) { return Add((object)nodeData); }

		internal void Attach(TreeListNode node, int index)
		{
			node.Owner = this;
			if (index < 0 || index >= list.Count) { list.Add(node); Shown.Add(node.TreeNode); }
			else { list.Insert(index, node); Shown.Insert(index, node.TreeNode); }
			node.RefreshText();
		}

		internal void Detach(TreeListNode node)
		{
			list.Remove(node);
			node.TreeNode.Remove();
		}

		internal void Move(TreeListNode node, int index)
		{
			Detach(node);
			Attach(node, index);
		}

		public void Remove(TreeListNode node)
		{
			if (!list.Contains(node)) return;
			Detach(node);
			Forget(node);
		}

		void Forget(TreeListNode node)
		{
			foreach (TreeListNode child in node.Nodes) Forget(child);
			tree.Forget(node);
		}

		public void Clear()
		{
			foreach (TreeListNode n in list.ToArray()) Remove(n);
		}

		/// <summary>A list of nodes that stay where they are in the tree (the designer gathers several parents' children).</summary>
		public TreeListNodes(TreeList tree) : this(tree, null) { }

		public void Add(TreeListNode node) { list.Add(node); }
	}
}

namespace DevExpress.XtraTreeList.ViewInfo
{
	public class TreeListViewInfo
	{
		internal TreeListViewInfo(ArrayList rows) { RowsInfo = new TreeListRowsInfo(rows); }
		public TreeListRowsInfo RowsInfo { get; private set; }
		/// <summary>The shown row under a point of the tree (null between rows).</summary>
		public RowInfo GetRowInfoByPoint(Point pt)
		{
			foreach (RowInfo r in RowsInfo.Rows) if (r.DataBounds.Contains(pt)) return r;
			return null;
		}
	}

	public class TreeListRowsInfo
	{
		internal TreeListRowsInfo(ArrayList rows) { Rows = rows; }
		public ArrayList Rows { get; private set; }
		/// <summary>The node's shown row (null when it is not shown).</summary>
		public RowInfo this[DevExpress.XtraTreeList.Nodes.TreeListNode node]
		{
			get { foreach (RowInfo r in Rows) if (r.Node == node) return r; return null; }
		}
	}

	public class RowInfo
	{
		internal RowInfo(Rectangle dataBounds) { DataBounds = dataBounds; }
		public Rectangle DataBounds { get; private set; }
		public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; internal set; }
	}
}

namespace DevExpress.XtraTreeList.ViewInfo
{
	/// <summary>The tree cell a tip belongs to (the tip's object: the same cell keeps its tip shown).</summary>
	public class TreeListCellToolTipInfo
	{
		public TreeListCellToolTipInfo(DevExpress.XtraTreeList.Nodes.TreeListNode node, DevExpress.XtraTreeList.Columns.TreeListColumn column, object data)
		{
			Node = node;
			Column = column;
			Data = data;
		}

		public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; private set; }
		public DevExpress.XtraTreeList.Columns.TreeListColumn Column { get; private set; }
		public object Data { get; private set; }

		public override bool Equals(object obj)
		{
			var other = obj as TreeListCellToolTipInfo;
			return other != null && other.Node == Node && other.Column == Column;
		}

		public override int GetHashCode()
		{
			return (Node == null ? 0 : Node.GetHashCode()) ^ (Column == null ? 0 : Column.GetHashCode());
		}
	}
}
