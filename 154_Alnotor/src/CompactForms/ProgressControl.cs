/*
 * Draws a round gauge: a silver disc filled from the bottom in the gauge color up to Value over
 * MaxValue, an optional lime fill for ProcessingValue, a white inner disc, the current number in
 * the middle and an optional state caption. Setting Value, MaxValue or ProcessingValue asks
 * FormStack to invalidate the view, and a handler posts one extra invalidate 100 ms after
 * construction. Measuring makes the view square unless a side is given exactly.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Alnotor.CompactForms.Helpers;

namespace Alnotor.CompactForms
{
    public class ProgressControl : View
    {
        int mWidth;
        int mHeight;
        /// <summary>
        /// Default maximum, so a Value of 999 fills the gauge until MaxValue is changed.
        /// </summary>
        int maxValue = 999;

        internal int mRefreshGap = 10;

        /// <summary>
        /// The only message code the handler acts on; other codes are ignored.
        /// </summary>
        private const int INVALIDATE = 1911;

        private MyHandler handler;

        private int value;
        private int processingValue;

        public ProgressControl(Android.Content.Context context)
            : this(context, null, 0) { }

        public ProgressControl(Android.Content.Context context, IAttributeSet attrs)
            : this(context, attrs, 0) { }

        public ProgressControl(Android.Content.Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            handler = new MyHandler(this);
            Init();
        }

        public int MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                RefreshImage();
            }
        }

        public int Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                RefreshImage();
            }
        }

        /// <summary>
        /// StateString and ProcessingMode are plain properties that request no redraw; they show on
        /// the next invalidate, such as one from a Value change.
        /// </summary>
        public string StateString { get; set; }

        public bool ProcessingMode { get; set; }

        public int ProcessingValue
        {
            get { return processingValue; }
            set
            {
                processingValue = value;
                RefreshImage();
            }
        }

        /// <summary>
        /// Unlike the Value setter, skips an unchanged value and can store without redrawing, so
        /// the new number appears only on a later redraw.
        /// </summary>
        public void SetValue(int value, bool drawImmediately)
        {
            if (this.value != value)
            {
                this.value = value;
                if (drawImmediately)
                {
                    RefreshImage();
                }
            }
        }

        private void RefreshImage()
        {
            Alnotor.CompactForms.FormStack.Invoke(new System.Threading.ThreadStart(() => //Invalidate inside form context to force repaint if needed in any kind
           {
               Invalidate();
           }), false);
        }

        private void Init()
        {
            // Schedules a single invalidate 100 ms after construction; it is not repeated.
            _ = handler.SendEmptyMessageDelayed(INVALIDATE, 100);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            int width;
            //should be measuredWidth first because we want square element.
            int height = width = System.Math.Min(this.MeasuredWidth, this.MeasuredHeight);

            // A side given exactly overrides the square size, e.g. width exactly 300 and height at
            // most 250 give a min of 250, then 300 x 250.
            if (MeasureSpecHelper.GetMode(widthMeasureSpec) == MeasureSpecHelper.MeasureSpecMode.EXACTLY)
            {
                width = MeasureSpecHelper.GetSize(widthMeasureSpec);
            }
            if (MeasureSpecHelper.GetMode(heightMeasureSpec) == MeasureSpecHelper.MeasureSpecMode.EXACTLY)
            {
                height = MeasureSpecHelper.GetSize(heightMeasureSpec);
            }

            SetMeasuredDimension(width, height);
        }

        protected override void OnDraw(Canvas canvas)
        {
            CreateImage(canvas);
        }

        /// <summary>
        /// Keeps a reference to the view until disposed and invalidates it when the INVALIDATE
        /// message arrives.
        /// </summary>
        private class MyHandler : Handler
        {
            private ProgressControl view;

            public MyHandler(ProgressControl view)
            {
                this.view = view;
            }

            public override void HandleMessage(Android.OS.Message msg)
            {
                base.HandleMessage(msg);

                if (msg.What == INVALIDATE)
                {
                    view.Invalidate();
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (view != null)
                    view = null;
                base.Dispose(disposing);
            }
        }
        public Color GuageFillColor { get { return _guageFillColor; } set { _guageFillColor = value; } }
        Color _guageFillColor = Color.DodgerBlue;
        private void CreateImage(Canvas canvas)
        {
            Paint paint = new Paint();
            paint.Color = Color.Silver;
            paint.SetStyle(Paint.Style.Fill);

            // The disc uses the shorter side, centered, e.g. a 300 x 200 view gives a 200 px disc
            // at left 50, top 0.
            int wideForCycle = System.Math.Min(Width, Height);
            int sideForCycle = wideForCycle;
            int cx = Width / 2;
            int cy = Height / 2;
            int left = (int)(cx - wideForCycle / 2.0);
            int top = (int)(cy - sideForCycle / 2.0);
            RectF rectf = new RectF(left, top, left + wideForCycle, top + sideForCycle);
            canvas.DrawOval(rectf, paint);

            //draw value
            if (this.value > 0)
            {
                // The ratio is capped at 1; a MaxValue of 0 gives an infinite ratio, also capped,
                // so any positive Value fills the disc.
                float percent = (float)this.value / maxValue;
                if (percent > 1)
                {
                    percent = 1;
                }

                //init clip
                bool needRestore = true;
                // Only the disc below this line gets filled, e.g. a 200 px disc at top 0 and 25%
                // clips from y 150 down.
                int fillTopOfClip = (int)(top + wideForCycle * (1 - percent));
                // Save and the matching Restore keep this clip from affecting the layers drawn
                // after it.
                canvas.Save();
                canvas.ClipRect(left, fillTopOfClip, left + wideForCycle, top + sideForCycle);

                paint = new Paint();
                paint.Color = GuageFillColor;
                paint.SetStyle(Paint.Style.Fill);
                canvas.DrawOval(rectf, paint);

                if (needRestore)
                    canvas.Restore();

            }
            // The processing fill is drawn over the value fill, so where both apply the lime layer
            // covers the lower one up to its own height.
            if (this.ProcessingMode)
            {
                //draw processing
                float percent = (float)ProcessingValue / maxValue;
                if (percent > 1)
                {
                    percent = 1;
                }

                //init clip
                bool needRestore = true;
                int fillTopOfClip = (int)(top + wideForCycle * (1 - percent));
                canvas.Save();
                canvas.ClipRect(left, fillTopOfClip, left + wideForCycle, top + sideForCycle);

                paint = new Paint();
                paint.Color = Color.Lime;
                paint.SetStyle(Paint.Style.Fill);
                canvas.DrawOval(rectf, paint);

                if (needRestore)
                    canvas.Restore();
            }

            // The white inner disc is 75% of the gauge, leaving a ring where the fills show, e.g.
            // 200 px gives a 150 px disc inset 25 px on each side.
            int cycleWidth = (int)(0.75 * (wideForCycle));
            int offsetx = (wideForCycle - cycleWidth) / 2;
            int offsety = (sideForCycle - cycleWidth) / 2;
            int l = left + offsetx;
            int t = top + offsety;
            paint = new Paint();
            paint.Color = Color.White;
            paint.SetStyle(Paint.Style.Fill);
            canvas.DrawOval(new RectF(l, t, l + cycleWidth, t + cycleWidth), paint);

            //draw text
            paint = new Paint();
            paint.AntiAlias = true;
            paint.Color = this.GuageFillColor;
            paint.TextSize = 55;
            paint.TextAlign = Android.Graphics.Paint.Align.Center;
            paint.FakeBoldText = true;

            // Shows ProcessingValue in processing mode, otherwise Value, at a fixed 55 px size
            // whatever the view size.
            var text = this.ProcessingMode ? this.ProcessingValue.ToString() : this.Value.ToString();
            var rf = new Rect();
            paint.GetTextBounds(text, 0, text.Length, rf);
            // Center alignment handles x; a third of the text height added below cy roughly
            // centers the digits vertically on the baseline.
            canvas.DrawText(text, cx, cy + (rf.Height()) / 3, paint);

            if (!string.IsNullOrEmpty(this.StateString))
            {
                paint = new Paint();
                paint.AntiAlias = true;
                paint.Color = Color.Black;
                paint.TextAlign = Paint.Align.Center;
                paint.SetTypeface(Typeface.Create(FormStyle.CurrentStyle.BiggerFont.Name, FormStyle.CurrentStyle.BiggerFont.Style));
                paint.TextSize = 40;
                // The caption box runs from 3/8 of the disc height to 5/8 + 3/8, the disc bottom,
                // so its center sits at 11/16 of the height, below the number.
                var rtxt = new RectF(left, top + sideForCycle * 3f / 8f, left + wideForCycle, top + sideForCycle * 5f / 8f + sideForCycle * 3f / 8f);
                canvas.DrawText(StateString, rtxt.CenterX(), rtxt.CenterY(), paint);
            }
        }
    }
}
