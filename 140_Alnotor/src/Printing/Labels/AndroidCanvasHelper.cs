/*
 * Converts System.Drawing string alignments and TextAlignment values into Android Paint and Layout
 * alignments, and draws text on an Android Canvas inside a RectangleF. DrawString draws one line
 * with its baseline near the bottom of the bounds and moves the x anchor to match the alignment.
 * DrawStringWrap wraps text to the bounds width with a StaticLayout. Both build their TextPaint
 * from the font and the format's coefficientX.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using SYBEZO.DevX.Data;
using Java.Lang;

namespace Alnotor.Printing.Labels
{
    public static class AndroidCanvasHelper
    {
        /// <summary>
        /// Near maps to Left and Far maps to Right, so the result is fixed left/right and not
        /// mirrored for right-to-left text; unlisted values fall back to Left.
        /// </summary>
        public static Paint.Align ConvertAlignFromWin(System.Drawing.StringAlignment alignment)
        {
            switch (alignment)
            {
                case System.Drawing.StringAlignment.Center:
                    return Paint.Align.Center;

                case System.Drawing.StringAlignment.Near:
                    return Paint.Align.Left;

                case System.Drawing.StringAlignment.Far:
                    return Paint.Align.Right;

                default:
                    return Paint.Align.Left;
            }
        }

        public static Paint.Align PaintAlignFromTextAlign(TextAlignment textAlign)
        {
            var alignWin = textAlign.ToHorzStringAlignment();
            return ConvertAlignFromWin(alignWin);
        }

        /// <summary>
        /// Unlike ConvertAlignFromWin, Near and Far map to AlignNormal and AlignOpposite, which
        /// follow the text direction; unlisted values fall back to AlignNormal.
        /// </summary>
        public static Layout.Alignment ConvertWinAlignToLayoutAlignment(System.Drawing.StringAlignment alignment)
        {
            switch (alignment)
            {
                case System.Drawing.StringAlignment.Center:
                    return Layout.Alignment.AlignCenter;

                case System.Drawing.StringAlignment.Near:
                    return Layout.Alignment.AlignNormal;

                case System.Drawing.StringAlignment.Far:
                    return Layout.Alignment.AlignOpposite;

                default:
                    return Layout.Alignment.AlignNormal;
            }
        }

        /// <summary>
        /// The vertical alignment goes through the same horizontal-style mapping as
        /// LayoutAlignmentHorzAlign.
        /// </summary>
        public static Layout.Alignment LayoutAlignmentVertAlign(TextAlignment textAlign)
        {
            return ConvertWinAlignToLayoutAlignment(textAlign.ToVertStringAlignment());
        }

        public static Layout.Alignment LayoutAlignmentHorzAlign(TextAlignment textAlign)
        {
            return ConvertWinAlignToLayoutAlignment(textAlign.ToHorzStringAlignment());
        }

        public static void DrawString(this Canvas g, string DisplayText, Font font, System.Drawing.RectangleF bounds, StringFormatAndroid stringFormat)
        {
            var paint = font.GetAndroidTextPaint(stringFormat.coefficientX);
            paint.TextAlign = ConvertAlignFromWin(stringFormat.Alignment);
            DevXLabelGlyph.MeasureWordWrapString("Z", font, (Int32)bounds.Width, stringFormat.coefficientX);

            float x, y;
            x = bounds.X;
            // The baseline sits 2 × coefficientY above the bottom of the bounds, e.g. Bottom 50
            // and coefficientY 3 give y = 44.
            y = bounds.Bottom - 2 * stringFormat.coefficientY;
            // DrawText treats x as the left end, centre or right end according to paint.TextAlign,
            // so x must move to the matching point of the bounds.
            if (stringFormat.Alignment == System.Drawing.StringAlignment.Center)
            {
                x += bounds.Width / 2;
            }
            else if (stringFormat.Alignment == System.Drawing.StringAlignment.Far)
            {
                // The right anchor is inset by 2 × coefficientY, e.g. X 10, Width 100 and
                // coefficientY 3 give x = 104.
                x += bounds.Width - 2 * stringFormat.coefficientY;
            }
            g.DrawText(DisplayText, x, y, paint);
        }

        public static void DrawStringWrap(this Canvas g, string DisplayText, Font font, System.Drawing.RectangleF bounds, StringFormatAndroid stringFormat)
        {
            var paint = font.GetAndroidTextPaint(stringFormat.coefficientX);
            paint.TextAlign = ConvertAlignFromWin(stringFormat.LineAlignment);
            // Line placement here comes from LineAlignment, not Alignment.
            Layout.Alignment align = ConvertWinAlignToLayoutAlignment(stringFormat.LineAlignment);
            float spacingmult = 1;
            float spacingadd = 0;
            bool includepad = false;
            // The bounds width is truncated to whole pixels and lines wrap at it; spacing
            // multiplier 1, extra 0 and no font padding keep the default line spacing.
            var layout = new StaticLayout(DisplayText, paint, (Int32)bounds.Width, align, spacingmult, spacingadd, includepad);
            layout.Draw(g);
        }

        /// <summary>
        /// Draws a fixed sample string centred at (100, 100) in 100-pixel black fill, using no font
        /// or format.
        /// </summary>
        public static void TestDrawString(this Canvas g)
        {
            var paint = new TextPaint
            {
                AntiAlias = true,
                Color = Color.Black,
                TextSize = 100f,
            };
            paint.SetStyle(Paint.Style.Fill);
            paint.TextAlign = Paint.Align.Center;
            g.DrawText("Test string", 100, 100, paint);
        }
    }
}
