namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The menu item of the Eaf desktop tools' menus (StockTaking's "Выход"): a WPF menu item under this namespace.
	/// </summary>
	public class MenuItem : System.Windows.Controls.MenuItem
	{
	}
}
