using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Pairs a tree-list node with its content-type node, fixed when the pair is constructed.
    /// </summary>
    class ContentTypeForNode
    {
        public ContentTypeForNode(TreeListNode node, TreeListNode contentTypeNode)
        {
            Node = node;
            ContentTypeNode = contentTypeNode;
        }

        public TreeListNode Node { get; }
        public TreeListNode ContentTypeNode { get; }
    }
}
