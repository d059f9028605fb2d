/*
 * Pairs an integer with display text for combo boxes: ToString returns the text, so the list shows
 * it, while the code reads Value from the selected item.
 */
using MelleVia.Printing.EncodingSchemes;

namespace MelleVia.Printing.Management
{
    public class IntComboNode
    {
        private int _value;
        private string _description;

        public IntComboNode(int value, string description)
        {
            _value = value;
            _description = description;
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public override string ToString()
        {
            return _description;
        }
    }
}
