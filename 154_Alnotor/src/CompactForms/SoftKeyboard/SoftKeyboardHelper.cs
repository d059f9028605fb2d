using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace Alnotor.CompactForms.SoftKeyboard
{
    /// <summary>
    /// Shows and hides the soft keyboard through the input method manager (in no part; written from MainActivity, its
    /// caller).
    /// </summary>
    public static class SoftKeyboardHelper
    {
        private static InputMethodManager Manager(Context context)
        {
            return (InputMethodManager)context.GetSystemService(Context.InputMethodService);
        }

        public static void HideKeyboard(Context context, View view, HideSoftInputFlags flags)
        {
            Manager(context)?.HideSoftInputFromWindow(view.WindowToken, flags);
        }

        public static void ShowKeyboard(Context context, View view, ShowFlags flags)
        {
            Manager(context)?.ShowSoftInput(view, flags);
        }

        public static void ToggleKeyboard(Context context, ShowFlags flags)
        {
            Manager(context)?.ToggleSoftInput(flags, HideSoftInputFlags.None);
        }
    }
}
