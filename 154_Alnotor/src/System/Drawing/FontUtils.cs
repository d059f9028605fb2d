/*
 * Translates font styles both ways between Android's TypefaceStyle and the System.Drawing
 * FontStyle, carrying over only plain bold and plain italic.
 */
using Android.Graphics;

namespace System.Drawing
{
    public class FontUtils
    {
        public static FontStyle TypefaceStyleToFontStyle(TypefaceStyle tfs)
        {
            switch (tfs)
            {
                case TypefaceStyle.Bold: return FontStyle.Bold;
                case TypefaceStyle.Italic: return FontStyle.Italic;
                // BoldItalic and anything else unlisted fall here and come back as Regular.
                default: return FontStyle.Regular;
            }
        }

        public static TypefaceStyle FontStyleToTypefaceStyle(FontStyle fs)
        {
            switch (fs)
            {
                case FontStyle.Bold: return TypefaceStyle.Bold;
                case FontStyle.Italic: return TypefaceStyle.Italic;
                default: return TypefaceStyle.Normal;
            }
        }
    }
}
