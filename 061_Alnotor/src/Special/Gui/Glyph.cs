using System.Windows.Forms;

namespace Special.Gui
{
	/// <summary>
	/// A visual element of the design surface (the page's DesignSurface, each component's Visual, the shapes and
	/// grips): a rectangle in its parent's coordinates that renders itself and hears the mouse. Written from its
	/// callers, with only the members they call.
	/// </summary>
	public class Glyph
	{
		private Special.Drawing.Point location;
		private System.Drawing.Size size;

		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseMove;
		public event MouseEventHandler MouseUp;

		public Glyph Parent { get; set; }

		public bool MouseTransparent { get; set; }

		public Cursor Cursor { get; set; }

		public System.Drawing.Font Font { get; set; }

		public System.Drawing.Color BackColor { get; set; }

		public Special.Drawing.Point Location
		{
			get { return location; }
			set { SetLocation(value.X, value.Y); }
		}

		public virtual void SetLocation(int x, int y)
		{
			location = new Special.Drawing.Point(x, y);
			Invalidate();
		}

		public System.Drawing.Size Size
		{
			get { return size; }
			set
			{
				size = value;
				Invalidate();
			}
		}

		public int Width
		{
			get { return size.Width; }
		}

		public int Height
		{
			get { return size.Height; }
		}

		/// <summary>
		/// The glyph's own area, from 0,0.
		/// </summary>
		public System.Drawing.Rectangle ClientRectangle
		{
			get { return new System.Drawing.Rectangle(System.Drawing.Point.Empty, size); }
		}

		/// <summary>
		/// The glyph's centre in its parent's coordinates.
		/// </summary>
		public Special.Drawing.Point CenterPoint
		{
			get { return new Special.Drawing.Point(location.X + size.Width / 2, location.Y + size.Height / 2); }
		}

		public virtual bool ContainsPoint(System.Drawing.Point point)
		{
			return ClientRectangle.Contains(point);
		}

		/// <summary>
		/// Asks for a repaint: the glyph's host redraws the tree from its root.
		/// </summary>
		public virtual void Invalidate()
		{
			if (Parent != null)
				Parent.Invalidate();
		}

		protected virtual void Render(RenderingPaintEventArgs e)
		{
		}

		protected virtual void OnMouseDown(MouseEventArgs e)
		{
			if (MouseDown != null)
				MouseDown(this, e);
		}

		protected virtual void OnMouseMove(MouseEventArgs e)
		{
			if (MouseMove != null)
				MouseMove(this, e);
		}

		protected virtual void OnMouseUp(MouseEventArgs e)
		{
			if (MouseUp != null)
				MouseUp(this, e);
		}
	}
}
