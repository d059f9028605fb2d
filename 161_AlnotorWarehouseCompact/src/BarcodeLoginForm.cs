using System;

using Alnotor.CompactForms;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The sign-in screen SplashForm shows when the configuration signs in by barcode (Environment.BarcodeLogin): the
	/// scanned code finds the user (Users.FindByBarcode), who is left in FormStack.Session["currentUser"] as
	/// LoginForm does; an unknown code is refused. Written from SplashForm.
	/// </summary>
	public class BarcodeLoginForm : Alnotor.CompactForms.Form
	{
		public BarcodeLoginForm()
		{
			BarcodeCaptured += new BarcodeEventHandler(BarcodeLoginForm_BarcodeCaptured);
		}

		private void BarcodeLoginForm_BarcodeCaptured(object sender, BarcodeEventArgs e)
		{
			User user = Alnotor.Warehouse.Environment.Users.FindByBarcode(e.Barcode);
			e.Handled = true;
			if (user == null)
			{
				AudioPlayer.PlayError();
				Baloon.ShowError("Пользователь не найден");
				return;
			}
			FormStack.Session["currentUser"] = user;
			Close();
		}
	}
}
