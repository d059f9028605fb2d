using System.Windows.Forms;

namespace Alnotor.Update
{
	/// <summary>
	/// Настройки прокси-сервера
	/// </summary>
	public class ProxySettingsForm : Form
	{
		private readonly TextBox textBoxHostname = new TextBox();
		private readonly TextBox textBoxPort = new TextBox();
		private readonly TextBox textBoxUsername = new TextBox();
		private readonly TextBox textBoxPassword = new TextBox { UseSystemPasswordChar = true };

		public ProxySettingsForm()
		{
			Text = "Прокси-сервер";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(320, 150);
			string[] labels = { "Сервер:", "Порт:", "Пользователь:", "Пароль:" };
			TextBox[] boxes = { textBoxHostname, textBoxPort, textBoxUsername, textBoxPassword };
			for (int i = 0; i < boxes.Length; i++)
			{
				Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(10, 13 + i * 26), AutoSize = true });
				boxes[i].SetBounds(110, 10 + i * 26, 200, 20);
				Controls.Add(boxes[i]);
			}
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(235, 118) };
			Controls.Add(ok);
			AcceptButton = ok;
		}

		public string Hostname { get { return textBoxHostname.Text; } set { textBoxHostname.Text = value; } }
		public string Port { get { return textBoxPort.Text; } set { textBoxPort.Text = value; } }
		public string Username { get { return textBoxUsername.Text; } set { textBoxUsername.Text = value; } }
		public string Password { get { return textBoxPassword.Text; } set { textBoxPassword.Text = value; } }
	}
}
