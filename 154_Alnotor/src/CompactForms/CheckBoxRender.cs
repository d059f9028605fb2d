/*
 * Draws the checkbox state as one of two cached bitmaps taken from an offscreen SwitchCompat
 * instead of a live widget. InitializeBitmaps must run before Measure or Draw. It renders the
 * switch once unchecked and once checked, and later calls return at once.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Drawing = Alnotor.Drawing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// SwitchCompat that, after its own touch handling, passes each touch event to the CheckBox
    /// given at construction.
    /// </summary>
    public class InternalSwitch : SwitchCompat
    {
        CheckBox _cb;
        public InternalSwitch(Context ctx, CheckBox parent) : base(ctx)
        {
            _cb = parent;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            var res = base.OnTouchEvent(e);
            _cb.RaiseOnMotion(e);
            return res;
        }
    }

    public class CheckBoxRender
    {
        /// <summary>
        /// Single shared instance, created on the first read of Instance.
        /// </summary>
        static CheckBoxRender _instance = null;
        private Bitmap _checkedStateBitmap = null;
        private Bitmap _uncheckedStateBitmap = null;

        #region Construct & dispose & init
        static public CheckBoxRender Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CheckBoxRender();
                return _instance;

            }
        }

        private CheckBoxRender()
        {
        }

        static private Bitmap RenderViewToBitmap(View view)
        {
            view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // Width is unconstrained and height at most 1 pixel; if the view then reports 1 pixel
            // or less, it is measured again with no limit on either axis.
            view.Measure(MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), MeasureSpec.MakeMeasureSpec(1, MeasureSpecMode.AtMost));
            if (view.MeasuredHeight <= 1)
                view.Measure(MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));

            view.Layout(0, 0, view.MeasuredWidth, view.MeasuredHeight);

            // ARGB_8888 keeps the transparent area around the switch.
            Bitmap b = Bitmap.CreateBitmap(view.MeasuredWidth, view.MeasuredHeight, Bitmap.Config.Argb8888);

            using (Canvas canvas = new Canvas(b))
            using (Paint p = new Paint())
            {
                p.AntiAlias = true;
                p.Color = Android.Graphics.Color.Transparent;
                p.SetStyle(Paint.Style.FillAndStroke);
                canvas.DrawRect(0, 0, view.MeasuredWidth, view.MeasuredHeight, p);

                view.Draw(canvas);
            }
            return b;
        }

        public void InitializeBitmaps(Context context)
        {
            if (_checkedStateBitmap != null)
                return;

            // The same switch is rendered for both states, so both bitmaps come from one view.
            var switchView = new InternalSwitch(context, null);
            _uncheckedStateBitmap = RenderViewToBitmap(switchView);
            switchView.Checked = true;
            _checkedStateBitmap = RenderViewToBitmap(switchView);
        }

        #endregion
        public void Draw(Drawing.Graphics g, int x, int y, int width, int height, bool isChecked)
        {
            Bitmap bmp = _uncheckedStateBitmap;
            if (isChecked)
                bmp = _checkedStateBitmap;
            // The bitmap is drawn at its cached size with its top-left corner at (x, y).
            g.Cnv.DrawBitmap(bmp, x, y, null);
        } 
		/// <summary>
        /// Расчитываем размер контрола с учетом желаемого размера ширины и высоты
        /// </summary>
        public System.Drawing.Size Measure(int width, int height)
        {
			// The cached size is clamped to positive requested limits, and 0 or less means no
			// limit. Example: a 120x60 bitmap with Measure(100, 0) gives 100x60.
			int calculatedWidth = _checkedStateBitmap.Width;
			int calculatedHeight = _checkedStateBitmap.Height;

			if (height > 0 && calculatedHeight > height)
                calculatedHeight = height;
			if (width > 0 && calculatedWidth > width)
				calculatedWidth = width;

			return new System.Drawing.Size (calculatedWidth, calculatedHeight);
        }

    }
}
