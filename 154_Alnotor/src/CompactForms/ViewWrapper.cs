using System;
using Android.Graphics;
using Android.Views;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// A view's face as the forms' controls give it (in no part: written from its caller InnerTextBox, an EditText that
    /// wraps itself in one for BaseControl's members): its paint and colour, place and size, visibility and focus, and
    /// its focus and size changes as events.
    /// </summary>
    public class ViewWrapper
    {
        readonly View view;

        public ViewWrapper(View view)
        {
            this.view = view;
            view.FocusChange += (sender, e) => (e.HasFocus ? GotFocus : LostFocus)?.Invoke(view, EventArgs.Empty);
            view.LayoutChange += (sender, e) =>
            {
                if (e.Right - e.Left != e.OldRight - e.OldLeft || e.Bottom - e.Top != e.OldBottom - e.OldTop)
                    Resize?.Invoke(view, EventArgs.Empty);
            };
        }

        public event EventHandler Resize;

        public event EventHandler GotFocus;

        public event EventHandler LostFocus;

        public Paint Paint { get; } = new Paint(PaintFlags.AntiAlias);

        public Color ForeColor { get; set; } = FormStyle.CurrentStyle.ForeColor;

        public Canvas CreateGraphics() => new Canvas();

        public System.Drawing.Point Location => new System.Drawing.Point(view.Left, view.Top);

        public System.Drawing.Size Size => new System.Drawing.Size(view.Width, view.Height);

        public System.Drawing.Size ClientSize => Size;

        public System.Drawing.Rectangle ClientRectangle => new System.Drawing.Rectangle(0, 0, view.Width, view.Height);

        public bool Visible
        {
            get { return view.Visibility == ViewStates.Visible; }
            set { view.Visibility = value ? ViewStates.Visible : ViewStates.Gone; }
        }

        public void Focus()
        {
            view.RequestFocus();
        }
    }
}
