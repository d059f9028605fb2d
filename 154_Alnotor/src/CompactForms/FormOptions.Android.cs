using Android.Views;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The Android forms' options (the Android version of the shared FormOptions, written from its Android callers):
    /// the device's escape key, an Android key code, and the full-screen kiosk mode.
    /// </summary>
    public static class FormOptions
    {
        public static Keycode EscapeKey { get; set; } = Keycode.Escape;

        public static bool Kiosk { get; set; }
    }
}
