namespace Alnotor.Warehouse
{
	/// <summary>
	/// The pallets book the runtime context starts with (PalletsBook holds the pallets).
	/// </summary>
	public class DefaultPalletsStorage : IPalletsStorage
	{
	}
}
