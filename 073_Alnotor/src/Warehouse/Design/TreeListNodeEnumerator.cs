/*
 * Extension methods on DevExpress TreeListNode that step through a tree in depth-first pre-order
 * using the node's own FirstNode, NextNode, PrevNode, LastNode and ParentNode links; Next returns
 * null after the last node and Prior returns null before the first root.
 */
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    public static class TreeListNodeEnumerator
    {
        public static TreeListNode Next(this TreeListNode node)
        {
            if (node.FirstNode != null) return node.FirstNode;
            if (node.NextNode == null && node.ParentNode != null) return NextFromChild(node.ParentNode);
            else return node.NextNode;
        }

        public static TreeListNode NextFromChild(this TreeListNode node)
        {
            if (node.NextNode == null && node.ParentNode != null) return NextFromChild(node.ParentNode);
            else return node.NextNode;
        }

        public static TreeListNode GetLastNode(this TreeListNode node)
        {
            if (node.LastNode != null) return GetLastNode(node.LastNode);
            else return node;
        }

        public static TreeListNode Prior(this TreeListNode node)
        {
            if (node.PrevNode != null) return GetLastNode(node.PrevNode);
            else return node.ParentNode;
        }
    }
}
