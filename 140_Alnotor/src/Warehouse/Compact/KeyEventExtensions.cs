/*
 * Builds altered copies of Android KeyEvents by passing fields to the KeyEvent constructor, since
 * each helper changes one value and keeps the rest. MapWhen applies a mapping only when a
 * condition holds, and the Replace helpers build on it. CreateKeyEvent converts a CustomKeyEvent
 * field by field.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Views;
using Alnotor.PluginInterop;

namespace Alnotor.Warehouse.Compact
{
    public static class KeyEventExtensions
    {
        /// <summary>
        /// Returns the source event itself, not a copy, when the condition is false.
        /// </summary>
        public static KeyEvent MapWhen(this KeyEvent sourceEvent, Func<KeyEvent, bool> condition, Func<KeyEvent, KeyEvent> mapping)
        {
            return condition(sourceEvent) ? mapping(sourceEvent) : sourceEvent;
        }

        /// <summary>
        /// Passes DownTime as both down time and event time, so the copy's EventTime becomes its
        /// DownTime. WithKeyAction does the same. Call WithEventTime afterwards to set the event
        /// time.
        /// </summary>
        public static KeyEvent WithKeyCode(this KeyEvent sourceEvent, Keycode keycode)
        {
            return new KeyEvent(sourceEvent.DownTime, sourceEvent.DownTime, sourceEvent.Action, keycode,
                sourceEvent.RepeatCount, sourceEvent.MetaState, sourceEvent.DeviceId, sourceEvent.ScanCode,
                sourceEvent.Flags, sourceEvent.Source);
        }

        public static KeyEvent WithKeyAction(this KeyEvent sourceEvent, KeyEventActions action)
        {
            return new KeyEvent(sourceEvent.DownTime, sourceEvent.DownTime, action, sourceEvent.KeyCode,
                sourceEvent.RepeatCount, sourceEvent.MetaState, sourceEvent.DeviceId, sourceEvent.ScanCode,
                sourceEvent.Flags, sourceEvent.Source);
        }

        /// <summary>
        /// Only this helper keeps the original down time and sets the event time independently.
        /// </summary>
        public static KeyEvent WithEventTime(this KeyEvent sourceEvent, long eventTime)
        {
            return new KeyEvent(sourceEvent.DownTime, eventTime, sourceEvent.Action, sourceEvent.KeyCode,
                sourceEvent.RepeatCount, sourceEvent.MetaState, sourceEvent.DeviceId, sourceEvent.ScanCode,
                sourceEvent.Flags, sourceEvent.Source);
        }

        public static KeyEvent ReplaceSpeicifiedKeyCode(this KeyEvent sourceEvent, Keycode replaced, Keycode replacement)
        {
            // Events with any other key code come back unchanged, so this can be applied to every
            // event.
            return sourceEvent.MapWhen(k => k.KeyCode == replaced, k => k.WithKeyCode(replacement));
        }
        public static KeyEvent ReplaceEscWithBack(this KeyEvent sourceEvent)
        {
            return sourceEvent.ReplaceSpeicifiedKeyCode(Keycode.Escape, Keycode.Back);
        }
        /// <summary>
        /// Copies all ten fields, including EventTime, with no changes.
        /// </summary>
        public static KeyEvent CreateKeyEvent(CustomKeyEvent customKeyEvent)
        {
            return new KeyEvent(
                customKeyEvent.DownTime, 
                customKeyEvent.EventTime, 
                customKeyEvent.Action, 
                customKeyEvent.KeyCode, 
                customKeyEvent.RepeatCount, 
                customKeyEvent.MetaState, 
                customKeyEvent.DeviceId, 
                customKeyEvent.ScanCode, 
                customKeyEvent.Flags, 
                customKeyEvent.Source);
        }
    }
}
