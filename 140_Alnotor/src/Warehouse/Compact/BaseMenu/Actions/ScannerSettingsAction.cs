/*
 * Main form menu action that opens scanner settings. Init must pass the MainForm first, because
 * NeedShow hides the action until a form is set; DoAction always returns true.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions
{
	public class ScannerSettingsAction : IMainFormAction
	{
		private MainForm _form;
		public string ActionName { get; set; }

		public string IconColor { get; set; }

		public string Icon { get; set; }

		public bool DoAction()
		{
			_form.OpenScannerSettings(null);
			return true;
		}

		public void Init(MainForm form)
		{
			_form = form;
		}

		public bool NeedShow()
		{
			return _form != null;
		}
	}
}
