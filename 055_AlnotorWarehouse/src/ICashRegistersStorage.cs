namespace Alnotor.Warehouse
{
	/// <summary>
	/// The cash registers book of the runtime context (BaseRuntimeContext.CashRegistersStorage).
	/// </summary>
	public interface ICashRegistersStorage
	{
	}
}
