/*
 * Draws a filled circle in the accent colour with a white check mark inside, centred in the
 * largest square that fits the bounds. The accent colour comes from the constructor, or from the
 * current FormStyle for the parameterless and JNI-handle constructors. The drawable reports a 40
 * dp intrinsic size for hosts that size from their drawable, though it scales to any bounds it is
 * given. Dp values are converted with Common.Context's screen density, falling back to 1 and
 * rounding to the nearest pixel with a 1 px minimum. Alpha and colour filters apply to both paints
 * together.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using System;

namespace Alnotor.CompactForms
{
    [global::Android.Runtime.Register("alnotor/compactforms/ProductCheckedIconDrawable")]
    internal sealed class ProductCheckedIconDrawable : Drawable
    {
        /// <summary>
        /// Both intrinsic width and height, in dp.
        /// </summary>
        private const int DefaultSizeDp = 40;
        /// <summary>
        /// Check-mark line thickness in dp. It is converted once, at construction.
        /// </summary>
        private const float CheckStrokeDp = 2.5f;
        private readonly Paint _circlePaint;
        private readonly Paint _checkPaint;
        private readonly int _intrinsicSize;

        public ProductCheckedIconDrawable()
            : this(FormStyle.CurrentStyle.ListSelectionAccentColor)
        {
        }

        public ProductCheckedIconDrawable(Color accentColor)
        {
            _intrinsicSize = DpToPx(DefaultSizeDp);
            _circlePaint = CreatePaint(accentColor, Paint.Style.Fill, 0);
            _checkPaint = CreatePaint(Color.White, Paint.Style.Stroke, DpToPx(CheckStrokeDp));
            // Round caps and joins soften the ends of the check stroke and its corner.
            _checkPaint.StrokeCap = Paint.Cap.Round;
            _checkPaint.StrokeJoin = Paint.Join.Round;
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object. It builds the same paints as the
        /// colour constructor, using the current style's accent.
        /// </summary>
        public ProductCheckedIconDrawable(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            _intrinsicSize = DpToPx(DefaultSizeDp);
            _circlePaint = CreatePaint(FormStyle.CurrentStyle.ListSelectionAccentColor, Paint.Style.Fill, 0);
            _checkPaint = CreatePaint(Color.White, Paint.Style.Stroke, DpToPx(CheckStrokeDp));
            _checkPaint.StrokeCap = Paint.Cap.Round;
            _checkPaint.StrokeJoin = Paint.Join.Round;
        }

        public override int IntrinsicWidth => _intrinsicSize;

        public override int IntrinsicHeight => _intrinsicSize;

        public override int Opacity => (int)Format.Translucent;

        public override void Draw(Canvas? canvas)
        {
            if (canvas is null)
                return;

            var bounds = Bounds;
            float width = bounds.Width();
            float height = bounds.Height();
            // Example: 100x60 bounds give a diameter of 60, shifted 20 px right so the circle is
            // centred. Zero or negative sizes draw nothing.
            float diameter = System.Math.Min(width, height);

            if (diameter <= 0)
                return;

            float left = bounds.Left + (width - diameter) / 2f;
            float top = bounds.Top + (height - diameter) / 2f;
            float centerX = left + diameter / 2f;
            float centerY = top + diameter / 2f;
            float radius = diameter / 2f;

            canvas.DrawCircle(centerX, centerY, radius, _circlePaint);

            // The path is disposed right after it is drawn.
            using (var path = new Path())
            {
                // Check points are fractions of the diameter. With diameter 60 at left 20 and top
                // 0 they are (36.8, 31.2), (45.8, 40.2) and (63.8, 21).
                path.MoveTo(left + diameter * 0.28f, top + diameter * 0.52f);
                path.LineTo(left + diameter * 0.43f, top + diameter * 0.67f);
                path.LineTo(left + diameter * 0.73f, top + diameter * 0.35f);
                canvas.DrawPath(path, _checkPaint);
            }
        }

        public override void SetAlpha(int alpha)
        {
            _circlePaint.Alpha = alpha;
            _checkPaint.Alpha = alpha;
            InvalidateSelf();
        }

        public override void SetColorFilter(ColorFilter? colorFilter)
        {
            _circlePaint.SetColorFilter(colorFilter);
            _checkPaint.SetColorFilter(colorFilter);
            InvalidateSelf();
        }

        /// <summary>
        /// Takes the stroke width as a float so pixel values pass through unchanged.
        /// </summary>
        private static Paint CreatePaint(Color color, Paint.Style style, float strokeWidth)
        {
            var paint = new Paint(PaintFlags.AntiAlias)
            {
                Color = color,
                StrokeWidth = strokeWidth
            };
            paint.SetStyle(style);
            return paint;
        }

        private static int DpToPx(float dp)
        {
            // A missing context, resources or metrics falls back to density 1, so dp equals px.
            var density = Common.Context?.Resources?.DisplayMetrics?.Density ?? 1f;
            // Adding 0.5 before truncating rounds to the nearest pixel. Example: 2.5 dp at density
            // 3 gives 8 px, and the result never drops below 1.
            return System.Math.Max(1, (int)(dp * density + 0.5f));
        }
    }
}
