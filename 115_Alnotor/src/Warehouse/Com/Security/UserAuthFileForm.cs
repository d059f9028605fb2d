using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alnotor.Security;

namespace Alnotor.Warehouse.Com.Security
{
	/// <summary>
	/// Sign-in of a database user for StorageConnector.SelectCurrentApp: asks for the login and
	/// password of a user whose group has the required role and checks them against the database's
	/// users (their MD5 password hashes).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class UserAuthFileForm : Form
	{
		private readonly TextBox loginBox = new TextBox();
		private readonly TextBox passwordBox = new TextBox();

		public UserAuthFileForm(string appFolder)
		{
			Text = appFolder;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new Size(300, 110);
			Controls.Add(new System.Windows.Forms.Label { Text = "Login", Location = new Point(10, 12), AutoSize = true });
			Controls.Add(new System.Windows.Forms.Label { Text = "Password", Location = new Point(10, 42), AutoSize = true });
			loginBox.SetBounds(90, 10, 200, 20);
			passwordBox.SetBounds(90, 40, 200, 20);
			passwordBox.UseSystemPasswordChar = true;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.SetBounds(130, 75, 75, 25);
			cancel.SetBounds(215, 75, 75, 25);
			Controls.AddRange(new Control[] { loginBox, passwordBox, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// The login that passed, or null.
		/// </summary>
		public string CurrentLogin { get; private set; }

		/// <summary>
		/// Asks until a user with the role signs in or the dialog is cancelled. When the database
		/// has no user with the role, nothing is asked and the result is allowWithoutUsers.
		/// </summary>
		public bool Authenticate(StorageConnector connector, RoleUserGroup role, bool allowWithoutUsers)
		{
			User[] users = connector.GetUsers().Cast<User>().Where(u => u.Group != null && u.Group.Role == role).ToArray();
			if (users.Length == 0) return allowWithoutUsers;
			while (ShowDialog() == DialogResult.OK)
			{
				User user = users.FirstOrDefault(u => u.Name == loginBox.Text.Trim());
				if (user != null && (user.IsEmptyPassword ? passwordBox.Text.Length == 0 : MD5.IsRightHash(passwordBox.Text, user.Password)))
				{
					CurrentLogin = user.Name;
					return true;
				}
				passwordBox.Clear();
			}
			return false;
		}
	}
}
