/*
 * Exposes a readable and writable SelectedItem of any object type.
 */
namespace Alnotor.Windows.Controls
{
    public interface ISelector
    {
        object SelectedItem { get; set; }
    }
}
