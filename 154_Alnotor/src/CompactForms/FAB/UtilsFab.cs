/*
 * Small helpers for floating action button code: converting dp to pixels and checking the running
 * Android API level.
 */
using Android.Content;
using Android.OS;
using System;

namespace Alnotor.CompactForms.FAB
{
    internal static class UtilsFab
    {
        /// <summary>
        /// Multiplies by the screen density and rounds with Math.Round, which goes to the even
        /// integer at .5: 15 dp at density 1.5 gives 22.5, so 22, and 16 dp at density 2 gives 32.
        /// </summary>
        public static int dpToPx(Context context, float dp)
        {
            float density = context.Resources.DisplayMetrics.Density;
            return (int)Math.Round((double)(dp * density));
        }

        /// <summary>
        /// API levels 16 and 21 are the platform's Jelly Bean and Lollipop releases.
        /// </summary>
        public static bool HasJellyBean()
        {
            return (int)Build.VERSION.SdkInt >= 16;
        }

        public static bool HasLollipop()
        {
            return (int)Build.VERSION.SdkInt >= 21;
        }
    }
}
