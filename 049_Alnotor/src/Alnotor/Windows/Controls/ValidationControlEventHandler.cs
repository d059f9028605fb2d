/*
 * Handler signature taking a sender object and a ValidationControlEventArgs instance.
 */
namespace Alnotor.Windows.Controls
{
    public delegate void ValidationControlEventHandler(object sender, ValidationControlEventArgs e);
}
