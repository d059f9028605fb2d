/*
 * Contract for turning one mask character into the node type that describes it.
 */
namespace Alnotor.CompactForms.MaskedEditText
{
    public interface INodeTypeProvider
    {
        NodeType GetCharInfo(char @char);
    }
}
