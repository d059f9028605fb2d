/*
 * Declares a public type with a parameterless constructor and no fields or properties.
 */
namespace Alnotor.Warehouse.SQLite {
    public class SQLiteFileInfo {
        public SQLiteFileInfo() {
        }
    }
}
