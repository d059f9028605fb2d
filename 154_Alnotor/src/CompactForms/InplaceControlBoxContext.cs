/*
 * Supplies an in-place context with no editing control. CreateControlWithContext returns null,
 * saving does nothing, Value always reads null and ignores writes, and Bounds just passes through
 * to the base property. Only the storage, bounds and text-block plumbing of the base class remain
 * in effect.
 */
using System.Windows.Forms;
using Alnotor.Parsing;
using TheArtOfDev.HtmlRenderer.Compact;

using Alnotor.CompactForms;

namespace Alnotor.CompactForms
{
    #region InplaceControlBoxContext

    public class InplaceControlBoxContext : InplaceControlContextBase
    {
        public InplaceControlBoxContext(InplaceContextStorage storage)
            : base(storage)
        {
        }

        public override System.Windows.Forms.Control CreateControlWithContext()
        {
            return null;
        }

        public override void SaveControlContext(System.Windows.Forms.Control ctrl)
        {

        }
        public override System.Drawing.Rectangle Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                base.Bounds = value;
            }
        }
        public override object Value
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
    
    }

    #endregion

}
