/*
 * Draws a round gauge as a Windows Forms control. A silver disc gets its lower part filled in
 * proportion to Value/MaxValue, with an optional lime ring for ProcessingValue, a white centre
 * disc and the number with an optional state line. Each frame is drawn into a cached square bitmap
 * whose side is the smaller of Width and Height. The bitmap is then copied to the screen with
 * magenta as the transparent colour key. InvalidateImmediately paints synchronously outside the
 * normal paint cycle, and the ProcessingValue setter marshals that call onto the control's thread.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
	////////////////////////////////////////////////////////////////////////
	// RfidProgressBar class.                                             //
	////////////////////////////////////////////////////////////////////////

	// ReSharper disable once InconsistentNaming
	public class RfidProgressBar : Control
	{
		/// <summary>
		/// Shared by all instances: when the bitmap is copied to the screen, pixels in the exact
		/// colour magenta are left undrawn, so the corners outside the disc stay transparent.
		/// </summary>
		private static readonly ImageAttributes imAt;

		static RfidProgressBar()
		{
			imAt = new ImageAttributes();
			imAt.SetColorKey(Color.Magenta, Color.Magenta);
		}

		public RfidProgressBar()
		{
			StateString = "";
		}

		private int maxValue = 999;
		private int value;

		public int MaxValue
		{
			get { return maxValue; }
			set
			{
				maxValue = value;
				Invalidate();
			}
		}

		public int Value
		{
			get { return value; }
			set
			{
				this.value = value;
				Invalidate();
			}
		}

		public string StateString { get; set; }
		public bool ProcessingMode { get; set; }
		private int processingValue;

		public int ProcessingValue
		{
			get { return processingValue; }
			// The value is always stored, but a repaint happens only in processing mode; from
			// another thread, Invoke runs the repaint on the control's thread and blocks until it
			// finishes.
			set
			{
				processingValue = value;
				if (!ProcessingMode)
					return;
				if (InvokeRequired)
				{
					Invoke(new ThreadStart(InvalidateImmediately));
					return;
				}
				InvalidateImmediately();
			}
		}

		private readonly Pen silver = new Pen(Color.Silver);

		/// <summary>
		/// An unchanged value returns at once. With drawImmediately false, the value is stored
		/// without any invalidation, so it only appears at the next paint.
		/// </summary>
		public void SetValue(int value, bool drawImmediately)
		{
			if (this.value == value)
				return;
			if (drawImmediately)
			{
				this.value = value;
				InvalidateImmediately();
				return;
			}
			this.value = value;
		}

		/// <summary>Sets the value and draws it at once (the read action's calls; written from them).</summary>
		public void SetValue(int value)
		{
			SetValue(value, true);
		}

		/// <summary>
		/// Draws at once through CreateGraphics instead of waiting for a paint message; it does
		/// nothing while hidden or unparented, and any exception is swallowed.
		/// </summary>
		public void InvalidateImmediately()
		{
			try
			{
				if (!Visible || Parent == null)
					return;
				using (Graphics g = CreateGraphics())
					Draw(g);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Left empty so the background is not erased before Draw covers the box.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		private int boxSize;

		/// <summary>
		/// Dropping the cached bitmap makes the next Draw create one at the new size; e.g. 120x90
		/// gives boxSize 90.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			if (bmp != null)
			{
				bmp.Dispose();
				bmp = null; // Создадим чуточку физично медленее, но должно быть правильно и не создаст неожиданных проблем для первого кадра перерисовки.
			}
			boxSize = Width < Height ? Width : Height;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw(e.Graphics);
		}

		private void Draw(Graphics g)
		{
			// While another Draw is running, this call returns without drawing.
			if (pntCnt > 0)
				return;
			Interlocked.Increment(ref pntCnt);
			try
			{
				// Before the first resize boxSize is 0 and nothing is drawn.
				if (boxSize == 0)
					return;
				if (bmp == null)
				{
					bmp = new Bitmap(boxSize, boxSize);
				}
				using (Graphics g2 = Graphics.FromImage(bmp))
				{
					intDraw(g2);
				}
				g.DrawImage(bmp, new Rectangle(0, 0, boxSize, boxSize), 0,0,boxSize,boxSize, GraphicsUnit.Pixel, imAt);
			}
			catch
			{
			}
			finally
			{
				Interlocked.Decrement(ref pntCnt);
			}
		}

		private Bitmap bmp;
		private int pntCnt;

		private Color _guageFillColor = Color.DodgerBlue;

		public Color GuageFillColor
		{
			get { return _guageFillColor; }
			set { _guageFillColor = value; }
		}

		private void intDraw(Graphics g)
		{
			try
			{
				if (boxSize == 0)
					return;
				g.Clear(Color.Magenta);
				g.FillEllipse(new SolidBrush(Color.Silver), new Rectangle(0, 0, Width, Height));
				if (value > 0)
				{
					// Example: value 250, maxValue 1000, Height 200 gives val 0.25 and _1mvalH
					// 150, so the clip keeps rows 150–199 and the bottom quarter is filled.
					float val = (float)value / maxValue;
					if (val > 1)
						val = 1;
					int _1mvalH = (int)(Height - Height * val);
					g.Clip = new Region(new Rectangle(0, _1mvalH, Width, Height - _1mvalH));
					g.FillEllipse(new SolidBrush(GuageFillColor), new Rectangle(0, 0, Width, Height));
					g.ResetClip();
				}
				if (ProcessingMode)
				{
					// Same proportional clip, but on a lime disc 90% of Width wide; the white 75%
					// disc drawn next turns it into a ring.
					float val = (float)processingValue / maxValue;
					if (val > 1)
						val = 1;
					int _1mvalH = (int)(Height - Height * val);
					g.Clip = new Region(new Rectangle(0, _1mvalH, Width, Height - _1mvalH));
					int dd = (int)(0.9 * Width);
					g.FillEllipse(new SolidBrush(Color.Lime), new Rectangle((Width - dd) / 2, (Height - dd) / 2, dd, dd));
					g.ResetClip();
				}

				int d = (int)(0.75 * Width);
				g.FillEllipse(new SolidBrush(Color.White), new Rectangle((Width - d) / 2, (Height - d) / 2, d, d));

				RectangleF rs = new RectangleF(0, 0, Width, Height);
				StringFormat sf = new StringFormat()
				{
					Alignment = StringAlignment.Center,
					LineAlignment = StringAlignment.Center,
					FormatFlags = StringFormatFlags.NoWrap
				};
				if (ProcessingMode)
				{
					// Processing mode shows processingValue; otherwise Value is shown, in 45pt
					// bold using the current style's normal font face.
					g.DrawString(ProcessingValue.ToString(), new Font(FormStyle.CurrentStyle.NormalFont.Name, 45f, FontStyle.Bold), new SolidBrush(GuageFillColor), rs, sf);
				}
				else
				{
					g.DrawString(Value.ToString(), new Font(FormStyle.CurrentStyle.NormalFont.Name,45f,FontStyle.Bold), new SolidBrush(GuageFillColor), rs, sf);
				}
				if (!string.IsNullOrEmpty(StateString))
				{
					// The state text is centred in the lower five-eighths; e.g. Height 160 gives a
					// box from y 60 with height 100.
					RectangleF rr = new RectangleF(0, Height * 3.0f / 8.0f, Width, Height * 5.0f / 8.0f);
					g.DrawString(StateString, FormStyle.CurrentStyle.BiggerFont, new SolidBrush(Color.Black), rr, sf);
				}

			}
			catch
			{
			}
		}
	}

	////////////////////////////////////////////////////////////////////////
	// RfidWriteProgressBar class. //
	////////////////////////////////////////////////////////////////////////

	// ReSharper disable once InconsistentNaming
	public class RfidWriteProgressBar : Control
	{	
	}

}
