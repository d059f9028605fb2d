/*
 * Shows a captionless, topmost wait window over the owner form while a long operation runs, and
 * lets the user ask to abort it. The constructor places the window from the owner's screen
 * rectangle, changes the window style bits and enters the pending state. SetState switches between
 * the pending view and a confirmation message with abort and wait buttons, then resizes and
 * recenters the window. The pending view is either a clock drawn by the shared renderer or a
 * dotted progress text in a label. A 1500 ms timer closes the window with Cancel once FormStack
 * stops reporting locked user input, and otherwise advances the dots. Esc, Enter and the message
 * buttons drive the state changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Alnotor.Common;
using Alnotor.CompactForms.CustomBehaviors;
using Alnotor.CompactForms.HostWatchDog;
using Alnotor.CompactForms.NativeHelpers;

namespace Alnotor.CompactForms
{
    public class LongProcessingForm : Form
    {
        /// <summary>
        /// Внутреннее сообщение закрытия окна, посылаемое извне
        /// </summary>
        public const int MSG_POST_CLOSE_DIALOG = 0x0400 + 0x0012;

        /// <summary>
        /// SetState starts this timer on the first state change and OnClosed stops it. Each tick
        /// both polls the input lock and animates the dots.
        /// </summary>
        private readonly Timer _updateTimer = new Timer();

        private Label _dispLabel;

        private LogProcessingFormState _state;
        /// <summary>
        /// Counts animation ticks in the text view. SetState resets it to 1, and
        /// GetProgressCounterString reads it modulo 9.
        /// </summary>
        private int _drawCounter = 0;

        /// <summary>
        /// Chooses between the clock drawing and the text label in SetState, OnPaint,
        /// ProcessRenderTimer and ValidateSizeAndPosition. It starts as PendingClock.
        /// </summary>
        private VisualizationType _visualizationType = VisualizationType.PendingClock;

        public LongProcessingForm()
        {
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LongProcessingForm";
            this.TopMost = true;
            this.BackColor = Color.White;
            StartPosition = FormStartPosition.Manual;

            NativeMethods.RECT ownerBounds = new NativeMethods.RECT();
            NativeMethods.GetWindowRect(FormStack.OwnerForm.Handle, ref ownerBounds);
            // Sets the first placement, which ValidateSizeAndPosition replaces later. For example,
            // an owner client area of 240×320 gives Left = left+30, Top = top+120 and a size of
            // 180×80.
            this.Left = ownerBounds.left + FormStack.OwnerFormClientSizeSafe.Width/8;
            this.Top = ownerBounds.top + 3*FormStack.OwnerFormClientSizeSafe.Height/8;

            this.Width = 3*FormStack.OwnerFormClientSizeSafe.Width/4;
            this.Height = FormStack.OwnerFormClientSizeSafe.Height/4;

            this.ShowInTaskbar = false;

            // -- remove caption; keep a thin border
            int styleBits = NativeMethods.GetWindowLong(this.Handle, NativeMethods.GWL.GWL_STYLE);
            // The mask clears the caption style and WS_BORDER is then set again, so the window has
            // a thin frame and no title bar. All other style bits read from the window are written
            // back unchanged.
            const int STRIP_CAPTION = ~0x00C00000;
            const int WS_BORDER = 0x00800000;
            styleBits &= STRIP_CAPTION;
            styleBits |= WS_BORDER;
            NativeMethods.SetWindowLong(this.Handle, NativeMethods.GWL.GWL_STYLE, styleBits);

            InitializeControls();
            // Removing the handler before adding it prevents a duplicate subscription. OnClosed
            // removes it again so a closed form stops receiving clicks.
            TextBlock.Click -= TextBlock_Click;
            TextBlock.Click += TextBlock_Click;
            SetState(LogProcessingFormState.PendingOperation);
        }

        private void InitializeControls()
        {
            // Creates the label only once.
            if (_dispLabel != null) return;

            _dispLabel = new Label {UILocked = false};
            Controls.Add(_dispLabel);
        }

        /// <summary>
        /// In clock mode, unless a cancel has been requested, the client size is the clock's fixed
        /// size. Otherwise the width is three quarters of the owner's width and the height is the
        /// label's RealHeight, read after the width is fixed and a placeholder height of 10 is set.
        /// </summary>
        private void ValidateSizeAndPosition()
        {
            // Размер определяется сообщениям и размером родительской формой!
            NativeMethods.RECT ownerBounds = new NativeMethods.RECT();
            NativeMethods.GetWindowRect(FormStack.OwnerForm.Handle, ref ownerBounds);

            int calculatedWidth = 0;
            int calculatedHeight = 0;

            if (_visualizationType == VisualizationType.PendingClock && _state != LogProcessingFormState.CancelOperationRequest)
            {
                calculatedHeight = _clocksRender.ClocksHeight;
                calculatedWidth =_clocksRender.ClocksWidth;
            }
            else
            {
                calculatedWidth = 3*FormStack.OwnerFormClientSizeSafe.Width/4;
                _dispLabel.Top = 0;
                _dispLabel.Left = 0;
                _dispLabel.Width = calculatedWidth;
                _dispLabel.Height = 10;
                
                calculatedHeight = _dispLabel.RealHeight;
            }


            const int OFFSET = 20;
            // Centers the window on the owner's client area and shifts it down by OFFSET. For
            // example, owner height 320 and content height 80 give Top = top + 120 + 20.
            this.Top = ownerBounds.top + (FormStack.OwnerFormClientSizeSafe.Height - calculatedHeight) / 2 + OFFSET;
            this.Left = ownerBounds.left + (FormStack.OwnerFormClientSizeSafe.Width - calculatedWidth)/2;

            this.ClientSize = new Size(calculatedWidth, calculatedHeight);

        }

        private void TextBlock_Click(IHardBlock block)
        {
            // Compares against the direction attribute that GetHtmlForMessageBox writes. "abort"
            // closes the dialog with Cancel, and any other value, such as "wait", returns to the
            // pending view.
            if (String.Compare(block.Direction, "abort", StringComparison.OrdinalIgnoreCase) == 0)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                SetState(LogProcessingFormState.PendingOperation);
            }
        }

        /// <summary>
        /// TextBlock_Click matches against the direction attributes on these two buttons.
        /// </summary>
        private string GetHtmlForMessageBox()
        {
            StringBuilder builder = new StringBuilder();

            string WAIT = LR.Get("WAIT");
            string ABORT = LR.Get("ABORT");

            builder.Append(@"<div style=""padding:10dp;"">");

            builder.Append("<div>");
            builder.Append(LR.Get("A long-term operation is in progress. You can either wait for the operation to complete or exit to the main menu. In this case, the last entered data may be lost."));
            builder.Append("</div>");
            builder.Append(@"<div style=""text-align:right; padding-top:20dp;"">");
            builder.Append(@"<button direction=""abort"">").Append(ABORT).Append("</button>");
            builder.Append(@"<button direction=""wait"">").Append(WAIT).Append(@"</button>");
            builder.Append("</div>");

            builder.Append("</div>");

            return builder.ToString();
        }

        private void ProcessEsc()
        {
            // from started we have to inform actually exiting from actual operation.
            if (_state == LogProcessingFormState.PendingOperation)
                SetState(LogProcessingFormState.CancelOperationRequest);
            else 
                DialogResult = DialogResult.Cancel;
        }


        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // The first Esc while pending shows the confirmation. A second Esc closes the form
            // with Cancel.
            if (e.KeyCode == Keys.Escape)
            {
                ProcessEsc();
            }

            if (e.KeyCode == Keys.Enter)
            {
                // Enter returns to the pending view, and does nothing if the view is already
                // pending.
                SetState(LogProcessingFormState.PendingOperation);
            }
        }

        private void ProcessRenderTimer()
        {
            // The window closes with Cancel as soon as the input lock is released, in any state.
            if (FormStack.UserInputLocked == false)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            // The clock is painted only by OnPaint, so a tick does nothing further in clock mode.
            if (_visualizationType == VisualizationType.PendingClock)
            {
                return;
            }

            if (_state == LogProcessingFormState.PendingOperation)
            {
                // Each tick in the text view adds one step to the dot count and repaints
                // immediately.
                _drawCounter++;
                _dispLabel.SetOrUpdateTemplatedText(GetRenderTimerString());
                _dispLabel.Update();
                Invalidate();
                Update();
            }
        }

        private string GetRenderTimerString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<div style=\"text-align:center; padding: 10dp;\">")
                .Append(LR.Get("Идет выполнение длительной операции"));

            builder.Append("<div style=\"text-align:center;\">");
            builder.Append(GetProgressCounterString());
            builder.Append("</div>");
            // finish
            builder.Append("</div>");
            return builder.ToString();
        }

        /// <summary>
        /// Produces one to nine dots: one leading dot plus _drawCounter mod 9. A counter of 1 gives
        /// two dots, 8 gives nine, and 9 wraps back to one.
        /// </summary>
        private string GetProgressCounterString()
        {
            StringBuilder builder = new StringBuilder(11);
            builder.Append(".");

            for (int i = 0; i < _drawCounter%9; i++)
            {
                builder.Append(".");
            }
            return builder.ToString();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            TextBlock.Click -= TextBlock_Click;
            StopTimer();
        }

        /// <summary>
        /// This renderer is static, so all instances share it. Its ClocksWidth and ClocksHeight
        /// also set the window size.
        /// </summary>
        private static WaitClocksRender _clocksRender = new WaitClocksRender();

        protected override void OnPaint(PaintEventArgs e)
        {
            // The clock is drawn only while pending in clock mode. In the confirmation state the
            // default painting shows the label.
            if (_visualizationType == VisualizationType.PendingClock && _state == LogProcessingFormState.PendingOperation)
            {
                _clocksRender.Draw(e.Graphics, 0, 0);
            }
            else
            {
                base.OnPaint(e);
            }
        }

        private void SetState(LogProcessingFormState state)
        {
            // Returns early when the state is unchanged, so repeated Enter presses or wait clicks
            // do no work.
            if (_state == state) return;
            _state = state;
            if (!_updateTimer.Enabled)
            {
                _updateTimer.Tick -= _renderTimer_Tick;
                _updateTimer.Tick += _renderTimer_Tick;
                _updateTimer.Interval = 1500;
                _updateTimer.Enabled = true;
            }

            if (_visualizationType == VisualizationType.PendingClock)
            {
                if (_state == LogProcessingFormState.PendingOperation)
                {
                    // Removes the label so that it does not cover the clock that OnPaint draws.
                    Controls.Remove(_dispLabel);
                } 
                else
                {
                    if (!Controls.Contains(_dispLabel))
                    {
                        Controls.Add(_dispLabel);
                    }
                    _dispLabel.SetOrUpdateTemplatedText(GetHtmlForMessageBox());
                }
            }
            else
            {
                if (!Controls.Contains(_dispLabel))
                {
                    Controls.Add(_dispLabel);
                }

                if (_state == LogProcessingFormState.PendingOperation)
                {
                    // Restarting the counter at 1 makes the first text show two dots.
                    _drawCounter = 1;
                    _dispLabel.SetOrUpdateTemplatedText(GetRenderTimerString());
                }
                else
                {
                    _dispLabel.SetOrUpdateTemplatedText(GetHtmlForMessageBox());
                }
            }

            // Must run after the label text is set, because the label's height depends on that
            // content.
            ValidateSizeAndPosition();
        }

        private void _renderTimer_Tick(object sender, EventArgs e)
        {
            // Pauses the timer during processing and re-enables it afterwards, so the next tick is
            // counted from the end of this one's work.
            if (_updateTimer != null) _updateTimer.Enabled = false;
            ProcessRenderTimer();
            if (_updateTimer != null) _updateTimer.Enabled = true;
        }

        private void StopTimer()
        {
            _updateTimer.Enabled = false;
            _updateTimer.Tick -= _renderTimer_Tick;
        }
    }
}
