/*
 * Holds the columns of an items view and totals their widths separately for each unit.
 */
namespace Alnotor.Warehouse
{
    using Alnotor.Collections;
    using Alnotor.DataCollection.Xml;

    public class ItemsColumnCollection : ThreadSafeCollection<ItemsColumn>
    {
        #region Constructors

        public ItemsColumnCollection()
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
        /// Adds only the columns whose Width is in the given units. For example, widths of 100 px,
        /// 30% and 50 px give 150 for Pixels and 30 for Percents; an empty collection gives 0.
        /// </summary>
        public int GetTotalWidth(LengthUnits units)
        {
            int result = 0;
            foreach (ItemsColumn col in this)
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
