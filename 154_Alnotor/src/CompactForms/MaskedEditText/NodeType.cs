/*
 * Pairs the regex a mask character accepts, null for literals, with the KeyboardType it implies.
 */
namespace Alnotor.CompactForms.MaskedEditText {
    internal sealed class NodeType {
        internal string RegEx { get; private set; }
        internal KeyboardType Type { get; private set; }
        internal NodeType(string regEx, KeyboardType type) {
            RegEx = regEx;
            Type = type;
        }
    }
}
