using System;
using System.Drawing;
using System.Windows.Forms;

namespace Special.Gui
{
	/// <summary>
	/// The frame around a selected visual (Special.Design.SelectionDesigner's): the project's SimpleSelectionBox with
	/// eight sizing grips that size it, its moves told as the offset from where the drag began, and the rotation of
	/// the visual it frames. Written from its callers.
	/// </summary>
	public class SelectionBox : Alnotor.GlyphDesigner.SimpleSelectionBox
	{
		private static readonly ContentAlignment[] gripAlignments =
		{
			ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight, ContentAlignment.MiddleLeft,
			ContentAlignment.MiddleRight, ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight,
		};

		private Point moveStart;
		private Size moveOffset;
		private Point resizePick;
		private Rectangle resizeStart;
		private bool resizing;

		public new event SelectionBoxMovingHangler Moving;
		public event EventHandler ResizingStarted;
		public event EventHandler Resizing;
		public event EventHandler ResizingEnds;

		public SelectionBox()
		{
			InitializeComponent();
			MovingStarted += (sender, e) => { moveStart = Location; moveOffset = Size.Empty; };
			base.Moving += (sender, e) =>
			{
				moveOffset += Delta;
				Location = moveStart + moveOffset;
				if (Moving != null)
					Moving(this, moveOffset);
			};
			PlaceGrips();
		}

		/// <summary>
		/// Whether the frame's inside is left empty (not filled) while its visual is selected.
		/// </summary>
		public bool UseEmptyContentArea { get; set; }

		/// <summary>
		/// Makes the frame's sizing grips.
		/// </summary>
		protected virtual void InitializeComponent()
		{
			foreach (ContentAlignment alignment in gripAlignments)
			{
				var grip = new SizingGrip(alignment);
				grip.MouseDown += grip_MouseDown;
				grip.MouseMove += grip_MouseMove;
				grip.MouseUp += grip_MouseUp;
				Children.Add(grip);
			}
		}

		protected override void OnBoundsChanged(bool locationChanged, bool sizeChanged, BoundsChangedEventArgs e)
		{
			base.OnBoundsChanged(locationChanged, sizeChanged, e);
			if (sizeChanged)
				OnSizeChanged();
		}

		/// <summary>
		/// The frame's grips follow its new size.
		/// </summary>
		protected virtual void OnSizeChanged()
		{
			PlaceGrips();
		}

		private void PlaceGrips()
		{
			foreach (Glyph glyph in Children)
			{
				SizingGrip grip = glyph as SizingGrip;
				if (grip == null)
					continue;
				string name = grip.Alignment.ToString();
				int x = name.EndsWith("Left") ? 0 : name.EndsWith("Right") ? Width - grip.Width : (Width - grip.Width) / 2;
				int y = name.StartsWith("Top") ? 0 : name.StartsWith("Bottom") ? Height - grip.Height : (Height - grip.Height) / 2;
				grip.Location = new Special.Drawing.Point(x, y);
			}
		}

		private void grip_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			resizing = true;
			resizePick = Input.MousePosition;
			resizeStart = Bounds;
			Input.SetCapture((Glyph)sender);
			if (ResizingStarted != null)
				ResizingStarted(this, EventArgs.Empty);
		}

		/// <summary>
		/// Moves the grip's sides by the mouse's way from where the drag began.
		/// </summary>
		private void grip_MouseMove(object sender, MouseEventArgs e)
		{
			if (!resizing)
				return;
			Design.SelectionRules sides = ((SizingGrip)sender).Sides;
			int dx = Input.MousePosition.X - resizePick.X;
			int dy = Input.MousePosition.Y - resizePick.Y;
			int left = resizeStart.Left, top = resizeStart.Top, right = resizeStart.Right, bottom = resizeStart.Bottom;
			if ((sides & Design.SelectionRules.LeftSizeable) != 0)
				left += dx;
			if ((sides & Design.SelectionRules.RightSizeable) != 0)
				right += dx;
			if ((sides & Design.SelectionRules.TopSizeable) != 0)
				top += dy;
			if ((sides & Design.SelectionRules.BottomSizeable) != 0)
				bottom += dy;
			Bounds = Rectangle.FromLTRB(left, top, Math.Max(right, left + MinimumSize.Width), Math.Max(bottom, top + MinimumSize.Height));
			if (Resizing != null)
				Resizing(this, EventArgs.Empty);
		}

		private void grip_MouseUp(object sender, MouseEventArgs e)
		{
			if (!resizing || e.Button != MouseButtons.Left)
				return;
			resizing = false;
			if (ResizingEnds != null)
				ResizingEnds(this, EventArgs.Empty);
		}
	}
}
