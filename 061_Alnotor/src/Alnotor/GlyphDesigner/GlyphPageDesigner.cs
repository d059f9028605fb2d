/*
 * Abstract base for designers attached to one glyph designer page, which must be supplied at
 * construction. Code in the same assembly signals activation and deactivation through
 * AcceptActivation and AcceptDeactivation, which forward to virtual hooks that do nothing unless a
 * subclass overrides them.
 */
using System;
using Special.Gui;
using Special.Design;
using System.Windows.Forms;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Represents base page designer
    /// </summary>
    public abstract class GlyphPageDesigner
    {
        private GlyphDesignerPage page;

        public GlyphPageDesigner(GlyphDesignerPage page)
        {
            if (page == null)
                throw new ArgumentNullException("page");

            this.page = page;
        }

        public GlyphDesignerPage Page { get { return page; } }

        internal void AcceptActivation()
        {
            OnActivated();
        }

        protected virtual void OnActivated()
        {
        }

        internal void AcceptDeactivation()
        {
            OnDeactivated();
        }

        protected virtual void OnDeactivated()
        {
        }
    }
}
