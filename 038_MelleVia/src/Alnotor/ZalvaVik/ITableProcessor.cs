/*
 * Table-level hooks. OnPostTable and OnPostTableRow take their collection or row by ref, so an
 * implementation can replace the caller's object.
 */
namespace Alnotor.ZalvaVik
{
    using Alnotor.Warehouse;

    public interface ITableProcessor
    {
        RowCollection OnPreTable(DocumentTableInfo tableInfo);
        void OnPostTable(DocumentTableInfo tableInfo, ref RowCollection rows);
        Alnotor.Warehouse.Row OnPreTableRow(DocumentTableInfo tableInfo);
        bool OnPostTableRow(DocumentTableInfo tableInfo, ref Alnotor.Warehouse.Row row);
    }
}
