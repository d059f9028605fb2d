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

        // The modes the SQL Server connector (118) branches on, of a later form of this enum whose values no part
        // gives: members of their own, after the ones above.
        ByCode = 101,
        ById,
        ByBarcode,
        ByName,
        ByPackingBarcode,
        ByBarcodeOrName,
        ByIdentity,
        ByIdentityAndPack,
        ByPart,
    }
}
