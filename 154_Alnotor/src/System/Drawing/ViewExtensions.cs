/*
 * Bridges Android views to Windows Forms-style code by converting alignment values and key codes,
 * translating points between screen and view coordinates, and setting a view's width or height
 * through its layout parameters. The coordinate helpers read the view's screen position anew on
 * each call, so results follow wherever the view is at that moment.
 */
using System.Windows.Forms;
using Android.Views;
using Android.Widget;
using Alnotor.Compact;
using Alnotor.CompactForms;
using Alnotor.CompactForms.Layout;
using Alnotor.Parsing;

namespace System.Drawing
{
	/// <summary>
	/// Each value is a separate bit, with each row starting a new group of four bits: top at 1,
	/// middle at 16, bottom at 256.
	/// </summary>
	public enum ContentAlignment : long
	{
		None = 0,
		TopLeft = 1,
		TopCenter = 2,
		TopRight = 4,
		MiddleLeft = 16,
		MiddleCenter = 32, 
		MiddleRight = 64,
		BottomLeft = 256,
		BottomCenter = 512,
		BottomRight = 1024
	}

    public interface ISupportControlMethods
    {
        int GetControlWidth();
        void SetControlWidth(int width);
        int GetControlHeight();
        void SetControlHeight(int height);
    }

    public static class ViewExtentions
    {
        public static ContentAlignment ToDrawingAlignment(this Alnotor.Common.ContentAlignment ca)
        {
            switch (ca)
            {
                case Alnotor.Common.ContentAlignment.TopLeft: return ContentAlignment.TopLeft;
                case Alnotor.Common.ContentAlignment.TopCenter: return ContentAlignment.TopCenter;
                case Alnotor.Common.ContentAlignment.TopRight: return ContentAlignment.TopRight;
                case Alnotor.Common.ContentAlignment.MiddleLeft: return ContentAlignment.MiddleLeft;
                case Alnotor.Common.ContentAlignment.MiddleCenter: return ContentAlignment.MiddleCenter;
                case Alnotor.Common.ContentAlignment.MiddleRight: return ContentAlignment.MiddleRight;
                case Alnotor.Common.ContentAlignment.BottomLeft: return ContentAlignment.BottomLeft;
                case Alnotor.Common.ContentAlignment.BottomCenter: return ContentAlignment.BottomCenter;
                case Alnotor.Common.ContentAlignment.BottomRight: return ContentAlignment.BottomRight;
            }
            // Values without a case above fall back to TopLeft.
            return ContentAlignment.TopLeft;
        }

        /// <summary>
        /// Digits, arrows and Del are mapped directly; other codes match by enum name, and one
        /// with no same-named Keys member leaves key at its default of zero.
        /// </summary>
        public static Keys ToWinFormsKey(this Android.Views.Keycode kc)
        {
            Keys key;
            if (kc >= Android.Views.Keycode.Num0 && kc <= Android.Views.Keycode.Num9)
                return Keys.D0 + (kc - Android.Views.Keycode.Num0);
            switch (kc)
            {
                case Android.Views.Keycode.DpadLeft: return Keys.Left;
                case Android.Views.Keycode.DpadRight: return Keys.Right;
                case Android.Views.Keycode.DpadUp: return Keys.Up;
                case Android.Views.Keycode.DpadDown: return Keys.Down;
                case Android.Views.Keycode.Del: return Keys.Back;
            }
            // Matching is by exact enum name, so Keycode.Enter becomes Keys.Enter and Keycode.A
            // becomes Keys.A; the parse result is ignored.
            Enum.TryParse(kc.ToString(), out key); 
            return key;
        }

        public static Rectangle RectangleToClient(this Android.Views.View view, Rectangle rect)
        {
            // Only the corner moves into client coordinates; width and height carry over
            // unchanged.
            return new Rectangle(view.PointToClient(rect.Location), rect.Size);
        }

        /// <summary>
        /// The view's screen position is subtracted from the screen point passed in.
        /// </summary>
        public static Point PointToClient(this Android.Views.View view, Point pt)
        {
            // GetLocationOnScreen overwrites both slots, replacing the seeded pt values; a view at
            // (100, 200) turns screen (150, 260) into (50, 60).
            var locationI = new int[2] { pt.X, pt.Y };
            view.GetLocationOnScreen(locationI);
            return new Point(pt.X - locationI[0], pt.Y - locationI[1]);
        }

        /// <summary>
        /// The view's screen position is added to the client point passed in.
        /// </summary>
        public static Point PointToScreen(this Android.Views.View view, Point pt)
        {
            // As in PointToClient both slots are overwritten; client (50, 60) in a view at (100,
            // 200) becomes (150, 260).
            var locationI = new int[2] { pt.X, pt.Y };
            view.GetLocationOnScreen(locationI);
            return new Point(pt.X + locationI[0], pt.Y + locationI[1]);
        }

        public static Point PointToScreen(this Android.Views.IViewParent view, Point pt)
        {
            // A parent that is not a View has no screen position here, so the point comes back
            // unchanged.
            var view1 = view as Android.Views.View;
            if (view1 != null)
            {
                return view1.PointToScreen(pt);
            }
            else
            {
                return pt;
            }
        }

        public static void SetHeight(this Android.Views.View view, int height)
        {
            if (view.LayoutParameters == null)
            {
                // With no params yet, the view's current Width, zero before its first layout,
                // fills the other dimension of new RelativeLayout params.
                view.LayoutParameters = new RelativeLayout.LayoutParams(view.Width, height);
            }
            else
            {
                // Existing params are edited in place, keeping their type and other settings.
                view.LayoutParameters.Height = height;
            }
        }
        public static void SetWidth(this Android.Views.View view, int width)
        {
            if (view.LayoutParameters == null)
            {
                // Mirrors SetHeight: new params keep the current Height, zero before the first
                // layout.
                view.LayoutParameters = new RelativeLayout.LayoutParams(width, view.Height);
            }
            else
            {
                view.LayoutParameters.Width = width;
            }
        }
    }
}
