/*
 * Holds a font description in points, with helpers that convert between points, pixels and
 * scale-independent pixels. The conversions use the display metrics and the HTML renderer's
 * point-to-pixel rate. All constructors funnel into the unit-aware one, which stores the size in
 * points and takes the color from the current form style.
 */
using System;
using System.Drawing;
using Android.Graphics;
using Android.Util;
using Alnotor.Drawing;
using Alnotor.HtmlRenderer.Compact.Android.Adapters;
using TheArtOfDev.HtmlRenderer.Compact.Adapters;
using Color = Android.Graphics.Color;
using FontStyle = System.Drawing.FontStyle;

namespace Alnotor.CompactForms
{
    public class Font : IDisposable
    {
        public string Name;
        public float Size;
        public TypefaceStyle Style;        
        public bool Underline;
        public Color Color;        

        public Font(string name, float sizeInPt, TypefaceStyle style): this(name, sizeInPt, ComplexUnitType.Pt, style, false)
        {            
        }

        /// <summary>
        /// Maps a System.Drawing style to the Android typeface style before delegating.
        /// </summary>
        public Font(string name, float sizeInPt, FontStyle style) : this(name, sizeInPt, ComplexUnitType.Pt, FontUtils.FontStyleToTypefaceStyle(style))
        {
        }

        public Font(string name, float sizeInPt, TypefaceStyle style, bool underline) : 
            this(name, sizeInPt, ComplexUnitType.Pt, style, underline)
        {
        }
 
        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public virtual void Dispose()
        {
            
        }

        /// <summary>
        /// Any unit other than points is converted via pixels: ApplyDimension gives the pixel size,
        /// which is divided by the pixels in one point. For example, 32 px at 2 px per point gives
        /// 16 pt. The name argument is not stored; Name is always DEFAULT.
        /// </summary>
        public Font(string name, float sizeInUnits, ComplexUnitType unitType, TypefaceStyle style, bool underline = false)
        {
            float sizeInPt = 0;
            if (unitType == ComplexUnitType.Pt)
            {
                sizeInPt = sizeInUnits;
            }
            else
            {
                // Один способ. Получаем размер в пикселях и преобразуем в пункты
                var sizeInPixelsOther = TypedValue.ApplyDimension(unitType, sizeInUnits, DisplayMetricsHelper.Instance.DisplayMetrics);

                var PtInPixels = FontAdapter.ConvertPtToPx(1);

                sizeInPt = sizeInPixelsOther / PtInPixels;
            }

            Name = "DEFAULT";
            Size = sizeInPt;
            Style = style;
            Underline = underline;
            Color = FormStyle.CurrentStyle.ForeColor;
        }

        /// <summary>
        /// Always based on sans-serif, whatever the font name.
        /// </summary>
        public static Typeface GetTypeface(TypefaceStyle style = TypefaceStyle.Normal)
        {
            return Typeface.Create(Typeface.SansSerif, style);            
        }

        public static float GetSizeInPx(float sizeInPt)
        {
            return FontAdapter.ConvertPtToPx(sizeInPt);
        }

        public static float GetSizeInPtFromPx(int sizeInPx)
        {
            float PtInPixels = FontAdapter.ConvertPtToPx(1);

            return sizeInPx / PtInPixels;
        }

        /// <summary>
        /// Same path as the constructor: sp to pixels with the display metrics, then pixels to
        /// points.
        /// </summary>
        public static float ConvertSpToPt(float sps)
        {
            float sizeInPixels = TypedValue.ApplyDimension(
                    ComplexUnitType.Sp, sps, DisplayMetricsHelper.Instance.DisplayMetrics);

            var PtInPixels = FontAdapter.ConvertPtToPx(1);

            return sizeInPixels / PtInPixels;
        }

        public float SizeInPx
        {
            get { return GetSizeInPx(Size); }
        }
    }    
}
