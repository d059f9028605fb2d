namespace Alnotor.Warehouse
{
	/// <summary>
	/// The cash registers book the runtime context starts with (CashRegistersBook holds the registers).
	/// </summary>
	public class DefaultCashRegistersStorage : ICashRegistersStorage
	{
	}
}
