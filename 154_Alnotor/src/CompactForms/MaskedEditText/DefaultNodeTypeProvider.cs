/*
 * Maps mask characters to node types: '#' and '0' accept one digit on the numeric keyboard, '_'
 * accepts one letter or digit, and every other character gets no pattern and no keyboard.
 */
namespace Alnotor.CompactForms.MaskedEditText
{
    public class DefaultNodeTypeProvider : INodeTypeProvider
    {
        public NodeType GetCharInfo(char @char)
        {
            switch (@char)
            {
                case '#':
                case '0':
                    return new NodeType(@"\d", KeyboardType.Numeric, true);

                case '_':
                    return new NodeType(@"[\p{L}\d]", KeyboardType.Alphanumeric, true);

                default:
                    return new NodeType(null, KeyboardType.None, true);
            }
        }
    }
}
