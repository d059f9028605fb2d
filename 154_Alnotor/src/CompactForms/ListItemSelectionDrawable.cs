/*
 * Draws a list item's selection background in layers: a filled rectangle, an optional accent strip
 * on the left edge and an optional border inset inside the bounds, all set by an immutable spec.
 * Create reads the current FormStyle colours and builds the spec through CreateSpec. For the fill,
 * checked takes priority over cursor, the accent appears only when checked, and the border is
 * never enabled. CreateCursorBorder builds the reverse case, a transparent drawable whose only
 * visible part is a black border. The border is drawn inside Draw by default. With
 * DrawCursorBorderInBackground set to false, the host draws it itself through
 * DrawCursorBorder(canvas, width, height). Widths are given in dp and converted with
 * FormStack.OwnerForm's display metrics.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using System;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Immutable description of what to paint: three colours and two switches, all set through the
    /// constructor.
    /// </summary>
    internal struct ListItemSelectionSpec
    {
        public ListItemSelectionSpec(Color fillColor, Color accentColor, Color borderColor, bool showLeftAccent, bool showCursorBorder)
        {
            FillColor = fillColor;
            AccentColor = accentColor;
            BorderColor = borderColor;
            ShowLeftAccent = showLeftAccent;
            ShowCursorBorder = showCursorBorder;
        }

        public Color FillColor { get; }
        public Color AccentColor { get; }
        public Color BorderColor { get; }
        public bool ShowLeftAccent { get; }
        public bool ShowCursorBorder { get; }
    }

    [global::Android.Runtime.Register("alnotor/compactforms/ListItemSelectionDrawable")]
    internal sealed class ListItemSelectionDrawable : Drawable
    {
        private Paint _fillPaint;
        private Paint _accentPaint;
        private Paint _borderPaint;
        private int _accentWidth;
        private int _borderWidth;

        /// <summary>
        /// When false, Draw skips the border so the caller can paint it at another point with the
        /// public DrawCursorBorder overload.
        /// </summary>
        public bool DrawCursorBorderInBackground { get; set; } = true;

        public ListItemSelectionDrawable(
            ListItemSelectionSpec spec,
            int accentWidth,
            int borderWidth)
        {
            Spec = spec;
            _accentWidth = accentWidth;
            _borderWidth = borderWidth;

            _fillPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = spec.FillColor,
            };
            _fillPaint.SetStyle(Paint.Style.Fill);
            _accentPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = spec.AccentColor,
            };
            _accentPaint.SetStyle(Paint.Style.Fill);
            _borderPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = spec.BorderColor,
                StrokeWidth = borderWidth
            };
            // Stroke style with the border width. DrawCursorBorder uses the same width to inset
            // the rectangle.
            _borderPaint.SetStyle(Paint.Style.Stroke);
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object. All colours are transparent, accent
        /// and border are off, and both widths stay 0.
        /// </summary>
        public ListItemSelectionDrawable(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            Spec = new ListItemSelectionSpec(
                fillColor: Color.Transparent,
                accentColor: Color.Transparent,
                borderColor: Color.Transparent,
                showLeftAccent: false,
                showCursorBorder: false);

            _fillPaint = CreatePaint(Spec.FillColor, Paint.Style.Fill, 0);
            _accentPaint = CreatePaint(Spec.AccentColor, Paint.Style.Fill, 0);
            _borderPaint = CreatePaint(Spec.BorderColor, Paint.Style.Stroke, 0);
        }

        public ListItemSelectionSpec Spec { get; }
        public bool HasCursorBorder => Spec.ShowCursorBorder;

        /// <summary>
        /// Example: isChecked true with isCursor true gives the selected fill plus the left accent.
        /// isCursor alone gives the cursor fill with no accent. The border colour is black, but the
        /// border stays switched off.
        /// </summary>
        public static ListItemSelectionSpec CreateSpec(
            bool isChecked,
            bool isCursor,
            bool isArrows,
            Color accentColor,
            Color selectedFillColor,
            Color cursorFillColor)
        {
            Color fillColor = Color.Transparent;

            if (isChecked)
                fillColor = selectedFillColor;
            else if (isCursor)
                fillColor = cursorFillColor;

            return new ListItemSelectionSpec(
                fillColor: fillColor,
                accentColor: accentColor,
                borderColor: Color.Black,
                showLeftAccent: isChecked,
                showCursorBorder: false);
        }

        public static ListItemSelectionDrawable CreateCursorBorder()
        {
            return new ListItemSelectionDrawable(
                new ListItemSelectionSpec(
                    fillColor: Color.Transparent,
                    accentColor: Color.Transparent,
                    borderColor: Color.Black,
                    showLeftAccent: false,
                    showCursorBorder: true),
                DpToPx(4),
                DpToPx(2));
        }

        /// <summary>
        /// Reads FormStyle.CurrentStyle on every call, so a style change affects only drawables
        /// created afterwards. Accent is 4 dp wide and the border 2 dp.
        /// </summary>
        public static ListItemSelectionDrawable Create(bool isChecked, bool isCursor, bool isArrows)
        {
            Color accentColor = FormStyle.CurrentStyle.ListSelectionAccentColor;
            Color selectedFillColor = ResolveSelectedFillColor(
                FormStyle.CurrentStyle.ListSelectionBackColor,
                FormStyle.CurrentStyle.ListCheckedBackColor);
            Color cursorFillColor = FormStyle.CurrentStyle.ListCursorBackColor;

            return new ListItemSelectionDrawable(
                CreateSpec(isChecked, isCursor, isArrows, accentColor, selectedFillColor, cursorFillColor),
                DpToPx(4),
                DpToPx(2));
        }

        internal static Color ResolveSelectedFillColor(Color productSelectionFillColor, Color? legacyCheckedFillColor)
        {
            return productSelectionFillColor;
        }

        public override void Draw(Canvas canvas)
        {
            var bounds = Bounds;

            if (!bounds.IsEmpty)
                canvas.DrawRect(bounds, _fillPaint);

            // The accent strip spans the full height and is _accentWidth pixels wide from the left
            // edge. It is painted over the fill.
            if (Spec.ShowLeftAccent)
            {
                canvas.DrawRect(
                    bounds.Left,
                    bounds.Top,
                    bounds.Left + _accentWidth,
                    bounds.Bottom,
                    _accentPaint);
            }

            // The border comes last so that it sits above the fill and the accent.
            if (DrawCursorBorderInBackground)
                DrawCursorBorder(canvas, bounds);
        }

        public void DrawCursorBorder(Canvas canvas, int width, int height)
        {
            // Builds a rectangle at the canvas origin with the given size and disposes it once
            // drawing is done.
            using (var bounds = new Rect(0, 0, width, height))
                DrawCursorBorder(canvas, bounds);
        }

        private void DrawCursorBorder(Canvas canvas, Rect bounds)
        {
            if (Spec.ShowCursorBorder && !bounds.IsEmpty)
            {
                // A stroke is centred on its path, so moving each edge in by half the width keeps
                // the whole line inside the bounds. Example: a 4 px border on 100x40 draws the
                // rectangle 2,2,98,38.
                float halfStroke = _borderWidth / 2f;
                canvas.DrawRect(
                    bounds.Left + halfStroke,
                    bounds.Top + halfStroke,
                    bounds.Right - halfStroke,
                    bounds.Bottom - halfStroke,
                    _borderPaint);
            }
        }

        public override int Opacity => (int)Format.Translucent;

        /// <summary>
        /// Alpha goes to all three paints. The colours stored in the spec are left unchanged.
        /// </summary>
        public override void SetAlpha(int alpha)
        {
            _fillPaint.Alpha = alpha;
            _accentPaint.Alpha = alpha;
            _borderPaint.Alpha = alpha;
            InvalidateSelf();
        }

        public override void SetColorFilter(ColorFilter? colorFilter)
        {
            _fillPaint.SetColorFilter(colorFilter);
            _accentPaint.SetColorFilter(colorFilter);
            _borderPaint.SetColorFilter(colorFilter);
            InvalidateSelf();
        }

        /// <summary>
        /// ApplyDimension returns a float, and the cast truncates it. Example: 4 dp at density
        /// 2.625 gives 10.5, which becomes 10 px.
        /// </summary>
        private static int DpToPx(int dp)
        {
            return (int)TypedValue.ApplyDimension(
                ComplexUnitType.Dip,
                dp,
                FormStack.OwnerForm.Resources.DisplayMetrics);
        }

        /// <summary>
        /// Only the JNI-handle constructor uses this helper.
        /// </summary>
        private static Paint CreatePaint(Color color, Paint.Style style, int strokeWidth)
        {
            var paint = new Paint(PaintFlags.AntiAlias)
            {
                Color = color,
                StrokeWidth = strokeWidth
            };
            paint.SetStyle(style);
            return paint;
        }
    }
}
