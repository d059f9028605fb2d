/*
 * Wraps one child view in a frame of four solid strips that can be shown, recoloured and resized
 * together. The control is a vertical LinearLayout holding a top strip, a horizontal row with left
 * strip, child and right strip, and then a bottom strip. The strips start 1dp thick, Gone, and
 * coloured with the current style's ForeColor. Until Draw is set to true, the child fills the
 * whole control.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Alnotor.CompactForms
{
    public class BorderedControl : LinearLayout
    {
        /// <summary>
        /// Strip references kept so Draw, Color and Width can update all four; they are assigned
        /// only in the constructor.
        /// </summary>
        private LinearLayout _layoutBorderLeft = null;
        private LinearLayout _layoutBorderTop = null;
        private LinearLayout _layoutBorderRight = null;
        private LinearLayout _layoutBorderBottom = null;

        public BorderedControl(Context context, View viewChild)
            : base(context)
        {
            // 1dp converted to pixels for this screen and truncated, e.g. 2 pixels at density 2.0.
            int widthBorder = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, base.Context.Resources.DisplayMetrics);
            this.Orientation = Android.Widget.Orientation.Vertical;

            this._layoutBorderTop = new LinearLayout(base.Context);
            // The top and bottom strips span the full width and are widthBorder tall.
            this._layoutBorderTop.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, widthBorder);
            this._layoutBorderTop.Visibility = ViewStates.Gone;
            this._layoutBorderTop.SetBackgroundColor(FormStyle.CurrentStyle.ForeColor);
            this.AddView(this._layoutBorderTop);
            LinearLayout layoutMainBorderView = new LinearLayout(base.Context);
            // Weight 1 lets the middle row take all the height left over by the top and bottom
            // strips.
            layoutMainBorderView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);

            this._layoutBorderLeft = new LinearLayout(base.Context);
            this._layoutBorderLeft.LayoutParameters = new LinearLayout.LayoutParams(widthBorder, ViewGroup.LayoutParams.MatchParent);
            this._layoutBorderLeft.Visibility = ViewStates.Gone;
            this._layoutBorderLeft.SetBackgroundColor(FormStyle.CurrentStyle.ForeColor);
            layoutMainBorderView.AddView(this._layoutBorderLeft);

            // The child's own layout parameters are replaced; weight 1 makes it fill the row
            // between the side strips.
            viewChild.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
            layoutMainBorderView.AddView(viewChild);

            this._layoutBorderRight = new LinearLayout(base.Context);
            this._layoutBorderRight.LayoutParameters = new LinearLayout.LayoutParams(widthBorder, ViewGroup.LayoutParams.MatchParent);
            this._layoutBorderRight.Visibility = ViewStates.Gone;
            this._layoutBorderRight.SetBackgroundColor(FormStyle.CurrentStyle.ForeColor);
            layoutMainBorderView.AddView(this._layoutBorderRight);

            this.AddView(layoutMainBorderView);

            this._layoutBorderBottom = new LinearLayout(base.Context);
            this._layoutBorderBottom.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, widthBorder);
            this._layoutBorderBottom.Visibility = ViewStates.Gone;
            this._layoutBorderBottom.SetBackgroundColor(FormStyle.CurrentStyle.ForeColor);
            this.AddView(this._layoutBorderBottom);
        }

        /// <summary>
        /// Write-only; true shows all four strips, and false hides them as Gone, so they also stop
        /// taking space.
        /// </summary>
        public bool Draw
        {
            set
            {
                if (value == true)
                {
                    if (this._layoutBorderLeft != null)
                        this._layoutBorderLeft.Visibility = ViewStates.Visible;
                    if (this._layoutBorderTop != null)
                        this._layoutBorderTop.Visibility = ViewStates.Visible;
                    if (this._layoutBorderRight != null)
                        this._layoutBorderRight.Visibility = ViewStates.Visible;
                    if (this._layoutBorderBottom != null)
                        this._layoutBorderBottom.Visibility = ViewStates.Visible;
                }
                else
                {
                    if (this._layoutBorderLeft != null)
                        this._layoutBorderLeft.Visibility = ViewStates.Gone;
                    if (this._layoutBorderTop != null)
                        this._layoutBorderTop.Visibility = ViewStates.Gone;
                    if (this._layoutBorderRight != null)
                        this._layoutBorderRight.Visibility = ViewStates.Gone;
                    if (this._layoutBorderBottom != null)
                        this._layoutBorderBottom.Visibility = ViewStates.Gone;
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// Write-only; applies the same colour to all four strips.
        /// </summary>
        public Android.Graphics.Color Color
        {
            set
            {
                if (this._layoutBorderLeft != null)
                    this._layoutBorderLeft.SetBackgroundColor(value);
                if (this._layoutBorderTop != null)
                    this._layoutBorderTop.SetBackgroundColor(value);
                if (this._layoutBorderRight != null)
                    this._layoutBorderRight.SetBackgroundColor(value);
                if (this._layoutBorderBottom != null)
                    this._layoutBorderBottom.SetBackgroundColor(value);

                this.Invalidate();
            }
        }
        /// <summary>
        /// Write-only border thickness in dp that hides the inherited Width; side strips take it as
        /// width, top and bottom strips as height. Example: 1.5 at density 2.0 gives 3 pixels; at
        /// density 1.5 it gives 2.25, truncated to 2.
        /// </summary>
        public float Width
        {
            set
            {
                int width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, value, base.Context.Resources.DisplayMetrics);
                if (this._layoutBorderLeft != null)
                    this._layoutBorderLeft.LayoutParameters.Width = width;
                if (this._layoutBorderTop != null)
                    this._layoutBorderTop.LayoutParameters.Height = width;
                if (this._layoutBorderRight != null)
                    this._layoutBorderRight.LayoutParameters.Width = width;
                if (this._layoutBorderBottom != null)
                    this._layoutBorderBottom.LayoutParameters.Height = width;

                this.Invalidate();
            }
        }

    }
}
