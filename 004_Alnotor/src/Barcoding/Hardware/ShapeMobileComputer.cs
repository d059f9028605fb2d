using Alnotor.Compact.Common;

namespace Alnotor.Barcoding.Hardware
{
    /// <summary>
    /// Describes basic mobile computer information.
    /// Default empty struct corresponds to a terminal without extra keyboard or arrows.
    /// </summary>
    public struct ShapeMobileComputer
    {
        /// <summary>
        /// Whether this device features arrow buttons.
        /// </summary>
        public bool HasArrows;
        /// <summary>
        /// Whether this device has a physical keyboard.
        /// </summary>
        public bool HasKeyboard;
        /// <summary>
        /// Whether this physical keyboard is a numeric one.
        /// </summary>
        public bool HasNumericKeyboard;

        /// <summary>
        /// Sets all three flags explicitly, as a C# struct constructor must assign every field.
        /// HasNumericKeyboard is stored as given, even when hasKeyboard is false; nothing here ties
        /// the two together.
        /// </summary>
        public ShapeMobileComputer(bool hasArrows, bool hasKeyboard, bool hasNumericKeyboard)
        {
            HasArrows = hasArrows;
            HasKeyboard = hasKeyboard;
            HasNumericKeyboard = hasNumericKeyboard;
        }
    }
}
