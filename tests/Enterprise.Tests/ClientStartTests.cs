extern alias client;
using System.IO;
using Xunit;
using Environment = client::Alnotor.Warehouse.Environment;
using LoginForm = client::Alnotor.Warehouse.Compact.LoginForm;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using FormStack = client::Alnotor.CompactForms.FormStack;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using SplashForm = client::Alnotor.Warehouse.Compact.SplashForm;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's start (161's SplashForm and the steps it runs): the splash is made with the forms'
	/// theme and the logo; MainApp reads the configuration beside the program (folder exchange by default), and with
	/// no configuration in the documents folder Initialize refuses with the message the splash shows before it closes;
	/// with one it loads the environment and its users, and the sign-in by name signs the chosen user in.
	/// The splash runs these steps once it is activated, which no window manager does under Xvfb, so they are called
	/// here in its order.
	/// </summary>
	public class ClientStartTests
	{
		[Fact]
		public void Start_ShowsTheSplash_StopsWithoutAConfiguration_AndSignsInWithOne() { ClientDomain.Get<Runner>().Start_ShowsTheSplash_StopsWithoutAConfiguration_AndSignsInWithOne(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Start_ShowsTheSplash_StopsWithoutAConfiguration_AndSignsInWithOne()
			{
				var splash = (System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm));
				try
				{
					MainApp.ParseArgs(new string[0]);
					Assert.True(MainApp.StartupInitialize());
					Assert.True(MainApp.FolderBasedExchange);

					Assert.False(MainApp.Initialize());
					Assert.True(MainApp.FreshEnvironment);
					Assert.Equal("The configuration is not loaded", FormStack.Session["ErrorMessage"]);

					// The plainest folder configuration beside the program: the environment and two users with no password,
					// so the splash shows the sign-in by name (BarcodeLogin is off), which signs in the one chosen.
					string folder = PathConfiguration.DocumentsPath;
					Directory.CreateDirectory(folder);
					File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Environment.xml"), "<Alnotor.Warehouse.Environment />");
					File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Authorization.xml"),
						"<Alnotor.Warehouse.Authorization><Users><User id=\"1\" name=\"Ivanov\"></User><User id=\"2\" name=\"Petrov\"></User></Users></Alnotor.Warehouse.Authorization>");
					try
					{
						Assert.True(MainApp.Initialize());
						Assert.False(MainApp.FreshEnvironment);
						Assert.Equal(2, Environment.Users.Count);
						Assert.False(Environment.BarcodeLogin);

						// The splash goes on from the sign-in to the warehouse selection, past this test: it is closed first.
						splash.Close();
						var login = (LoginForm)FormStack.Show(typeof(LoginForm));
						Assert.True(login.SignIn());
						Assert.Same(Environment.Users.FindById("1"), FormStack.Session["currentUser"]);
					}
					finally
					{
						Directory.Delete(folder, true);
					}
				}
				finally
				{
					splash.Dispose();
				}
			}
		}
	}
}
