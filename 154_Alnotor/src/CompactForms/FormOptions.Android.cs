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

        /// <summary>The device's key that acts as Enter in text boxes (none by default).</summary>
        public static Keycode EnterKey { get; set; }
    }
}
