/*
 * Supplies the in-place editor for an environment tree node: a name editor, a memo editor for
 * action text, or none. The target manager is the Manager field when set, otherwise the focused
 * node's Tag. For action memos it finds the enclosing document type or operation, builds string
 * templates from it and starts intellisense in the memo.
 */
using System;
using System.Linq;
using DevExpress.XtraTreeList;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Alnotor.Warehouse;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Logic;

namespace Alnotor.Warehouse.Design
{
	internal class EnvironmentTreeEditorHelper : TreeListContainerHelper
	{
		private RepositoryItemMyMemoEdit actionContentEdit = new RepositoryItemMyMemoEdit();
		private TreeList treeList;
		//<summary> for propertyGrid. The rest will be got from FocusedNode</summary>
		public ObjectManager Manager;

		public EnvironmentTreeEditorHelper(TreeList treeList)
			: base(treeList)
		{
			this.actionContentEdit.WordWrap = true;
			this.treeList = treeList;
			this.actionContentEdit.AcceptsReturn = false;
			this.actionContentEdit.AutoHeight = false;

			this.actionContentEdit.ScrollBars = System.Windows.Forms.ScrollBars.None;
		}

		/// <summary>
		/// Climbs toward the root, asking the host for each node's manager, and returns the first
		/// document type or operation found. An action main manager with a parentNode sends the
		/// climb to that node instead of the tree parent. Returns null past the root.
		/// </summary>
		public static IActivity GetDocumentType(TreeListNode node, EnvironmentHost environmentHost)
		{
			while (node != null)
			{
				IObjectManager m = environmentHost.GetManager(node);
				if (m is DocumentTypeManager)
					return (m as DocumentTypeManager).DocumentType;

				if (m is OperationManager)
					return (m as OperationManager).Operation;

				if (m is ActionMainManager)
				{
					var mm = m as ActionMainManager;
					if (mm.parentNode != null)
					{
						node = mm.parentNode;
						continue;
					}
				}
				node = node.ParentNode;
			}
			return null;
		}

		public override BaseEdit UpdateEditor(RepositoryItem ritem, UpdateEditorInfoArgs args)
		{
			EnvironmentTree _tree = Owner as EnvironmentTree;
			ObjectManager _o = Owner.FocusedNode.Tag as ObjectManager;
			if (this.Manager != null) _o = this.Manager;

			if (_o == null) return null;

			// Trees built for comparing configurations get no editor.
			if (_tree.forCompareConfig)
				return null;

			//<=======  Editing Actions here
			BaseEdit editor = null;
			if (_tree.EditingNameInIndicator)
			{
				editor = base.UpdateEditor(ritem, args);
				// The name editor moves into the indicator column, 3 pixels in and 2 up, and
				// narrows to fit it.
				editor.Left = Owner.ViewInfo.ViewRects.IndicatorBounds.Left + 3;
				editor.Top = editor.Top - 2;
				editor.Width = Owner.IndicatorWidth - 2;
				editor.SelectAll();
			}
			else
			{
				ActionManager actionManager = _o as ActionManager;
				//<======= Usual manager
				if (actionManager == null)
				{
					if (!_o.NameEditable) return null;
					editor = base.UpdateEditor(ritem, args);
					editor.SelectAll();
				}
				//<======= Action editing here
				else
				{
					// No editor is given to the step the connected debugger is on while it has an
					// RTF selector.
					if (Debugger.Instance.Connected && actionManager.Action == Debugger.Instance.CurrentAction && Debugger.Instance.RtfSelector != null) return null;
					editor = base.UpdateEditor(actionContentEdit, args);

					if (!actionManager.ValueEditableAsText) return null;
					MyMemo myMemo_ = editor as MyMemo;
					// Each indent level shifts the editor 16 pixels right and narrows it equally;
					// FullIndent 2 gives 32 pixels.
					editor.Left = editor.Left + (actionManager.Action.FullIndent * 16);
					editor.Width = editor.Width - (actionManager.Action.FullIndent * 16);
					if (myMemo_ != null && !myMemo_.isResizeNode)
					{
						myMemo_.SetTree(_tree.FocusedNode, _tree, actionManager.GetEditableText());
					}

					editor.DeselectAll();
				}
				MyMemo aMemo = editor as MyMemo;
				if (aMemo != null)
				{
					EnvironmentHost eh = ((EnvironmentTree)Owner).EnvironmentHost as EnvironmentHost;
					// Managers are resolved through the main form's host, not the tree's own.
					eh = eh.MainForm.EnvironmentHost;
					IActivity doc = GetDocumentType(actionManager.ObjectNode, eh);
					if (doc == null) return editor;
					var stl = StringTemplatesLoader.CreateStringTemplatesLoaderAndBuild(eh, doc, null, "", null);
					stl.Action = actionManager?.Action;
					bool isDebugStep = Debugger.Instance.Connected && actionManager.Action == Debugger.Instance.CurrentAction;
					aMemo.InitIntellisense(doc.Name, stl, Owner, isDebugStep);
				}
			}
			return editor;
		}
	}
}
