namespace Alnotor.Warehouse.Design
{
	/// <summary>A form that the main window shows as a tab of its own (users, groups, units, tables, ...).</summary>
	internal interface ITabForm
	{
	}

	/// <summary>A form that edits a user or a group (NewUserForm, NewGroupForm).</summary>
	internal interface IEditForm
	{
	}

	/// <summary>An object that offers commands for the tree's menus (ObjectManager).</summary>
	public interface ICommandHost
	{
	}

	/// <summary>An object that offers commands for the tree's menus (Manager).</summary>
	public interface ICommand
	{
	}

	/// <summary>The manager of an object of the tree (Manager).</summary>
	public interface IManager<T>
	{
		bool IsChanged { get; }
	}

	/// <summary>A table added to or removed from the configuration's tables (EnvTablesManager).</summary>
	public delegate void TableEventHandler(object sender, DocumentTableInfo table);

	/// <summary>A form the tree asks the main window to show as a tab (EditorMainForm.environmentControl1_ShowFormPage).</summary>
	public delegate void ShowFormEventHandler(object sender, System.Windows.Forms.Form form, bool bringToFront);

	/// <summary>An edit control the tree asks the main window to show (EnvironmentControl.ShowEditControl).</summary>
	internal delegate void ShowEditControlEventHandler(object sender, ShowEditControlEventArgs e);

	/// <summary>How a new document of a type starts on the handheld (DocumentType.AutoCreateNewDocument).</summary>
	public enum ShowNewDocumentCreationFormMode
	{
		ShowForm,
		AutoCreate
	}

	/// <summary>When the handheld opens the new document form by itself (DocumentType's two AutoStart flags).</summary>
	public enum NewDocumentCreationMode
	{
		No,
		ShowNewDocumentFormAlways,
		ShowNewDocumentFormIfEmptyList
	}
}
