using System;
using System.Windows.Forms;

namespace Special.Gui
{
	/// <summary>
	/// The handle that turns a visual (RotatingGlyph) about its rotation centre: it sits above the centre at the
	/// current angle, and a drag sets the angle from the centre to the mouse. Written from its callers.
	/// </summary>
	public class RotationGrip : Glyph
	{
		private const int size = 9;
		private float rotationAngle;
		private Special.Drawing.Point rotationCenter;
		private bool rotating;

		public event EventHandler RotationStarted;
		public event EventHandler RotationAngleChanged;
		public event EventHandler RotationEnds;

		public RotationGrip()
		{
			Size = new System.Drawing.Size(size, size);
		}

		public Glyph RotatingGlyph { get; set; }

		public new Special.Drawing.Point RotationCenter
		{
			get { return rotationCenter; }
			set
			{
				rotationCenter = value;
				Place();
			}
		}

		/// <summary>
		/// In degrees, clockwise from straight up.
		/// </summary>
		public new float RotationAngle
		{
			get { return rotationAngle; }
			set
			{
				if (rotationAngle == value)
					return;
				rotationAngle = value;
				Place();
				if (RotationAngleChanged != null)
					RotationAngleChanged(this, EventArgs.Empty);
			}
		}

		private void Place()
		{
			int radius = (RotatingGlyph == null ? 0 : RotatingGlyph.Height / 2) + 2 * size;
			double angle = rotationAngle * Math.PI / 180;
			Location = new Special.Drawing.Point(rotationCenter.X + (int)(radius * Math.Sin(angle)) - size / 2,
				rotationCenter.Y - (int)(radius * Math.Cos(angle)) - size / 2);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			rotating = true;
			Input.SetCapture(this);
			if (RotationStarted != null)
				RotationStarted(this, EventArgs.Empty);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!rotating)
				return;
			// The mouse in the parent's coordinates, as the centre is.
			double dx = Left + e.X - rotationCenter.X;
			double dy = Top + e.Y - rotationCenter.Y;
			RotationAngle = (float)(Math.Atan2(dx, -dy) * 180 / Math.PI);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!rotating || e.Button != MouseButtons.Left)
				return;
			rotating = false;
			if (RotationEnds != null)
				RotationEnds(this, EventArgs.Empty);
		}

		protected override void Render(RenderingPaintEventArgs e)
		{
			e.Surface.FillEllipse(new Special.Drawing.Brush(System.Drawing.Color.Lime), 0, 0, Width - 1, Height - 1);
			e.Surface.DrawEllipse(new Special.Drawing.Pen(System.Drawing.Color.Black, 1), 0, 0, Width - 1, Height - 1);
		}
	}
}
