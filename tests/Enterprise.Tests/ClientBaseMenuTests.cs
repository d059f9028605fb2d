extern alias client;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Jobs = Enterprise.Tests.ClientJobsTests.Runner;
using AboutAction = client::Alnotor.Warehouse.Compact.BaseMenu.Actions.AboutAction;
using AboutForm = client::Alnotor.Warehouse.Compact.AboutForm;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using DocumentTypeAction = client::Alnotor.Warehouse.Compact.BaseMenu.Actions.DocumentTypeAction;
using FormStack = client::Alnotor.CompactForms.FormStack;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;

namespace Enterprise.Tests
{
	/// <summary>
	/// The base menu's entries (140's BaseMenu actions), run from the main menu through the splash's own steps as its
	/// menu builder runs them (Init with the main form, NeedShow, DoAction): the about screen, and an operation entry.
	/// </summary>
	public class ClientBaseMenuTests
	{
		[Fact]
		public void AboutEntry_ShowsTheVersion_AndEscapeGoesBack() { ClientDomain.Get<Runner>().AboutEntry_ShowsTheVersion_AndEscapeGoesBack(); }

		[Fact]
		public void DocumentTypeEntry_OpensItsOperation_AnUnknownTypeOpensNone() { ClientDomain.Get<Runner>().DocumentTypeEntry_OpensItsOperation_AnUnknownTypeOpensNone(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			static void SignIn(out System.Windows.Forms.Form splash)
			{
				var login = Jobs.SignInForm(out splash);
				login.Controls.OfType<TextBox>().Single().Text = "1234";
				Assert.True(login.SignIn());
				Assert.NotNull(MainApp.MainForm);
			}

			public void AboutEntry_ShowsTheVersion_AndEscapeGoesBack()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					SignIn(out splash);
					var about = new AboutAction();
					Assert.True(about.NeedShow());
					Assert.True(about.DoAction());
					var form = Assert.IsType<AboutForm>(FormStack.Current);
					Assert.Contains(form.Controls.Cast<Control>(), c => c.Text.Contains(MainApp.ProgramVersion));

					form.Form_KeyDown(new KeyEventArgs(Keys.Escape));
					Assert.True(form.IsDisposed);
					Assert.IsNotType<AboutForm>(FormStack.Current);
					Assert.False(MainApp.MainForm.IsDisposed);
				}
				finally
				{
					Jobs.Cleanup(splash);
				}
			}

			public void DocumentTypeEntry_OpensItsOperation_AnUnknownTypeOpensNone()
			{
				System.Windows.Forms.Form splash = null;
				ActionWorkflow opened = null;
				System.EventHandler<client::Alnotor.Warehouse.Compact.WorkflowEventArgs> onNew = (sender, e) => opened = (ActionWorkflow)sender;
				ActionWorkflow.NewWorkflow += onNew;
				try
				{
					System.Threading.ThreadPool.SetMinThreads(32, 32);
					SignIn(out splash);

					// Without the main form (before Init) the entry is hidden and does nothing.
					var entry = new DocumentTypeAction { DocumentTypeName = "Receipt" };
					Assert.False(entry.NeedShow());
					Assert.False(entry.DoAction());

					// A type the configuration lacks: shown, but no operation opens.
					var unknown = new DocumentTypeAction { DocumentTypeName = "Shipment" };
					unknown.Init(MainApp.MainForm);
					Assert.True(unknown.NeedShow());
					Assert.True(unknown.DoAction());
					Assert.Null(opened);

					entry.Init(MainApp.MainForm);
					Assert.True(entry.NeedShow());
					Assert.True(entry.DoAction());
					Assert.NotNull(opened);
					Assert.Equal("Receipt", opened.GetDocument().DocumentTypeName);
					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(opened);
					opened.AcceptKeyDown(new KeyEventArgs(Keys.Escape));
					Assert.False(opened.Working);
				}
				finally
				{
					ActionWorkflow.NewWorkflow -= onNew;
					Jobs.Cleanup(splash);
				}
			}
		}
	}
}
