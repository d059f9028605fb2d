using System;
using System.Drawing;
using System.Windows.Forms;

using Alnotor.CompactForms;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The sign-in screen SplashForm shows when the configuration does not sign in by barcode: the user is chosen by
	/// name and gives the password. A right one leaves the user in FormStack.Session["currentUser"] and closes the
	/// form (SplashForm.UpdateOnRestore goes on with PostLogin); a wrong one is refused and the form stays. Written
	/// from SplashForm.
	/// </summary>
	public class LoginForm : Alnotor.CompactForms.Form
	{
		private System.Windows.Forms.ComboBox userBox = new System.Windows.Forms.ComboBox();
		private System.Windows.Forms.TextBox passwordBox = new System.Windows.Forms.TextBox();

		public LoginForm()
		{
			userBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			userBox.Bounds = new Rectangle(4, 4, 228, 20);
			foreach (User user in Alnotor.Warehouse.Environment.Users)
				userBox.Items.Add(user.Name);
			if (userBox.Items.Count > 0)
				userBox.SelectedIndex = 0;
			passwordBox.PasswordChar = '*';
			passwordBox.Bounds = new Rectangle(4, 30, 228, 20);
			passwordBox.KeyDown += new KeyEventHandler(passwordBox_KeyDown);
			Controls.Add(userBox);
			Controls.Add(passwordBox);
		}

		private void passwordBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				SignIn();
		}

		/// <summary>
		/// An empty password signs in a user who has none.
		/// </summary>
		public bool SignIn()
		{
			User user = Alnotor.Warehouse.Environment.Users.FindByName(userBox.Text);
			string password = passwordBox.Text;
			if (user == null || !(user.IsEmptyPassword ? password == "" : MD5.IsRightHash(password, user.Password)))
			{
				AudioPlayer.PlayError();
				Baloon.ShowError(LR.Get("Wrong password."));
				passwordBox.Text = "";
				return false;
			}
			FormStack.Session["currentUser"] = user;
			Close();
			return true;
		}
	}
}
