// Moved here from WarehouseEnums.cs: the model (Alnotor.Warehouse.Com) compiles it; the other enums there repeat 115's.

namespace Alnotor.Warehouse
{
	public enum PrecalculatedType
	{
		None = 0,
		Partial = 1,
		Total = 2
	}
}
