/*
 * Maps a System.Drawing.Font to the path of a matching font file, and draws QR codes for the
 * barcode layer. Font lookup first searches glyph typefaces loaded once from the system Fonts
 * folder, then falls back to WPF's own typeface resolution. The QR subclasses differ only in the
 * text encoding passed to the encoder. Rendering fills a square whose side is the typeface height,
 * or draws a red cross when there is no text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using System.Windows;
using System.Windows.Media;
using Gma.QrCodeNet.Encoding.Windows.Render;
using System.Windows.Controls;
using System;

namespace Alnotor.Barcoding
{
    public static class FontInfoForAndroid
    {
        private static List<GlyphTypeface> glyphTypefaceList;
        /// <summary>
        /// Runs once before first use. Any file in the Fonts folder that cannot be opened as a
        /// glyph typeface is skipped by the empty catch, so the list holds only loadable fonts.
        /// </summary>
        static FontInfoForAndroid()
        {
            glyphTypefaceList = new List<GlyphTypeface>();

            var dir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
            foreach (var file in dir.GetFiles())
            {
                try
                {
                    var gt = new GlyphTypeface(new Uri(file.FullName));
                    glyphTypefaceList.Add(gt);
                }
                catch { };
            }
        }

        public static int FontsCount()
        {
            return glyphTypefaceList.Count;
        }

        private static string FindFontFille(System.Drawing.Font font, FontWeight weight, FontStyle style)
        {
            String fontFamily = font.FontFamily.Name;
            var engUsLanguge = CultureInfo.GetCultureInfo("en-US");

            // Returns the first match in folder enumeration order. The family name must equal the
            // en-US Win32 name exactly, and weight and style must both match.
            foreach (var gt in glyphTypefaceList)
            {
                if (
                    gt.Win32FamilyNames[engUsLanguge] == fontFamily
                    && gt.Weight == weight
                    && gt.Style == style
                    )
                {
                    return gt.FontUri.LocalPath;
                }
            }

            return null;
        }

        public static string GetFontFileName(System.Drawing.Font font)
        {
            if (font == null) return null;
            FontFamily fontFamily = new FontFamily(font.FontFamily.Name);
            // Only the bold and italic flags carry over, so any other weight or style in the
            // source font is reduced to normal or bold, and normal or italic.
            FontStyle style = font.Italic ? FontStyles.Italic : FontStyles.Normal;
            FontWeight weight = font.Bold ? FontWeights.Bold : FontWeights.Normal;

            var result = FindFontFille(font, weight, style);
            if (result != null) return result;

            GlyphTypeface gt;

            // Used only when no scanned file matched exactly. WPF resolves the family itself,
            // always asking for normal stretch.
            Typeface tf = new Typeface(fontFamily, style, weight, FontStretches.Normal);
            if (tf.TryGetGlyphTypeface(out gt))
            {
                return gt.FontUri.LocalPath;
            }
            return null;
        }
    }

    /// <summary>QR code barcode generator with the default encoding</summary>
    public class QRCodeDefault : QRCode
    {
        public QRCodeDefault()
            : base(null) { }
    }

    /// <summary>QR code barcode generator with Win-1251 encoding</summary>
    public class QRCode1251 : QRCode
    {
        public QRCode1251()
            : base(Encoding.GetEncoding(1251)) { }
    }

    /// <summary>QR code barcode generator with UTF-8 encoding</summary>
    public class QRCodeUTF8 : QRCode
    {
        public QRCodeUTF8()
            : base(Encoding.UTF8) { }
    }

    public class QRCode : IBarcodeSymbology
    {
        private Encoding _encoding;

        public QRCode(Encoding encoding)
        {
            _encoding = encoding;
        }

        public string GetBarcodeRealData(string data)
        {
            return data;
        }

        /// <summary>
        /// QR codes are square, so the width equals the height. Render uses the same value for both
        /// sides.
        /// </summary>
        public double MeasureWidth(BarcodeTypeface bt)
        {
            return bt.Height;
        }

        public void Render(BarcodeTypeface bt, double x, double y, DrawingContext dc)
        {
            Pen p;

            // Null or empty text draws a red X across the square instead of being encoded.
            if (string.IsNullOrEmpty(bt.BarcodeText))
            {
                p = new Pen(Brushes.Red, 2);
                dc.DrawLine(p, new Point(x, y), new Point(x + bt.Height, y + bt.Height));
                dc.DrawLine(p, new Point(x, y + bt.Height), new Point(x + bt.Height, y));
                return;
            }

            var qrEncoder = new Gma.QrCodeNet.Encoding.QrEncoder(bt.CorrectionLevel);
            var qrCode = qrEncoder.Encode(bt.BarcodeText, _encoding, bt.fIsUseECI);

            // A zero quiet zone lets the modules fill the whole square with no margin. The int
            // cast truncates the size, so a height of 50.7 gives a 50-unit code, while the drawn
            // rectangle stays 50.7.
            var render = new DrawingBrushRenderer(new FixedCodeSize((int)bt.Height, QuietZoneModules.Zero));
            var drawBrush = render.DrawBrush(qrCode.Matrix);

            // The one-unit outline uses the renderer's dark brush, so the border matches the dark
            // modules.
            p = new Pen(render.DarkBrush, 1);
            var bounds = new Rect(x, y, bt.Height, bt.Height);
            dc.DrawRectangle(drawBrush, p, bounds);
        }
    }
}
