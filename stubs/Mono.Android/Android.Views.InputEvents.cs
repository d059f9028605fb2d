// Stand-in for Mono.Android's input events, for 140's test-script event injector: a motion event is made (MotionEvent.Obtain, in Android.Views.cs; nothing
// reads it: nothing is injected); no key character map is loaded (GetEvents finds no events for the text: null, as
// Android's for characters the map cannot produce); the uptime clock counts from the process's start. No Java VM is
// here: the injector's reflected InputManager.injectInputEvent injects nothing.
using System.Diagnostics;

namespace Android.Views
{
    public abstract class InputEvent : Java.Lang.Object
    {
    }

    public class KeyCharacterMap : Java.Lang.Object
    {
        public const int VirtualKeyboard = -1;

        public static KeyCharacterMap Load(int deviceId) => new KeyCharacterMap();

        public KeyEvent[] GetEvents(char[] chars) => null;
    }
}

namespace Android.OS
{
    public static class SystemClock
    {
        static readonly Stopwatch uptime = Stopwatch.StartNew();

        public static long UptimeMillis() => uptime.ElapsedMilliseconds;
    }
}

namespace Java.Lang
{
    public sealed class StringBuffer : Object
    {
        readonly System.Text.StringBuilder buffer;

        public StringBuffer(String text) { buffer = new System.Text.StringBuilder(text.ToString()); }

        public int Length() => buffer.Length;
        public char CharAt(int index) => buffer[index];
        public void SetCharAt(int index, char ch) { buffer[index] = ch; }
        public StringBuffer DeleteCharAt(int index) { buffer.Remove(index, 1); return this; }
        public override string ToString() => buffer.ToString();
    }
}
