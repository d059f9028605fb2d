extern alias client;
using Xunit;
using FormStack = client::Alnotor.CompactForms.FormStack;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using SplashForm = client::Alnotor.Warehouse.Compact.SplashForm;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's start (161's SplashForm and the steps it runs): the splash is made with the forms'
	/// theme and the logo; MainApp reads the configuration beside the program (folder exchange by default), and with
	/// no configuration in the documents folder Initialize refuses with the message the splash shows before it closes.
	/// The splash runs these steps once it is activated, which no window manager does under Xvfb, so they are called
	/// here in its order.
	/// </summary>
	public class ClientStartTests
	{
		[Fact]
		public void Start_ShowsTheSplash_AndStopsWithoutAConfiguration() { ClientDomain.Get<Runner>().Start_ShowsTheSplash_AndStopsWithoutAConfiguration(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Start_ShowsTheSplash_AndStopsWithoutAConfiguration()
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
				}
				finally
				{
					splash.Dispose();
				}
			}
		}
	}
}
