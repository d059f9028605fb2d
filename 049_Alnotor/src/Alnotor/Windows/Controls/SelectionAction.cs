/*
 * Modes passed with selection requests such as SelectRow, numbered explicitly from 0 to 3.
 */
namespace Alnotor.Windows.Controls
{
	public enum SelectionAction
	{
		Override = 0,
		Add = 1,
		AddShift = 2,
		AutoDetermine = 3
	}
}
