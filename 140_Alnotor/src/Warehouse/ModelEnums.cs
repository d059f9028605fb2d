// Moved here from WarehouseEnums.cs: the model (Alnotor.Warehouse.Com) compiles these; the other enums there repeat 115's.

using System;

namespace Alnotor.Warehouse
{
	public enum PrecalculatedType
	{
		None = 0,
		Partial = 1,
		Total = 2
	}
	/// <summary>
	/// Device is 0, so it means no bit set and has to be tested by equality. ServerErp (6) and
	/// ErpServer (9) are not Server | Erp (3), so they keep the two search orders apart.
	/// </summary>
	[Flags]
	public enum CombinedDataSearchMode
	{
		// no search mode set (ProductsManager then searches no further); its number is in no part, chosen
		None = -1,
		Device = 0,
		Server = 1,
		Erp = 2,
		ServerErp = 6,
		ErpServer = 9
	}
}
