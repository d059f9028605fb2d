/*
 * Builds a tree of ChangeNodeInfo entries, each wrapping a DevExpress TreeListNode with an IsRight
 * flag, and walks it in depth-first pre-order. Each node links to its parent, its first and last
 * child, and its previous and next sibling, so children form a doubly linked list that Add,
 * SetToFirst and Insert keep consistent. Next and Prior step through the whole tree in the same
 * order the TreeListNode extension methods use.
 */
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    public class NodeFormConfComparer
    {
        public NodeFormConfComparer(NodeFormConfComparer parent, ChangeNodeInfo cn)
        {
            Parent = parent;
            ChangedNode = cn;
        }

        /// <summary>
        /// Set only by the constructor: Add and SetToFirst pass this so the new node is a child,
        /// Insert passes this node's Parent so it becomes a sibling. Null marks a root, where
        /// upward walks stop.
        /// </summary>
        private NodeFormConfComparer Parent;

        /// <summary>
        /// Первый вложенный узел
        /// </summary>
        public NodeFormConfComparer First { get; set; }

        /// <summary>
        ///Последний вложенный узел
        /// </summary>
        public NodeFormConfComparer Last { get; set; }

        /// <summary>
        /// Следующий узел
        /// </summary>
        public NodeFormConfComparer NextNode { get; set; }

        /// <summary>
        /// Предыдущий узел
        /// </summary>
        public NodeFormConfComparer PriorNode { get; set; }

        /// <summary>
        /// Текущий узел
        /// </summary>
        public ChangeNodeInfo ChangedNode { get; set; }

        /// <summary>
        /// Метод возврата следующего узла
        /// </summary>
        public NodeFormConfComparer Next()
        {
            // A node's first child comes before its siblings. Example: root R with children A
            // (children A1, A2) and B gives A, A1, A2, B; A2.Next() finds no child or sibling and
            // climbs to A, whose next sibling B is returned.
            if (First != null)
            {
                return First;
            }

            // Null comes back once the last node of the whole tree is passed.
            if (NextNode == null && Parent != null)
            {
                return Parent.NextFromChild();
            }
            else
            {
                return NextNode;
            }
        }

        // Метод возврата предыдущего узла
        public NodeFormConfComparer Prior()
        {
            // Reverse of Next: in the R example, B.Prior() goes to A's deepest last descendant A2,
            // and A1.Prior() returns its parent A.
            if (PriorNode != null)
                return PriorNode.GetLastNode();
            else
                return Parent;
        }

        /// <summary>
        /// Возврат следующего узла у дочернего узла
        /// </summary>
        public NodeFormConfComparer NextFromChild()
        {
            // Climbs ancestors until one has a next sibling; reaching the root yields null.
            if (NextNode == null && Parent != null)
                return Parent.NextFromChild();
            else
                return NextNode;
        }

        /// <summary>
        /// Добавить вложенный узел. Узел помещается в конец списка.
        /// </summary>
        /// <param name="node">Объект узла дерева TreeListNode</param>
        /// <returns>Объект вложенного узла TreeListNode</returns>
        public NodeFormConfComparer Add(TreeListNode node, bool isRight)
        {
            ChangeNodeInfo cn = new ChangeNodeInfo(node, isRight);
            NodeFormConfComparer newNode = new NodeFormConfComparer(this, cn);

            // Last is null only when there are no children, so the new node becomes both first and
            // last.
            if (Last == null)
            {
                First = newNode;
                Last = newNode;
            }
            else
            {
                Last.NextNode = newNode;
                newNode.PriorNode = Last;
                Last = newNode;
            }

            return newNode;
        }

        /// <summary>
        /// Помещает вложенный узел в первую позицию
        /// </summary>
        public NodeFormConfComparer SetToFirst(TreeListNode node, bool isRight)
        {
            ChangeNodeInfo cn = new ChangeNodeInfo(node, isRight);
            NodeFormConfComparer newNode = new NodeFormConfComparer(this, cn);

            if (First == null)
            {
                First = newNode;
                Last = newNode;
            }
            else
            {
                First.PriorNode = newNode;
                newNode.NextNode = First;
                First = newNode;
            }

            return newNode;
        }

        public NodeFormConfComparer Insert(TreeListNode node, bool isRight, bool toNext)
        {
            ChangeNodeInfo cn = new ChangeNodeInfo(node, isRight);
            // The new node shares this node's Parent and is linked in as a sibling right after
            // (toNext) or before this node.
            NodeFormConfComparer newNode = new NodeFormConfComparer(Parent, cn);

            if (toNext)
            {
                if (NextNode == null)
                {
                    // Inserting after the last child also moves the parent's Last pointer; the
                    // branch below does the same for First.
                    Parent.Last = newNode;
                    NextNode = newNode;
                    newNode.PriorNode = this;
                }
                else
                {
                    NodeFormConfComparer nc = NextNode;
                    NextNode = newNode;
                    newNode.PriorNode = this;
                    newNode.NextNode = nc;
                    nc.PriorNode = newNode;
                }
            }
            else
            {
                if (PriorNode == null)
                {
                    Parent.First = newNode;
                    PriorNode = newNode;
                    newNode.NextNode = this;
                }
                else
                {
                    NodeFormConfComparer nc = PriorNode;
                    PriorNode = newNode;
                    newNode.NextNode = this;
                    newNode.PriorNode = nc;
                    nc.NextNode = newNode;
                }
            }

            return newNode;
        }

        /// <summary>
        /// Добавить вложенный узел. Узел помещается в конец списка.
        /// </summary>
        /// <param name="node">Объект узла дерева TreeListNode</param>
        /// <returns>Объект вложенного узла TreeListNode</returns>
        public NodeFormConfComparer Add(TreeListNode node)
        {
            return Add(node, false);
        }

        /// <summary>
        /// Follows Last pointers down to the deepest last descendant, or returns this node when it
        /// has no children.
        /// </summary>
        private NodeFormConfComparer GetLastNode()
        {
            if (Last != null)
                return Last.GetLastNode();
            else
                return this;
        }
    }

    public class ChangeNodeInfo
    {
        /// <summary>
        /// IsRight is stored as given; the one-argument constructor and the single-argument Add
        /// default it to false.
        /// </summary>
        public ChangeNodeInfo(TreeListNode node, bool isRight)
        {
            Node = node;
            IsRight = isRight;
        }
        public ChangeNodeInfo(TreeListNode node)
            : this(node, false)
        { }

        /// <summary>
        /// Узел TreeList
        /// </summary>
        public TreeListNode Node { get; set; }

        /// <summary>
        /// Правый узел
        /// </summary>
        public bool IsRight { get; set; }


    }
}
