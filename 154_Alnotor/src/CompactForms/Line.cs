/*
 * Renders a solid rectangle that fills the whole view in the inherited foreground color, so a thin
 * width or height is what makes it look like a line.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.OS;
using Android.App;
using Android.Runtime;
using Android.Widget;
using Android.Text;

namespace Alnotor.CompactForms
{
    public class Line : BaseControl
    {
        public Line(Context context) : base(context) { }

        public Line(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Line(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var fore = ForeColor;

            var paint = Paint;
            // Paint comes from the base control, so its color and fill style are set on every draw
            // before the rectangle uses it.
            paint.Color = fore;
            paint.SetStyle(Paint.Style.Fill);

            canvas.DrawRect(0, 0, Width, Height, paint);
        }
    }
}
