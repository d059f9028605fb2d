/*
 * Provides the shared plumbing for text markup. Every Markup overload funnels into the abstract
 * Markup(TextBlock, Font, Control, Graphics, bool), which a subclass implements. String overloads
 * parse the text with TextBlock.Parse, except null or empty text, which goes to a cached empty
 * markup. Overloads without a Graphics create one from the control and dispose it once the markup
 * is built, and overloads without a trim flag pass true. MeasureText and DrawText first build a
 * markup and then hand the work to it, while the empty markup sits in a static field shared by all
 * instances and subclasses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Абстрактный менеджер работы с текстом, требует только конкретного создания разметки
    /// </summary>
    public abstract class TextMarkupStaticBase : ITextMarkupStatic
    {
        public abstract SizeF MeasureTextOnlyText(string text, Font font, System.Windows.Forms.Control control, Graphics g, int width);

        public abstract ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, Graphics g, bool trim);

        /// <summary>
        /// Получить таблицу размеров 
        /// </summary>
        public abstract Dictionary<char, float> GetMeasureTable(Font font, System.Windows.Forms.Control control);        
                
        /// <summary>
        /// Нарисовать фон компонента в соответствии с графой и кэшем
        /// </summary>
        /// <param name="g">Где рисуем</param>
        /// <param name="rect">Прямоугольник, в который надо вписаться</param>
        public abstract void DrawControlFace(MarkuperDrawSource src, Graphics g, Rectangle rect, string faceStyle, Color backgroundColor);        

        /// <summary>
        /// Convenience form of the abstract DrawControlFace that passes Color.Empty as the
        /// background color; className is passed through as the faceStyle argument.
        /// </summary>
        public void DrawControlFace(MarkuperDrawSource src, Graphics g, Rectangle rect, string className)
        {
            DrawControlFace(src, g, rect, className, Color.Empty);
        }        

        #region Faces

        /// <summary>
        /// Returns an empty string for any arguments unless a subclass overrides it.
        /// </summary>
        public virtual string GetControlClassName(string controlClass, string defaultClass, bool enabled, bool pushed, bool hover)
        {
            return "";
        }

        public abstract bool HasGlobalCssStyle(string className);

        public abstract void DefineCssStyle(string styleDef);

        public abstract IDictionary<string, object> GetGlobalCssStyleProperties(string className, string styleAttribute);

        public abstract IDictionary<string, string> GetClassCssProperties(string className);

        public abstract Color GetCssColor(string strColor);

        public abstract void ResetCssStyles();

        #endregion

        #region ITextMeasure Members
        
        public virtual SizeF MeasureText(string text, Font font, System.Windows.Forms.Control control, int width)
        {            
            // Parses the text with trimming on, using a Graphics created from the control, then
            // measures the resulting markup against the given width.
            return Markup(text, font, control).MeasureText(width);
        }

        public virtual SizeF MeasureText(string text, Font font, System.Windows.Forms.Control control, int width, int height)
        {            
            return Markup(text, font, control).MeasureText(width, height);
        }

        public virtual SizeF MeasureText(string text, Font font, System.Windows.Forms.Control control, Graphics g, int width)
        {
            // The explicit null check matters here because, with the Graphics supplied by the
            // caller, no CreateGraphics call on control would fail first.
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            return Markup(text, font, control, g).MeasureText(width);
        }

        public virtual void DrawText(string str, System.Windows.Forms.Control control, Graphics g, Font font, Color foreColor, RectangleF rect, ContentAlignment sf)
        {                        
            Markup(str, font, control).DrawText(g, foreColor, rect, sf);
        }

        #endregion
        #region Markup
        public virtual ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control)
        {
            return Markup(text, font, control, true);
        }

        public virtual ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control, bool trim)
        {
            // The Graphics exists only while the abstract Markup runs; it is disposed as soon as
            // the markup is returned.
            using (Graphics g = control.CreateGraphics())
            {
                return Markup(text, font, control, g, trim);
            }
        }

        public virtual ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control, Graphics g)
        {
            return Markup(text, font, control, g, true);
        }

        public virtual ITextMarkup Markup(string text, Font font, System.Windows.Forms.Control control, Graphics g, bool trim)
        {
            // Null and empty text share the cached empty markup; whitespace-only text such as " "
            // is not empty and is parsed normally.
            if (string.IsNullOrEmpty(text))            
                return GetEmptyMarkup(font, control, g, trim);

            return Markup(TextBlock.Parse(text), font, control, g, trim);
        }

        public virtual ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control)
        {
            return Markup(textBlock, font, control, true);
        }

        public virtual ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, bool trim)
        {
            using (Graphics g = control.CreateGraphics())
            {
                return Markup(textBlock, font, control, g, trim);
            }
        }

        public virtual ITextMarkup Markup(TextBlock textBlock, Font font, System.Windows.Forms.Control control, Graphics g)
        {
            return Markup(textBlock, font, control, g, true);
        }

        /// <summary>
        /// Static, so one empty markup is shared by every instance and subclass; it stays null
        /// until GetEmptyMarkup first runs.
        /// </summary>
        static private ITextMarkup _emptyMarkup;

        static public ITextMarkup CurrentEmptyMarkup { get { return _emptyMarkup; } }

        public virtual ITextMarkup GetEmptyMarkup(Font font, System.Windows.Forms.Control control, Graphics g, bool trim)
        {
            if (_emptyMarkup == null)
                _emptyMarkup = Markup(new TextTextBlock(string.Empty), font, control, g, trim);
            return _emptyMarkup;
        }

        #endregion
    }
}
