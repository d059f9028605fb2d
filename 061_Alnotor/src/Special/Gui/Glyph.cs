using System;
using System.Windows.Forms;

namespace Special.Gui
{
	/// <summary>
	/// A visual element of the design surface (the page's DesignSurface, each component's Visual, the shapes, panels
	/// and grips): a rectangle in its parent's coordinates that renders itself, then its children through its
	/// dispatching strategy, lays out its docked children and hears the mouse. Written from its callers, with only
	/// the members they call.
	/// </summary>
	public class Glyph
	{
		private System.Drawing.Rectangle bounds;
		private Glyph parent;
		private DockingStyle dock;
		private bool visible = true;
		private DispatchingStrategy dispatchingStrategy;
		private readonly GlyphCollection children = new GlyphCollection();
		private readonly GlyphCollection privateChildren = new GlyphCollection();

		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseMove;
		public event MouseEventHandler MouseUp;
		public event EventHandler Click;
		public event RenderingPaintEventHandler Paint;
		public event DragDropEventHandler DragEnter;
		public event DragDropEventHandler DragDrop;
		public event EventHandler ParentChanged;
		public event EventHandler LocationChanged;
		public event EventHandler SizeChanged;
		public event BoundsChangingEventHandler BoundsChanging;
		public event BoundsChangedEventHandler BoundsChanged;

		public Glyph()
		{
			children.Added += children_Added;
			children.Removed += children_Removed;
			privateChildren.Added += (sender, e) => e.Glyph.parent = this;
		}

		/// <summary>
		/// The glyphs inside this one, laid out (docked) in it and drawn over it, first child first.
		/// </summary>
		public GlyphCollection Children
		{
			get { return children; }
		}

		/// <summary>
		/// The glyph's own parts: drawn under its children, neither laid out nor reparented.
		/// </summary>
		public GlyphCollection PrivateChildren
		{
			get { return privateChildren; }
		}

		public Glyph Parent
		{
			get { return parent; }
			set
			{
				if (parent == value)
					return;
				if (parent != null)
					parent.Children.Remove(this);
				if (value != null)
					value.Children.Add(this);
				else
					SetParent(null);
			}
		}

		private void SetParent(Glyph newParent)
		{
			Glyph oldParent = parent;
			parent = newParent;
			OnParentChanged(oldParent);
		}

		private void children_Added(object sender, GlyphEventArgs e)
		{
			e.Glyph.SetParent(this);
			LayoutChild(e.Glyph);
			OnGlyphAdded(e);
			Invalidate();
		}

		private void children_Removed(object sender, GlyphEventArgs e)
		{
			if (e.Glyph.parent == this)
				e.Glyph.SetParent(null);
			Invalidate();
		}

		protected virtual void OnGlyphAdded(GlyphEventArgs e)
		{
		}

		protected virtual void OnParentChanged(Glyph oldParent)
		{
			if (ParentChanged != null)
				ParentChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Puts the glyph last among its parent's children, so it is drawn over them.
		/// </summary>
		public void BringToFront()
		{
			if (parent != null && parent.Children.Contains(this))
			{
				Glyph p = parent;
				p.Children.Remove(this);
				p.Children.Add(this);
			}
		}

		/// <summary>
		/// The glyph's place among its parent's children (0: drawn first).
		/// </summary>
		public int ChildIndex
		{
			get { return parent == null ? -1 : parent.Children.IndexOf(this); }
		}

		public void SetChildIndex(int index)
		{
			Glyph p = parent;
			p.Children.Remove(this);
			p.Children.Insert(index, this);
		}

		/// <summary>
		/// The mouse as the glyphs see it.
		/// </summary>
		public Input Input
		{
			get { return Input.Current; }
		}

		/// <summary>
		/// The point the glyph turns about, in its parent's coordinates, and the angle it is turned by, in degrees.
		/// </summary>
		public System.Drawing.Point RotationCenter { get; set; }

		public float RotationAngle { get; set; }

		public DockingStyle Dock
		{
			get { return dock; }
			set
			{
				dock = value;
				if (parent != null)
					parent.LayoutChild(this);
			}
		}

		private void LayoutChild(Glyph child)
		{
			if (child.Dock != DockingStyle.None)
				SetChildVirtualBounds(child, ClientRectangle);
		}

		/// <summary>
		/// Sets the bounds the layout gives a child.
		/// </summary>
		protected virtual void SetChildVirtualBounds(Glyph child, Special.Drawing.Rectangle virtualBounds)
		{
			child.Bounds = virtualBounds;
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				Invalidate();
			}
		}

		public bool MouseTransparent { get; set; }

		/// <summary>
		/// Whether things may be dropped on the glyph, and whether it has the keyboard.
		/// </summary>
		public bool AllowDragDrop { get; set; }

		public bool Focused { get; set; }

		public bool KeyTransparent { get; set; }

		public Cursor Cursor { get; set; }

		public System.Drawing.Font Font { get; set; }

		public System.Drawing.Color BackColor { get; set; }

		/// <summary>
		/// Whether the glyph draws its children through a transformation of its own.
		/// </summary>
		public virtual bool UseTransformations
		{
			get { return false; }
		}

		protected virtual DispatchingStrategy CreateDispatchingStrategy()
		{
			return new StandardDispatcher(this);
		}

		protected DispatchingStrategy DispatchingStrategy
		{
			get
			{
				if (dispatchingStrategy == null)
					dispatchingStrategy = CreateDispatchingStrategy();
				return dispatchingStrategy;
			}
		}

