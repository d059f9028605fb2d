/*
 * A popup editor that shows a tree of nodes and takes the clicked node as its value.
 * CreatePopupForm fills a sizeable popup with a new TreeView holding clones of the source tree's
 * top-level nodes and wires its mouse and expand events. Pressing on a node remembers it;
 * releasing closes the popup and accepts that node. Expanding a node in between cancels the
 * pending pick, so opening a branch does not select it.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraEditors.Popup;


namespace Alnotor.Warehouse.Design
{
    internal class TreeViewComboBox : PopupBaseEdit
    {
        private TreeView treeView;
        public TreeViewComboBox(TreeView treeView)
        {
            this.treeView = treeView;
        }
        
        bool selectionEnabled;
        TreeNode focusedNode;
            
        public override void ShowPopup()
        {
            base.ShowPopup();
 
            // Matches the popup width to the editor's bounds once the base has shown it.
            PopupForm.Width = this.ViewInfo.Bounds.Width;
        }


        protected override PopupBaseForm CreatePopupForm()
        {
            PopupBaseSizeableForm result = new PopupBaseSizeableForm(this);
            TreeView view = new TreeView();
 
            view.MouseDown += new MouseEventHandler(view_MouseDown);
            view.MouseUp += new MouseEventHandler(view_MouseUp);
            view.BeforeExpand += new TreeViewCancelEventHandler(view_BeforeExpand);
 
            // Nodes are cloned because a TreeNode can belong to only one TreeView; Clone copies
            // each node's subtree.
            foreach (TreeNode node in treeView.Nodes)
            {
                TreeNode cloned = node.Clone() as TreeNode;
                view.Nodes.Add(cloned);
            }
 
            view.Dock = DockStyle.Fill;
            result.Controls.Add(view);
 
            return result;
        }
 
        private void view_MouseDown(object sender, MouseEventArgs e)
        {
            TreeView view = sender as TreeView;
            TreeNode node = view.GetNodeAt(e.X, e.Y);
 
            if (node != null)
            {
                focusedNode = node;
                selectionEnabled = true;
            }
        }
 
        private void view_MouseUp(object sender, MouseEventArgs e)
        {
            if (focusedNode != null && selectionEnabled)
            {
                // Cleared first so a later mouse-up without a new press on a node does nothing.
                selectionEnabled = false;
                ClosePopup();
                // The accepted value is the TreeNode object itself, not its Text or Tag.
                AcceptPopupValue(focusedNode);
                focusedNode = null;
            }
        }
 
        private void view_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            selectionEnabled = false;
        }
    }
}
