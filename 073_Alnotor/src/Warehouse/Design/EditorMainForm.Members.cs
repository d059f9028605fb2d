namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// EditorMainForm's members that its other parts and the hosts call and no part holds; written from their
	/// callers, compiled with the designer's core.
	/// </summary>
	public partial class EditorMainForm
	{
		/// <summary>The actions' palette is hidden (EnvironmentHost.HideActionsPanel).</summary>
		internal void HideActionsPanel()
		{
			SetVisiblePanel(actionsDockPanel, false);
		}

		/// <summary>Errors a search found go to the errors panel (EnvironmentHost.ShowErrors).</summary>
		internal void ShowConfigErrors(ConfigErrorCollection errors)
		{
			errorsControl1.SetErrors(errors);
		}
	}
}