		/// <summary>
		/// The glyph's rectangle in its parent's coordinates.
		/// </summary>
		public System.Drawing.Rectangle Bounds
		{
			get { return bounds; }
			set
			{
				if (bounds == value)
					return;
				if (BoundsChanging != null)
					BoundsChanging(this, new BoundsChangingEventArgs());
				System.Drawing.Rectangle oldBounds = bounds;
				bounds = value;
				OnBoundsChanged(oldBounds.Location != value.Location, oldBounds.Size != value.Size,
					new BoundsChangedEventArgs());
			}
		}

		/// <summary>
		/// Tells of a change of bounds and lays the docked children out again.
		/// </summary>
		protected virtual void OnBoundsChanged(bool locationChanged, bool sizeChanged, BoundsChangedEventArgs e)
		{
			if (sizeChanged)
				foreach (Glyph child in children)
					LayoutChild(child);
			if (locationChanged && LocationChanged != null)
				LocationChanged(this, EventArgs.Empty);
			if (sizeChanged && SizeChanged != null)
				SizeChanged(this, EventArgs.Empty);
			if (BoundsChanged != null)
				BoundsChanged(this, e);
			Invalidate();
		}

		/// <summary>
		/// The bounds the layout gave the glyph.
		/// </summary>
		public System.Drawing.Rectangle VirtualBounds
		{
			get { return bounds; }
		}

		/// <summary>
		/// The corner of Bounds (a saved page keeps the glyph's place as its Bounds).
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Special.Drawing.Point Location
		{
			get { return bounds.Location; }
			set { SetLocation(value.X, value.Y); }
		}

		public virtual void SetLocation(int x, int y)
		{
			Bounds = new System.Drawing.Rectangle(x, y, bounds.Width, bounds.Height);
		}

		public System.Drawing.Size Size
		{
			get { return bounds.Size; }
			set { Bounds = new System.Drawing.Rectangle(bounds.Location, value); }
		}

		public int Left
		{
			get { return bounds.Left; }
		}

		public int Top
		{
			get { return bounds.Top; }
		}

		public int Width
		{
			get { return bounds.Width; }
			set { Size = new System.Drawing.Size(value, bounds.Height); }
		}

		public int Height
		{
			get { return bounds.Height; }
			set { Size = new System.Drawing.Size(bounds.Width, value); }
		}

		/// <summary>
		/// The glyph's own area, from 0,0.
		/// </summary>
		public System.Drawing.Rectangle ClientRectangle
		{
			get { return new System.Drawing.Rectangle(System.Drawing.Point.Empty, bounds.Size); }
		}

		/// <summary>
		/// The glyph's centre in its parent's coordinates.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Special.Drawing.Point CenterPoint
		{
			get { return new Special.Drawing.Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2); }
			set { SetLocation(value.X - bounds.Width / 2, value.Y - bounds.Height / 2); }
		}

		/// <summary>
		/// Whether a point in the parent's coordinates hits the glyph.
		/// </summary>
		public bool ContainsParentPoint(System.Drawing.Point point)
		{
			return ContainsPoint(new System.Drawing.Point(point.X - bounds.X, point.Y - bounds.Y));
		}

		/// <summary>
		/// A child's rectangle in this glyph's coordinates (the box around its corners as the glyph shows them).
		/// </summary>
		public Special.Drawing.Rectangle ToChildRectangle(Glyph child, Special.Drawing.Rectangle rect)
		{
			int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
			foreach (var corner in new[] { new Special.Drawing.Point(rect.X, rect.Y), new Special.Drawing.Point(rect.X + rect.Width, rect.Y),
				new Special.Drawing.Point(rect.X, rect.Y + rect.Height), new Special.Drawing.Point(rect.X + rect.Width, rect.Y + rect.Height) })
			{
				Special.Drawing.Point p = DispatchingStrategy.TranslateFromChildPoint(child, corner);
				left = Math.Min(left, p.X);
				top = Math.Min(top, p.Y);
				right = Math.Max(right, p.X);
				bottom = Math.Max(bottom, p.Y);
			}
			return new Special.Drawing.Rectangle(left, top, right - left, bottom - top);
		}

		public bool IntersectsWith(System.Drawing.Rectangle rect)
		{
			return bounds.IntersectsWith(rect);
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
			if (parent != null)
				parent.Invalidate();
		}

		/// <summary>
		/// Paints the glyph, then its children, on a surface set to its own coordinates.
		/// </summary>
		public void ReceivePaint(RenderingPaintEventArgs e)
		{
			if (!visible)
				return;
			Render(e);
			DispatchingStrategy.DispatchPaint(e);
			OnPaint(e);
		}

		/// <summary>
		/// Tells of the glyph painted (after its children).
		/// </summary>
		protected virtual void OnPaint(RenderingPaintEventArgs e)
		{
			if (Paint != null)
				Paint(this, e);
		}

		protected virtual void Render(RenderingPaintEventArgs e)
		{
		}

		/// <summary>
		/// Paints the glyph and its children on a surface set to its own coordinates (the print server's label
		/// graphics, PrintingRaw).
		/// </summary>
		public void Render(Special.Drawing.Surface surface)
		{
			ReceivePaint(new RenderingPaintEventArgs(surface, Special.Drawing.Rectangle.Infinite));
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
			if (Click != null)
				Click(this, EventArgs.Empty);
		}

		protected virtual void OnMouseWheel(MouseEventArgs e)
		{
		}
	}
}
