namespace Alnotor.Warehouse
{
	/// <summary>
	/// The pallets book of the runtime context (BaseRuntimeContext.PalletsStorage).
	/// </summary>
	public interface IPalletsStorage
	{
	}
}
