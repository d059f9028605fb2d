/*
 * Defines one table row as a list of cell strings, created with the row and exposed without a
 * setter.
 */
namespace Alnotor.Warehouse
{
    using Alnotor.DataCollection.Xml;

    public class TableBlockRow
    {
        #region Constructors

        public TableBlockRow()
        {
        }

        #endregion

        #region Properties

        public StringCollection Cells
        {
            get
            {
                return this.cells;
            }
        }

        #endregion

        #region Attributes

        private StringCollection cells = new StringCollection( false );

        #endregion
    }
}
