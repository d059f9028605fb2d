namespace Alnotor.Warehouse
{
	/// <summary>
	/// The environment (workflow configuration) manager of the runtime context (BaseRuntimeContext.EnvironmentManager).
	/// </summary>
	public class EnvironmentManager
	{
	}
}
