/*
 * Shows an Image taller than the panel by painting a vertical slice of it as the background, with
 * a VScrollBar along the right edge. Setting Image or resizing runs CalcScroll, which hides the
 * bar when the image fits and otherwise sets its range to the extra height. Every change of the
 * bar's value invalidates the panel. OnPaintBackground then copies image rows starting at
 * scrollBar.Value. Further members report whether a rectangle is visible, and find the enclosing
 * FormControl's background and this panel's offset on it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Alnotor.CompactForms
{
	public class PageScrollableControl : Panel
	{
		/// <summary>
		/// The bar's Value is the image pixel row drawn at the top of the panel.
		/// </summary>
		private VScrollBar scrollBar;
	    private Image image;
        /// <summary>
        /// The base background is painted only on the first paint that has an image. Later paints
        /// draw the image over whatever is already there.
        /// </summary>
        private bool first = true;

		public PageScrollableControl()
		{
			scrollBar = new VScrollBar();
			Controls.Add(scrollBar);
			scrollBar.Visible = false;
            scrollBar.ValueChanged += scrollBar_ValueChanged;
		}

		public Image Image
		{
			get { return image; }
			set 
			{
				image = value;
			    // Only a non-null image triggers recalculation and repaint. A null image is just
			    // stored.
			    if(value != null)
			    {
					CalcScroll();
					this.Invalidate();
				}
			}
		}

		public int ContentWidth
		{
			// The width available to content is the panel width less the scroll bar's width while
			// the bar is shown.
			get { return Width - (scrollBar.Visible ? scrollBar.Width : 0); }
		}

		public int ContentHeight { get { return Height; } }

		/// <summary>
		/// Example: an image 1000 px tall in a 300 px panel gives Maximum 700, SmallChange 70 and
		/// LargeChange 350. Maximum is then raised to 1050, because a WinForms scroll bar's thumb
		/// reaches at most Maximum − LargeChange + 1. This lets the user scroll to the image's
		/// bottom.
		/// </summary>
		void CalcScroll()
		{
			if (image == null || image.Height <= Height)
			{
				scrollBar.Visible = false;
				// Value is reset before Maximum is lowered to 0, so Value is never outside
				// Minimum..Maximum while the range shrinks.
				scrollBar.Value = 0;
				scrollBar.Minimum = 0;
				scrollBar.Maximum = 0;

				return;
			}

			scrollBar.Visible = true;
			scrollBar.Minimum = 0;
			scrollBar.Maximum = image.Height - Height;
			// Every recalculation, including every resize, sends the view back to the top of the
			// image.
			scrollBar.Value = 0;
            scrollBar.SmallChange = scrollBar.Maximum / 10 >= 1 ? scrollBar.Maximum / 10 : 1;
            scrollBar.LargeChange = scrollBar.Maximum / 2  >= 1 ? scrollBar.Maximum / 2 : 1;
            scrollBar.Maximum += scrollBar.LargeChange;
			scrollBar.BringToFront();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The bar takes 8% of the panel width, but at least 16 px: a 300 px panel gives 24,
			// and a 150 px panel gives 16.
			int width = (int)(Width * 0.08);
			if (width < 16) width = 16;
			scrollBar.Size = new Size(width, Height);
			scrollBar.Location = new Point(this.Width - width, 0);
			CalcScroll();
		}

		/// <summary>
		/// Проверяет, находится ли прямоугольник в видимой области
		/// </summary>
		public bool OnScreen(Rectangle rect)
		{
			// With the bar hidden the whole image fits, so every rectangle counts as on screen.
			if (!scrollBar.Visible)
				return true;

			// The rectangle is in image coordinates and must lie fully in the visible band. With
			// Value 200 and Height 300, a rectangle spanning 250–480 qualifies, but one starting
			// at 150 does not.
			if (rect.Y >= scrollBar.Value && rect.Bottom <= scrollBar.Value + ((Panel)this).Height)
				return true;

			return false;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (image == null)
			{
				base.OnPaintBackground(e);
				return;
			}
            if (first)
            {
                base.OnPaintBackground(e);
                first = false;
            }


            int imageWidth;
            // When the image fits, the bar is hidden, so the full panel width is drawn.
            if(image.Height <= Height)
            {
                imageWidth = Width;
            }
            else
            {
                imageWidth = ContentWidth;
            }

			// The source rectangle starts at the scroll value's row, so scrolling down moves the
			// image up.
			e.Graphics.DrawImage(image, 0, 0, new Rectangle(0, scrollBar.Value, imageWidth, Height), GraphicsUnit.Pixel);
		}

		#region Позиция прокрутки

        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {

            this.Invalidate();
        }

		/// <summary>
		/// Текущая позиция прокрутки
		/// </summary>
		public int CurrentPosition
		{
			get { return scrollBar.Value; }
			set 
			{
				if (value < scrollBar.Minimum) value = scrollBar.Minimum;
				// The upper limit, Maximum − LargeChange, equals image.Height − Height after
				// CalcScroll. Example: 1050 − 350 = 700, the position where the image's bottom
				// meets the panel's bottom.
				if (value > scrollBar.Maximum - scrollBar.LargeChange) value = scrollBar.Maximum - scrollBar.LargeChange;
				scrollBar.Value = value;
			}
		}

		/// <summary>
		/// Максимальное значение
		/// </summary>
		public int MaxPosition { get { return scrollBar.Maximum; } }

		/// <summary>
		/// Минимальное значение
		/// </summary>
		public int MinPosition { get { return scrollBar.Minimum; } }

		#endregion

		/// <summary>
		/// Up and Down move by 10 × FormOptions.Scale pixels, and Left and Right by a third of the
		/// panel height. Each clamps the value to the bar's Minimum or Maximum.
		/// </summary>
		private void PageScrollableControl_KeyDown(object sender, KeyEventArgs e)
		{
		    int smallStep = 10 * FormOptions.Scale;

			switch (e.KeyCode)
			{
				case Keys.Down:
					if (scrollBar.Value + smallStep < scrollBar.Maximum)
						scrollBar.Value += smallStep;
					else
						scrollBar.Value = scrollBar.Maximum;
					break;
				case Keys.Up:
					if (scrollBar.Value - smallStep > scrollBar.Minimum)
						scrollBar.Value -= smallStep;
					else
						scrollBar.Value = scrollBar.Minimum;
					break;

				case Keys.Right:
					if (scrollBar.Value + Height / 3 < scrollBar.Maximum)
						scrollBar.Value += Height / 3;
					else
						scrollBar.Value = scrollBar.Maximum;
					break;
				case Keys.Left:
					if (scrollBar.Value - Height / 3 > scrollBar.Minimum)
						scrollBar.Value -= Height / 3;
					else
						scrollBar.Value = scrollBar.Minimum;
					break;
			}
		}

		/// <summary>
		/// The background of the form the page lies on (a formatted page draws over it), as the forms' controls give it.
		/// </summary>
		public Image ParentBackground
		{
			get
			{
				// Walks up the parents to the first FormControl. Returns null when there is none.
				System.Windows.Forms.Control curr = Parent;
				while (curr != null && !(curr is FormControl))
					curr = curr.Parent;
				return curr == null ? null : ((FormControl)curr).Background;
			}
		}

		/// <summary>
		/// Where the page lies on that form: its place offset by each container up to the form.
		/// </summary>
		public Point BackgroundPoint
		{
			get
			{
				Point p = Location;
				// Adds the Left and Top of each container between this panel and the FormControl,
				// but not the form's own position. Example: a page at (5,10) inside a panel at
				// (20,40) on the form gives (25,50).
				for (System.Windows.Forms.Control curr = Parent; curr != null && !(curr is FormControl); curr = curr.Parent)
					p.Offset(curr.Left, curr.Top);
				return p;
			}
		}
	}
}
