// Stand-in for the Mono.Android (Xamarin/.NET for Android) widgets, drawables, touch and dialog-key events that the
// handheld client's Android forms (154's CompactForms, 140's Android views) use: called members only; nothing is
// drawn or shown here.
using System;

namespace Android.Widget
{
    public class ImageView : Android.Views.View
    {
        public ImageView(Android.Content.Context context) : base(context) { }
    }
}

namespace Android.Graphics
{
    /// <summary>An integer rectangle (left, top, right, bottom).</summary>
    public sealed class Rect : Java.Lang.Object
    {
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }
}

namespace Android.Graphics.Drawables
{
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public sealed class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; set; }
        public float GetX() => X;
        public float GetY() => Y;
        public float X { get; set; }
        public float Y { get; set; }
    }

    public sealed class InputDevice : Java.Lang.Object
    {
        public bool IsExternal { get; set; }
        public bool IsVirtual { get; set; }
    }
}

namespace Android.Content
{
    public class DialogKeyEventArgs : EventArgs
    {
        public DialogKeyEventArgs(bool handled, Android.Views.Keycode keyCode, Android.Views.KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
        public bool Handled { get; set; }
        public Android.Views.Keycode KeyCode { get; }
        public Android.Views.KeyEvent Event { get; }
    }
}

namespace Java.Lang
{
    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }
}

namespace Android.Util
{
    /// <summary>The display's metrics: a medium-density (160 dpi) screen here.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
    }
}

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        // No image decoder here: a stream gives no bitmap.
        public static Bitmap DecodeStream(System.IO.Stream stream) => null;
        public static Bitmap DecodeStream(System.IO.Stream stream, Rect outPadding, Options opts) => null;
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id, Options opts) => null;
    }
}
