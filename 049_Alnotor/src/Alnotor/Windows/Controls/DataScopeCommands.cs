using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The commands of a data scoped control besides Save and Close.
	/// </summary>
	public static class DataScopeCommands
	{
		public static readonly RoutedUICommand SaveAndClose = new RoutedUICommand("Сохранить и закрыть", "SaveAndClose", typeof(DataScopeCommands));
		public static readonly RoutedUICommand Cancel = new RoutedUICommand("Отмена", "Cancel", typeof(DataScopeCommands));
	}
}
