// Stand-in for Android's toast (Android.Widget.Toast; part of the Mono.Android stand-in): there is no screen, so a shown
// toast is written to the log as Android.Util.Log writes a line.
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public virtual void Show() => Android.Util.Log.Info("Toast", text);
    }
}
