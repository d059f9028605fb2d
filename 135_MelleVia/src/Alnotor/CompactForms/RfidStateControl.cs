using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using MelleVia;

namespace Alnotor.CompactForms
{
	public class RfidStateControl : Control
	{
		static Bitmap resourceBmp;
		static Bitmap _bmpDest;

		//создавать эти контролы можно и без ридера,
		//в процессе работы контрол на ридер подписывается автоматически
		RfidReader reader;

		static RfidStateControl()
		{
			InitButtons();
		}

		public RfidStateControl(RfidReader reader)
		{
			this.Reader = reader;
		}

		static void LoadBmp()
		{
			resourceBmp = new Bitmap(typeof(RfidStateControl).Assembly.GetManifestResourceStream("MelleVia.Images.rfidstatus.png"));
		}

		protected override void  OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (reader == null) // если контрол не инициализирван - дальше не идём
                return;

			// The bitmap is shared by all instances and is loaded on the first paint.
			if (resourceBmp == null)
				LoadBmp();



			// Integer division, so the picture only grows in whole steps and both sides use the
			// same factor to keep its shape. A 100-pixel-wide control with a 20-pixel bitmap gives
			// 5.
			int xscaler = this.Width / resourceBmp.Width; // вычисляем растяжение по ширине - поэтому лучше пусть будет 15, 20, 25 или больше
			Size newBmpSize = new Size(resourceBmp.Width * xscaler, resourceBmp.Height * xscaler); // новый размер =(масштабируем на оба)
			int _startPointX = (this.Width - newBmpSize.Width) / 2;    // смещение чтобы картина была в горизонтальном центре
			int _startPointY = (this.Height - newBmpSize.Height) / 2;  // смещение чтобы картина была в вертикальном центре
			if (xscaler == 1) // если размер контрола равен размеру картинки - без всяких ресайзов выводим он картинки
			{
				e.Graphics.DrawImage(resourceBmp, _startPointX, _startPointY);
			}
			else
			{ // если координаты не равны выводим с ресайзом 
				e.Graphics.DrawImage(resourceBmp, new Rectangle(_startPointX, _startPointY, newBmpSize.Width, newBmpSize.Height), new Rectangle(0, 0, resourceBmp.Width, resourceBmp.Height), GraphicsUnit.Pixel);

			}

            //если ридер стартовал - рисуем в столбиках силу излучения
            if (reader.State == RfidReaderState.Stage1 ||
                reader.State == RfidReaderState.Stage2 ||
                reader.State == RfidReaderState.Stage3)
            {
                uint realStage = reader.TxPower;

                int roundedInt = 1;
                float step = 100.0F / 7;

                // The bar count is TxPower in steps of 100/7 (about 14.29), plus one, so at least
                // one bar always shows. TxPower 50 gives 3.5, which rounds to 4, so 5 bars.
                roundedInt += (int)(Math.Round((float)realStage / step));

                // draw on new size scalability to hight
                Pen pen = new Pen(Color.Blue, xscaler);
                int xPixel = xscaler;
                int pixilScaler = 9 * xscaler;
                for (int i = 0; i < roundedInt; i++)
                {
                    // Bar i is (i+1)*xscaler tall, and all bars end on picture row 9 after
                    // scaling. Each bar is one pen width wide, and they are spaced 2*xscaler
                    // apart.
                    e.Graphics.DrawLine(pen, xPixel + _startPointX + (xscaler - 1), pixilScaler + _startPointY - ((i + 1) * xscaler),xPixel + _startPointX + (xscaler - 1),pixilScaler + _startPointY);
                    xPixel += 2 * xscaler;

                }
            }
		}

		public RfidReader Reader
		{
			get { return reader; }
			set
			{
				if (reader != value)
				{
					if (reader != null)
					{
						reader.StateChanged -= reader_StateChanged;
						reader.TxPowerChanged -= reader_StateChanged;
					}
					reader = value;
					if (value != null)
					{
						// Removing the handler before adding it keeps it from being attached
						// twice.
						reader.StateChanged -= reader_StateChanged;
						reader.StateChanged += reader_StateChanged;
						reader.TxPowerChanged -= reader_StateChanged;
						reader.TxPowerChanged += reader_StateChanged;
					}
				}
			}
		}

		/// <summary>
		/// State and power changes share this handler, so either one repaints the whole control.
		/// </summary>
		void reader_StateChanged(object sender, EventArgs e)
		{
			FormStack.Invoke(new ThreadStart(delegate
			{
				this.Invalidate();
			}));
		}

		protected override void Dispose(bool disposing)
		{
			try { base.Dispose(disposing); }
			catch { }
			// Detaching from the reader stops its events from reaching this disposed control. The
			// empty catch above lets this run even if the base dispose throws.
			Reader = null; //delete ReaderStateChenged eventHandler
		}

		//-----------------------------

		public static ControlFace rfDownButton;
		public static ControlFace rfpushDownButton;
		public static ControlFace rfUpButton;
		public static ControlFace rfpushUpButton;

		static void InitButtons()
		{
			Size cSize = new Size(52, 52);
			rfDownButton = new ControlFace(new Bitmap(typeof(RfidStateControl).Assembly.GetManifestResourceStream("MelleVia.Images.rfDownButton.png")), new Rectangle(0, 0, cSize.Width, cSize.Height));
			rfpushDownButton = new ControlFace(new Bitmap(typeof(RfidStateControl).Assembly.GetManifestResourceStream("MelleVia.Images.rfpushDownButton.png")), new Rectangle(0, 0, cSize.Width, cSize.Height));
			rfUpButton = new ControlFace(new Bitmap(typeof(RfidStateControl).Assembly.GetManifestResourceStream("MelleVia.Images.rfUpButton.png")), new Rectangle(0, 0, cSize.Width, cSize.Height));
			rfpushUpButton = new ControlFace(new Bitmap(typeof(RfidStateControl).Assembly.GetManifestResourceStream("MelleVia.Images.rfpushUpButton.png")), new Rectangle(0, 0, cSize.Width, cSize.Height));
		}




	}
}
