/*
 * Generates synthetic input for UI tests. Text, taps, swipes, moves and key presses become Android
 * KeyEvent and MotionEvent objects. Every one of them passes through InjectInputEvent, which calls
 * InputManager's injectInputEvent by reflection on the input service obtained from the owner form.
 * All motion events of one gesture share a single timestamp taken when the gesture starts.
 */
using System;
using Android.Graphics;
using Android.Hardware.Input;
using Android.OS;
using Android.Views;
using Java.Lang;
using Class = Java.Lang.Class;
using Enum = System.Enum;
using String = System.String;

namespace Alnotor.Warehouse.Compact.Testing
{
    public class EventInjector
    {
        public static void SendText(Java.Lang.String text)
        {
            StringBuffer buf = new StringBuffer(text);
            bool encodedChar = false;
            // Turns each "%s" into a single space: after a '%', an 's' becomes ' ' and the '%'
            // before it is deleted, with i stepped back to keep the scan aligned; for example,
            // "a%sb" becomes "a b".
            for (int i = 0; i < buf.Length(); i++)
            {
                if (encodedChar)
                {
                    encodedChar = false;

                    if (buf.CharAt(i) == 's')
                    {
                        buf.SetCharAt(i, ' ');
                        buf.DeleteCharAt(--i);
                    }
                }

                if (buf.CharAt(i) == '%')
                {
                    encodedChar = true;
                }
            }
            // The virtual keyboard's character map converts the characters into the key events
            // needed to type them, and each is injected in order.
            var keys = KeyCharacterMap.Load(KeyCharacterMap.VirtualKeyboard).GetEvents(buf.ToString().ToCharArray());

            foreach (var key in keys)
            {
                InjectKeyEvent(key);
            }
        }

        public static void SendSwipe(InputSourceType inputSource, float x1, float y1, float x2, float y2)
        {
            var now = SystemClock.UptimeMillis();
            InjectMotionEvent(
                inputSource, MotionEventActions.Down, now, x1, y1, 1.0f);
            // Ten Move events at fractions 1/11 to 10/11 of the path fall between Down and Up; for
            // example, going from x 0 to 110 they land at 10, 20, up to 100.
            for (int i = 1; i < 11; i++)
            {
                float alpha = i / 11f;
                InjectMotionEvent(
                    inputSource, MotionEventActions.Move, now,
                    Lerp(x1, x2, alpha), Lerp(y1, y2, alpha), 1.0f);
            }
            InjectMotionEvent(
                inputSource, MotionEventActions.Up, now, x2, y2, 0.0f);
        }
        public static void SendTap(InputSourceType inputSource, float x, float y)
        {
            var now = SystemClock.UptimeMillis();
            InjectMotionEvent(
                inputSource, MotionEventActions.Down, now, x, y, 1.0f);
            InjectMotionEvent(
                inputSource, MotionEventActions.Up, now, x, y, 0.0f);
        }
        public static void SendMove(InputSourceType inputSource, float dx, float dy)
        {
            var now = SystemClock.UptimeMillis();
            // dx and dy are passed straight through as the event's x and y, with pressure 0.
            InjectMotionEvent(
                inputSource, MotionEventActions.Move, now, dx, dy, 0.0f);
        }

        private static void InjectKeyEvent(KeyEvent event1)
        {
            InjectInputEvent(event1);
            return;
        }
        private static void InjectMotionEvent(InputSourceType inputSource, MotionEventActions action, long when,
            float x, float y, float pressure)
        {
            // Down time and event time are both when; the remaining arguments set size 1, meta
            // state 0, x and y precision 1, device 0 and edge flags 0.
            var event1 = MotionEvent.Obtain(when, when, action, x, y, pressure, 1.0f, 0, 1.0f, 1.0f, 0, 0);
            event1.SetSource(inputSource);
            InjectInputEvent(event1);
        }
        public static void InjectInputEvent(InputEvent event1)
        {
            // The method is looked up with an InputEvent parameter and an int parameter; if none
            // is found, the event is dropped without an error.
            var injectInputEventMethod = Java.Lang.Class.FromType(typeof(InputManager))
                .GetMethod("injectInputEvent", Class.FromType(typeof(InputEvent)), Java.Lang.Integer.Type);

            if (injectInputEventMethod != null)
            {
                // The target instance is the owner form's input service, and 0 is passed as the
                // int argument.
                injectInputEventMethod.Invoke(Alnotor.CompactForms.FormStack.OwnerForm.GetSystemService(Android.Content.Context.InputService), event1,
                    new Integer(0));
            }
            return;
        }
        private static float Lerp(float a, float b, float alpha)
        {
            return (b - a) * alpha + a;
        }

        public static void SendKeyEvent(Keycode keyCode)
        {
            var now = SystemClock.UptimeMillis();
            // A Down followed by an Up with the same timestamp makes a single press of keyCode
            // from the keyboard source.
            InjectKeyEvent(
                new KeyEvent(now, now, KeyEventActions.Down, keyCode, 0, 0, -1, 0, 0, InputSourceType.Keyboard));
            InjectKeyEvent(new KeyEvent(now, now, KeyEventActions.Up, keyCode, 0, 0, -1, 0, 0, InputSourceType.Keyboard));
        }
    }
}
