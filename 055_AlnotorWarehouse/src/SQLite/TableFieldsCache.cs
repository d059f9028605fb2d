/*
 * Pairs a settable SQLiteFieldDict with a settable MultiColumnSearchIndexList string.
 */
namespace Alnotor.Warehouse.SQLite {
    public class TableFieldsCache
    {
        public string MultiColumnSearchIndexList { get; set; }

        public SQLiteFieldDict Fields { get; set; }
    }
}
