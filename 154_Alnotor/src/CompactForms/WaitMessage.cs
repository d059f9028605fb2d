/*
 * Hide accepts a caller object and does nothing with it.
 */
namespace Alnotor.CompactForms
{
    public class WaitMessage
    {
        public static void Hide(object objCaller)
        {
        }
    }
}
