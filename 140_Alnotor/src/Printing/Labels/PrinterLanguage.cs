// Written from its callers (in no part): the ImgPrintingGraphics kinds (140) create one writer a job for the printer
// model's language. Each writes the rendered label page as its language's graphic, with the copies and media of the
// job's settings, in its plainest form.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace Alnotor.Printing.Labels
{
	/// <summary>
	/// Writes a label job in a printer's command language to the job's stream.
	/// </summary>
	public abstract class PrinterLanguage
	{
		protected PrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
		{
			Stream = stream;
			Settings = printLabelSettings;
		}

		protected Stream Stream { get; private set; }

		protected PrintLabelSettings Settings { get; private set; }

		public virtual void StartJob()
		{
		}

		/// <summary>
		/// Writes the page (and its copies).
		/// </summary>
		public abstract void WritePage(Bitmap page);

		public virtual void FinishJob()
		{
		}

		protected void Write(string format, params object[] args)
		{
			Write(Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, format, args)));
		}

		protected void Write(byte[] data)
		{
			Stream.Write(data, 0, data.Length);
		}

		protected int ToMm(int dots, float dpi)
		{
			return (int)Math.Round(dots * 25.4f / dpi);
		}

		/// <summary>
		/// The page as one bit a dot, rows of whole bytes, the leftmost dot in the high bit; a set bit is a dark
		/// dot (less than half bright).
		/// </summary>
		protected static byte[] GetMonochrome(Bitmap page, out int bytesPerRow)
		{
			bytesPerRow = (page.Width + 7) / 8;
			var data = new byte[bytesPerRow * page.Height];
			for (int y = 0; y < page.Height; y++)
			{
				for (int x = 0; x < page.Width; x++)
				{
					if (page.GetPixel(x, y).GetBrightness() < 0.5f)
						data[y * bytesPerRow + x / 8] |= (byte)(0x80 >> (x % 8));
				}
			}
			return data;
		}

		protected static string ToHex(byte[] data)
		{
			var sb = new StringBuilder(data.Length * 2);
			foreach (byte b in data)
				sb.Append(b.ToString("X2"));
			return sb.ToString();
		}
	}

	/// <summary>
	/// Zebra ZPL: the page as a ^GF graphic field.
	/// </summary>
	public class ZPLPrinterLanguage : PrinterLanguage
	{
		public ZPLPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
			: base(stream, printLabelSettings)
		{
		}

		public override void WritePage(Bitmap page)
		{
			int bytesPerRow;
			var data = GetMonochrome(page, out bytesPerRow);
			Write("^XA^PW{0}^LL{1}^LH{2},{3}^MN{4}", page.Width, page.Height, Settings.LabelLeft ?? 0, Settings.LabelTop ?? 0,
				Settings.IsContinuousLabel ? "N" : Settings.IsBlackMark ? "M" : "Y");
			if (Settings.Contrast > 0)
				Write("~SD{0:00}", Settings.Contrast);
			Write("^FO0,0^GFA,{0},{0},{1},{2}^FS^PQ{3}^XZ", data.Length, bytesPerRow, ToHex(data), Settings.Count);
		}
	}

	/// <summary>
	/// Zebra CPCL: the page as an EG graphic.
	/// </summary>
	public class CPCLPrinterLanguage : PrinterLanguage
	{
		public CPCLPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
			: base(stream, printLabelSettings)
		{
		}

		public override void WritePage(Bitmap page)
		{
			int bytesPerRow;
			var data = GetMonochrome(page, out bytesPerRow);
			Write("! {0} {1} {2} {3} {4}\r\n", Settings.LabelLeft ?? 0, (int)Settings.DpiX, (int)Settings.DpiY, page.Height, Settings.Count);
			if (Settings.Contrast > 0)
				Write("CONTRAST {0}\r\n", Settings.Contrast);
			Write("EG {0} {1} 0 {2} {3}\r\n", bytesPerRow, page.Height, Settings.LabelTop ?? 0, ToHex(data));
			Write(Settings.IsContinuousLabel ? "PRINT\r\n" : "FORM\r\nPRINT\r\n");
		}
	}

	/// <summary>
	/// TSC TSPL: the page as a BITMAP (a clear bit is a dark dot).
	/// </summary>
	public class TSPLPrinterLanguage : PrinterLanguage
	{
		public TSPLPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
			: base(stream, printLabelSettings)
		{
		}

		public override void WritePage(Bitmap page)
		{
			int bytesPerRow;
			var data = GetMonochrome(page, out bytesPerRow);
			for (int i = 0; i < data.Length; i++)
				data[i] = (byte)~data[i];
			Write("SIZE {0} mm,{1} mm\r\n", ToMm(page.Width, Settings.DpiX), ToMm(page.Height, Settings.DpiY));
			Write(Settings.IsContinuousLabel ? "GAP 0 mm,0 mm\r\n" : Settings.IsBlackMark ? "BLINE {0} mm,0 mm\r\n" : "GAP {0} mm,0 mm\r\n", Settings.GapLength);
			if (Settings.Contrast > 0)
				Write("DENSITY {0}\r\n", Settings.Contrast);
			Write("CLS\r\nBITMAP {0},{1},{2},{3},0,", Settings.LabelLeft ?? 0, Settings.LabelTop ?? 0, bytesPerRow, page.Height);
			Write(data);
			Write("\r\nPRINT 1,{0}\r\n", Settings.Count);
		}
	}

	/// <summary>
	/// Godex EZPL: the page as a Q graphic.
	/// </summary>
	public class EZPLPrinterLanguage : PrinterLanguage
	{
		public EZPLPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
			: base(stream, printLabelSettings)
		{
		}

		public override void WritePage(Bitmap page)
		{
			int bytesPerRow;
			var data = GetMonochrome(page, out bytesPerRow);
			Write("^Q{0},{1}\r\n^W{2}\r\n", ToMm(page.Height, Settings.DpiY), Settings.IsContinuousLabel ? 0 : Settings.GapLength, ToMm(page.Width, Settings.DpiX));
			if (Settings.Contrast > 0)
				Write("^H{0}\r\n", Settings.Contrast);
			Write("^P{0}\r\n^L\r\nQ{1},{2},{3},{4}\n", Settings.Count, Settings.LabelLeft ?? 0, Settings.LabelTop ?? 0, bytesPerRow, page.Height);
			Write(data);
			Write("\r\nE\r\n");
		}
	}

	/// <summary>
	/// ESC/POS receipt printers: the page as a raster image (GS v 0), once a copy.
	/// </summary>
	public class EscPosPrinterLanguage : PrinterLanguage
	{
		public EscPosPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
			: base(stream, printLabelSettings)
		{
		}

		public override void StartJob()
		{
			Write(new byte[] { 0x1B, 0x40 });
		}

		public override void WritePage(Bitmap page)
		{
			int bytesPerRow;
			var data = GetMonochrome(page, out bytesPerRow);
			for (int i = 0; i < Settings.Count; i++)
			{
				Write(new byte[] { 0x1D, 0x76, 0x30, 0, (byte)bytesPerRow, (byte)(bytesPerRow >> 8), (byte)page.Height, (byte)(page.Height >> 8) });
				Write(data);
				Write("\n");
			}
		}
	}

	/// <summary>
	/// Toshiba TPCL: the page as an SG graphic (hex mode).
	/// </summary>
	public class TPCLPrinterLanguage : PrinterLanguage
	{
		public TPCLPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
			: base(stream, printLabelSettings)
		{
		}

		public override void WritePage(Bitmap page)
		{
			int bytesPerRow;
			var data = GetMonochrome(page, out bytesPerRow);
			int heightTenths = ToMm(page.Height, Settings.DpiY) * 10;
			int widthTenths = ToMm(page.Width, Settings.DpiX) * 10;
			Write("{{D{0:0000},{1:0000},{2:0000}|}}\r\n{{C|}}\r\n", heightTenths + (Settings.IsContinuousLabel ? 0 : Settings.GapLength * 10), widthTenths, heightTenths);
			Write("{{SG;{0:0000},{1:0000},{2:0000},{3:0000},1,{4}|}}\r\n", Settings.LabelLeft ?? 0, Settings.LabelTop ?? 0, bytesPerRow * 8, page.Height, ToHex(data));
			Write("{{XS;I,{0:0000},0002C3000|}}\r\n", Settings.Count);
		}
	}

	/// <summary>
	/// Datamax DPL: the page stored as an image (BMP) and printed by a label format that places it.
	/// </summary>
	public class DPLPrinterLanguage : PrinterLanguage
	{
		public DPLPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
			: base(stream, printLabelSettings)
		{
		}

		public override void WritePage(Bitmap page)
		{
			Write("\x02IAbLABEL\r\n");
			using (var bmp = new MemoryStream())
			{
				page.Save(bmp, ImageFormat.Bmp);
				Write(bmp.ToArray());
			}
			Write("\x02L\r\nD11\r\n1Y11000{0:0000}{1:0000}LABEL\r\nQ{2:0000}\r\nE\r\n", Settings.LabelTop ?? 0, Settings.LabelLeft ?? 0, Settings.Count);
		}
	}
}
