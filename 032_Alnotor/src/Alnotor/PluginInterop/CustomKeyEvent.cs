/*
 * Holds a plain, settable copy of the fields of an Android KeyEvent so a key press can be kept,
 * altered and passed on as an ordinary object. The KeyEvent constructor reads each value from the
 * platform event and forwards it to the full constructor, which is the only place fields are
 * assigned. The extension methods build modified copies through that same constructor. The
 * parameterless constructor lets a deserializer such as Json.NET create an instance and then fill
 * the setters.
 */
using Android.Views;
using System;
using System.Linq;

namespace Alnotor.PluginInterop
{
    /// <summary>
    /// Custom keyboard event object
    /// </summary>
    public class CustomKeyEvent
    {
        /// <summary>
        /// Every property starts at its type's default: the enums at their zero value and the
        /// numbers at 0.
        /// </summary>
        public CustomKeyEvent()
        {

        }

        /// <summary>
        /// Initializes a new key press.
        /// </summary>
        /// <param name="keyEvent">Key press event info</param>
        public CustomKeyEvent(KeyEvent keyEvent) :
            this(
                action: keyEvent.Action,
                keyCode: keyEvent.KeyCode,
                downTime: keyEvent.DownTime,
                eventTime: keyEvent.EventTime,
                repeatCount: keyEvent.RepeatCount,
                metaState: keyEvent.MetaState,
                deviceId: keyEvent.DeviceId,
                scanCode: keyEvent.ScanCode,
                flags: keyEvent.Flags,
                source: keyEvent.Source)
        {

        }

        /// <summary>
        /// Initializes a new key press.
        /// </summary>
        /// <param name="action">Key event action</param>
        /// <param name="keyCode">Key code</param>
        /// <param name="downTime">Key down time</param>
        /// <param name="eventTime">Event time</param>
        /// <param name="repeatCount">Repeat count</param>
        /// <param name="metaState">Meta key info</param>
        /// <param name="deviceId">Device id</param>
        /// <param name="scanCode">Scan code</param>
        /// <param name="flags">Key event flags</param>
        /// <param name="source">Key event input source</param>
        public CustomKeyEvent(KeyEventActions action, Keycode keyCode, long downTime, long eventTime,
            int repeatCount, MetaKeyStates metaState, int deviceId, int scanCode, KeyEventFlags flags, InputSourceType source)
        {
            // Every constructor path ends here, as do the copies made in CustomKeyEventExtensions.
            // A new property must be added to this parameter list, to the KeyEvent constructor and
            // to each With method, or copies will reset it to its default.
            Action = action;
            KeyCode = keyCode;
            // The two times are copied exactly as given, with no unit conversion.
            DownTime = downTime;
            EventTime = eventTime;
            RepeatCount = repeatCount;
            MetaState = metaState;
            DeviceId = deviceId;
            ScanCode = scanCode;
            Flags = flags;
            Source = source;
        }

        /// <summary>
        /// Key event action
        /// </summary>
        public KeyEventActions Action { get; set; }

        /// <summary>
        ///  The key code
        /// </summary>
        public Keycode KeyCode { get; set; }

        /// <summary>
        /// The time (in System.Environment.TickCount representation) at which the key button was first pressed.
        /// </summary>
        public long DownTime { get; set; }

        /// <summary>
        /// The time (in System.Environment.TickCount representation) at which this
        /// event occured.
        /// </summary>
        public long EventTime { get; set; }

        /// <summary>
        /// For View.OnKeyDown(Keycode, KeyEvent) and View.OnKeyMultiple(Keycode, int, KeyEvent), this is the number of times the key
        /// has repeated with the first key down starting at 0 and counting up from
        /// there. For View.OnKeyUp(Keycode, KeyEvent), this is always equal to zero.
        /// </summary>
        public int RepeatCount { get; set; }

        /// <summary>
        /// Returns the state of the meta keys.
        /// </summary>
        public MetaKeyStates MetaState { get; set; }

        /// <summary>
        ///  The device ID that generated the key event.
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Returns the hardware key ID of this key event. The hardware key id is defined by the
        /// <item><description>Current hardware (keyboard, remote, etc) that sends the key events.</description></item>
        /// <item><description>Device driver running on the kernel that talks to the hardware keyboard.</description></item>
        /// <item><description>Key layout mapping defined in the system (AndroidKeyLayout.mk).</description></item>
        /// The scan code is retrieved from the driver, which is then mapping to the key code in Keyevent.cs
        /// </summary>
        public int ScanCode { get; set; }

        /// <summary>
        /// Return the flags for this key event.
        /// </summary>
        public KeyEventFlags Flags { get; set; }

        /// <summary>
        /// Returns the source of the event.
        /// </summary>
        public InputSourceType Source { get; set; }
    }
}
