namespace Alnotor.Warehouse
{
	/// <summary>
	/// Written from its callers (DropDownListEditorHelper and the list editors that hand themselves to it): what the
	/// drop-down list of an editor asks its editor.
	/// </summary>
	public interface IDropDownListEditorBehaivor
	{
		object[] GetListValues(string filter);
		string GetValueDisplayName(object value);
		object OriginalValue { get; set; }
		void SetEditingObject(object editingObject);
	}
}
