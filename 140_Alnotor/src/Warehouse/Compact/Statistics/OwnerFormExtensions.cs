namespace Alnotor.Warehouse.Compact.Statistics
{
	/// <summary>
	/// The owner window's application id, which the statistics senders read (FormStack.OwnerForm.CurrentAppId); the
	/// Android owner, 154's MainActivity, has it; the WinForms client's windows all belong to the one application it
	/// runs, MainApp.CurrentApp. In no part: written from its callers.
	/// </summary>
	public static class OwnerFormExtensions
	{
		extension(System.Windows.Forms.Form form)
		{
			public string CurrentAppId => MainApp.CurrentApp?.Id;
		}
	}
}
