/*
 * A top-level tool window owned by FormStack.OwnerForm that appears without taking focus and
 * follows its owner when it moves. ShowNoActivate subscribes to the owner's Move event and records
 * both windows' bounds. It then shows the window with SW_SHOWNOACTIVATE and places it topmost
 * without activation. Each owner move shifts the popup by the same offset, and the handler is
 * removed when the handle is destroyed. WndProc refuses mouse activation and, on activation, hands
 * activation to PopupForm.HostControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    public class PopupFormControl : Form
    {
        /// <summary>
        /// Win32 reply to WM_MOUSEACTIVATE meaning "do not activate, but still deliver the click".
        /// </summary>
        private const int MA_NOACTIVATE = 3;

        public PopupFormControl()
        {
            Owner = FormStack.OwnerForm;
            TopLevel = true;
        }

        private Rectangle _savedBounds;

        private Rectangle _savedOwnerBounds;

        public void ShowNoActivate()
        {
            // Removing before adding keeps a single subscription when ShowNoActivate is called
            // repeatedly.
            FormStack.OwnerForm.Move -= OwnerForm_Move;
            FormStack.OwnerForm.Move += OwnerForm_Move;

            // Baselines for the offsets computed in UpdatePos.
            _savedOwnerBounds = FormStack.OwnerForm.Bounds;
            _savedBounds = this.Bounds;

            Win32Native.ShowWindow(this.Handle, (int)Win32Native.ShowWindowCommands.SW_SHOWNOACTIVATE);
            Win32Native.SetWindowPos(
                this.Handle, Win32Native.HWND_TOPMOST, _savedBounds.Left, _savedBounds.Top,
                _savedBounds.Width, _savedBounds.Height,
                Win32Native.SetWindowPosFlags.SWP_NOACTIVATE
            );
        }

        private void UpdatePos()
        {
            // If the owner moves from X=100 to X=130, the popup's Left grows by 30. The baselines
            // are then re-recorded so the next move is measured from the new position.
            var dx = FormStack.OwnerForm.Bounds.X - _savedOwnerBounds.X;
            var dy = FormStack.OwnerForm.Bounds.Y - _savedOwnerBounds.Y;
            Left += dx;
            Top += dy;

            _savedOwnerBounds = FormStack.OwnerForm.Bounds;
            _savedBounds = this.Bounds;
        }

        private void OwnerForm_Move(object sender, EventArgs e)
        {
            // Moves made while hidden are not tracked; ShowNoActivate resets the baselines on the
            // next show.
            if (!this.Visible)
                return;

            UpdatePos();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            FormStack.OwnerForm.Move -= OwnerForm_Move;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                // Replaces the inherited styles entirely. WS_EX_TOOLWINDOW keeps the window off
                // the taskbar, and WS_EX_NOACTIVATE keeps clicks from activating it.
                param.Style = (int)Win32Native.GetWindowStyleFlags.WS_POPUP;
                param.ExStyle = (int)(Win32Native.GetWindowStyleExFlags.WS_EX_TOPMOST | Win32Native.GetWindowStyleExFlags.WS_EX_TOOLWINDOW | Win32Native.GetWindowStyleExFlags.WS_EX_NOACTIVATE);
                return param;
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case Win32Native.WM_ACTIVATE:
                {
                    // A WParam of 1 is WA_ACTIVE. If the popup is activated anyway, activation
                    // moves to the host control's window, provided its handle exists.
                    if ((int)m.WParam == 1 && PopupForm.HostControl != null && PopupForm.HostControl.IsHandleCreated)
                        Win32Native.SetActiveWindow(PopupForm.HostControl.Handle);
                    break;
                }
                case Win32Native.WM_MOUSEACTIVATE:
                {
                    // Returning without calling base skips default processing, so the click does
                    // not activate the popup.
                    m.Result = (IntPtr)MA_NOACTIVATE;
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
