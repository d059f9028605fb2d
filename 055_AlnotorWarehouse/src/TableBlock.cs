/*
 * Defines a page block that describes a table as a column collection and a row collection, both
 * created with the instance and exposed without setters, so callers fill them in place.
 */
namespace Alnotor.Warehouse
{
    using Alnotor.DataCollection.Xml;

    public class TableBlock : FormattedPageBlock
    {
        #region Constructors

        public TableBlock()
        {
        }

        #endregion

        #region Properties

        public TableBlockColumnCollection Columns
        {
            get
            {
                return this.columns;
            }
        }

        public TableBlockRowCollection Rows
        {
            get
            {
                return this.rows;
            }
        }

        #endregion

        #region Attributes

        private TableBlockColumnCollection columns = new TableBlockColumnCollection();

        private TableBlockRowCollection rows = new TableBlockRowCollection();

        #endregion
    }
}
