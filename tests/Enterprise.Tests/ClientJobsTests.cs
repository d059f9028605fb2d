extern alias client;
using System.IO;
using System.Linq;
using Xunit;
using Environment = client::Alnotor.Warehouse.Environment;
using LoginForm = client::Alnotor.Warehouse.Compact.LoginForm;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using FormStack = client::Alnotor.CompactForms.FormStack;
using ListBox = client::Alnotor.CompactForms.ListBox;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MD5 = client::Alnotor.Warehouse.MD5;
using SplashForm = client::Alnotor.Warehouse.Compact.SplashForm;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's jobs after the sign-in (140, 161), through the splash's own steps on a folder configuration:
	/// the environment with its document types, the warehouses file and the users with their warehouses.
	/// </summary>
	public class ClientJobsTests
	{
		[Fact]
		public void SignIn_RefusesAWrongPassword_ThenSelectsTheUsersWarehouse_AndListsTheOperations() { ClientDomain.Get<Runner>().SignIn_RefusesAWrongPassword_ThenSelectsTheUsersWarehouse_AndListsTheOperations(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			/// <summary> The splash started over the configuration; the login form shown as the splash shows it. </summary>
			static LoginForm SignInForm(out System.Windows.Forms.Form splash)
			{
				splash = (System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm));
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				string folder = PathConfiguration.DocumentsPath;
				Directory.CreateDirectory(folder);
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Environment.xml"),
					"<Alnotor.Warehouse.Environment><DocumentTypes>" +
					"<DocumentType name=\"Receipt\" alias=\"Receipt of goods\"><Actions /></DocumentType>" +
					"<DocumentType name=\"Inventory\" alias=\"Stocktaking\"><Actions /></DocumentType>" +
					"</DocumentTypes></Alnotor.Warehouse.Environment>");
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Warehouses.xml"),
					"<WarehouseCollection><Warehouse id=\"W1\" name=\"Main\" /><Warehouse id=\"W2\" name=\"Store\" /></WarehouseCollection>");
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Authorization.xml"),
					"<Alnotor.Warehouse.Authorization><Users><User id=\"1\" name=\"Ivanov\" password=\"" + MD5.ComputeMD5HashFromString("1234") +
					"\"><WarehouseIds><String>W2</String></WarehouseIds></User><User id=\"2\" name=\"Petrov\" /></Users></Alnotor.Warehouse.Authorization>");
				Assert.True(MainApp.Initialize(), FormStack.Session["ErrorMessage"] as string);
				return (LoginForm)FormStack.Show(typeof(LoginForm));
			}

			public void SignIn_RefusesAWrongPassword_ThenSelectsTheUsersWarehouse_AndListsTheOperations()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					LoginForm login = SignInForm(out splash);
					Assert.Equal(2, Environment.Warehouses.Count);
					Assert.Equal(2, Environment.Users.Count);
					var password = login.Controls.OfType<System.Windows.Forms.TextBox>().Single();

					password.Text = "123";
					Assert.False(login.SignIn());
					Assert.Null(MainApp.MainForm);

					// Closing the sign-in brings the splash back: PostLogin, SelectWarehouse (the user's one warehouse),
					// StartMainForm (PreloadData), then the main menu.
					password.Text = "1234";
					Assert.True(login.SignIn());
					Assert.Equal("Ivanov", MainApp.CurrentUser.Name);
					Assert.Equal("W2", MainApp.CurrentWarehouse.Id);
					Assert.NotNull(MainApp.MainForm);
					var menu = MainApp.MainForm.Controls[0].Controls.OfType<ListBox>().Single();
					Assert.Equal(new[] { "Receipt of goods", "Stocktaking" }, menu.Items.Cast<client::Alnotor.CompactForms.ListItem>().Select(i => i.Text));
					MainApp.MainForm.Dispose();
				}
				finally
				{
					if (splash != null) splash.Dispose();
					Directory.Delete(PathConfiguration.DocumentsPath, true);
				}
			}
		}
	}
}
