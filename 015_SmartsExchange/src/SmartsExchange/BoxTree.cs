using System.Collections.Generic;

namespace SmartsExchange
{
    /// <summary>
    /// A box in the box hierarchy: its own content and its child boxes by number. Adding a child
    /// with a number already present replaces it.
    /// </summary>
    public class BoxTree
    {
        public string BoxNumber;
        public string ParentBoxNumber;
        public BoxContent Content;
        public Dictionary<string, BoxTree> Childs;

        public BoxTree(string BoxNumber, string ParentBoxNumber)
        {
            this.BoxNumber = BoxNumber;
            this.ParentBoxNumber = ParentBoxNumber;
        }

        public void Add(BoxTree child)
        {
            if (Childs == null)
                Childs = new Dictionary<string, BoxTree>();
            Childs[child.BoxNumber] = child;
        }
    }
}
