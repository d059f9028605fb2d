/*
 * Handler signature for events that carry ObjectChangedEventArgs, using the sender-and-args
 * pattern.
 */
namespace Alnotor.Windows.Controls
{
	public delegate void ObjectChangedEventHandler(object sender, ObjectChangedEventArgs e);
}
