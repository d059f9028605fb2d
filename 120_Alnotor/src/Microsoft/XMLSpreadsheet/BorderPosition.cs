/*
 * Identifies which side of a spreadsheet cell a border applies to.
 */
namespace Microsoft.XMLSpreadsheet {
    public enum BorderPosition {
        Left,
        Right,
        Top,
        Bottom
    }
}
