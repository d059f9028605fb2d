/*
 * Vertical alignment choices for spreadsheet cell content.
 */
namespace Microsoft.XMLSpreadsheet {
    public enum VerticalAlignment {
        Top,
        Center,
        Bottom            
    }
}
