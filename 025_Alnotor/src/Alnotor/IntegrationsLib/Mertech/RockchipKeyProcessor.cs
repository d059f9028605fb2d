/*
 * Remaps two specific hardware scan codes to the Space key code and passes every other key event
 * through unchanged. The result always holds exactly one event, so callers can replace one event
 * with the returned sequence.
 */
using System.Collections.Generic;
using Android.Views;

namespace Alnotor.IntegrationsLib.Mertech
{
    public static class RockchipKeyProcessor
    {
        private const int GROUP_SEPARATOR_SCAN_CODE = 66;
        private const int GROUP_SEPARATOR_SCAN_CODE_JALRILOR_F10 = 88;

        public static IEnumerable<KeyEvent> KeyEventProcessor_Rockchip(KeyEvent keyEvent)
        {
            // A match on either constant builds a copy that keeps every field of the original,
            // scan code and timing included, and changes only the key code.
            if (keyEvent.ScanCode == GROUP_SEPARATOR_SCAN_CODE_JALRILOR_F10 || keyEvent.ScanCode == GROUP_SEPARATOR_SCAN_CODE)
            {
                //we want the Group Separator to be mapped to Space key

                return new[]
                {
                    new KeyEvent(keyEvent.DownTime, keyEvent.EventTime, keyEvent.Action, Keycode.Space,
                        keyEvent.RepeatCount, keyEvent.MetaState, keyEvent.DeviceId, keyEvent.ScanCode, keyEvent.Flags,
                        keyEvent.Source)
                };
            }
            else
            {
                //other keys are always passed unchanged

                return new[] { keyEvent };
            }
        }
    }
}
