// Written from its callers (PrintingAccessObject.ToImage, the debugger's global "ImagePrinter", PrinterSelectAction's
// "Print to image"); in no part. Its plainest working form: the raw label text is drawn line by line onto a Bitmap.
// It can't draw a graphic label's glyph pages (lbl, DesignPageInfo), which need 061's glyph framework that the
// client can't reference, nor a printer language's commands (ZPL, CPCL...), which are drawn as their text.
using System;
using System.Drawing;
using System.IO;

namespace Alnotor.Printing
{
	/// <summary>
	/// Prints a label to an image: the last label printed is Image, which the debugger shows with the printer.
	/// </summary>
	public class ImagePrinter : PrinterBase
	{
		private string printerModel;

		/// <summary>
		/// A new printer on every call.
		/// </summary>
		public static ImagePrinter GetPrinter()
		{
			return new ImagePrinter();
		}

		public Bitmap Image { get; private set; }

		public override string Name { get { return "ImagePrinter"; } }

		public override string PrinterModel { get { return printerModel; } }

		public override void SetPrinterModel(string model)
		{
			printerModel = model;
		}

		public override Stream Connect()
		{
			return new MemoryStream();
		}

		public override void PrepareBeforePrinting()
		{
		}

		public override void Print(string labelBody)
		{
			using (Font font = new Font(FontFamily.GenericMonospace, 10))
			{
				Size size;
				using (Bitmap measure = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(measure))
					size = Size.Ceiling(g.MeasureString(labelBody, font));
				Bitmap image = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1));
				using (Graphics g = Graphics.FromImage(image))
				{
					g.Clear(Color.White);
					g.DrawString(labelBody, font, Brushes.Black, 0, 0);
				}
				if (Image != null)
					Image.Dispose();
				Image = image;
			}
		}

		/// <summary>
		/// The image stays after Close and Dispose, for the one who looks at the printed label.
		/// </summary>
		public override void Close()
		{
		}

		public override void Dispose()
		{
		}

		public override bool CompareUrl(string url)
		{
			return url != null && url == Url;
		}
	}
}
