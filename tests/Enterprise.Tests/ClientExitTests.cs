extern alias client;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Jobs = Enterprise.Tests.ClientJobsTests.Runner;
using ExitAppForm = client::Alnotor.Warehouse.Compact.ExitAppForm;
using FormStack = client::Alnotor.CompactForms.FormStack;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MD5 = client::Alnotor.Warehouse.MD5;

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
				System.Windows.Forms.Form splash = null;
				try
				{
					var login = Jobs.SignInForm(out splash, "", " exitPassword=\"" + MD5.CreatePassword("4321") + "\"");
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
					FormStack.Session.Remove("EndApp");
					Jobs.Cleanup(splash);
				}
			}
		}
	}
}
