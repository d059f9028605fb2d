/*
 * Contract for anything that exposes a readable and writable selected item.
 */
namespace Alnotor.Windows.Controls
{
	public interface ISelector
	{
		object SelectedItem { get; set; }		
	}
}
