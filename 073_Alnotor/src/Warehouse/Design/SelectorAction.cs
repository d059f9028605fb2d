/*
 * Moves the designer's tree selection to the node of an action found by its id. SelectAction looks
 * up the action's manager through the Debugger, then either opens the action's algorithm in a tab,
 * switching the debugger to that tab's host, or selects the node in the main tree. Node selection
 * clears the old selection with change notifications suppressed, then adds the new node, all
 * inside a BeginInit/EndInit pair.
 */
using System;
using System.Windows.Forms;
using Alnotor.Warehouse.Design;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using MultiLang;
namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// СПИСОК ДЕЙСТВИЙ (new)
    /// </summary>
    internal class SelectorAction
    {
        EnvironmentHost EnvironmentHost;
        Debugger debugger;
        /// <summary>
        /// Walks up from the node's parent, not the node itself, and returns the first ancestor
        /// whose Tag is an ActionMainManager, or null.
        /// </summary>
        private ActionMainManager FindActionMainManager(TreeListNode node)
        {
            for (TreeListNode n = node?.ParentNode; n != null; n = n.ParentNode)
            {
                var amm = n.Tag as ActionMainManager;
                if (amm != null)
                {
                    return amm;
                }
            }

            return null;
        }
        /// <summary> / "СПИСОК ДЕЙСТВИЙ (new)" 
        /// </summary>
        EnvironmentHost _host;

        /// <summary>
        /// Opens the main manager's object node as a tab, finds that tab's algorithm node, and uses
        /// the host stored in its ActionMainManager to find the view node for om.
        /// </summary>
        public void SelectNode(IObjectManager om, ActionMainManager amm)
        {
            debugger.Host.MainForm.environmentControl1.CreateEnvironmentControl(
     _host.MainForm.environmentControl1, amm, amm.ObjectNode);

            var tabAlgorithmNode = EnvironmentControl.FindTabAlgorithmNode(amm.ObjectNode, amm);
            var dth = (tabAlgorithmNode.Tag as ActionMainManager).Host;
            var node = dth.GetView(om);
            // Must come before SelectNode1, which reads debugger.Host.TreeList; the order makes
            // the selection land in the tab's tree and not the old one.
            debugger.Host = dth.EnvironmentHost;
            if (debugger.eventCaller != null)
            {
                // A pending event call is marked cancelled before the selection moves.
                debugger.eventCaller.IsCanceled = true;
            }
            SelectNode1(node);
            dth.TreeList.ToolTipController = debugger.debuggerToolTipController;
            dth.EnvironmentHost.RefreshSelectedManagers();
        }

        /// <summary>
        /// Unlike the private overload, this one neither checks for a null node nor scrolls the
        /// node into view, and exceptions thrown while selecting are discarded.
        /// </summary>
        public void SelectNode1(TreeListNode node)
        {
            EnvironmentTree treeList = debugger.Host.TreeList;
            try
            {
                treeList.BeginInit();
                treeList.SetFocusedNode(node);
                // The clear runs with selection-changed notifications suppressed, so only the
                // later Selection.Add raises a change for the new node.
                treeList.SuppressSelectionChanged();
                treeList.Selection.Clear();
                treeList.ResumeSelectionChanged();
                treeList.Selection.Add(node);
                treeList.Invalidate();
            }
            catch
            {
            }
            finally
            {
                // EndInit runs even after an exception, so every BeginInit is matched.
                treeList.EndInit();
            }
        }

        /// <summary>
        /// Does nothing for a null node; otherwise selects it, scrolls it into view and repaints
        /// the tree.
        /// </summary>
        private void SelectNode(TreeListNode node, EnvironmentTree treeList)
        {
            if (node == null)
            {
                return;
            }

            try
            {
                treeList.BeginInit();
                treeList.SetFocusedNode(node);
                treeList.SuppressSelectionChanged();
                treeList.Selection.Clear();
                treeList.ResumeSelectionChanged();
                treeList.Selection.Add(node);
                treeList.MakeNodeVisible(node);
                treeList.InvalidateNode(node);
                treeList.InvalidateNodes();
            }
            catch
            {
            }
            finally
            {
                treeList.EndInit();
            }
        }

        public SelectorAction(Debugger debugger)
        {
            this.debugger = debugger;
            _host = debugger.Host;
        }

        /// <summary>
        /// Depth-first search: each action is compared before its group children are searched, so
        /// the first match in collection order wins.
        /// </summary>
        private Action FindActionById(ActionCollection collection, string strActionId)
        {
            foreach (Action action in collection)
            {
                if (action.Id == strActionId)
                {
                    return action;
                }

                GroupAction groupAction = action as GroupAction;
                if (groupAction != null)
                {
                    Action res = FindActionById(groupAction.Actions, strActionId);
                    if (res != null)
                    {
                        return res;
                    }
                }
            }
            return null;
        }

        private TreeListNode GetNode(ActionMainManager amm, string actionId)
        {
            Action action = FindActionById(amm.Actions, actionId);
            if (action != null)
            {
                return amm.Host.GetView(action);
            }

            return null;
        }
        /// <summary>
        /// "СПИСОК ДЕЙСТВИЙ (new)"
        /// </summary>
        /// <param name="actMngr"></param>
        private void OpenActionInTab(ActionManager actMngr)
        {
            EnvironmentHost Host = _host.MainForm.environmentControl1.EnvironmentHost;
            // Without a main manager the action cannot be opened in a tab; the manager's type and
            // its parent node's Tag type are logged instead.
            ActionMainManager amm = debugger.GetMainManager(actMngr);
            if (amm == null)
            {
                string actMngrTypeName = actMngr.GetType().Name;
                string actMngrParentTypeName = actMngr.ObjectNode?.ParentNode?.Tag?.GetType().Name;
                Alnotor.Log.Write(string.Format(MultiLang.TR.Translate("BLIW2g-1795", "not processed type {0} parent {1}"), actMngrTypeName, actMngrParentTypeName));
                return;
            }
            SelectNode(actMngr, amm);
        }
        /// <summary>
        /// "СПИСОК ДЕЙСТВИЙ (new)"
        /// </summary>
        /// <param name="actionId"></param>
        internal void SelectAction(string actionId)
        {
            ActionManager actMngr = debugger.GetActionManager(actionId);
            if (actMngr == null)
            {
                Alnotor.Log.Write("Cannot find action by Id:" + actionId);
                return;
            }

            // The OpenAlgorithmInTab flag on the main environment control chooses tab-based
            // selection over selecting in the main tree.
            if (_host.MainForm.environmentControl1.OpenAlgorithmInTab)
            {
                OpenActionInTab(actMngr);
                return;
            }
            SelectNode(actMngr.ObjectNode, _host.TreeList);
        }

        internal void SelectAction(Action action)
        {

            SelectAction(action.Id);
        }

        public static void SelectAction(Debugger debugger, string actionId)
        {
            SelectorAction selector = new SelectorAction(debugger);
            selector.SelectAction(actionId);
        }

        /// <summary>
        /// Unlike the instance overload taking an Action, this one ignores a null action instead of
        /// reading its Id.
        /// </summary>
        public static void SelectAction(Debugger debugger, Action action)//"СПИСОК ДЕЙСТВИЙ (new)"
        {
            if (action == null)
            {
                return;
            }
            SelectorAction selector = new SelectorAction(debugger);
            selector.SelectAction(action);
        }
    }
}
