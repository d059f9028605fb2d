/*
 * Value type recording which input hardware a device has: arrow keys, a full keyboard, a numeric
 * keyboard. All fields are public and mutable.
 */
namespace Alnotor.Barcoding.Hardware
{
    public struct KeyboardModel
    {
        public bool HasArrows;
        public bool HasKeyboard;
        public bool HasNumericKeyboard;

        public KeyboardModel(bool hasArrows, bool hasKeyboard, bool hasNumericKeyboard)
        {
            HasArrows = hasArrows;
            HasKeyboard = hasKeyboard;
            HasNumericKeyboard = hasNumericKeyboard;
        }
    }
}
