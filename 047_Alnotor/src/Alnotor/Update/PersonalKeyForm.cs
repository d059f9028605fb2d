using System.Windows.Forms;

namespace Alnotor.Update
{
	/// <summary>
	/// Ввод персонального ключа обновления
	/// </summary>
	public class PersonalKeyForm : Form
	{
		private readonly TextBox textBoxKey = new TextBox();

		public PersonalKeyForm()
		{
			Text = "Персональное обновление";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(360, 90);
			var label = new Label { Text = "Персональный ключ:", Location = new System.Drawing.Point(10, 12), AutoSize = true };
			textBoxKey.SetBounds(10, 30, 340, 20);
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(194, 60) };
			var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(275, 60) };
			Controls.AddRange(new Control[] { label, textBoxKey, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public string strPersonalKey
		{
			get { return textBoxKey.Text.Trim(); }
		}
	}
}
