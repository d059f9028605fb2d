using KeyEventArgs = Android.Views.View.KeyEventArgs;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A view that takes the keys its child controls leave unhandled (the Android version of the shared forms'
    /// IKeysDispatcher, over Android's key event arguments; written from its caller AdvBaseControl).
    /// </summary>
    public interface IKeysDispatcher
    {
        void AcceptKeyDown(KeyEventArgs e);
        void AcceptKeyUp(KeyEventArgs e);
        void AcceptKeyPress(KeyEventArgs e);
    }
}
