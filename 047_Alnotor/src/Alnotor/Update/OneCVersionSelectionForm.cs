using System.Collections.Generic;
using System.Windows.Forms;

namespace Alnotor.Update
{
	/// <summary>
	/// Выбор одной из установленных платформ 1С
	/// </summary>
	public class OneCVersionSelectionForm : Form
	{
		private readonly ListBox listBoxVersions = new ListBox();

		public OneCVersionSelectionForm(List<OneCInfo> listOneCInfo)
		{
			Text = "Выбор версии 1С:Предприятие";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ControlBox = false;
			ClientSize = new System.Drawing.Size(400, 200);
			listBoxVersions.SetBounds(10, 10, 380, 150);
			foreach (var info in listOneCInfo)
				listBoxVersions.Items.Add(info);
			if (listBoxVersions.Items.Count > 0)
				listBoxVersions.SelectedIndex = 0;
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(315, 168) };
			Controls.AddRange(new Control[] { listBoxVersions, ok });
			AcceptButton = ok;
		}

		public OneCInfo GetSelectedInfo
		{
			get { return listBoxVersions.SelectedItem as OneCInfo; }
		}
	}
}
