namespace Alnotor.Execution
{
	/// <summary>
	/// Handles SimpleApplication.Flow, raised before each step from one action to the next.
	/// </summary>
	public delegate void ActionFlowEventHandler(object sender, ActionFlowEventArgs e);
}
