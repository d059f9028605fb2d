using System.Collections.ObjectModel;

namespace Alnotor.Windows.Controls
{
    /// <summary>
    /// Store ghost row data
    /// Can be read by column name
    /// </summary>
    public class SpreadsheetGhostRowDataCollection : KeyedCollection<string, SpreadsheetGhostRowData>
    {
        /// <summary>
        /// Construct a new collection
        /// </summary>
        public SpreadsheetGhostRowDataCollection()
        {
        }

        /// <summary>
        /// Extract the key for the row data
        /// </summary>
        protected override string GetKeyForItem(SpreadsheetGhostRowData item)
        {
            // Column names must be unique, since adding a second item with the same name throws.
            return item.ColumnName;
        }

        /// <summary>
        /// Get data row
        /// </summary>
        public SpreadsheetGhostRowData this[string columnName]
        {
            get
            {
                // Contains throws on a null key, so null is answered here first.
                if (columnName == null)
                    return null;

                // Missing names return null instead of throwing KeyNotFoundException.
                if (!Contains(columnName))
                    return null;

                return base[columnName];
            }
        }
    }
}
