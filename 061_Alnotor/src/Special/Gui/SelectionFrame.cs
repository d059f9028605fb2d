using System;
using System.Windows.Forms;

namespace Special.Gui
{
	/// <summary>
	/// The rubber-band frame that a left-button drag on its parent draws to select what it covers: it tells when the
	/// drag starts and ends, and which way it went. Written from its callers.
	/// </summary>
	public class SelectionFrame : Glyph
	{
		private System.Drawing.Point pickPoint;
		private bool selecting;

		public event EventHandler SelectionStart;
		public event EventHandler SelectionDone;

		public SelectionFrame()
		{
			Visible = false;
		}

		/// <summary>
		/// The radius of the frame's corners.
		/// </summary>
		public int Fillet { get; set; }

		public SelectionHorizontal SelectionHorizontal { get; private set; }

		public SelectionVertical SelectionVertical { get; private set; }

		protected override void OnParentChanged(Glyph oldParent)
		{
			if (oldParent != null)
			{
				oldParent.MouseDown -= parent_MouseDown;
				oldParent.MouseMove -= parent_MouseMove;
				oldParent.MouseUp -= parent_MouseUp;
			}
			if (Parent != null)
			{
				Parent.MouseDown += parent_MouseDown;
				Parent.MouseMove += parent_MouseMove;
				Parent.MouseUp += parent_MouseUp;
			}
			base.OnParentChanged(oldParent);
		}

		private void parent_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			selecting = true;
			pickPoint = e.Location;
			Bounds = new System.Drawing.Rectangle(pickPoint, System.Drawing.Size.Empty);
			Visible = true;
			if (SelectionStart != null)
				SelectionStart(this, EventArgs.Empty);
		}

		private void parent_MouseMove(object sender, MouseEventArgs e)
		{
			if (!selecting)
				return;
			SelectionHorizontal = e.X < pickPoint.X ? SelectionHorizontal.RightToLeft : SelectionHorizontal.LeftToRight;
			SelectionVertical = e.Y < pickPoint.Y ? SelectionVertical.DownUp : SelectionVertical.UpDown;
			Bounds = System.Drawing.Rectangle.FromLTRB(Math.Min(e.X, pickPoint.X), Math.Min(e.Y, pickPoint.Y),
				Math.Max(e.X, pickPoint.X), Math.Max(e.Y, pickPoint.Y));
		}

		private void parent_MouseUp(object sender, MouseEventArgs e)
		{
			if (!selecting || e.Button != MouseButtons.Left)
				return;
			selecting = false;
			Visible = false;
			if (SelectionDone != null)
				SelectionDone(this, EventArgs.Empty);
		}

		protected override void Render(RenderingPaintEventArgs e)
		{
			var pen = new Special.Drawing.Pen(new Special.Drawing.HatchBrush(System.Drawing.Color.Black,
				System.Drawing.Drawing2D.HatchStyle.Percent50), 1.0f);
			e.Surface.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}
	}
}
