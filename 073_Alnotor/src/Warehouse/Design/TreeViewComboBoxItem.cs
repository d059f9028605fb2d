/*
 * A combo box repository item that holds a TreeView callers fill through Nodes. CreateEditor hands
 * that same TreeView to each TreeViewComboBox it creates, and that editor clones the nodes into
 * its popup. Contains and ContainsNodeText search the whole tree depth-first, stopping at the
 * first match.
 */
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.Data;

namespace Alnotor.Warehouse.Design
{
    internal class TreeViewComboBoxItem : RepositoryItemComboBox
    {
        System.Windows.Forms.TreeView treeView = new TreeView();

        public TreeViewComboBoxItem()
            : base()
        {
            treeView = new TreeView();
        }

        public TreeNodeCollection Nodes
        {
            get
            {
                return treeView.Nodes;
            }
        }
               
        public bool Contains(Object item)
        {
            return this.Contains(Nodes, item);
        }

        private bool Contains(TreeNodeCollection nodes, Object item)
        {
            foreach(TreeNode node in nodes)
            {
                // Tags are compared with object ==, meaning by reference, so a separately boxed
                // equal value does not match.
                if (node.Tag == item)
                    return true;
                if (this.Contains(node.Nodes, item))
                    return true;
            }
            return false;
        }

        public bool ContainsNodeText(String nodeText)
        {
            return this.ContainsNodeText(Nodes, nodeText);
        }

        private bool ContainsNodeText(TreeNodeCollection nodes, String nodeText)
        {
            foreach (TreeNode node in nodes)
            {
                // String == is an ordinal, case-sensitive comparison.
                if (node.Text == nodeText)
                    return true;
                if (this.ContainsNodeText(node.Nodes, nodeText))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Each editor created shares this item's TreeView rather than a copy.
        /// </summary>
        public override DevExpress.XtraEditors.BaseEdit CreateEditor()
        {
            return new TreeViewComboBox(treeView);
        }
    }
}
