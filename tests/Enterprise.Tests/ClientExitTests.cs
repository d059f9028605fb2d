extern alias client;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ExitAppForm = client::Alnotor.Warehouse.Compact.ExitAppForm;
using FormStack = client::Alnotor.CompactForms.FormStack;
using LoginForm = client::Alnotor.Warehouse.Compact.LoginForm;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MD5 = client::Alnotor.Warehouse.MD5;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using SplashForm = client::Alnotor.Warehouse.Compact.SplashForm;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's way out (140's ExitAppForm), from the main menu through the splash's own steps: Escape on
	/// the menu asks for the configuration's administrator password; a wrong one is refused, the right one ends the
	/// program.
	/// </summary>
	public class ClientExitTests
	{
		[Fact]
		public void ExitForm_FromTheMainMenu_RefusesAWrongAdminPassword_ThenTheRightOneEndsTheProgram() { ClientDomain.Get<Runner>().ExitForm_FromTheMainMenu_RefusesAWrongAdminPassword_ThenTheRightOneEndsTheProgram(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			static void Type(ExitAppForm form, string text)
			{
				foreach (char c in text)
					form.Form_KeyPress(new KeyPressEventArgs(c));
				form.Form_KeyDown(new KeyEventArgs(Keys.Return));
			}

			public void ExitForm_FromTheMainMenu_RefusesAWrongAdminPassword_ThenTheRightOneEndsTheProgram()
			{
				var splash = (System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm));
				try
				{
					MainApp.ParseArgs(new string[0]);
					Assert.True(MainApp.StartupInitialize());
					string folder = PathConfiguration.DocumentsPath;
					Directory.CreateDirectory(folder);
					File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Environment.xml"),
						"<Alnotor.Warehouse.Environment exitPassword=\"" + MD5.CreatePassword("4321") + "\"><DocumentTypes>" +
						"<DocumentType name=\"Inventory\" alias=\"Stocktaking\"><Actions /></DocumentType></DocumentTypes></Alnotor.Warehouse.Environment>");
					File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Warehouses.xml"), "<WarehouseCollection><Warehouse id=\"W1\" name=\"Main\" /></WarehouseCollection>");
					File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Authorization.xml"),
						"<Alnotor.Warehouse.Authorization><Users><User id=\"1\" name=\"Ivanov\" password=\"" + MD5.ComputeMD5HashFromString("1234") +
						"\"><WarehouseIds><String>W1</String></WarehouseIds></User><User id=\"2\" name=\"Petrov\" /></Users></Alnotor.Warehouse.Authorization>");
					Assert.True(MainApp.Initialize(), FormStack.Session["ErrorMessage"] as string);
					var login = (LoginForm)FormStack.Show(typeof(LoginForm));
					login.Controls.OfType<TextBox>().Single().Text = "1234";
					Assert.True(login.SignIn());
					var menu = MainApp.MainForm;
					Assert.NotNull(menu);

					// Escape on the main menu (the key Android's BaseMenu ExitAction sends it) shows the exit form.
					typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
						.Invoke(menu, new object[] { new KeyEventArgs(Keys.Escape) });
					var exit = Assert.IsType<ExitAppForm>(FormStack.Current);

					Type(exit, "1234");
					Assert.False(exit.EndState);
					Assert.False(exit.IsDisposed);
					Assert.Contains("Wrong administrator password.", exit.Controls.Cast<Control>().Select(c => c.Text));
					Assert.False(menu.IsDisposed);

					// The right password: the exit form closes, the main menu with it, and the splash ends the program.
					Type(exit, "4321");
					Assert.True(exit.EndState);
					Assert.True(exit.IsDisposed);
					Assert.Null(MainApp.MainForm);
					Assert.True(splash.IsDisposed);
				}
				finally
				{
					if (MainApp.MainForm != null) MainApp.MainForm.Dispose();
					if (!splash.IsDisposed) splash.Dispose();
					FormStack.Session.Remove("EndApp");
					Directory.Delete(PathConfiguration.DocumentsPath, true);
				}
			}
		}
	}
}
