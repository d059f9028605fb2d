using System;
using System.Windows.Forms;

using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The main menu SplashForm shows after the sign-in: the configuration's document types (operations), one a line;
	/// choosing one starts a new document of the type on the menu's screen. A change of a document type rebuilds the
	/// menu (CreateMainMenu, on the form's thread); closing it goes back to the sign-in, or ends the program after
	/// the exit form (Escape). Written from its callers (in no part).
	/// </summary>
	public class MainForm : Alnotor.CompactForms.Form
	{
		private readonly FormControl screen = new FormControl();
		private readonly Alnotor.CompactForms.ListBox menu = new Alnotor.CompactForms.ListBox();

		public MainForm()
		{
			MainApp.MainForm = this;
			screen.Dock = DockStyle.Fill;
			menu.Dock = DockStyle.Fill;
			menu.ItemClick += delegate
			{
				if (menu.SelectedItem != null && menu.SelectedItem.Tag is DocumentType)
					ProcessDocuments((DocumentType)menu.SelectedItem.Tag);
			};
			screen.Controls.Add(menu);
			Controls.Add(screen);
			CreateMainMenu();
		}

		public void CreateMainMenu()
		{
			menu.Items.Clear();
			foreach (DocumentType documentType in Environment.DocumentTypes)
				menu.Items.Add(new MainMenuListItem(documentType));
		}

		/// <summary>
		/// A new document of the type, run through the type's actions; when its workflow ends the document is saved
		/// (DocumentStorage), finished when the workflow finished. It is dated now: an undated one is written with an
		/// empty createDate, which neither model reads back. It takes the signed-in user and the chosen warehouse, by
		/// which DocumentStorage.GetDescriptions lists a user's documents.
		/// </summary>
		public ActionWorkflow ProcessDocuments(DocumentType documentType)
		{
			Document document = new Document { Id = "new_" + Guid.NewGuid().ToString(), DocumentTypeName = documentType.Name, CreateDate = DateTime.Now,
				UserId = MainApp.CurrentUser.Id, UserName = MainApp.CurrentUser.Name, WarehouseId = MainApp.CurrentWarehouse.Id };
			ActionWorkflow workflow = new DocumentOpeningService(screen).RunDocumentWorkflow(document, documentType);
			if (workflow != null)
				workflow.Ended += delegate(object sender, WorkflowEventArgs e)
				{
					if (e.State == ApplicationState.Finish || e.State == ApplicationState.DocumentFinish)
						document.Finished = true;
					DocumentStorage.Persist(document);
				};
			return workflow;
		}

		/// <summary>
		/// Escape (Android's Back, which BaseMenu's ExitAction sends the main form) asks for leaving the program: the
		/// exit form, with the administrator password when the configuration sets one.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled && e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				FormStack.Show(typeof(ExitAppForm));
			}
		}

		/// <summary> The exit form let the user out (Session["EndApp"]): the menu closes and the splash ends the program. </summary>
		public override void UpdateOnRestore(FormControl childForm)
		{
			base.UpdateOnRestore(childForm);
			if (childForm is ExitAppForm && ((ExitAppForm)childForm).EndState)
				Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			MainApp.MainForm = null;
			base.OnClosed(e);
		}
	}

	/// <summary>A line of the main menu: the document type under its alias.</summary>
	public class MainMenuListItem : ListItem
	{
		public MainMenuListItem(DocumentType documentType)
			: base(documentType.Alias, documentType)
		{
		}
	}
}
