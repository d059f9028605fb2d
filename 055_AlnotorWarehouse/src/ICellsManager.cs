namespace Alnotor.Warehouse
{
	/// <summary>
	/// The cells book of the runtime context (BaseRuntimeContext.CellManager).
	/// </summary>
	public interface ICellsManager
	{
	}
}
