/*
 * Maps mask characters to numeric node types: '0' and '#' both accept one digit and differ only in
 * the final flag, ',' and '.' accept either separator, and any other character gets no pattern and
 * no keyboard.
 */
namespace Alnotor.CompactForms.MaskedEditText
{
    public class NumericNodeTypeProvider : INodeTypeProvider
    {
        public NodeType GetCharInfo(char @char)
        {
            switch (@char)
            {
                case '0':
                    return new NodeType(@"\d", KeyboardType.Numeric, true);

                case '#':
                    return new NodeType(@"\d", KeyboardType.Numeric, false);

                case ',':
                case '.':
                    return new NodeType(@"[.,]", KeyboardType.Numeric, true);

                default:
                    return new NodeType(null, KeyboardType.None, true);
            }
        }
    }
}
