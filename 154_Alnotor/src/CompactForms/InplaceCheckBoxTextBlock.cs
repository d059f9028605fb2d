/*
 * Implements an in-place checkbox inside marked-up text. The block sizes itself as a square from
 * its CSS width and draws a Win32 frame-control checkbox. The checked and enabled state comes from
 * the InplaceCheckBoxContext that the storage keeps under this block's Id. On mouse-up it flips
 * that context's checked value and writes it back through the context's template binding. It then
 * evaluates the onchange code when that code is wrapped in braces, repaints the host control and
 * deactivates the active in-place context.
 */
using System;
using System.Windows.Forms;
using Alnotor.Parsing;
using TheArtOfDev.HtmlRenderer.Compact;

namespace Alnotor.CompactForms
{
    public class InplaceCheckBoxTextBlock : InplaceControlTextBlock
    {
        static string ATTRIBUTE_ON_CHECK_CHANGED = "onchange";
        private const int DEFAULT_CHECK_BOX_HEIGHT = 13;
        public InplaceCheckBoxTextBlock()
        {
            InputType = InplaceControlTextBlock.InplaceControlType.CheckBox;
        }
        public override string DefaultCssClassName
        {
            get { return "__common_edit"; }
        }
        /// <summary>
        /// Falls back to the "__common_edit" class when the class attribute is missing or empty,
        /// matching DefaultCssClassName.
        /// </summary>
        private string ClassName
        {
            get
            {
                string class_name = GetAttribute("class");
                if (string.IsNullOrEmpty(class_name))
                    class_name = "__common_edit";
                return class_name;
            }
        }
        private bool HasClass
        {
            get { return TextMarkup.HasGlobalCssStyle(ClassName); }
        }
        public override IInplaceControlContext CreateControlContext(InplaceContextStorage storage)
        {
            return new InplaceCheckBoxContext(storage);
        }
        public string AttributeOnCheckChanged
        {
            get
            {
                return GetAttribute(ATTRIBUTE_ON_CHECK_CHANGED);
            }
        }
        /// <summary>
        /// True only for a non-empty value that starts with '{' and ends with '}'. For example,
        /// "{}" passes, while "{" fails because its single character cannot be both.
        /// </summary>
        public bool IsValidAttributeOnCheckChanged
        {
            get
            {
                return
                    !string.IsNullOrEmpty(AttributeOnCheckChanged) &&
                    (AttributeOnCheckChanged[0] == '{') &&
                    (AttributeOnCheckChanged[AttributeOnCheckChanged.Length - 1] == '}');
            }
        }

        public override bool NeedRefreshListItem
        {
            get
            {

                return true;
            }
        }
        /// <summary>
        /// Each guard returns before the toggle: no markuper, empty storage, no checkbox context
        /// for this Id, or a disabled context. The value is only stored, and onchange only
        /// evaluated, when a host control exists. The value is stored before the code runs, so that
        /// code sees the new value.
        /// </summary>
        public override void OnMouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs ea, System.Drawing.Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
        {

            if (markuper == null)
                return;
            if (markuper.ContextStorage == null || markuper.ContextStorage.IsEmpty)
                return;
            InplaceCheckBoxContext context = markuper.ContextStorage.GetContext(this.Id) as InplaceCheckBoxContext;
            if (context == null)
                return;
            if (!context.IsEnabled)
                return;
            Boolean val = !context.GetChecked();
            if (markuper.MarkuperControl != null)
            {
                context.SetTemplateValue(markuper.MarkuperControl, val);

                if (IsValidAttributeOnCheckChanged)
                {
                    TextMarkup.CoreUtils.EvaluteCode(AttributeOnCheckChanged);
                }

                markuper.MarkuperControl.Invalidate();
            }

            InplaceContextStorage.DeactivateActiveControlContext();
        }
        #region TextBlock Overrides

        /// <summary>
        /// Ignores the width and height limits and returns a square. A positive CSS width wins,
        /// truncated to int (20.7 gives 20x20); otherwise the size is 13x13. Only the class and
        /// style attributes are read.
        /// </summary>
        public override System.Drawing.Size Measure(int width, int height, string ctrlId,
            InplaceContextStorage ctxStorage, bool ignoreConstraint)
        {

            string classAttr = GetAttribute("class");
            string styleAttr = GetAttribute("style");
            CommonCssBlockProperties props = TextMarkup.GetCssCheckBoxProperties(classAttr, styleAttr, true, false, false);
            int deflt_sz = DEFAULT_CHECK_BOX_HEIGHT;
            if (props.Width > 0)
                deflt_sz = (int)props.Width;

            return new System.Drawing.Size(deflt_sz, deflt_sz);
        }


        public override void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle rect,
            InplaceContextStorage ctxStorage)
        {

            InplaceCheckBoxContext context = ctxStorage.GetContext(this.Id) as InplaceCheckBoxContext;
            if (context == null)
                return;

            // The HDC must go back through ReleaseHdc in finally, because the Graphics object
            // cannot be used for drawing while its device context is held.
            IntPtr hdc = g.GetHdc();
            try
            {
                Win32Native.RECT rcBox = new Win32Native.RECT(rect);
                // State bits are OR'ed together, so a checked disabled box gets both DFCS_CHECKED
                // and DFCS_INACTIVE.
                int state = 0;
                if (context.GetChecked())
                    state |= Win32Native.DFCS_CHECKED;
                if (!context.IsEnabled)
                    state |= Win32Native.DFCS_INACTIVE;

                Win32Native.DrawFrameControl(hdc, ref rcBox, Win32Native.DFC_BUTTON, state);

            }
            finally
            {
                g.ReleaseHdc(hdc);
            }
        }

        #endregion


    }
}
