/*
 * Horizontal alignment choices for spreadsheet cell content.
 */
namespace Microsoft.XMLSpreadsheet {
    public enum HorizontalAlignment {
        Left,
        Center,
        Right,            
        Justify,
        CenterAcrossSelection
    }
}
