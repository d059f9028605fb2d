/*
 * Base control for the screens of a mobile application, shown one at a time through FormStack,
 * which decides when an instance is active. Keystrokes routed into the int_Form_Key* methods first
 * reach the static global key events. They then build a barcode buffer whose keystroke timing
 * tells scanner input from hand typing, and a finished barcode goes to BarcodeCaptured
 * subscribers, then to the attached Scanner. The control also paints shared error and focus
 * borders around child text boxes, keeps a stack of wait-message labels per caller, and saves and
 * restores keyboard focus by window handle around disabling. A static helper lays out a row of
 * buttons.
 */
namespace Alnotor.CompactForms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// This class do everything you need for proper operation mobile computer to user.
    /// </summary>
    public class FormControl : UserControl, IFormStackable
    {
        /// <summary>
        /// Signature of the static OnShowEvent, which any instance raises when it is shown or
        /// restored.
        /// </summary>
        public delegate void OnShowEventHandler(OnShowEventArgs ea);

        /// <summary>
        /// Set at the start of Dispose; IsActive reads it so a disposed instance never counts as
        /// active.
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// Loads two embedded PNG skins into the shared focus and error borders, both with the same
        /// inner rectangle. If a resource name is not found, GetManifestResourceStream returns
        /// null, the Bitmap constructor throws, and initialization of the type fails.
        /// </summary>
        static FormControl()
        {
            focusBorder = new ControlFace(new Bitmap(typeof(BarcodeScanner).Assembly.GetManifestResourceStream("Alnotor.CompactForms.Themes.TextBox_focused.XP.png")), new Rectangle(4, 4, 97, 23));
            errorBorder = new ControlFace(new Bitmap(typeof(BarcodeScanner).Assembly.GetManifestResourceStream("Alnotor.CompactForms.Themes.TextBox_error.XP.png")), new Rectangle(4, 4, 97, 23));
        }

        /// <summary>
        /// Double buffering keeps the borders drawn in OnPaint from flickering over the background.
        /// SizeThreadSafe is seeded after InitializeComponent so that it holds the designer size.
        /// </summary>
        public FormControl()
        {
            this.DoubleBuffered = true;
            this.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            InitializeComponent();
            this.SizeThreadSafe = this.Size;
        }

        /// <summary>
        /// True only while the instance is not disposed and is the one FormStack reports as
        /// current.
        /// </summary>
        public bool IsActive
        {
            get { return !isDisposed && FormStack.Current == this; }
        }

        public bool IsDisposed
        {
            get { return this.isDisposed; }
        }

        /// <summary>
        /// Hides the base property, so this logic runs only when the property is set through a
        /// FormControl reference. When disabling, the focused handle is captured into
        /// focusedPointer before the control is disabled. When enabling, the control is enabled
        /// first, because a disabled control cannot take focus, and only then is focus restored.
        /// Assigning the current value simply passes it through.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (this.Enabled != value)
                {
                    if (value == true)
                    {
                        base.Enabled = value;
                        SetFosusToPointer(this.focusedPointer);
                    }
                    else
                    {
                        this.focusedPointer = GetFocusedPointer();
                        base.Enabled = value;
                    }
                }
                else
                    base.Enabled = value;
            }
        }

        /// <summary>
        /// OnClosing gets its own args. Only when it does not cancel is Closing raised, and with a
        /// fresh CancelEventArgs, so a Cancel set by a Closing subscriber is not read back here.
        /// Close neither hides nor disposes the control itself.
        /// </summary>
        public virtual void Close()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnClosing(e);
            if (!e.Cancel && Closing != null)
            {
                Closing(this, new CancelEventArgs());
            }
        }

        protected virtual void OnClosing(CancelEventArgs e)
        { }

        public event CancelEventHandler Closing;

        /// <summary>
        /// Runs after base painting, so the borders lie over the content. Each visible child
        /// TextBox in error gets the error border 3 px outside it. A control at (10,20) sized
        /// 100×24 gets the rectangle (7,17,106,30). The focus border goes only to a focused TextBox
        /// or BarcodeScanner that is not in error, so the error border wins.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (System.Windows.Forms.Control con in this.Controls)
            {
                if (con.Visible && con is TextBox && ((TextBox)con).ContentError)
                {
                    errorBorder.Render(e.Graphics, new Rectangle(con.Left - 3, con.Top - 3, con.Width + 6, con.Height + 6));
                }
            }

            if (FormStyle.CurrentStyle.AutoFocusBorder)
            {
                System.Windows.Forms.Control focusedControl = FindFocusedControl();
                if (focusedControl is TextBox || focusedControl is BarcodeScanner)
                {
                    if (!(focusedControl is TextBox && ((TextBox)focusedControl).ContentError))
                    {
                        focusBorder.Render(e.Graphics, new Rectangle(focusedControl.Left - 3, focusedControl.Top - 3, focusedControl.Width + 6, focusedControl.Height + 6));
                    }
                }
            }
        }

        /// <summary>
        /// The cached bitmap already matches the control size, so it is copied 1:1 in pixels. Base
        /// painting comes first so that any area outside the bitmap, such as after growing, still
        /// gets the back color. The lock serializes drawing with any other code that locks the same
        /// image.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Background == null)
            {
                base.OnPaintBackground(e);
                return;
            }

            base.OnPaintBackground(e);

            lock (Background)
            {
                e.Graphics.DrawImage(Background, new Rectangle(0, 0, this.Width, this.Height), 0, 0, this.Width, this.Height, GraphicsUnit.Pixel, new System.Drawing.Imaging.ImageAttributes());
            }
        }

        /// <summary>
        /// Refreshed on each resize so other threads can read a size without touching the control.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.SizeThreadSafe = this.Size;
        }

        /// <summary>
        /// Thread-safe size cache
        /// </summary>
        public Size SizeThreadSafe { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            loaded = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        bool loaded = false;

        bool suspended = false;

        /// <summary>
        /// Indicates if this form is suspended.
        /// </summary>
        public bool Suspended
        {
            get { return suspended; }
        }

        /// <summary>
        /// Thread safe version of suspend
        /// </summary>
        public new void SuspendLayout()
        {
            FormStack.InvokeIfNeeded(() => base.SuspendLayout());
        }

        public virtual void MultiWindow_Hide()
        {}

        public virtual void MultiWindow_Show()
        { }
        
        Image background = null;

        /// <summary>
        /// Background properties
        /// </summary>
        public Image Background
        {
            get { return background; }
            set
            {
                if (background != value)
                {
                    if (value == null)
                    {
                        background = null;
                    }
                    else
                    {
                        try
                        {
                            background = new Bitmap(this.Width, this.Height);
                            using (Graphics g = Graphics.FromImage(background))
                            {
                                g.DrawImage(value, new Rectangle(0, 0, background.Width, background.Height), 0, 0, value.Width, value.Height, GraphicsUnit.Pixel, new System.Drawing.Imaging.ImageAttributes());
                            }
                        }
                        catch
                        {
                            background = null;
                        }
                    }
                    this.Invalidate();
                    InvalidateChild(this);
                }
            }
        }

        /// <summary>
        /// Depth-first recursion over the whole child tree.
        /// </summary>
        private void InvalidateChild(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control ctrl in c.Controls)
            {
                ctrl.Invalidate();
                InvalidateChild(ctrl);
            }
        }

        /// <summary>
        /// Looks only at direct children; a focused control nested in a container yields null, and
        /// then no focus border is drawn.
        /// </summary>
        private System.Windows.Forms.Control FindFocusedControl()
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i].Focused == true)
                {
                    return this.Controls[i];
                }
            }
            return null;
        }

        public static void DisposeForms()
        {
        }

        private static ControlFace focusBorder;
        private static ControlFace errorBorder;

        /// <summary>
        /// The border skins are static, so every instance paints with the same ControlFace objects.
        /// </summary>
        public static ControlFace FocusBorder { get { return focusBorder; } }

        public static ControlFace ErrorBorder { get { return errorBorder; } }

        public static event OnShowEventHandler OnShowEvent;

        /// <summary>
        /// Keystroke buffer: KeyPress appends to it, Backspace trims it, Home (0x24),
        /// RestartScaning and a dispatched barcode clear it. A paste without text can leave it
        /// null, which the later concatenation treats as empty.
        /// </summary>
        string barcode = "";

        /// <summary>
        /// Scanned barcode string.
        /// </summary>
        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                if (scanner != null)
                    scanner.Invalidate();
            }
        }

        BarcodeScanner scanner;

        /// <summary>
        /// Scanner that used in this window.
        /// </summary>
        public BarcodeScanner Scanner
        {
            get
            {
                return scanner;
            }
            set
            {
                scanner = value;
                if (scanner != null)
                    scanner.Invalidate();
            }
        }

        /// <summary>
        /// True by default and after RestartScaning; otherwise taken from the Return-key timing
        /// test or from incoming scan data.
        /// </summary>
        bool hardware = true;

        private DateTime lastKeyPress = DateTime.MinValue;

        /// <summary>
        /// Gets if barcode get from hardware scanner.
        /// </summary>
        protected bool Hardware
        {
            get
            {
                return hardware;
            }
        }

        public event EventHandler<Barcoding.ScanEventArgs> BarcodeCaptured;

        public event EventHandler BarcodeHandled;

        /// <summary>
        /// Entry point for barcodes arriving outside the keyboard path. It is ignored unless this
        /// instance is current, and it copies the string and hardware flag before dispatching. The
        /// handled result is discarded.
        /// </summary>
        public void SendBarcodeEvent(Barcoding.ScanEventArgs scanArgs)
        {
            if (FormStack.Current != this)
            {
                return;
            }
            this.Barcode = scanArgs.BarcodeString;
            hardware = scanArgs.BarcodeData.Hardware;
            OnBarcodeCaptured(scanArgs);
        }

        /// <summary>
        /// Dispatch order: BarcodeCaptured subscribers first, then Scanner.ProcessBarcode only if
        /// no subscriber set Handled. Handled is checked after each step. On success BarcodeHandled
        /// is raised and true is returned, so callers mark the key handled. The buffer is reset on
        /// every path except the not-current early return.
        /// </summary>
        protected bool OnBarcodeCaptured(Barcoding.ScanEventArgs scanArgs)
        {
            if (FormStack.Current != this)
            {
                return false;
            }
            if (BarcodeCaptured != null)
                BarcodeCaptured(this, scanArgs);
            if (scanArgs.Handled == true)
            {
                if (BarcodeHandled != null)
                    BarcodeHandled(this, EventArgs.Empty);
                RestartScaning();
                return true;
            }
            if (Scanner != null)
            {
                Scanner.ProcessBarcode(scanArgs);
            }
            if (scanArgs.Handled == true)
            {
                if (BarcodeHandled != null)
                    BarcodeHandled(this, EventArgs.Empty);
                RestartScaning();
                return true;
            }
            RestartScaning();
            // to prevent navigation through form by pressing Hardware scanner buttons
            return false;
        }
        
        /// <summary>
        /// Hands the character to a new thread through the static prchar, which the thread reads
        /// after its delay. The thread is registered with NightWatch before it starts, and any
        /// exception from creating or starting it is swallowed.
        /// </summary>
        public static void PressKeyboard(byte character)
        {
            try
            {
                prchar = character;
                System.Threading.Thread tr = new System.Threading.Thread(new System.Threading.ThreadStart(Press));
                NightWatch.AddThreadRef(tr);
                tr.Start();
            }
            catch { }
        }
        static byte prchar = 0;
        /// <summary>
        /// The 300 ms wait runs on the worker thread, so the caller is not blocked. Send errors are
        /// swallowed.
        /// </summary>
        public static void Press()
        {
            System.Threading.Thread.Sleep(300);
            try
            {
                SendKeys.Send(((char)prchar).ToString());
            }
            catch { }
        }

        /// <summary>
        /// Clears the buffer through the property so the scanner repaints. The timing counters are
        /// left as they are; the next first character resets them.
        /// </summary>
        public void RestartScaning()
        {
            Barcode = "";
            hardware = true;
        }
        
        /// <summary>
        /// Treats the buffer as scanner input when it has more than one character and the
        /// accumulated gap time, plus the time since the last key, is at most 15 ms per character.
        /// For example, 8 characters with 70 ms accumulated and the last key 20 ms ago give 90 ≤
        /// 120, so the result is true. A single character always gives false. GetTickCount is a
        /// uint in milliseconds, so unsigned subtraction survives wraparound.
        /// </summary>
        protected bool IsBarcodeScanning()
        {
            if (string.IsNullOrEmpty(barcode))
                return false;
            uint timeCounts = timeCountsWhileKeyPresses;
            if (barcode.Length == 1)
                timeCounts = 0;
            else
                timeCounts += (NativeMethods.GetTickCount() - lastTimeCountsWhileKeyPresses);
            if (barcode.Length > 1 && timeCounts <= barcode.Length * 15)
                return true;
            return false;
        }
        
        /// <summary>
        /// Milliseconds summed between keystrokes of the current buffer, and the tick count of the
        /// last keystroke.
        /// </summary>
        private uint timeCountsWhileKeyPresses = 0;
        private uint lastTimeCountsWhileKeyPresses = 0;

        DialogResult dialogResult = DialogResult.None;

        /// <summary>
        /// Every assignment calls Close, even when the value is unchanged.
        /// </summary>
        public DialogResult DialogResult
        {
            get
            {
                return dialogResult;
            }
            set
            {
                dialogResult = value;
                Close();
            }
        }

        private void RaiseOnShowEvent()
        {
            if (FormControl.OnShowEvent != null)
            {
                OnShowEvent(new OnShowEventArgs(this));
            }
        }

        public virtual void InitUI()
        {
        }

        /// <summary>
        /// Overrides should call the base method so the static OnShowEvent is still raised.
        /// </summary>
        public virtual void UpdateOnShow()
        {
            RaiseOnShowEvent();
        }

        /// <summary>
        /// Restores the focus captured in focusedPointer when the control was last disabled, then
        /// raises OnShowEvent. The childForm argument is not used here.
        /// </summary>
        public virtual void UpdateOnRestore(FormControl childForm)
        {
            SetFosusToPointer(this.focusedPointer);
            RaiseOnShowEvent();
        }

        public virtual void UpdateOnHide(FormControl openedForm)
        {
        }

        /// <summary>
        /// Walks up the parent chain to the first Form and returns null when none is found, because
        /// casting null succeeds.
        /// </summary>
        public Form ParentForm
        {
            get
            {
                System.Windows.Forms.Control parent = this.Parent;
                while (parent != null)
                {
                    if (parent is Form) break;
                    else parent = parent.Parent;
                }
                return (Form)parent;
            }
        }

        /// <summary>
        /// Global handlers run first and can stop everything by setting Handled. Keys from D0 to Z
        /// are marked handled while the scanner is visible and enabled, but the checks below still
        /// run. Key code 0 is swallowed, Ctrl+V dispatches clipboard text as hardware input, Home
        /// clears the buffer, and other keys go to the switch. Form_KeyDown runs only when nothing
        /// set Handled.
        /// </summary>
        internal void int_Form_KeyDown(KeyEventArgs e)
        {
            RaiseGlobalKeyDown(this, e);
            if (e.Handled)
                return;

            if (scanner != null && scanner.Visible &&
                scanner.Enabled && e.KeyValue >= 0x30 && e.KeyValue <= 0x5A)
            {
                e.Handled = true;
            }

            if (e.KeyCode == 0)
                e.Handled = true;
            else if (e.KeyCode == Keys.V && e.Control)
            {
                // The buffer is replaced outright, not appended to, and the pasted text is
                // dispatched with hardware set to true.
                IDataObject dataObj = Clipboard.GetDataObject();
                if (dataObj != null)
                {
                    this.barcode = dataObj.GetData(typeof(string)) as string;
                    if (this.barcode != null)
                    {
                        Barcoding.ScanEventArgs scanArgs = new Barcoding.ScanEventArgs(barcode, true);
                        if (OnBarcodeCaptured(scanArgs))
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
            else if (e.KeyValue == 0x24)
            {
                Barcode = "";
            }
            else
            {
                switch (e.KeyCode)
                {
                    // Trims one character through the property so the scanner repaints; an empty
                    // or null buffer is left as it is.
                    case Keys.Back:
                        {
                            if (this.barcode != null && this.barcode.Length > 0)
                            {
                                Barcode = this.barcode.Substring(0, this.barcode.Length - 1);
                            }
                        }
                        break;

                    // The same 15 ms-per-character test as IsBarcodeScanning decides the hardware
                    // flag. For example, 8 characters over 100 ms give 100 ≤ 120, so hardware is
                    // true, while 200 ms gives false. The counters are then reset for the next
                    // barcode. An empty buffer dispatches nothing and falls through to
                    // Form_KeyDown.
                    case Keys.Return:
                        {
                            if (!string.IsNullOrEmpty(barcode))
                            {
                                uint currentCounts = NativeMethods.GetTickCount();
                                timeCountsWhileKeyPresses += (currentCounts - lastTimeCountsWhileKeyPresses);
                                if (barcode.Length > 1 && timeCountsWhileKeyPresses <= barcode.Length * 15)
                                    hardware = true;
                                else
                                    hardware = false;
                                timeCountsWhileKeyPresses = 0;
                                lastTimeCountsWhileKeyPresses = currentCounts;

                                Barcoding.ScanEventArgs scanArgs = new Barcoding.ScanEventArgs(barcode, hardware);
                                if (OnBarcodeCaptured(scanArgs))
                                {
                                    e.Handled = true;
                                }
                            }
                        }
                        break;

                    // Keys mapped in FormOptions as escape or enter are swallowed and replaced by
                    // a delayed synthetic ESC (27) or CR (13).
                    default:
                        {
                            if (e.KeyData == FormOptions.EscapeKey)
                            {
                                e.Handled = true;
                                PressKeyboard(27);
                            }
                            else if (e.KeyData == FormOptions.EnterKey)
                            {
                                e.Handled = true;
                                PressKeyboard(13);
                            }
                        }
                        break;
                }
            }
            
            if (!e.Handled)
            {
                this.Form_KeyDown(e);
            }
        }

        internal void int_Form_KeyUp(KeyEventArgs e)
        {
            RaiseGlobalKeyUp(this, e);
        }

        /// <summary>
        /// Global handlers run first. Printable characters (32 and up) and character 29 are
        /// appended and timed: the first character zeroes the counter, and each later one adds its
        /// gap since the previous key. Character 22, which Ctrl+V produces, is swallowed because
        /// the paste itself is handled in int_Form_KeyDown.
        /// </summary>
        internal void int_Form_KeyPress(KeyPressEventArgs e)
        {
            RaiseGlobalKeyPress(this, e);
            if (e.Handled)
                return;

            if (e.KeyChar >= 32 || e.KeyChar == 29)
            {
                barcode += e.KeyChar.ToString();
                uint currentCounts = NativeMethods.GetTickCount();
                if (barcode.Length == 1)
                {
                    timeCountsWhileKeyPresses = 0;
                }
                else
                {
                    timeCountsWhileKeyPresses += (currentCounts - lastTimeCountsWhileKeyPresses);
                }
                lastTimeCountsWhileKeyPresses = currentCounts;

                if (Scanner != null && Scanner.Visible)
                {
                    Scanner.Invalidate();
                }
            }

            if (e.KeyChar == 22)
            {
                e.Handled = true;
            }

            if (!e.Handled)
            {
                this.Form_KeyPress(e);
            }
        }

        /// <summary>
        /// Hooks for subclasses; they receive only keys the base handling left unhandled.
        /// </summary>
        public virtual void Form_KeyDown(KeyEventArgs e)
        {
        }

        public virtual void Form_KeyPress(KeyPressEventArgs e)
        { }

        /// <summary>
        /// -1 means unset; the first wait message clamps it to 0 and writes that back.
        /// </summary>
        int waitLabelMinTop = -1;
        /// <summary>
        /// Determines the top position of the wait message. By default it is center of form.
        /// </summary>
        public int WaitLabelMinTop
        {
            get
            {
                return waitLabelMinTop;
            }
            set
            {
                waitLabelMinTop = value;
            }
        }

        /// <summary>
        /// Wait labels in stack order, newest at index 0, each keyed by the caller object compared
        /// by reference.
        /// </summary>
        List<KeyValuePair<object, Label>> _listLabels = new List<KeyValuePair<object, Label>>();

        Dictionary<object, Label> _dictLabels = new Dictionary<object, Label>();

        /// <summary>
        /// Always shows the message in black.
        /// </summary>
        public void ShowWaitMessage(string strText, object objCaller, bool canClose)
        {
            this.ShowWaitMessage(strText, Color.Black, objCaller);
        }

        /// <summary>
        /// If the caller already has a label, only its text is updated and the color argument is
        /// ignored. Otherwise a new label is built on the UI thread and placed at minTop + (Height
        /// − minTop − labelHeight) / 2.2. For example, Height 300, minTop 0 and labelHeight 40 give
        /// 260 / 2.2 ≈ 118. DoEvents lets the label paint at once.
        /// </summary>
        public void ShowWaitMessage(string strText, Color foreColor, object objCaller)
        {
            foreach (KeyValuePair<object, Label> kvp in _listLabels)
            {
                if (kvp.Key == objCaller)
                {
                    FormStack.Invoke(new System.Threading.ThreadStart(() =>
                    {
                        kvp.Value.SetOrUpdateTemplatedText(strText);
                    }));
                    return;
                }
            }

            FormStack.Invoke(new System.Threading.ThreadStart(() =>
            {
                Label lbl = new Label();
                lbl.ForeColor = foreColor;
                lbl.Font = new Font("Tahoma", 8, FontStyle.Bold);
                lbl.TextAlign = ContentAlignment.TopCenter;
                lbl.Width = this.Width - 8;

                lbl.SetOrUpdateTemplatedText(strText);

                if (waitLabelMinTop < 0)
                    waitLabelMinTop = 0;

                lbl.Location = new Point(4, (int)(waitLabelMinTop + (this.Height - waitLabelMinTop - lbl.RealHeight) / 2.2));

                KeyValuePair<object, Label> kvp = new KeyValuePair<object, Label>(objCaller, lbl);

                _listLabels.Insert(0, kvp);

                this.Controls.Add(lbl);
                lbl.BringToFront();

                Application.DoEvents();
            }));
        }

        /// <summary>
        /// An unknown caller changes nothing. Otherwise labels are popped from the top until the
        /// caller's own label is removed, so labels added after it by other callers go as well. For
        /// example, the stack [C, B, A] with B hidden leaves [A]. The new top label is then brought
        /// to the front.
        /// </summary>
        public void HideWaitMessage(object objCaller)
        {
            if (_listLabels.Count == 0)
                return;

            bool b = false;

            foreach (KeyValuePair<object, Label> item in _listLabels)
            {
                if (item.Key == objCaller)
                {
                    b = true;
                    break;
                }
            }

            if (!b)
                return;

            object caller = null;
            FormStack.Invoke(new System.Threading.ThreadStart(() =>
            {
                do
                {
                    this.Controls.Remove(_listLabels[0].Value);
                    caller = _listLabels[0].Key;
                    _listLabels.RemoveAt(0);
                } while (caller != objCaller);

                if (_listLabels.Count > 0)
                    _listLabels[0].Value.BringToFront();
            }));

            Application.DoEvents();
        }

        /// <summary>
        /// Null by default; subclasses override it to supply menu items.
        /// </summary>
        public virtual List<System.Windows.Forms.MenuItem> MenuItems
        {
            get
            {
                return null;
            }
        }
        
        static bool noMenuMode = false;
        /// <summary>
        /// true, if MenuKey must be hidden.
        /// </summary>
        public static bool NoMenuMode
        {
            get { return noMenuMode; }
            set { noMenuMode = value; }
        }

        /// <summary>
        /// Focus saved by DisableTemporarily, separate from focusedPointer. EnableBack first
        /// restores focusedPointer through the Enabled setter, then this handle, so this one wins
        /// when both are set.
        /// </summary>
        IntPtr focusedBeforeDis = IntPtr.Zero;

        public void DisableTemporarily()
        {
            focusedBeforeDis = GetFocusedPointer();
            Enabled = false;
        }

        protected IntPtr focusedPointer = IntPtr.Zero;

        public void EnableBack()
        {
            Enabled = true;
            SetFosusToPointer(focusedBeforeDis);
        }

        /// <summary>
        /// Any exception from FormOps.GetFocus yields IntPtr.Zero.
        /// </summary>
        public static IntPtr GetFocusedPointer()
        {
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = FormOps.GetFocus();
            }
            catch { }
            return ptr;
        }

        /// <summary>
        /// Zero is ignored, and a handle that maps to no managed control has no effect. Exceptions
        /// are swallowed.
        /// </summary>
        public static void SetFosusToPointer(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return;
            try
            {
                System.Windows.Forms.Control ctrl = System.Windows.Forms.Control.FromHandle(ptr);
                if (ctrl != null)
                    ctrl.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Show/hide title bar menu and form stack label
        /// </summary>
        public virtual bool ShowFormStackHeader
        {
            get { return false; }
        }

        DateTime _lastStackAddTime = DateTime.MinValue;

        /// <summary>
        /// Locks on the instance while stamping the local time the form was added to the stack.
        /// </summary>
        public void FormStackDiagnoseAddingToStack()
        {
            lock (this)
            {
                _lastStackAddTime = DateTime.Now;
            }
        }

        String _lastStackInfo = "";

        /// <summary>
        /// Escapes CR and LF so the result fits on one line. It combines the type name, the hash
        /// code in hex and the add time in round-trip "o" format.
        /// </summary>
        public string GetFormStackDiagnoseInfo()
        {
            var fixedST = _lastStackInfo.Replace("\r", "\\r").Replace("\n", "\\n");
            return this.GetType().ToString() + ": " + this.GetHashCode().ToString("X") + " added at  " + _lastStackAddTime.ToString("o") + " stack trace: " + fixedST;
        }

        /// <summary>
        /// here could be logic that need to be done before form is shown
        /// </summary>
        public virtual void BeforeShow()
        {
        }

        /// <summary>
        /// Only stored and reported here; LockLayoutCycle and UnlockLayoutCycle just flip it.
        /// </summary>
        bool _layoutCycleLocked = false;

        public void LockLayoutCycle()
        {
            _layoutCycleLocked = true;
        }

        public void UnlockLayoutCycle()
        {
            _layoutCycleLocked = false;
        }

        public bool IsLayoutLocked
        {
            get
            {
                return _layoutCycleLocked;
            }
        }


        /// <summary>
        /// The flag is set before disposing components and the base, so IsActive is already false
        /// during teardown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.isDisposed = true;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Obsolete - use ProcessCmdKey or PreviewKeyDown
        /// </summary>
        public virtual bool ProcessMappedKeyDown(Keys key)
        {
            return false;
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer container; it is null unless the designer adds components, which Dispose
        /// checks.
        /// </summary>
        private IContainer components;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.LightPink;
            this.Name = "FormControl";
            this.Size = new Size(159, 163);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Pixel gap between laid-out buttons.
        /// </summary>
        public const int ButtonBorder = 2;

        /// <summary>
        /// Each button is first shrunk to zero width and sized to its text. If the total exceeds
        /// formWidth − count×2, the buttons are stacked vertically at full width minus 2, the last
        /// at the bottom. Otherwise they form one row whose widths are scaled by formWidth / total,
        /// minus 2 each. For example, formWidth 240 with widths 60 and 90 gives a rate of 1.6, so
        /// the first is 94 wide at x=1 and the second 142 wide at x=97.
        /// </summary>
        public static void CalcSystemButtons(List<Button> buttons, int formWidth, int bottomBorderOfButtoms)
        {
            if (buttons == null || buttons.Count == 0)
                return;
            #region Code
            int buttonsSumWidth = 0;
            int maxSpace = formWidth - buttons.Count * ButtonBorder;
            foreach (var b in buttons)
            {
                b.Size = new Size(0, b.Height);
                b.RecalcSizeOfSystemButtonsDependingOnText();
                buttonsSumWidth += b.Width;
            }

            if (buttonsSumWidth > maxSpace)
            {
                buttons[buttons.Count - 1].Location = new Point(1, bottomBorderOfButtoms - buttons[buttons.Count - 1].Height);
                buttons[buttons.Count - 1].Size = new Size(formWidth - ButtonBorder, buttons[buttons.Count - 1].Height);
                for (int i = buttons.Count - 2; i >= 0; i--)
                {
                    buttons[i].Location = new Point(1, buttons[i + 1].Top - ButtonBorder - buttons[i].Height);
                    buttons[i].Size = new Size(formWidth - ButtonBorder, buttons[i].Height);
                }
                return;
            }

            double width_rate = Convert.ToDouble(formWidth) / Convert.ToDouble(buttonsSumWidth);

            buttons[0].Location = new Point(1, bottomBorderOfButtoms - buttons[0].Height);
            buttons[0].Size = new Size(Convert.ToInt32(width_rate * buttons[0].Width) - ButtonBorder, buttons[0].Height);
            for (int i = 1; i < buttons.Count; i++)
            {
                buttons[i].Location = new Point(buttons[i - 1].Right + ButtonBorder, bottomBorderOfButtoms - buttons[i].Height);
                buttons[i].Size = new Size(Convert.ToInt32(width_rate * buttons[i].Width) - ButtonBorder, buttons[i].Height);
            }
            #endregion
        }

        #region Global Event Handlers

        /// <summary>
        /// Static events shared by all instances. The key handlers raise them before any other
        /// processing, and a KeyDown or KeyPress subscriber that sets Handled stops all further
        /// handling.
        /// </summary>
        public static event KeyEventHandler GlobalKeyDown;

        public static void RaiseGlobalKeyDown(object sender, KeyEventArgs e)
        {
            if (GlobalKeyDown != null)
            {
                GlobalKeyDown(sender, e);
            }
        }

        public static event KeyEventHandler GlobalKeyUp;

        public static void RaiseGlobalKeyUp(object sender, KeyEventArgs e)
        {
            if (GlobalKeyUp != null)
            {
                GlobalKeyUp(sender, e);
            }
        }

        public static event KeyPressEventHandler GlobalKeyPress;

        public static void RaiseGlobalKeyPress(object sender, KeyPressEventArgs e)
        {
            if (GlobalKeyPress != null)
            {
                GlobalKeyPress(sender, e);
            }
        }

        #endregion
    }
}
