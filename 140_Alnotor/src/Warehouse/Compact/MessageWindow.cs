// Written from its callers (Document's upload, DocumentStorage's save, MessageCenter's delivery; in no part): the
// client's message window, a borderless window on top with one line of text, shown and hidden from any thread.
using System.Drawing;
using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    // Internal: the device drivers, in this namespace too, derive from Microsoft.WindowsCE.Forms.MessageWindow.
    internal static class MessageWindow
    {
        static System.Windows.Forms.Form window;
        static System.Windows.Forms.Label label;

        public static bool Visible
        {
            get { return window != null && !window.IsDisposed && window.Visible; }
        }

        public static void ShowMessage(string text)
        {
            FormStack.InvokeIfNeeded(() =>
            {
                if (window == null || window.IsDisposed)
                {
                    window = new System.Windows.Forms.Form { FormBorderStyle = FormBorderStyle.None, TopMost = true, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = SystemColors.Info };
                    label = new System.Windows.Forms.Label { AutoSize = true, Padding = new Padding(8), ForeColor = SystemColors.InfoText };
                    window.Controls.Add(label);
                }
                label.Text = text;
                window.Show();
                window.Refresh();
            });
        }

        /// <summary>The message shown last by ShowMessage(Message).</summary>
        public static Message LastMessage { get; private set; }

        public static void ShowMessage(Message message)
        {
            LastMessage = message;
            if (message != null)
                ShowMessage(message.Text);
        }

        public static void HideMessage()
        {
            FormStack.InvokeIfNeeded(() =>
            {
                if (window != null && !window.IsDisposed)
                    window.Hide();
            });
        }

        /// <summary>Opens the messages view when the inbox holds an unread message.</summary>
        public static void ShowNotReadedMessages()
        {
            if (MessageCenter.GetFirstNotReaded() != null)
                MessageCenter.ShowMessagesWindow();
        }
    }
}
