// Written from its callers (140's Alnotor.Warehouse.Baloon; in no part): the client's popup message, a borderless
// window on top with the text in the given colours, closed after its show time or when the next one opens; a show
// time of 0 (the splash's reason it cannot start, the debugger's error, closed by CloseBaloon) has no end of its own.
// It is built on the forms' thread (an operation's steps show it from their own threads).
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    public static class Baloon
    {
        static System.Windows.Forms.Form current;

        public static void ShowBaloon(TextBlock tb) { ShowBaloon(tb.ToFormattedString()); }
        public static void ShowBaloon(TextBlock tb, int showTime, Color backColor, Color foreColor) { ShowBaloon(tb.ToFormattedString(), showTime, backColor, foreColor); }
        public static void ShowBaloon(string text) { ShowBaloon(text, 3000, SystemColors.Info, SystemColors.InfoText); }
        public static void ShowError(TextBlock tb) { ShowError(tb.ToFormattedString()); }
        public static void ShowError(TextBlock tb, int delay) { ShowError(tb.ToFormattedString(), delay); }
        public static void ShowError(string text) { ShowError(text, 5000); }
        public static void ShowError(string text, int delay) { ShowBaloon(text, delay, Color.Red, Color.White); }

        public static void ShowBaloon(string text, int showTime, Color backColor, Color foreColor)
        {
            FormStack.Invoke(new System.Threading.ThreadStart(() => Show(text, showTime, backColor, foreColor)));
        }

        static void Show(string text, int showTime, Color backColor, Color foreColor)
        {
            if (current != null)
                current.Close();
            var popup = new System.Windows.Forms.Form { FormBorderStyle = FormBorderStyle.None, TopMost = true, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, BackColor = backColor, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            popup.Controls.Add(new System.Windows.Forms.Label { Text = text, ForeColor = foreColor, AutoSize = true, MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width - 20, 0), Padding = new Padding(8) });
            var timer = new System.Windows.Forms.Timer();
            timer.Tick += (s, e) => popup.Close();
            popup.FormClosed += (s, e) => { timer.Dispose(); if (current == popup) current = null; };
            current = popup;
            popup.Show();
            if (showTime > 0)
            {
                timer.Interval = showTime;
                timer.Start();
            }
        }

        public static void CloseBaloon()
        {
            FormStack.Invoke(new System.Threading.ThreadStart(() => { if (current != null) current.Close(); }));
        }

        /// <summary>The Android forms' ShowError, shown over the given context (the Android drivers give none): the popup.</summary>
        public static void ShowError(string text, Android.Content.Context context) { ShowError(text); }
    }
}
