using Alnotor.Warehouse;

namespace Alnotor.Execution
{
	/// <summary>
	/// An action that SimpleApplication runs in one call: Begin does the step and returns the direction
	/// and state the application goes on with.
	/// </summary>
	public interface ISynchronousAction
	{
		ActionResult Begin(ActionSession session, SimpleApplication parentApp);
	}
}
