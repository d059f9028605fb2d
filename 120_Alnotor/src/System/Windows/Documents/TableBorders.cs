using System;
namespace System.Windows.Documents
{

    /// <summary>
    /// Borders added to the table
    /// </summary>
    [Flags]
    public enum TableBorders
    {
        /// <summary>
        /// No border
        /// </summary>
        None = 0x0000,

        /// <summary>
        /// Add a border on the left
        /// </summary>
        Left = 0x0001,

        /// <summary>
        /// Add a border on the right
        /// </summary>
        Right = 0x0002,

        /// <summary>
        /// Add a border at the top
        /// </summary>
        Top = 0x0004,

        /// <summary>
        /// Add a border at the bottom
        /// </summary>
        Bottom = 0x0008,

        /// <summary>
        /// Add a border on the edge
        /// </summary>
        Outer = Left | Top | Right | Bottom,

        /// <summary>
        /// Add internal boundary
        /// </summary>
        Inner = 0x0010,

        /// <summary>
        /// Add borders around the new table and inside it
        /// </summary>
        All = Outer | Inner
    }
}
