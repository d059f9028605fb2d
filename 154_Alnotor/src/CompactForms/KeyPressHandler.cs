/*
 * Filters a message box's key events and turns them into dialog results or focus moves. KeyPress
 * passes keys from built-in non-virtual keyboards, back, escape and arrow keys, and Enter presses
 * held between 60 ms and 3 s. InternalKeyPress then dismisses on escape-like keys, moves focus on
 * 4 and 6, and clicks a focused Label on Enter. The Enter down time is kept between calls, so one
 * instance must see both halves of a press.
 */
using Android.Content;
using Android.Views;
using System;

namespace Alnotor.CompactForms
{
    public class KeyPressHandler
    {
        private readonly MessageBoxButtons _buttons;
        private readonly Action<DialogResult> _callback;
        private const int HUMAN_KEY_PRESS_MIN_TIME = 60; // >= 60 ms
        private const int HUMAN_KEY_PRESS_MAX_TIME = 3000; // <= 3 secs
        /// <summary>
        /// Time of the last unrepeated Enter down; MinValue means no press is pending, and it is
        /// reset once the matching up is measured.
        /// </summary>
        private DateTime _enterKeyDownTime = DateTime.MinValue;

        public KeyPressHandler(MessageBoxButtons buttons, Action<DialogResult> callback)
        {
            _buttons = buttons;
            _callback = callback;
        }

        public void KeyPress(object sender, Android.Content.DialogKeyEventArgs e)
        {
            if (e.Event == null)
                return;

            // A missing device counts as hardware; otherwise the device must be neither external
            // nor virtual.
            var isHardware = e.Event.Device == null || !e.Event.Device.IsExternal && !e.Event.Device.IsVirtual;
            var isSpecialKey = e.Event.KeyCode == Keycode.Escape
                            || e.Event.KeyCode == Keycode.Back
                            || e.Event.KeyCode == Keycode.DpadRight
                            || e.Event.KeyCode == Keycode.DpadLeft
                            || e.Event.KeyCode == Keycode.DpadUp
                            || e.Event.KeyCode == Keycode.DpadDown
                            ;

            // on some devices keyboard is internal, but it is virtual, so check IsVirtual too

            if (e.Event.KeyCode == Keycode.Enter && e.Event.Action == KeyEventActions.Down && e.Event.RepeatCount == 0)
            {
                _enterKeyDownTime = DateTime.Now;
            }

            // Stays -1 unless this event is the Enter release that ends a timed press.
            int keyPressTime = -1;
            if (e.Event.KeyCode == Keycode.Enter && e.Event.Action == KeyEventActions.Up && e.Event.RepeatCount == 0)
            {
                if (_enterKeyDownTime != DateTime.MinValue)
                {
                    keyPressTime = (int)(DateTime.Now - _enterKeyDownTime).TotalMilliseconds;
                    _enterKeyDownTime = DateTime.MinValue;
                }
            }

            // Accepts an Enter release held 60 to 3000 ms inclusive, e.g. 120 ms passes while 20
            // ms or 5 s are dropped.
            var isNumeric = keyPressTime != -1 && keyPressTime >= HUMAN_KEY_PRESS_MIN_TIME && keyPressTime <= HUMAN_KEY_PRESS_MAX_TIME;

            if (isHardware || isSpecialKey || isNumeric)
            {
                InternalKeyPress(sender, e);
            }
        }

        private void InternalKeyPress(object sender, Android.Content.DialogKeyEventArgs e)
        {
            // Starts unhandled, so keys not acted on below are not consumed by this listener.
            e.Handled = false;
            var alert = (MyMessageBoxDialog)sender;

            // Acts once per press: non-Enter keys on their down event, Enter only on its up event,
            // matching the timing taken in KeyPress.
            if (e.KeyCode != Keycode.Enter && e.Event.Action != KeyEventActions.Down
                || e.KeyCode == Keycode.Enter && e.Event.Action != KeyEventActions.Up)
            {
                return;
            }

            // esc or back key
            if (e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape || e.KeyCode == FormOptions.EscapeKey)
            {
                e.Handled = true;
                // OKCancel reports Cancel; OK, YesNo and YesNoCancel report None; any other button
                // set is marked handled but neither dismissed nor reported.
                switch (_buttons)
                {
                    case MessageBoxButtons.OK:
                    case MessageBoxButtons.YesNoCancel:
                    case MessageBoxButtons.YesNo:
                        alert.Dismiss();
                        _callback(DialogResult.None);
                        break;
                    case MessageBoxButtons.OKCancel:
                        alert.Dismiss();
                        _callback(DialogResult.Cancel);
                        break;
                }
            }
            else
            {
                if (alert.CurrentFocus == null)
                {
                    return;
                }

                View next = null;
                switch (e.KeyCode)
                {
                    case Keycode.Num4:
                        next = alert.CurrentFocus.FocusSearch(FocusSearchDirection.Left);
                        break;
                    case Keycode.Num6:
                        next = alert.CurrentFocus.FocusSearch(FocusSearchDirection.Right);
                        break;
                    case Keycode.Enter:
                        (alert.CurrentFocus as Label)?.CallOnClick();
                        break;
                }
                if (next != null)
                {
                    // Handled reflects whether focus actually moved; Enter on a Label leaves the
                    // event unhandled.
                    e.Handled = next.RequestFocus();
                }
            }
        }
    }
}
