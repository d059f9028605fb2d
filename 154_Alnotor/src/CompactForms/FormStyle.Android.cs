namespace Alnotor.CompactForms
{
    /// <summary>
    /// The Android forms' look (the Android version of the shared FormStyle, written from its Android callers): the
    /// style in use and the horizontal space between a form's views and their edges, in pixels; the views' colours and
    /// fonts.
    /// </summary>
    public class FormStyle
    {
        public static FormStyle CurrentStyle { get; set; } = new FormStyle();

        public float MainHorizSpacing { get; set; } = 8;

        // the views' text colour and fonts (as the shared style: 9 pt, 10 and 12 pt bold; made when first read, as a
        // Font takes the current style's colour), the list's selection colours, the slide animations' resource ids
        // (none is set here) and the buttons' faces by state (plain colour drawables)
        public Android.Graphics.Color ForeColor { get; set; } = Android.Graphics.Color.Black;

        Font normalFont, largeFont, biggerFont;

        public Font NormalFont { get => normalFont ??= new Font("DEFAULT", 9f, Android.Graphics.TypefaceStyle.Normal); set => normalFont = value; }

        public Font LargeFont { get => largeFont ??= new Font("DEFAULT", 10f, Android.Graphics.TypefaceStyle.Bold); set => largeFont = value; }

        public Font BiggerFont { get => biggerFont ??= new Font("DEFAULT", 12f, Android.Graphics.TypefaceStyle.Bold); set => biggerFont = value; }

        public Android.Graphics.Color ListSelectionAccentColor { get; set; } = Android.Graphics.Color.ParseColor("#1976D2");

        public Android.Graphics.Color ListSelectionBackColor { get; set; } = Android.Graphics.Color.ParseColor("#BBDEFB");

        public Android.Graphics.Color ListCheckedBackColor { get; set; } = Android.Graphics.Color.ParseColor("#BBDEFB");

        public Android.Graphics.Color ListCursorBackColor { get; set; } = Android.Graphics.Color.ParseColor("#E0E0E0");

        public int SlideDownAnimationResId { get; set; }

        public int SlideUpAnimationResId { get; set; }

        public Android.Graphics.Drawables.Drawable GetButtonBackground() => new Android.Graphics.Drawables.PaintDrawable(Android.Graphics.Color.ParseColor("#E0E0E0"));

        public Android.Graphics.Drawables.Drawable GetButtonBackgroundPressed() => new Android.Graphics.Drawables.PaintDrawable(Android.Graphics.Color.ParseColor("#9E9E9E"));

        public Android.Graphics.Drawables.Drawable GetButtonBackgroundFocused() => new Android.Graphics.Drawables.PaintDrawable(Android.Graphics.Color.ParseColor("#BBDEFB"));

        public Android.Graphics.Drawables.Drawable GetButtonBackgroundDisabled() => new Android.Graphics.Drawables.PaintDrawable(Android.Graphics.Color.ParseColor("#F5F5F5"));

        /// <summary>The colour of the active context's theme attribute of that name (0 where the theme has none).</summary>
        public static int EvalColorFromStyle(string attrName)
        {
            var value = new Android.Util.TypedValue();
            var context = Common.ActiveContext;
            context.Theme.ResolveAttribute(context.Resources.GetIdentifier(attrName, "attr", context.PackageName), value, true);
            return value.Data;
        }
    }
}
