/*
 * Describes an edit field that is laid out as a space of measured size and filled after layout by
 * a real control from InplaceAfterLayoutEditContext. Its height comes from a single shared
 * MaskedEditText that is measured under a lock at the context's font size. Drawing does nothing,
 * because the live control draws itself.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms.MaskedEditText;
using Alnotor.Drawing;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace Alnotor.CompactForms
{
    public class InplaceAfterLayoutEditTextBlock : InplaceEditTextBlock
    {
        private static object _lockEditControl = new object();
        private static MaskedEditText.MaskedEditText _measureEditControl;

        private static MaskedEditText.MaskedEditText MeasureEditControl
        {
            get
            {
                if (_measureEditControl == null)
                    _measureEditControl = new MaskedEditText.MaskedEditText(Common.Context);
                return _measureEditControl;
            }
        }

        /// <summary>
        /// Returns an empty size when no edit context exists for this block. A negative width, or
        /// one of 90000 or more, is replaced by 50. The height is the measured height capped to a
        /// positive limit: measured 120 with height 100 gives 100.
        /// </summary>
        public override Size Measure(int width, int height, string ctrlId, InplaceContextStorage ctxStorage, bool ignoreConstraint)
        {
            InplaceEditContext cntx = ctxStorage.GetContext(Id) as InplaceEditContext;
            if (cntx == null)
                return Size.Empty;

            if ((width < 0) || (width >= 90000))
                width = 50;

            int measuredHeight = 0;
            lock (_lockEditControl)
            {
                MeasureEditControl.SetTextSize(Android.Util.ComplexUnitType.Px, Font.GetSizeInPx(cntx.FontSize));

                MeasureEditControl.ForceLayout();
                // A measure spec of 0 is unspecified mode, so the edit reports its natural height
                // for the text size.
                MeasureEditControl.Measure(0, 0);
                measuredHeight = MeasureEditControl.MeasuredHeight;
            }
            if ((height > 0) && (measuredHeight > height))
                measuredHeight = height;
            return new Size(width, measuredHeight);
        }

        public override void Draw(Graphics g, Rectangle rect, InplaceContextStorage ctxStorage)
        {    }

        public override IInplaceControlContext CreateControlContext(InplaceContextStorage storage)
        {
            return new InplaceAfterLayoutEditContext(storage);
        }

        public override bool NeedSelectableBorderParent
        {
            get { return false; }
        }
    }
}
