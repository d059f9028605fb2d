/*
 * Shows a modal, borderless message dialog sized to the screen width, with one to three buttons,
 * and returns the DialogResult of the button the user picks. Each static Show overload builds a
 * MessageBox, sets its buttons, default button, caption and any custom button texts, and passes it
 * to ShowCounted. ShowCounted runs ShowDialog while a static counter, read through IsShowing, is
 * raised. On load, InitView measures the message markup, places the buttons under it, applies
 * custom texts and centres the form vertically; SetFocus then picks the default button. Arrow keys
 * move focus around the buttons, Escape picks the least committal result, and OnClosed restores
 * the saved bounds and disposes the controls.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Alnotor;
using OpenNETCF.Win32;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// MessageBox (copy from .Net Framework, whithout Sound and .Net Window API Utilites)
    /// </summary>
    public partial class MessageBox : Form
    {
        private SizeF minSize = new SizeF();
        /// <summary>
        /// Built only in InitView from message and Font; OnPaint draws it without a check, so it
        /// relies on OnLoad having run first.
        /// </summary>
        private TextMarkupOwn textMarkup;

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;

                // Only the width is updated here; the markup and button layout are built from
                // message later, in InitView on load.
                CalcAll();
            }
        }
        string message = "";
        /// <summary>
        /// Default caption; the five-argument Show replaces an empty or null caption with a
        /// different string, while the buttonTexts overload keeps this one.
        /// </summary>
        string caption = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:28");

        MessageBoxButtons buttons = MessageBoxButtons.OK;
        MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1;

        /// <summary>
        /// MessageBox
        /// </summary>
        /// <param name="message"></param>
        protected MessageBox( string message)
        {
            // InitializeComponent must come first so that CalcAll, reached through the Message
            // setter, overrides the designer's 206-pixel width with the screen width.
            InitializeComponent();
            Message = message;
        }

        /// <summary>
        /// Show(string message)
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        static public DialogResult Show(string message)
        {
            // The empty caption is sent on to the five-argument overload, which swaps in its
            // default caption.
            return Show(message, "");
        }

        /// <summary>
        /// Show(string message, string caption)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        static public DialogResult Show(string message, string caption)
        {
            return Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Show(string message, string caption, MessageBoxButtons buttons MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        /// noSound
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// noSound
        /// <param name="defaultButton"></param>
        /// <returns></returns>
        static public DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // buttons and defaultButton are plain fields read only at load, so setting them after
            // construction and before ShowCounted is enough.
            MessageBox dlg = new MessageBox(message);

            dlg.buttons = buttons;
            dlg.defaultButton = defaultButton;

            // Both null and "" choose the localized default, so callers can pass either.
            if (caption == "" || caption == null)
                dlg.caption = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:68");
            else
                dlg.caption = caption;

            return ShowCounted(dlg);
        }

        /// <summary>
        /// The dialog with its buttons named by buttonTexts (in their order; the rest keep their names).
        /// </summary>
        static public DialogResult Show(string message, string caption, MessageBoxButtons buttons, string[] buttonTexts, MessageBoxDefaultButton defaultButton)
        {
            MessageBox dlg = new MessageBox(message);
            dlg.buttons = buttons;
            dlg.defaultButton = defaultButton;
            // InitView applies these in order to button1, button2 and button3; for YesNo with {
            // "A" }, only button1 is renamed, and entries past the existing buttons are ignored.
            dlg.buttonTexts = buttonTexts;
            // An empty or null caption leaves the field's initial value in place.
            if (!string.IsNullOrEmpty(caption))
                dlg.caption = caption;
            return ShowCounted(dlg);
        }

        /// <summary>
        /// A Yes/No question: true for Yes.
        /// </summary>
        static public bool ShowYesNo(string message, string caption)
        {
            // Any result other than Yes counts as false, including the No that Escape gives.
            return Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }

        /// <summary>
        /// A message the user confirms with OK (ZebraCashRegister: a printer fault fixed).
        /// </summary>
        static public void ShowOK(string message, string caption)
        {
            Show(message, caption);
        }
        /// <summary>
        /// An OK/Cancel question (ShtrihCashRegister: paper put in): true for OK.
        /// </summary>
        static public bool ShowOkCancel(string message, string caption)
        {
            // Escape gives Cancel for OKCancel, so it returns false.
            return Show(message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1) == DialogResult.OK;
        }

        string[] buttonTexts;

        /// <summary>
        /// Lays the dialog out: the message's markup, the buttons under it, the dialog in the middle of the screen
        /// (ReleaseView puts the window back where it was).
        /// </summary>
        private void InitView()
        {
            // The cast needs Markup to return a TextMarkupOwn; any other type throws
            // InvalidCastException here.
            textMarkup = (TextMarkupOwn)TextMarkup.Markup(message, Font, this);
            // Buttons go 12 pixels below the text as measured at full form width; text 40 pixels
            // high puts their top at y = 52.
            SetButtons((int)textMarkup.MeasureText(Width).Height + 12, Width);
            AdvButton[] row = { button1, button2, button3 };
            // The loop stops at the shorter of buttonTexts and the three slots, and slots whose
            // button was never created are skipped.
            for (int i = 0; buttonTexts != null && i < buttonTexts.Length && i < row.Length; i++)
                if (row[i] != null)
                    row[i].Text = buttonTexts[i];
            // All buttons share one top, so button1 sets the height: top 52 plus 22 gives a bottom
            // of 74 and a height of 80.
            Height = button1.Bottom + 6;
            // The bounds are saved before vertical centring; ReleaseView moves the window back to
            // this rectangle when it closes.
            oldRectangle = Bounds;
            // X is kept and only Y is centred: a 320-pixel screen and a height of 80 give y = 120.
            Location = new Point(Location.X, (Screen.PrimaryScreen.Bounds.Height - Height) / 2);
        }

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // InitView must run before SetFocus and the first paint, because both read the buttons
            // it creates.
            InitView();

            SetFocus();
        }

        private void ReleaseView()
        {
            try
            {
                // If no native window is found, nothing is restored, and the empty catch stops any
                // failure here from breaking the close.
                Win32Window win32Window = Win32Window.FromControl(this);

                if (win32Window == null)
                    return;

                IntPtr hWnd = win32Window.Handle;

                int left = (240 - base.Width) / 2;
                int top = (320 - base.Height) / 2;
                // Restores the pre-centring rectangle saved in InitView, places the window at the
                // top of the z-order and shows it.
                Win32Window.SetWindowPos(hWnd, HWND.TOP, oldRectangle.Left, oldRectangle.Top, oldRectangle.Width, oldRectangle.Height, SWP.SHOWWINDOW);
            }
            catch
            {
            }
        }

        AdvButton button1 = null;
        AdvButton button2 = null;
        AdvButton button3 = null;

        Rectangle oldRectangle = Rectangle.Empty;

        /// <summary>
        /// Lays out 66x22 buttons on one row at the given top. Each button set assigns button1, which
        /// the KeyDown wiring below relies on; a set not handled here gets the single OK button.
        /// </summary>
        private void SetButtons(int top, int width)
        {
            // DX is the horizontal gap between neighbouring buttons.
            int DX = 0;
            int left = 0;

            switch (buttons)
            {
                case MessageBoxButtons.OK:
                default:

                    button1 = new AdvButton();
                    button1.Text = "OK";
                    button1.Size = new System.Drawing.Size(66, 22);
                    base.Controls.Add(button1);

                    // A single button is centred: width 240 gives left = 87.
                    left = (width - 66) / 2;
                    button1.Location = new System.Drawing.Point(left, top);

                    button1.DialogResult = DialogResult.OK;
                    break;

                case MessageBoxButtons.OKCancel:
                    button1 = new AdvButton();
                    button1.Text = "OK";
                    button1.Size = new System.Drawing.Size(66, 22);
                    base.Controls.Add(button1);
                    DX = 12;
                    // This centres a 152-pixel span, but the pair with its 12-pixel gap is only
                    // 144 wide, so it sits 4 pixels left of centre. Width 240 gives buttons at x =
                    // 44 and x = 122.
                    left = (width - 20 - 132) / 2;
                    button1.Location = new System.Drawing.Point(left, top);

                    button2 = new AdvButton();
                    button2.Text = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:189");
                    button2.Size = new System.Drawing.Size(66, 22);
                    base.Controls.Add(button2);
                    button2.Location = new System.Drawing.Point(button1.Right + DX, top);

                    button1.DialogResult = DialogResult.OK;
                    button2.DialogResult = DialogResult.Cancel;
                    break;

                case MessageBoxButtons.YesNo:
                    button1 = new AdvButton();
                    button1.Text = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:200");
                    button1.Size = new System.Drawing.Size(66, 22);
                    base.Controls.Add(button1);
                    DX = 12;
                    left = (width - 20 - 132) / 2;
                    button1.Location = new System.Drawing.Point(left, top);

                    button2 = new AdvButton();
                    button2.Text = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:208");
                    button2.Size = new System.Drawing.Size(66, 22);
                    base.Controls.Add(button2);
                    button2.Location = new System.Drawing.Point(button1.Right + DX, top);

                    // These DialogResults close the modal form with Yes or No when clicked.
                    button1.DialogResult = DialogResult.Yes;
                    button2.DialogResult = DialogResult.No;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    button1 = new AdvButton();
                    button1.Text = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:219");
                    button1.Size = new System.Drawing.Size(66, 22);
                    base.Controls.Add(button1);
                    // Three buttons with 4-pixel margins share the rest of the width as two equal
                    // gaps. Width 240 gives DX = 17 and buttons at 4, 87 and 170, ending at 236;
                    // an odd remainder goes to the right margin.
                    DX = (width - 4 - 4 - 66 - 66 - 66) / 2;
                    button1.Location = new System.Drawing.Point(4, top);

                    button2 = new AdvButton();
                    button2.Text = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:226");
                    button2.Size = new System.Drawing.Size(66, 22);
                    base.Controls.Add(button2);
                    button2.Location = new System.Drawing.Point(button1.Right + DX, top);

                    button3 = new AdvButton();
                    button3.Text = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:232");
                    button3.Size = new System.Drawing.Size(66, 22);
                    base.Controls.Add(button3);
                    button3.Location = new System.Drawing.Point(button2.Right + DX, top);

                    button1.DialogResult = DialogResult.Yes;
                    button2.DialogResult = DialogResult.No;
                    button3.DialogResult = DialogResult.Cancel;
                    break;
            }
            // button1 is never null here, because every branch of the switch, including default,
            // creates it; button2 and button3 exist only for the larger sets.
            button1.KeyDown += new KeyEventHandler(button1_KeyDown);
            if (button2 != null)
                button2.KeyDown += new KeyEventHandler(button2_KeyDown);
            if (button3 != null)
                button3.KeyDown += new KeyEventHandler(button3_KeyDown);
        }



        /// <summary>
        /// OnClosed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // The saved bounds are restored before the child controls are torn down.
            ReleaseView();

            // Each button added in SetButtons is disposed, then the collection is emptied.
            foreach (System.Windows.Forms.Control c in base.Controls)
                c.Dispose();

            base.Controls.Clear();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        void InitializeComponent()
        {
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ADesignSize = new System.Drawing.Size(206, 9);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(206, 9);
            this.ControlBox = false;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = LocalizationResources.GetString("Core\\Forms\\MessageBox.cs:271");
        }


        /// <summary>
        /// CalcAll
        /// </summary>
        protected void CalcAll()
        {
            try
            {
                try
                {
                    Rectangle bounds = Screen.PrimaryScreen.Bounds;

                    // The form always spans the primary screen's width; if the screen cannot be
                    // read, 212 pixels is used instead.
                    base.Width = bounds.Width;
                }
                catch
                {
                    base.Width = 212;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            System.Drawing.Brush brush = new SolidBrush(this.ForeColor);

            // The text is drawn top-centred in a band from y = 6 down to 2 pixels above the
            // buttons.
            textMarkup.DrawText(e.Graphics, ForeColor, new Rectangle(0, 6, Width, button1.Top - 2), System.Drawing.ContentAlignment.TopCenter);

            // Three nested one-pixel rectangles form a 3-pixel black frame just inside the form's
            // edges.
            e.Graphics.DrawRectangle(new Pen(System.Drawing.Color.Black), 0, 0, base.Width - 1, base.Height - 1);
            e.Graphics.DrawRectangle(new Pen(System.Drawing.Color.Black), 1, 1, base.Width - 3, base.Height - 3);
            e.Graphics.DrawRectangle(new Pen(System.Drawing.Color.Black), 2, 2, base.Width - 5, base.Height - 5);
        }

        /// <summary>
        /// OnGotFocus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Whenever the form itself gets focus, focus is passed back to the default button.
            SetFocus();
        }

        /// <summary>
        /// SetFocus();
        /// </summary>
        void SetFocus()
        {
            // Before InitView has created the buttons there is nothing to focus.
            if (button1 == null)
                return;

            switch (defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    button1.Focus();
                    break;
                case MessageBoxDefaultButton.Button2:
                    // A default pointing at a button the set lacks falls back to button1; for
                    // example, Button2 with OK alone focuses OK.
                    if (button2 != null)
                        button2.Focus();
                    else
                        button1.Focus();
                    break;
                case MessageBoxDefaultButton.Button3:
                    if (button3 != null)
                        button3.Focus();
                    else
                        button1.Focus();
                    break;
            }
        }
        /// <summary>
        /// OnKeyDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            Keys keyData = e.KeyCode;
            // Only Escape is handled here, and it sets the result that declines the question.
            if (keyData != Keys.Escape)
                return;

            e.Handled = true;

            // Setting DialogResult closes the modal form. Sets with no case here, which show a
            // single OK, get no result, so Escape does not close them.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    DialogResult = DialogResult.OK;
                    break;
                case MessageBoxButtons.OKCancel:
                    DialogResult = DialogResult.Cancel;
                    break;
                case MessageBoxButtons.YesNo:
                    DialogResult = DialogResult.No;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        private void button1_KeyDown(object sender, KeyEventArgs e)
        {
            // Left and Right wrap around the buttons that exist: from button1, Left goes to the
            // last button and Right to the next, or back to button1 when it is alone.
            switch (e.KeyCode)
            {
                case Keys.Left:
                    e.Handled = true;
                    if (button3 != null)
                        button3.Focus();
                    else if (button2 != null)
                        button2.Focus();
                    else
                        button1.Focus();
                    break;
                case Keys.Right:
                    e.Handled = true;
                    if (button2 != null)
                        button2.Focus();
                    else
                        button1.Focus();
                    break;
            }
        }
        private void button2_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Left from button2 always returns to button1, the only button before it.
                case Keys.Left:
                    e.Handled = true;
                    button1.Focus();
                    break;
                case Keys.Right:
                    e.Handled = true;
                    // Right goes to button3 in YesNoCancel and wraps to button1 in two-button
                    // sets.
                    if (button3 != null)
                        button3.Focus();
                    else
                        button1.Focus();
                    break;
            }
        }
        private void button3_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left:
                    e.Handled = true;
                    if (button2 != null)
                        button2.Focus();
                    else
                        button1.Focus();
                    break;
                case Keys.Right:
                    e.Handled = true;
                    // button3 exists only in YesNoCancel, so Right always wraps to button1.
                    button1.Focus();
                    break;
            }
        }

        /// <summary>
        /// The Android forms' Show, over the context of the activity that shows it (the Android drivers call it); the
        /// WinForms client shows its own box.
        /// </summary>
        static public DialogResult Show(Android.Content.Context context, string message)
        {
            // The context is ignored; the WinForms dialog is shown instead.
            return Show(message);
        }

        static public DialogResult Show(Android.Content.Context context, string message, string caption)
        {
            return Show(message, caption);
        }

        /// <summary>
        /// The Android forms' Show with buttons (their own MessageBoxButtons, whose values are the framework's:
        /// OK, OKCancel, ..., YesNo), and its callback, told whether OK or Yes was chosen.
        /// </summary>
        static public DialogResult Show(Android.Content.Context context, string message, string caption, Enum buttons)
        {
            // The caller's enum is converted through its integer value, so its values must match
            // MessageBoxButtons. A value with no case in SetButtons shows a single OK button.
            return Show(message, caption, (MessageBoxButtons)Convert.ToInt32(buttons), MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        static public void Show(Android.Content.Context context, string message, string caption, Enum buttons, Action<bool> onClosed)
        {
            DialogResult result = Show(context, message, caption, buttons);
            // The callback runs on the calling thread after the modal dialog closes, and gets true
            // only for OK or Yes.
            onClosed(result == DialogResult.OK || result == DialogResult.Yes);
        }

        /// <summary>
        /// Shared by all dialogs; nested boxes raise it further, and it is back to zero only when
        /// every box has closed.
        /// </summary>
        private static int showing;

        /// <summary>True while a box shows (the Android activity lets no key through then).</summary>
        public static bool IsShowing
        {
            get { return showing > 0; }
        }

        private static DialogResult ShowCounted(MessageBox dlg)
        {
            // Interlocked keeps the count right across threads, and the finally block lowers it
            // even if ShowDialog throws, so IsShowing cannot stay true.
            System.Threading.Interlocked.Increment(ref showing);
            try
            {
                return dlg.ShowDialog();
            }
            finally
            {
                System.Threading.Interlocked.Decrement(ref showing);
            }
        }
    }
}
