using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.Update
{
	/// <summary>
	/// Индикатор выполнения с надписью поверх; встает на место заданного индикатора (те же размеры и привязка)
	/// </summary>
	public class TextProgressBar : ProgressBar
	{
		public TextProgressBar(ProgressBar progressBar)
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			Name = progressBar.Name;
			Bounds = progressBar.Bounds;
			Dock = progressBar.Dock;
			Anchor = progressBar.Anchor;
			Step = progressBar.Step;
			Maximum = progressBar.Maximum;
			TabIndex = progressBar.TabIndex;
		}

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rect = ClientRectangle;
			if (ProgressBarRenderer.IsSupported)
				ProgressBarRenderer.DrawHorizontalBar(e.Graphics, rect);
			else // без визуальных стилей (Mono) полоса рисуется сама
			{
				e.Graphics.Clear(BackColor);
				ControlPaint.DrawBorder(e.Graphics, rect, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			}
			if (Maximum > Minimum && Value > Minimum)
			{
				Rectangle chunks = Rectangle.Inflate(rect, -2, -2);
				chunks.Width = (int)((long)chunks.Width * (Value - Minimum) / (Maximum - Minimum));
				if (ProgressBarRenderer.IsSupported)
					ProgressBarRenderer.DrawHorizontalChunks(e.Graphics, chunks);
				else
					e.Graphics.FillRectangle(Brushes.LightGreen, chunks);
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, rect, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
