// SearchProductMode, moved here from Enums.cs: the model (Alnotor.Warehouse.Com) compiles it, while the rest of
// Enums.cs are copies of 082's enums or the designer's form of IConnector.

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Products_GetList is 100, leaving a gap after 4.
    /// </summary>
    public enum SearchProductMode
    {
        Product_ByProductId = 0,
        Product_ByIdentity = 1,
        Product_ByProductAndPackingIds = 2,
        Packing_ByProductAndPackingId = 3,
        Products_ByProductAndPackingIds = 4,
        Products_GetList = 100,
    }
}
