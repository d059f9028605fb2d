/*
 * A base WinForms control that passes keyboard events up to parents implementing IKeysDispatcher.
 * It paints its background from the nearest FormControl ancestor's Background image, or else from
 * the first opaque ancestor color, and queues invalidation when called off the UI thread. Key
 * handlers raise this control's own KeyUp/KeyDown first, then hand unhandled events to the parent
 * dispatcher. Each Control is itself a dispatcher, so an event climbs the parent chain until
 * something sets Handled. ParentBackground and BackgroundPoint both walk up to the first
 * FormControl, so painting crops the image at this control's offset inside it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// IKeysDispatcher is implemented explicitly, so a child Control can hand its unhandled keys to
    /// this one, which replays them through its own On* overrides.
    /// </summary>
    public class Control : System.Windows.Forms.Control, IKeysDispatcher
    {
        /// <summary>
        /// Set only by the Disposed handler; WndProc reads it through IsDisposed to drop late
        /// messages.
        /// </summary>
        bool isDisposed;

        public Control() : base()
        {
            // NeedDoubleBuffering is virtual and read inside the constructor, so an override runs
            // before the subclass constructor body and must not rely on fields set there.
            if (this.NeedDoubleBuffering)
                this.DoubleBuffered = true;

            // The BackColor getter and GetParentBackcolor treat Empty as "no own color", so an
            // ancestor's opaque color shows through.
            this.BackColor = Color.Empty;
            // Black acts as a marker: the ForeColor getter replaces it with
            // FormStyle.CurrentStyle.MainForeColor, so explicitly setting Black also yields the
            // style color.
            this.ForeColor = Color.Black;
            this.Font = new System.Drawing.Font("Tahoma", 10, FontStyle.Regular);

            this.Disposed += new EventHandler(Control_Disposed);
        }

        // The controller takes the control once its forms set an Anchor* flag (SplashForm's and DocumentInfoForm's
        // lines, before they are placed on the Form, an IAnchorHost). Taken by every control, it moved those of a
        // FormControl, which is no anchor host, to (0,0) at its first resize: their place came into the controller
        // only from a resize of their own (the warehouse list under its caption).
        private AnchorController ancController = new AnchorController();

        /// <summary>
        /// Each Anchor setter also binds the controller to this control, so the controller gets its
        /// Control only once some Anchor flag is first assigned.
        /// </summary>
        public bool AnchorLeft
        { get { return ancController.Left; } set { ancController.Left = value; ancController.Control = this; } }

        public bool AnchorRight
        { get { return ancController.Right; } set { ancController.Right = value; ancController.Control = this; } }

        public bool AnchorTop
        { get { return ancController.Top; } set { ancController.Top = value; ancController.Control = this; } }

        public bool AnchorBottom
        { get { return ancController.Bottom; } set { ancController.Bottom = value; ancController.Control = this; } }

        /// <summary>
        /// Subclasses return false to skip double buffering; it is read once, in the constructor.
        /// </summary>
        protected virtual bool NeedDoubleBuffering { get { return true; } }

        protected override bool IsInputKey(Keys keyData)
        {
            // Reporting arrows as input keys makes them reach OnKeyDown instead of being used for
            // focus navigation.
            if (keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down)
                return true;
            return base.IsInputKey(keyData);
        }

        private void Control_Disposed(object sender, EventArgs e)
        {
            this.isDisposed = true;
        }

        public bool IsDisposed { get { return this.isDisposed; } }

        /*
         * Do not use in field controls, because parent could be another FormControl
         */
        public FormControl ParentForm
        {
            get
            {
                // The walk starts at Parent, so this control is never returned even if it is a
                // FormControl; the result is null when no ancestor is one.
                System.Windows.Forms.Control current = this.Parent;
                while (current != null)
                {
                    if (current is FormControl)
                        break;
                    current = current.Parent;
                }

                return current as FormControl;
            }
        }

        public Form ParentRealForm
        {
            get
            {
                System.Windows.Forms.Control current = this.Parent;
                while (current != null)
                {
                    if (current is Form)
                        break;
                    current = current.Parent;
                }

                return current as Form;
            }
        }

        /// <summary>
        /// This hides the base KeyUp; OnKeyUp raises only this event, so handlers added through a
        /// reference typed as the WinForms Control are not raised here.
        /// </summary>
        public new event KeyEventHandler KeyUp;

        /// <summary>
        /// Call KeyUp to parent in acceptable to thype of control way
        /// </summary>
        /// <param name="e">Arguments of event</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (KeyUp != null)
                KeyUp(this, e);

            // A failing parent dispatcher is logged and swallowed, so the exception does not leave
            // key-message processing.
            try
            {
                if (!e.Handled)
                {
                    IKeysDispatcher p = Parent as IKeysDispatcher;
                    if (p != null)
                        p.AcceptKeyUp(e);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        public new event KeyEventHandler KeyDown;
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (KeyDown != null)
                KeyDown(this, e);

            // Once this control's own handler sets Handled, neither the parent dispatcher nor Tab
            // navigation runs.
            if (e.Handled)
                return;

            try
            {
                IKeysDispatcher p = Parent as IKeysDispatcher;
                if (p != null)
                    p.AcceptKeyDown(e);

                if (e.Handled)
                    return;

                // Tab moves focus only if neither this control nor any dispatcher above it handled
                // the key.
                if (Parent != null && e.KeyCode == Keys.Tab)
                {
                    int currIndex = Parent.Controls.GetChildIndex(this);
                    for (int i = 0; i <= Parent.Controls.Count; i++)
                    {
                        // With 3 children and this one at index 2, the steps visit 0, 1, then 2
                        // (itself); only enabled children deriving from this Control qualify, so
                        // this control can end up refocusing itself.
                        currIndex = ++currIndex % Parent.Controls.Count;
                        if (Parent.Controls[currIndex] is Control &&
                            Parent.Controls[currIndex].Enabled)
                        {
                            Parent.Controls[currIndex].Focus();
                            e.Handled = true;
                            break;
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            try
            {
                // Unlike KeyUp and KeyDown, KeyPress is not hidden, so the base event is raised
                // before forwarding.
                base.OnKeyPress(e);
                if (!e.Handled)
                {
                    IKeysDispatcher p = Parent as IKeysDispatcher;
                    if (p != null)
                        p.AcceptKeyPress(e);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// The parent receives the same args object, so a Handled set anywhere up the chain is
        /// visible to the child once the call returns.
        /// </summary>
        void IKeysDispatcher.AcceptKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }
        void IKeysDispatcher.AcceptKeyUp(KeyEventArgs e)
        {
            OnKeyUp(e);
        }
        void IKeysDispatcher.AcceptKeyPress(KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }

        public void SetLayout(Point pnt, Size size)
        {
            // Location and Size are assigned separately, so a move and a resize each take effect
            // on their own.
            this.Location = pnt;
            this.Size = size;
        }

        public new Point Location
        {
            get { return base.Location; }
            set
            {
                // Only a real move assigns; it repaints only when a background image exists,
                // because the visible slice of that image depends on position.
                if ((base.Location.X != value.X) || (base.Location.Y != value.Y))
                {
                    base.Location = value;
                    if (this.ParentBackground != null)
                        this.Invalidate();
                }
            }
        }

        public new int Left
        {
            get { return base.Left; }
            set
            {
                if (base.Left != value)
                {
                    base.Left = value;
                    if (this.ParentBackground != null)
                        this.Invalidate();
                }
            }
        }
        public new int Top
        {
            get { return base.Top; }
            set
            {
                if (base.Top != value)
                {
                    base.Top = value;
                    if (this.ParentBackground != null)
                        this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Null when there is no FormControl ancestor or its Background is null; the walk repeats
        /// on every call, including every background paint.
        /// </summary>
        public Image ParentBackground
        {
            get
            {
                FormControl parentFormControl = null;
                System.Windows.Forms.Control curr = this.Parent;
                while (curr != null)
                {
                    if (curr is FormControl)
                    {
                        parentFormControl = curr as FormControl;
                        break;
                    }
                    curr = curr.Parent;
                };

                return parentFormControl == null ? null : parentFormControl.Background;
            }
        }

        /// <summary>
        /// Sums the Left/Top of this control and of each parent below the FormControl, excluding
        /// the FormControl's own offset; e.g. (5,10) inside a panel at (20,30) gives (25,40). With
        /// no FormControl, every ancestor's offset is summed.
        /// </summary>
        public Point BackgroundPoint
        {
            get
            {
                System.Windows.Forms.Control curr = this.Parent;
                int curr_left = this.Left;
                int curr_top = this.Top;
                while (curr != null)
                {
                    if (curr is FormControl)
                        break;

                    curr_left += curr.Left;
                    curr_top += curr.Top;

                    curr = curr.Parent;
                };

                return new Point(curr_left, curr_top);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var backgroundImage = this.ParentBackground;

            if (backgroundImage == null)
            {
                Color parentColor = GetParentBackcolor();

                // A Transparent or Empty result leaves painting to the default WinForms
                // background.
                if (parentColor != Color.Transparent && parentColor != Color.Empty)
                {
                    using (System.Drawing.Brush b = new SolidBrush(parentColor))
                        e.Graphics.FillRectangle(b, this.ClientRectangle);
                }
                else
                    base.OnPaintBackground(e);

                return;
            }

            Point p = this.BackgroundPoint;

            // Serialises with any other code that locks the same Image object while drawing from
            // it.
            lock (backgroundImage)
            {
                // Copies the image region at this control's offset, at this control's size, to the
                // client origin.
                e.Graphics.DrawImage(backgroundImage, 0, 0,
                    new Rectangle(p.X, p.Y, this.Width, this.Height), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Repaints only rect, given in client coordinates. Unlike OnPaintBackground it fills with
        /// the resolved color even when that is Transparent or Empty. ResetClip leaves the Graphics
        /// unclipped rather than restoring any earlier clip.
        /// </summary>
        protected void RepaintBackground(Graphics g, Rectangle rect)
        {
            var backgroundImage = this.ParentBackground;
            g.Clip = new Region(rect);
            if (backgroundImage == null)
            {
                using (System.Drawing.Brush b = new SolidBrush(GetParentBackcolor()))
                    g.FillRectangle(b, rect);
            }
            else
            {
                Point p = this.BackgroundPoint;
                // With BackgroundPoint (25,40) and rect (3,4,10,10), the source is (28,44,10,10),
                // drawn at (3,4).
                p.X += rect.X;
                p.Y += rect.Y;
                lock (backgroundImage)
                {
                    g.DrawImage(backgroundImage, rect.X, rect.Y,
                        new Rectangle(p.X, p.Y, rect.Width, rect.Height), GraphicsUnit.Pixel);
                }
            }
            g.ResetClip();
        }

        protected Color GetParentBackcolor()
        {
            // Compares ARGB values, so a named color and an unnamed one with equal ARGB are
            // treated alike. When nothing opaque is found, this control's own base color is
            // returned.
            if (base.BackColor.ToArgb() != Color.Transparent.ToArgb() && base.BackColor.ToArgb() != Color.Empty.ToArgb())
                return base.BackColor;

            var curr = this.Parent;
            while (curr != null)
            {
                if (curr.BackColor.ToArgb() != Color.Transparent.ToArgb() && curr.BackColor.ToArgb() != Color.Empty.ToArgb())
                    return curr.BackColor;
                curr = curr.Parent;
            }
            return base.BackColor;
        }

        public override Color BackColor
        {
            get
            {
                // Uses Color equality, which also compares names, unlike the ARGB checks in
                // GetParentBackcolor.
                if (base.BackColor != Color.Transparent && base.BackColor != Color.Empty)
                    return base.BackColor;

                return GetParentBackcolor();
            }
            set
            {
                base.BackColor = value;
            }
        }

        public override Color ForeColor
        {
            get
            {
                if (base.ForeColor == Color.Black)
                    return FormStyle.CurrentStyle.MainForeColor;
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Exposes the unresolved base value to subclasses, skipping the ancestor lookup done by
        /// BackColor.
        /// </summary>
        protected Color BaseBackColor
        {
            get
            {
                return base.BackColor;
            }
        }

        public new void Invalidate()
        {
            // Off the UI thread, the repaint is posted through FormStack.BeginInvoke instead of
            // calling base.Invalidate from the wrong thread.
            if (InvokeRequired)
                FormStack.BeginInvoke(new System.Threading.ThreadStart(() => base.Invalidate()));
            else
                base.Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Caches the size at each resize so it can be read without touching the control; it
            // holds its default until the first resize.
            this.SizeThreadSafe = Size;
        }

        public Size SizeThreadSafe { get; private set; }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // After disposal, messages are logged and dropped; an ObjectDisposedException
                // raised during base processing is swallowed.
                if (this.IsDisposed)
                {
                    Log.Write("Message to Disposed control ignored");
                    return;
                }

                base.WndProc(ref m);
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
