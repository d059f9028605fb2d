/*
 * A sort direction enum hidden from COM; ASC is 0 and DESC is 1.
 */
namespace Alnotor.Warehouse.SQLite
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum SQLiteOrderDirection { ASC, DESC }
}
