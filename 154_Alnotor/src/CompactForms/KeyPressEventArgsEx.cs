using Android.Views;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Key event data that also carries the meta key state of the event.
    /// </summary>
    public class KeyPressEventArgsEx : View.KeyEventArgs
    {
        public MetaKeyStates Modifiers;

        /// <summary>
        ///     Initializes a new instance of the <see cref="KeyPressEventArgsEx" /> class.
        /// </summary>
        public KeyPressEventArgsEx(
                bool b,
                Keycode keycode,
                KeyEvent evt): base(b, keycode, evt)
        {
            Modifiers = evt.Modifiers;
        }
    }
}
