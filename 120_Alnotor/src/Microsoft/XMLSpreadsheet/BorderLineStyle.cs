/*
 * Border line style for spreadsheet cells; Continuous is its only value.
 */
namespace Microsoft.XMLSpreadsheet {
    public enum BorderLineStyle {
        Continuous   
    }
}
