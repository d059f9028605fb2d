namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The property grid's converter of the model's list properties (named by their [TypeConverter] strings and
	/// by the designers): a list is shown as the framework shows a collection, and edited through its editor.
	/// Written from its callers; in no part.
	/// </summary>
	public class CollectionTypeConverter : System.ComponentModel.CollectionConverter
	{
	}
}
