/*
 * Holds the warehouse identifier and the optional SQL filter that derived page retrievers pass to
 * their data sources when reading cells.
 */
using System.Runtime.InteropServices;
namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class BaseCellsDataPageRetriever
    {
        protected string warehouseId;
        protected string whereQuery;

        public BaseCellsDataPageRetriever(string warehouseId, string whereQuery)
        {
            this.warehouseId = warehouseId;
            this.whereQuery = whereQuery;
        }
    }
}
