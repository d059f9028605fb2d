/*
 * Kind of data a spreadsheet cell holds: text or number.
 */
namespace Microsoft.XMLSpreadsheet {
    public enum CellDataType {
        String,
        Number
    }
}
