using System.Windows.Forms;

namespace Alnotor.UpdateClient
{
    /// <summary>
    /// Asks for the domain user and password when the update service answers 401 (UpdateManager.NeedUpdate then
    /// retries with them). Written from its caller.
    /// </summary>
    public class HttpsLoginForm : Form
    {
        private TextBox userBox = new TextBox();
        private TextBox passwordBox = new TextBox();

        public HttpsLoginForm(string user, string password)
        {
            Text = "Вход на сервер обновлений";
            userBox.Text = user;
            passwordBox.Text = password;
            passwordBox.PasswordChar = '*';
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { new Label { Text = "Пользователь" }, userBox, new Label { Text = "Пароль" }, passwordBox, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string User
        {
            get { return userBox.Text; }
        }

        public string Password
        {
            get { return passwordBox.Text; }
        }
    }
}
