using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' progress bar of steps that each succeed or fail (DocumentInfoForm's lines read from the server),
	/// written from its callers (in no part): AddValue adds a step, drawn as its share of Maximum in ForeColor, or in
	/// ErrorColor when it failed.
	/// </summary>
	public class ProgressBar : System.Windows.Forms.Control
	{
		private readonly List<bool> values = new List<bool>();

		public ProgressBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
		}

		public Color ErrorColor { get; set; }

		public int Maximum { get; set; }

		public void AddValue(bool ok)
		{
			values.Add(ok);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			for (int i = 0; i < values.Count && Maximum > 0; i++)
				using (Brush brush = new SolidBrush(values[i] ? ForeColor : ErrorColor))
					e.Graphics.FillRectangle(brush, Width * i / Maximum, 0, Width * (i + 1) / Maximum - Width * i / Maximum, Height);
		}
	}
}
