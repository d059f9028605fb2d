using System.Windows.Forms;

namespace Alnotor.Warehouse.Design.ConfigErrors
{
	internal delegate void ConfigErrorEventHandler(object sender, ConfigError error);

	/// <summary>
	/// The main window's list of the configuration's errors (EditorMainForm.CheckConfiguration); a double
	/// click on an error asks to show its object (ShowError). Written from its callers.
	/// </summary>
	internal class ErrorsControl : UserControl
	{
		private readonly ListBox list = new ListBox();

		public event ConfigErrorEventHandler ShowError;

		public ErrorsControl()
		{
			list.Dock = DockStyle.Fill;
			list.DoubleClick += (sender, e) =>
			{
				ConfigError error = list.SelectedItem as ConfigError;
				if (error != null && ShowError != null)
					ShowError(this, error);
			};
			Controls.Add(list);
		}

		public void SetErrors(ConfigErrorCollection errors)
		{
			list.Items.Clear();
			foreach (ConfigError error in errors)
				list.Items.Add(error);
		}
	}
}
