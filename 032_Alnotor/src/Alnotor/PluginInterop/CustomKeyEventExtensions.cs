/*
 * Provides chainable transforms for CustomKeyEvent that never change their input. Each With method
 * builds a new event through the full constructor, copying every property and replacing one.
 * MapWhen applies a mapping only when a predicate holds. ReplaceSpeicifiedKeyCode combines the two
 * to swap one key code for another, and ReplaceEscWithBack fixes that swap to Escape and Back.
 * Calls chain, for example e.ReplaceEscWithBack().WithEventTime(t).
 */
using Android.Views;
using System;

namespace Alnotor.PluginInterop
{
    /// <summary>
    /// Extensions for custom keyboard event
    /// </summary>
    public static class CustomKeyEventExtensions
    {
        /// <summary>
        /// Maps source key event to destiantion key event
        /// based on the onditon
        /// </summary>
        /// <param name="sourceEvent">The source key event</param>
        /// <param name="condition">The condition to execute mapping</param>
        /// <param name="mapping">How to map the source event to destiantion event</param>
        /// <returns>The destiantion event</returns>
        public static CustomKeyEvent MapWhen(this CustomKeyEvent sourceEvent,
            Func<CustomKeyEvent, bool> condition,
            Func<CustomKeyEvent, CustomKeyEvent> mapping)
        {
            // The condition is called exactly once, and the mapping only when the condition
            // returns true. A null sourceEvent is passed to both unchanged.
            if (condition(sourceEvent))
            {
                return mapping(sourceEvent);
            }

            // Returns the same instance, not a copy, when the condition is false. A caller that
            // later uses the setters on the result also changes the source.
            return sourceEvent;
        }

        /// <summary>
        /// With the key code and keep other properties not changed
        /// </summary>
        /// <param name="sourceEvent">The source key event</param>
        /// <param name="keycode">The key code for the destination event</param>
        /// <returns>The destiantion event</returns>
        public static CustomKeyEvent WithKeyCode(this CustomKeyEvent sourceEvent, Keycode keycode)
        {
            // A fresh object leaves the source untouched even though CustomKeyEvent has public
            // setters. Only the key code differs: ScanCode still holds the hardware code of the
            // original key.
            var dest = new CustomKeyEvent(
                action: sourceEvent.Action,
                keyCode: keycode,
                downTime: sourceEvent.DownTime,
                eventTime: sourceEvent.EventTime,
                repeatCount: sourceEvent.RepeatCount,
                metaState: sourceEvent.MetaState,
                deviceId: sourceEvent.DeviceId,
                scanCode: sourceEvent.ScanCode,
                flags: sourceEvent.Flags,
                source: sourceEvent.Source);
            return dest;
        }

        /// <summary>
        /// With the action and keep other properties not changed
        /// </summary>
        /// <param name="sourceEvent">The source key event</param>
        /// <param name="action">The action for destiantion event</param>
        /// <returns>The destiantion event</returns>
        public static CustomKeyEvent WithKeyAction(this CustomKeyEvent sourceEvent, KeyEventActions action)
        {
            // Same copy pattern as WithKeyCode with only Action replaced. Turning a down event
            // into an up event, for example, keeps RepeatCount and both times as they were.
            var dest = new CustomKeyEvent(
                action: action,
                keyCode: sourceEvent.KeyCode,
                downTime: sourceEvent.DownTime,
                eventTime: sourceEvent.EventTime,
                repeatCount: sourceEvent.RepeatCount,
                metaState: sourceEvent.MetaState,
                deviceId: sourceEvent.DeviceId,
                scanCode: sourceEvent.ScanCode,
                flags: sourceEvent.Flags,
                source: sourceEvent.Source);
            return dest;
        }

        /// <summary>
        /// With the event time and keep other properties not changed
        /// </summary>
        /// <param name="sourceEvent">The source key event</param>
        /// <param name="eventTime">The action for destiantion event</param>
        /// <returns>The destiantion event</returns>
        public static CustomKeyEvent WithEventTime(this CustomKeyEvent sourceEvent, long eventTime)
        {
            // Only EventTime changes. DownTime is kept, so the span between the two times follows
            // whatever value is given here.
            var dest = new CustomKeyEvent(
                action: sourceEvent.Action,
                keyCode: sourceEvent.KeyCode,
                downTime: sourceEvent.DownTime,
                eventTime: eventTime,
                repeatCount: sourceEvent.RepeatCount,
                metaState: sourceEvent.MetaState,
                deviceId: sourceEvent.DeviceId,
                scanCode: sourceEvent.ScanCode,
                flags: sourceEvent.Flags,
                source: sourceEvent.Source);
            return dest;
        }
        
        /// <summary>
        /// Replaces the specified keycode of an event with the replacement.
        /// </summary>
        /// <param name="sourceEvent">The source key event</param>
        /// <param name="replaced">The key code to be replaced</param>
        /// <param name="replacement">The key code to be used instead of the replaced</param>
        /// <returns>The destiantion event</returns>
        public static CustomKeyEvent ReplaceSpeicifiedKeyCode(
            this CustomKeyEvent sourceEvent,
            Keycode replaced,
            Keycode replacement)
        {
            // Example: an event with KeyCode Escape and Action Down becomes a new event with
            // KeyCode Back and every other property equal. An event with any other key code comes
            // back as the same instance.
            return
                sourceEvent.MapWhen(
                      condition: k => k.KeyCode == replaced,
                      mapping: k => k.WithKeyCode(replacement));
        }

        /// <summary>
        /// By default, Function+Escape is keycode 111, which is the ESCAPE key and
        /// is not useful for many applications. Converting it to the BACK key enables
        /// Function+Escape to be a convenient shortcut for the BACK soft key.
        /// </summary>
        /// <param name="sourceEvent">The source key event</param>
        /// <returns>The destiantion event</returns>
        public static CustomKeyEvent ReplaceEscWithBack(
            this CustomKeyEvent sourceEvent)
        {
            // Only the key code is swapped. MetaState, Flags and ScanCode of the original Escape
            // press are carried over unchanged.
            return sourceEvent.ReplaceSpeicifiedKeyCode(Keycode.Escape, Keycode.Back);
        }
    }
}
