/*
 * Holds drawing helpers over Android graphics: a paint event payload pairing a canvas with a clip
 * rectangle, text measuring and line height from a Paint, and slide animations whose resource ids
 * come from the current form style.
 */
using Android.Graphics;
using System;
using System.Drawing;

namespace Alnotor.CompactForms
{
    public class PaintEventArgs : EventArgs
    {
        public PaintEventArgs(Canvas graphics, Rectangle clipRectangle)
        {
            Graphics = graphics;
            ClipRectangle = clipRectangle;
        }

        public Rectangle ClipRectangle { get; }
        public Canvas Graphics { get; }
    }

    public class PaintOps
    {
        /// <summary>
        /// The size comes from the ink bounds that GetTextBounds reports, not from the advance
        /// width; null or empty text returns SizeF.Empty without touching the paint.
        /// </summary>
        public static SizeF MeasureText(string s, Paint p)
        {
            if (string.IsNullOrEmpty(s))
                return SizeF.Empty;

            Rect r = new Rect();
            p.GetTextBounds(s, 0, s.Length, r);
            return new SizeF(r.Width(), r.Height());
        }

        public static SizeF MeasureText(char[] s, Paint p)
        {
            // An empty array returns SizeF.Empty; otherwise it is measured like the string
            // overload.
            if (s.Length == 0)
                return SizeF.Empty;

            Rect r = new Rect();
            p.GetTextBounds(s, 0, s.Length, r);
            return new SizeF(r.Width(), r.Height());
        }

        public static int GetTextCellHeight(Paint p)
        {
            // Ascent is negative above the baseline, so negating it and adding Descent gives the
            // full font height, and a third is added as spacing, e.g. ascent -30 and descent 9
            // give 39 + 13 = 52.
            var basicMetrics = -(int)p.Ascent() + (int)p.Descent();
            return basicMetrics + basicMetrics / 3;
        }

        public static void SlideDown(Android.Content.Context ctx, Android.Views.View v)
        {
            // Loads the animation anew on each call and restarts it on the view; a null view
            // leaves the loaded animation unused.
            var animation = Android.Views.Animations.AnimationUtils.LoadAnimation(ctx, FormStyle.CurrentStyle.SlideDownAnimationResId);
            if (animation != null)
            {
                animation.Reset();

                if (v != null)
                {
                    v.ClearAnimation();
                    v.StartAnimation(animation);
                }
            }
        }

        public static void SlideUp(Android.Content.Context ctx, Android.Views.View v)
        {
            // Mirrors SlideDown with the style's slide-up animation resource.
            var animation = Android.Views.Animations.AnimationUtils.LoadAnimation(ctx, FormStyle.CurrentStyle.SlideUpAnimationResId);
            if (animation != null)
            {
                animation.Reset();

                if (v != null)
                {
                    v.ClearAnimation();
                    v.StartAnimation(animation);
                }
            }
        }
    }
}
