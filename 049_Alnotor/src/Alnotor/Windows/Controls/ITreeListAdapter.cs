/*
 * Adapter asked to change the open state of the row at rowIndex in a spreadsheet.
 */
namespace Alnotor.Windows.Controls
{
	public interface ITreeListAdapter
	{
		void ChangeOpenState(int rowIndex, Spreadsheet spreadsheet);
	}
}
