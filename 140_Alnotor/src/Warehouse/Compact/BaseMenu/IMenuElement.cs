namespace Alnotor.Warehouse.Compact.BaseMenu
{
	/// <summary>
	/// An element of the main menu's layout (MenuBuilder's MenuActionList): an action, a separator or a variable.
	/// Written from its implementers (in no part); they share no member.
	/// </summary>
	public interface IMenuElement
	{
	}
}
