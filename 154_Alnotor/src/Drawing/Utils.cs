/*
 * Stateless conversions between the WinForms-style types of the forms layer and Android types:
 * font styles to typeface styles and back, the Common alignment enum to the Drawing one, and
 * Android key codes to WinForms Keys. It also adds View extensions that convert coordinates to
 * screen, window or client space and that set a layout width or height.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Util;
using System.Drawing;
using Java.Lang;


namespace Alnotor.Drawing
{
    public class FontUtils
    {
        /// <summary>
        /// Only exactly Bold or exactly Italic map across; combined styles such as Bold|Italic, and
        /// any other flags, give Normal.
        /// </summary>
        public static Android.Graphics.TypefaceStyle FontStyleToTypefaceStyle(System.Drawing.FontStyle fs)
        { 
            switch (fs)
            {
                case FontStyle.Bold: return TypefaceStyle.Bold;
                case FontStyle.Italic: return TypefaceStyle.Italic;
                default: return TypefaceStyle.Normal;
            }
        }

        /// <summary>
        /// Only Bold and Italic map across; BoldItalic and every other style give Regular.
        /// </summary>
        public static FontStyle TypefaceStyleToFontStyle(Android.Graphics.TypefaceStyle tfs)
        {
            switch (tfs)
            {
                case TypefaceStyle.Bold: return FontStyle.Bold;
                case TypefaceStyle.Italic: return FontStyle.Italic;
                default: return FontStyle.Regular;
            }
        }
    }

    // Расширение функционала view.
    public static class ViewExtentions
    {
        /// <summary>
        /// Any value not listed falls back to TopLeft.
        /// </summary>
        public static Drawing.ContentAlignment ToDrawingAlignment(this Common.ContentAlignment ca)
        {
            switch (ca)
            {
                case Common.ContentAlignment.TopLeft: return Drawing.ContentAlignment.TopLeft;
                case Common.ContentAlignment.TopCenter: return Drawing.ContentAlignment.TopCenter;
                case Common.ContentAlignment.TopRight: return Drawing.ContentAlignment.TopRight;
                case Common.ContentAlignment.MiddleLeft: return Drawing.ContentAlignment.MiddleLeft;
                case Common.ContentAlignment.MiddleCenter: return Drawing.ContentAlignment.MiddleCenter;
                case Common.ContentAlignment.MiddleRight: return Drawing.ContentAlignment.MiddleRight;
                case Common.ContentAlignment.BottomLeft: return Drawing.ContentAlignment.BottomLeft;
                case Common.ContentAlignment.BottomCenter: return Drawing.ContentAlignment.BottomCenter;
                case Common.ContentAlignment.BottomRight: return Drawing.ContentAlignment.BottomRight;
                default: return Drawing.ContentAlignment.TopLeft;
            }
        }

        public static System.Windows.Forms.Keys ToWinFormsKey(this Android.Views.Keycode kc)
        {
            System.Windows.Forms.Keys result;
            // Digit keys map by offset, so Num5 becomes D0 + 5, which is D5.
            if (kc >= Android.Views.Keycode.Num0 && kc <= Android.Views.Keycode.Num9)
                return System.Windows.Forms.Keys.D0 + (kc - Android.Views.Keycode.Num0);
            switch (kc)
            {
                case Android.Views.Keycode.DpadLeft: return System.Windows.Forms.Keys.Left;
                case Android.Views.Keycode.DpadRight: return System.Windows.Forms.Keys.Right;
                case Android.Views.Keycode.DpadUp: return System.Windows.Forms.Keys.Up;
                case Android.Views.Keycode.DpadDown: return System.Windows.Forms.Keys.Down;
                case Android.Views.Keycode.Del: return System.Windows.Forms.Keys.Back;
            }
            // Other codes are matched by enum name, so Keycode.A gives Keys.A; when no Keys member
            // has that name, TryParse leaves result at its default of 0, Keys.None.
            System.Enum.TryParse(kc.ToString(), out result);
            return result;
        }
  

        /// <summary>
        /// Converts rect into client coordinates of the view.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static System.Drawing.Rectangle RectangleToClient(this Android.Views.View view, System.Drawing.Rectangle rect)
        {
            // PointToScreen with Point.Empty yields the view's screen origin, which is subtracted
            // from the rectangle's position while its size is kept.
            var origin = view.PointToScreen(System.Drawing.Point.Empty);
            return new System.Drawing.Rectangle(rect.X - origin.X, rect.Y - origin.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Gets the location of the view in its window.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static System.Drawing.Point PointToClient(this Android.Views.View view, System.Drawing.Point pt)
        {
            // GetLocationInWindow overwrites both array elements, so the result is the view's
            // window location whatever pt is.
            int[] c = new int[] { pt.X, pt.Y };
            view.GetLocationInWindow(c);
            return new System.Drawing.Point(c[0], c[1]);
        }

        /// <summary>
        /// Converts view local coordinates into screen coordinates.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static System.Drawing.Point PointToScreen(this Android.Views.View view, System.Drawing.Point pt)
        {
            // The view's position on the screen is added to pt.
            int[] c = new int[] { pt.X, pt.Y };
            view.GetLocationOnScreen(c);
            // A view at (100,200) on screen and pt (5,7) give (105,207).
            return new System.Drawing.Point(c[0] + pt.X, c[1] + pt.Y);
        }

        public static System.Drawing.Point PointToScreen(this Android.Views.IViewParent view, System.Drawing.Point pt)
        {
            var v = view as Android.Views.View;
            if (v != null)
            {
                return v.PointToScreen(pt);
            }
            // A parent that is not a View returns pt unchanged.
            return pt;
        }

        public static void SetHeight(this Android.Views.View view, int height)
        {
            // Without layout parameters, new MarginLayoutParams are created that keep the view's
            // current width; otherwise only the height field changes.
            if (view.LayoutParameters == null)
                view.LayoutParameters = new Android.Views.ViewGroup.MarginLayoutParams(view.Width, height);
            else
                view.LayoutParameters.Height = height;
        }

        public static void SetWidth(this Android.Views.View view, int width)
        {
            // Without layout parameters, new MarginLayoutParams are created that keep the view's
            // current height; otherwise only the width field changes.
            if (view.LayoutParameters == null)
                view.LayoutParameters = new Android.Views.ViewGroup.MarginLayoutParams(width, view.Height);
            else
                view.LayoutParameters.Width = width;
        }
    }



}
