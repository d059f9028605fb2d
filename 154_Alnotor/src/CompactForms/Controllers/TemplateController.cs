/*
 * Lays out a form template on a WinForms control as three stacked markup bands (header, main and
 * footer), places child controls where the markup reserves a spot for their name, and applies
 * property values read from XML. LoadTemplate parses the template file and then calls
 * RefreshTemplateView. That method measures the bands against the client size, stores their
 * rectangles and moves the children. OnPaint draws from those stored rectangles, so the layout
 * only changes when RefreshTemplateView is called again. Mouse events of the control go to all
 * three markups. Before loading and before each refresh, the control is published as the
 * expression variable CurrentForm.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Alnotor.DataCollection;
using Alnotor.Parsing;

namespace Alnotor.CompactForms.Controllers
{
    public class TemplateController
        : ITemplateController
    {
        /// <summary>
        /// Subscribes to the control's mouse and Disposed events, and Control_Disposed removes all
        /// four again. The graphics helper is created once and shared by every forwarded mouse
        /// event.
        /// </summary>
        public TemplateController(Control control)
        {
            _control = control;
            _markupGraphics = new TextMarkupGraphicsCommon(control);
  
            _control.Disposed += Control_Disposed;
            _control.MouseUp += Control_MouseUp;
            _control.MouseDown += Control_MouseDown;
            _control.MouseMove += Control_MouseMove;
        }

        /// <summary>
        /// Band rectangles in client coordinates. They stay empty until RefreshTemplateView
        /// measures them, and OnPaint and Height read them.
        /// </summary>
        private RectangleF headerRect = RectangleF.Empty;
        private RectangleF mainRect = RectangleF.Empty;
        private RectangleF footerRect = RectangleF.Empty;
        private Control _control;
        private ITextMarkup headerMarkup;
        private ITextMarkup mainMarkup;
        private ITextMarkup footerMarkup;
        private TextMarkupGraphicsCommon _markupGraphics;
        
        /// <summary>
        /// The wrapped FormProperties XML, kept so that every refresh reapplies it to the control.
        /// It stays null when the template has no such section.
        /// </summary>
        private string _formPropertiesTemplate;

        /// <summary>
        /// Does nothing when the file is missing or the loader returns null. Each section is parsed
        /// in its own try block with exceptions ignored, so a broken Header still lets Main and
        /// Footer load.
        /// </summary>
        public void LoadTemplate(string path)
        {
            if (!File.Exists(path)) return;
            // Set before parsing so that expressions inside the template that refer to CurrentForm
            // resolve to this control.
            CompiledExpression.DefaultLocalScope.SetVariableValue("CurrentForm", _control);
            FormTemplatesLoader ldr = FormTemplatesLoader.Load(path);
            if (ldr == null) return;

            bool bMarkupPresent = false;

            try
            {
                string formProperties = ldr.Get("FormProperties");
                if (!string.IsNullOrEmpty(formProperties))
                {
                    // The section holds sibling elements, one per property, and the Templ root
                    // turns them into a single XML document. For example, <Text>abc</Text> becomes
                    // <Templ><Text>abc</Text></Templ>.
                    string formPropertiesTemplate = string.Format("<Templ>{0}</Templ>", formProperties);
                    UpdateControlProperties(_control, formPropertiesTemplate);
                    _formPropertiesTemplate = formPropertiesTemplate;
                }
            }
            catch
            {
            }

            try
            {
                string headerTempl = ldr.Get("Header");
                if (!string.IsNullOrEmpty(headerTempl))
                {
                    headerMarkup = TextMarkup.Markup(headerTempl, FormStyle.CurrentStyle.NormalFont, _control);
                    bMarkupPresent = true;
                }
            }
            catch
            {
            }

            try
            {
                string mainTempl = ldr.Get("Main");
                if (!string.IsNullOrEmpty(mainTempl))
                {
                    mainMarkup = TextMarkup.Markup(mainTempl, FormStyle.CurrentStyle.NormalFont, _control);
                    bMarkupPresent = true;
                }
            }
            catch
            {
            }

            try
            {
                string footerTempl = ldr.Get("Footer");
                if (!string.IsNullOrEmpty(footerTempl))
                {
                    footerMarkup = TextMarkup.Markup(footerTempl, FormStyle.CurrentStyle.NormalFont, _control);
                    bMarkupPresent = true;
                }
            }
            catch
            {
            }

            // With no band at all the template counts as unloaded. The fields are cleared even if
            // an earlier load had set them, and no event or refresh follows.
            if (!bMarkupPresent)
            {
                headerMarkup = null;
                mainMarkup = null;
                footerMarkup = null;
            }
            else
            {
                // Missing bands get empty markup, so IsTemplateLoaded becomes true and the layout,
                // paint and lookup code can use all three without null checks.
                if (headerMarkup == null)
                {
                    headerMarkup = TextMarkup.Markup("", FormStyle.CurrentStyle.NormalFont, _control);
                }
                if (mainMarkup == null)
                {
                    mainMarkup = TextMarkup.Markup("", FormStyle.CurrentStyle.NormalFont, _control);
                }
                if (footerMarkup == null)
                {
                    footerMarkup = TextMarkup.Markup("", FormStyle.CurrentStyle.NormalFont, _control);
                }

                // TemplateLoaded is raised before the first layout, so handlers still see empty
                // band rectangles.
                OnTemplateLoaded();
                RefreshTemplateView(true);
            }
        }

        /// <summary>
        /// Measures the bands and positions the children. It returns early, leaving the old
        /// rectangles, when nothing is loaded or the control has no area. The header sits at y 0
        /// and the footer at the bottom, one pixel up. Main starts under the header and may use
        /// only the height left after both bands and a two-pixel gap.
        /// </summary>
        public void RefreshTemplateView(bool invalidate)
        {
            CompiledExpression.DefaultLocalScope.SetVariableValue("CurrentForm", _control);
            if (!IsTemplateLoaded || _control.Width <= 0 || _control.Height <= 0) return;
            if (!string.IsNullOrEmpty(_formPropertiesTemplate))
            {
                UpdateControlProperties(_control, _formPropertiesTemplate);
            }
            headerMarkup.Refresh(_control, FormStyle.CurrentStyle.NormalFont);
            mainMarkup.Refresh(_control, FormStyle.CurrentStyle.NormalFont);
            footerMarkup.Refresh(_control, FormStyle.CurrentStyle.NormalFont);

            SizeF headerSize = headerMarkup.MeasureText(_control.ClientSize.Width);
            headerRect = new RectangleF(0, 0, _control.ClientSize.Width, headerSize.Height);

            SizeF footerSize = footerMarkup.MeasureText(_control.ClientSize.Width);
            footerRect = new RectangleF(0, _control.ClientSize.Height - footerSize.Height - 1, _control.ClientSize.Width, footerSize.Height);

            // Example: with a client height of 320, a header of 40 and a footer of 30, the footer
            // goes to y 289 (320-30-1). Main gets at most 248 (320-40-30-2), starting at y 40.
            int mainHeight = _control.ClientSize.Height - (int)headerSize.Height - (int)footerSize.Height - (2);
            SizeF mainSize = SizeF.Empty;
            // When the header and footer leave no room, main collapses to zero height and OnPaint
            // skips it.
            if (mainHeight <= 0)
            {
                mainSize = new SizeF(_control.ClientSize.Width, 0);
            }
            else
            {
                mainSize = mainMarkup.MeasureText(_control.ClientSize.Width, mainHeight);
            }
            mainRect = new RectangleF(0, headerSize.Height, _control.ClientSize.Width, mainSize.Height);

            _control.SuspendLayout();
            foreach (Control ctrl in _control.Controls)
            {
                // A child without a Name cannot be matched to a markup context, so it is hidden.
                if (string.IsNullOrEmpty(ctrl.Name))
                {
                    ctrl.Visible = false; 
                    continue;
                }
                RectangleF bandRect = RectangleF.Empty;
                // Names are searched in header, then main, then footer, and the first band with a
                // matching context wins. A name found in no band hides the control.
                IInplaceControlContext ctx = headerMarkup.ContextStorage.GetContext(ctrl.Name);
                if (ctx != null)
                {
                    bandRect = headerRect;
                }
                else
                {
                    ctx = mainMarkup.ContextStorage.GetContext(ctrl.Name);
                    if (ctx != null)
                    {
                        bandRect = mainRect;
                    }
                    else
                    {
                        ctx = footerMarkup.ContextStorage.GetContext(ctrl.Name);
                        if (ctx != null)
                        {
                            bandRect = footerRect;
                        }
                    }
                }

                if (ctx == null)
                {
                    ctrl.Visible = false;
                    continue;
                }
                Rectangle rect = ctx.Bounds;
                if (rect.Width <= 0 || rect.Height <= 0)
                {
                    ctrl.Visible = false;
                }
                else
                {
                    // Context bounds are relative to their band, so the band's origin is added to
                    // get client coordinates. An empty size hides the control instead.
                    ctrl.Location = new Point((int)bandRect.Left + rect.Left, (int)bandRect.Top + rect.Top);
                    ctrl.Size = new Size(rect.Width, rect.Height);
                    ctrl.Visible = true;
                }
                // Properties from the context's HTML are applied even when the control was just
                // hidden. Malformed XML here throws out of this method, since nothing in it
                // catches the exception.
                UpdateControlProperties(ctrl, ctx.TextBlock.Html);
            }
            _control.ResumeLayout();

            if (invalidate)
            {
                _control.Invalidate();
            }
        }

        /// <summary>
        /// Draws only the bands with positive height, using the rectangles from the last refresh
        /// and the control's ForeColor. The host's paint handler has to call this.
        /// </summary>
        public void OnPaint(PaintEventArgs e)
        {
            if (IsTemplateLoaded)
            {
                if (headerRect.Height > 0)
                {
                    headerMarkup.DrawText(e.Graphics, _control.ForeColor, headerRect, ContentAlignment.TopLeft);
                }
                if (footerRect.Height > 0)
                {
                    footerMarkup.DrawText(e.Graphics, _control.ForeColor, footerRect, ContentAlignment.TopLeft);
                }
                if (mainRect.Height > 0)
                {
                    mainMarkup.DrawText(e.Graphics, _control.ForeColor, mainRect, ContentAlignment.TopLeft);
                }
            }
        }

        public bool IsTemplateLoaded
        {
            get
            {
                if (headerMarkup == null || mainMarkup == null || footerMarkup == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Sum of the three band heights from the last refresh, truncated to int. It excludes the
        /// pixel gaps and is 0 before any refresh.
        /// </summary>
        public int Height
        {
            get
            {
                return (int)(headerRect.Height + footerRect.Height + mainRect.Height);
            }
        }

        /// <summary>
        /// Each child element of the root names a public property of the control's runtime type,
        /// and unknown names are skipped. The element's inner XML is converted to the property's
        /// type and then set. XmlDocument throws if the text is not well-formed XML with a single
        /// root.
        /// </summary>
        private void UpdateControlProperties(Control control, string html)
        {
            var tp = control.GetType();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(html);
            foreach (XmlNode node in doc.FirstChild.ChildNodes)
            {
                PropertyInfo pi = tp.GetProperty(node.LocalName);
                if (pi == null) continue;
                object convertedVal = Convertion.Convert(node.InnerXml, pi.PropertyType);
                pi.SetValue(control, convertedVal, null);
            }
        }
        
        /// <summary>
        /// An event reaches a markup only once it is loaded and exposes an EventsInterface. The
        /// mouse coordinates are passed unchanged, in client space, with empty bounds.
        /// </summary>
        private void OnMouseDownToMarkup(ITextMarkup markup, MouseEventArgs e)
        {
            if (markup != null && markup.EventsInterface != null)
            {
                markup.EventsInterface.OnMouseDown(_control, e, _markupGraphics, markup, Rectangle.Empty);
            }
        }
        private void OnMouseUpToMarkup(ITextMarkup markup, MouseEventArgs e)
        {
            if (markup != null && markup.EventsInterface != null)
            {
                markup.EventsInterface.OnMouseUp(_control, e, _markupGraphics, markup, Rectangle.Empty);
            }
        }
        private void OnMouseMoveToMarkup(ITextMarkup markup, MouseEventArgs e)
        {
            if (markup != null && markup.EventsInterface != null)
            {
                markup.EventsInterface.OnMouseMove(_control, e, _markupGraphics, markup, Rectangle.Empty);
            }
        }

        public event EventHandler TemplateLoaded;

        protected void OnTemplateLoaded()
        {
            if (TemplateLoaded != null)
            {
                // The control, not this controller, is passed as the sender.
                TemplateLoaded(_control, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Each event goes to all three bands in turn, whichever band the pointer is over.
        /// </summary>
        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMoveToMarkup(headerMarkup, e);
            OnMouseMoveToMarkup(mainMarkup, e);
            OnMouseMoveToMarkup(footerMarkup, e);
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDownToMarkup(headerMarkup, e);
            OnMouseDownToMarkup(mainMarkup, e);
            OnMouseDownToMarkup(footerMarkup, e);
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUpToMarkup(headerMarkup, e);
            OnMouseUpToMarkup(mainMarkup, e);
            OnMouseUpToMarkup(footerMarkup, e);
        }

        /// <summary>
        /// Removes the four handlers added in the constructor once the control is disposed.
        /// </summary>
        private void Control_Disposed(object sender, EventArgs e)
        {
            _control.Disposed -= Control_Disposed;
            _control.MouseUp -= Control_MouseUp;
            _control.MouseDown -= Control_MouseDown;
            _control.MouseMove -= Control_MouseMove;
        }
    }
}
