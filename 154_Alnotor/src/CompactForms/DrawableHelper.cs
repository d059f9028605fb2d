using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Поддержка устаревших методов для работы с фоном
    /// </summary>
    public static class DrawableHelper
    {
        private static int osVersion = -1;
        private static int buildJ = -1;
        
        /// <summary>
        /// The SDK level is read once per process and cached, so each call only compares two ints.
        /// </summary>
        static DrawableHelper()
        {
            osVersion = (int) Build.VERSION.SdkInt;
            buildJ = (int) BuildVersionCodes.JellyBean;
        }

        /// <summary>
        /// Безопасный метод для установки фоновой картики, без привязки к версии SDK
        /// </summary>
        public static void SetBackgroundDraw(this View view, Drawable background)
        {
            // A null view is silently ignored. A null background is passed through and clears the
            // current one.
            if (view != null)
            {
                // View.Background maps to setBackground, which exists only from API 16
                // (JellyBean). Older devices must use the deprecated SetBackgroundDrawable
                // instead.
                if (osVersion < buildJ)
                {
                    #pragma warning disable 618
                    // ReSharper disable DeprecatedUsage
                    view.SetBackgroundDrawable(background);
                    #pragma warning restore 618
                    // ReSharper restore DeprecatedUsage
                }
                else
                {
                    view.Background = background;
                }
            }
        }
    }
}
