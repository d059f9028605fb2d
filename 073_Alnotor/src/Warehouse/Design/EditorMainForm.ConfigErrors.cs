namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The "check configuration" command (checkConfigButtonItem): the configuration's errors go to the errors
	/// panel. Written from its callers.
	/// </summary>
	public partial class EditorMainForm
	{
		private void CheckConfiguration()
		{
			errorsControl1.SetErrors(environmentControl1.CheckConfiguration());
		}
	}
}
