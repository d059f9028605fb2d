namespace Alnotor.Warehouse
{
	/// <summary>
	/// The label templates storage the runtime context starts with (BaseRuntimeContext.LabelsStorage).
	/// </summary>
	public class DefaultLabelsStorage : ILabelsStorage
	{
	}
}
