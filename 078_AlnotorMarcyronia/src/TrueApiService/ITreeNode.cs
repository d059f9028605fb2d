using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// A product node of a document's package tree: TreeBuilder links nodes by Parent and CurrentCode.
    /// </summary>
    public interface ITreeNode
    {
        string Parent { get; set; }
        string CurrentCode { get; }
        List<ITreeNode> Children { get; set; }
    }
}
