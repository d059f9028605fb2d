// Stand-in for MRG.Controls.UI.LoadingCircle, a third-party "busy" spinner control that no package
// registry serves; used by 047's updater window. It draws NumberSpoke spokes of the given Color between
// InnerCircleRadius and OuterCircleRadius around its centre; while Active the leading spoke turns one step
// every RotationSpeed milliseconds and the spokes behind it fade. StylePreset is kept as set.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
	public class LoadingCircle : Control
	{
		public enum StylePresets { MacOSX, Firefox, IE7, Custom }

		private readonly Timer timer = new Timer();
		private bool active;
		private int rotationSpeed = 100;
		private int position;

		public LoadingCircle()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			Color = Color.DarkGray;
			NumberSpoke = 12;
			InnerCircleRadius = 8;
			OuterCircleRadius = 10;
			SpokeThickness = 2;
			timer.Interval = rotationSpeed;
			timer.Tick += (sender, e) =>
			{
				position = (position + 1) % Math.Max(1, NumberSpoke);
				Invalidate();
			};
		}

		public bool Active
		{
			get { return active; }
			set
			{
				active = value;
				timer.Enabled = value;
				Invalidate();
			}
		}

		public int RotationSpeed
		{
			get { return rotationSpeed; }
			set
			{
				rotationSpeed = value;
				if (value > 0)
					timer.Interval = value;
			}
		}

		public Color Color { get; set; }
		public int InnerCircleRadius { get; set; }
		public int OuterCircleRadius { get; set; }
		public int NumberSpoke { get; set; }
		public int SpokeThickness { get; set; }
		public StylePresets StylePreset { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int spokes = Math.Max(1, NumberSpoke);
			float cx = Width / 2f, cy = Height / 2f;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			for (int i = 0; i < spokes; i++)
			{
				double angle = 2 * Math.PI * i / spokes;
				float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
				// The leading spoke is drawn in full colour, each one behind it paler; an idle circle is pale.
				int behind = (position - i + spokes) % spokes;
				int alpha = active ? 255 - behind * 200 / spokes : 55;
				using (Pen pen = new Pen(Color.FromArgb(alpha, Color), Math.Max(1, SpokeThickness)))
				{
					pen.StartCap = LineCap.Round;
					pen.EndCap = LineCap.Round;
					e.Graphics.DrawLine(pen, cx + cos * InnerCircleRadius, cy + sin * InnerCircleRadius, cx + cos * OuterCircleRadius, cy + sin * OuterCircleRadius);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
