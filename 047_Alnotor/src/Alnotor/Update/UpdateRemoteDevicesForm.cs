using System.Windows.Forms;

namespace Alnotor.Update
{
	/// <summary>
	/// Окно обновления программы на ТСД
	/// </summary>
	public class UpdateRemoteDevicesForm : Form
	{
		public UpdateRemoteDevicesForm()
		{
			Text = "Обновление ТСД";
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
