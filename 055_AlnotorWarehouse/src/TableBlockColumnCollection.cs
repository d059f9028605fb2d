/*
 * Holds table block columns and totals their widths separately for each unit.
 */
namespace Alnotor.Warehouse
{
    using Alnotor.Collections;
    using Alnotor.DataCollection.Xml;

    public class TableBlockColumnCollection : ThreadSafeCollection<TableBlockColumn>
    {
        #region Constructors

        public TableBlockColumnCollection()
        {
        }

        #endregion

        #region Methods

        public int GetTotalPixels()
        {
            return this.GetTotalWidth(LengthUnits.Pixels);
        }

        public int GetTotalPercents()
        {
            return this.GetTotalWidth(LengthUnits.Percents);
        }

        /// <summary>
        /// Adds only columns whose Width is in the given units. For example, 40 px, 60% and 20 px
        /// give 60 for Pixels and 60 for Percents; an empty collection gives 0.
        /// </summary>
        public int GetTotalWidth(LengthUnits units)
        {
            int result = 0;
            foreach (TableBlockColumn col in this)
            {
                if (col.Width.Units == units)
                {
                    result += col.Width.Value;
                }
            }

            return result;
        }

        #endregion
    }
}
