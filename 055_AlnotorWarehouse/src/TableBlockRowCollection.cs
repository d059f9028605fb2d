/*
 * Holds the rows of a table block in a ThreadSafeCollection, adding no behaviour.
 */
namespace Alnotor.Warehouse
{
    using Alnotor.Collections;

    public class TableBlockRowCollection : ThreadSafeCollection<TableBlockRow>
    {
        #region Constructors

        public TableBlockRowCollection()
        {
        }

        #endregion
    }
}
