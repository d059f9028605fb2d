/*
 * A Drawable that fills its whole bounds with one solid colour using an anti-aliased fill paint.
 * Alpha and colour filter changes go to that paint and then trigger a redraw.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using System;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Gives the Java class name that the runtime uses for this type's Java peer.
    /// </summary>
    [global::Android.Runtime.Register("alnotor/compactforms/ListItemPressedDrawable")]
    internal sealed class ListItemPressedDrawable : Drawable
    {
        private readonly Paint _fillPaint;

        public ListItemPressedDrawable(Color fillColor)
        {
            _fillPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = fillColor
            };
            _fillPaint.SetStyle(Paint.Style.Fill);
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object. No colour is supplied here, so the
        /// fill is transparent.
        /// </summary>
        public ListItemPressedDrawable(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            _fillPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = Color.Transparent
            };
            _fillPaint.SetStyle(Paint.Style.Fill);
        }

        public override void Draw(Canvas canvas)
        {
            var bounds = Bounds;

            // An empty bounds rectangle draws nothing.
            if (!bounds.IsEmpty)
                canvas.DrawRect(bounds, _fillPaint);
        }

        /// <summary>
        /// Always reports translucent, whatever the fill colour is.
        /// </summary>
        public override int Opacity => (int)Format.Translucent;

        public override void SetAlpha(int alpha)
        {
            _fillPaint.Alpha = alpha;
            InvalidateSelf();
        }

        public override void SetColorFilter(ColorFilter? colorFilter)
        {
            _fillPaint.SetColorFilter(colorFilter);
            InvalidateSelf();
        }
    }
}
