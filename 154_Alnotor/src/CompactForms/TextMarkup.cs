using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The static face of the client's text markup (written from its callers: the forms, the list items, the blocks and
    /// the inplace editors): the markuper that lays out and draws markup (the own one, TextMarkupOwn, unless the client
    /// sets another), the session and core utilities the blocks evaluate their templates with, and the CSS lookups of
    /// the controls' faces.
    /// </summary>
    public static class TextMarkup
    {
        public static ITextMarkupStatic Markuper = new TextMarkupOwn.TextMarkupOwnStatic();

        public static ITextMarkupSessionUtils SessionUtils = new TextMarkupSessionUtils();

        /// <summary>
        /// The client's engine (documents, sessions, keyboard) as the markup's blocks reach it.
        /// </summary>
        public static ITextMarkupCoreUtils CoreUtils;

        public static IInplaceControlExternalEvents ExternalEvents;

        public static ComboBoxStyle ComboBoxStyle;

        public static bool HasMarkuper
        {
            get { return Markuper != null; }
        }

        public static ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control)
        {
            return Markuper.Markup(text, font, control);
        }

        public static ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control, Graphics g, bool trim)
        {
            return Markuper.Markup(text, font, control, g, trim);
        }

        public static ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control)
        {
            return Markuper.Markup(textBlock, font, control);
        }

        public static ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, bool trim)
        {
            return Markuper.Markup(textBlock, font, control, trim);
        }

        public static ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, Graphics g, bool trim)
        {
            return Markuper.Markup(textBlock, font, control, g, trim);
        }

        public static SizeF MeasureText(string text, Font font, System.Windows.Forms.Control control, int width)
        {
            return Markuper.MeasureText(text, font, control, width);
        }

        public static void DrawText(string str, System.Windows.Forms.Control control, Graphics g, Font font, Color foreColor, RectangleF rect, ContentAlignment sf)
        {
            Markuper.DrawText(str, control, g, font, foreColor, rect, sf);
        }

        public static void DrawControlFace(MarkuperDrawSource src, Graphics g, Rectangle rect, string className, bool enabled, bool pushed, bool hover)
        {
            Markuper.DrawControlFace(src, g, rect, Markuper.GetControlClassName(className, "button", enabled, pushed, hover));
        }

        /// <summary>
        /// The size of the control registered for a controlbox tag's id; the WinForms client registers none, so the
        /// tag keeps the size its attributes give.
        /// </summary>
        public static Size MeasureControlBox(string ctrlId)
        {
            return Size.Empty;
        }

        public static bool HasGlobalCssStyle(string className)
        {
            return Markuper.HasGlobalCssStyle(className);
        }

        public static IDictionary<string, string> GetClassCssProperties(string className)
        {
            return Markuper.GetClassCssProperties(className);
        }

        /// <summary>
        /// The pseudo-class of a control's state: disabled, active (pushed) or hover; empty when normal.
        /// </summary>
        public static string GetPseudoClassSuffix(bool enabled, bool pushed, bool hover)
        {
            if (!enabled)
                return "disabled";
            if (pushed)
                return "active";
            return hover ? "hover" : string.Empty;
        }

        public static CommonCssBlockProperties GetCssButtonProperties(string className, string style, bool enabled, bool pushed, bool hover)
        {
            return GetCssProperties(className, "button", style, enabled, pushed, hover);
        }

        public static CommonCssBlockProperties GetCssEditProperties(string className, string style, bool enabled, bool pushed, bool hover)
        {
            return GetCssProperties(className, "edit", style, enabled, pushed, hover);
        }

        public static CommonCssBlockProperties GetCssCheckBoxProperties(string className, string style, bool enabled, bool pushed, bool hover)
        {
            return GetCssProperties(className, "checkbox", style, enabled, pushed, hover);
        }

        /// <summary>
        /// The properties of the control's class in its state (and its inline style) that the blocks read: colour,
        /// paddings, font size and weight, width, text align.
        /// </summary>
        private static CommonCssBlockProperties GetCssProperties(string className, string defaultClass, string style, bool enabled, bool pushed, bool hover)
        {
            CommonCssBlockProperties result = new CommonCssBlockProperties();
            IDictionary<string, object> props = Markuper.GetGlobalCssStyleProperties(Markuper.GetControlClassName(className, defaultClass, enabled, pushed, hover), style);
            if (props == null)
            {
                result.Color = enabled ? FormStyle.CurrentStyle.ButtonForeColor : SystemColors.GrayText;
                return result;
            }
            object value;
            if (props.TryGetValue("color", out value))
                result.Color = Markuper.GetCssColor((string)value);
            result.PaddingLeft = CssLength(props, "padding-left");
            result.PaddingTop = CssLength(props, "padding-top");
            result.PaddingRight = CssLength(props, "padding-right");
            result.PaddingBottom = CssLength(props, "padding-bottom");
            result.FontSize = CssLength(props, "font-size");
            result.Width = CssLength(props, "width") ?? 0;
            if (props.TryGetValue("font-weight", out value))
                result.FontWeight = (string)value;
            if (props.TryGetValue("text-align", out value))
                result.TextAlign = (string)value == "center" ? HorizontalAlignment.Center
                    : (string)value == "right" ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            return result;
        }

        private static double? CssLength(IDictionary<string, object> props, string name)
        {
            object value;
            double d;
            if (props.TryGetValue(name, out value)
                && double.TryParse(((string)value).Replace("px", "").Replace("pt", "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return null;
        }

        /// <summary>
        /// The Android activity's pause and resume (MainActivity): its markup layouts stop animating while it is in the
        /// background and are laid out again on its return. This build lays markup out on each paint: nothing to do.
        /// </summary>
        public static void PauseMarkupLayouts()
        {
        }

        public static void RestoreMarkupLayoutsOnResume()
        {
        }
    }
}
