namespace Alnotor.Warehouse
{
	/// <summary>
	/// Where label templates are read from (BaseRuntimeContext.LabelsStorage).
	/// </summary>
	public interface ILabelsStorage
	{
	}
}
