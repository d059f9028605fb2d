namespace Alnotor.Execution
{
	/// <summary>
	/// Marks the client's actions that finish within their Begin (AssignAction, ConditionAction), without a
	/// form of their own. Written from the actions that declare it.
	/// </summary>
	public interface ISynchronousAction
	{
	}
}
