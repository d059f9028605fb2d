// Written from its callers (in no part): 131's PrintingRaw and 140's ImgPrintingGraphics kinds (one a printer
// language). The page is drawn on a bitmap at the printer's resolution by the label's glyphs (a Special.Drawing
// surface, which they paint on), and its image is written in the printer's language.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Alnotor.GlyphDesigner;

namespace Alnotor.Printing.Labels
{
	/// <summary>
	/// A label page's drawing surface: a white bitmap of the label in the printer's dots, on which the glyphs
	/// draw in page units (the page transform scales them and turns the label by the settings' angle).
	/// </summary>
	public abstract class ImgPrintingGraphics : Special.Drawing.Surface, IDisposable
	{
		private readonly Matrix pageTransform;

		protected ImgPrintingGraphics(Bitmap page, Matrix pageTransform)
			: base(Graphics.FromImage(page))
		{
			Page = page;
			this.pageTransform = pageTransform;
			Graphics.PageUnit = GraphicsUnit.Pixel;
			Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
		}

		public Bitmap Page { get; private set; }

		public Graphics Graphics
		{
			get { return (Graphics)RealSurface; }
		}

		/// <summary>
		/// While set, FinishAndRenderPage writes the page's image to the job.
		/// </summary>
		public bool CanSaveImage { get; set; }

		public abstract void StartJob(Stream stream);

		public abstract void FinishAndRenderPage(Stream stream);

		public abstract void FinishJob(Stream stream);

		public void BeginPage()
		{
			Graphics.Clear(Color.White);
			ResetTransform();
		}

		/// <summary>
		/// Sets the surface to a panel's glyph: the panel's place on the page, its transform (rotation), clipped to
		/// the panel, then the glyph's place in it.
		/// </summary>
		public void SetClipAndRotation(TransformationPanelInfo panelInfo)
		{
			var bounds = panelInfo.Bounds;
			Graphics.TranslateTransform(bounds.X, bounds.Y);
			Graphics.SetClip(new Rectangle(0, 0, bounds.Width, bounds.Height));
			var m = panelInfo.MatrixElements;
			if (m != null && m.Length == 6)
				Graphics.MultiplyTransform(new Matrix(m[0], m[1], m[2], m[3], m[4], m[5]));
			var glyph = panelInfo.GlyphInfo.Glyph;
			Graphics.TranslateTransform(glyph.Bounds.X, glyph.Bounds.Y);
			// the page panel shows the page as the designer's zoom does, at the printer's dots (TableXRControl places a table by it)
			var pagePanel = glyph.Parent == null ? null : glyph.Parent.Parent as Special.Gui.TransformationPanel;
			if (pagePanel != null)
			{
				pagePanel.Matrix.Reset();
				pagePanel.Matrix.Multiply(pageTransform);
			}
		}

		public void ResetTransform()
		{
			Graphics.ResetClip();
			Graphics.Transform = pageTransform;
		}

		public void Dispose()
		{
			Graphics.Dispose();
			Page.Dispose();
		}
	}

	/// <summary>
	/// The label surface that writes its job through the printer language of its kind (GetPrinterLanguage).
	/// </summary>
	public abstract class ImgPrintingGraphicsCommon : ImgPrintingGraphics
	{
		private readonly PrintLabelSettings printLabelSettings;
		private PrinterLanguage language;

		protected ImgPrintingGraphicsCommon(Size sizeInPoints, PrintLabelSettings printLabelSettings, float coefficientX, float coefficientY)
			: base(CreatePage(sizeInPoints, printLabelSettings, coefficientX, coefficientY), CreateTransform(sizeInPoints, printLabelSettings, coefficientX, coefficientY))
		{
			this.printLabelSettings = printLabelSettings;
		}

		public abstract PrinterLanguage GetPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings);

		/// <summary>
		/// The surface of a page of the given size (in the source's resolution) for a printer of the given language,
		/// at the settings' printer resolution.
		/// </summary>
		public static ImgPrintingGraphics FromSizeInSourcePoints(Size sizeInSourcePoints, PrintLabelSettings printLabelSettings, DpiScale sourceScale, PrinterLanguageType languageType)
		{
			float cx = printLabelSettings.DpiX / sourceScale.DpiX;
			float cy = printLabelSettings.DpiY / sourceScale.DpiY;
			switch (languageType)
			{
				case PrinterLanguageType.CPCL:
					return new ImgPrintingGraphicsCPCL(sizeInSourcePoints, printLabelSettings, cx, cy);
				case PrinterLanguageType.TSPL:
					return new ImgPrintingGraphicsTSPL(sizeInSourcePoints, printLabelSettings, cx, cy);
				case PrinterLanguageType.EZPL:
					return new ImgPrintingGraphicsEZPL(sizeInSourcePoints, printLabelSettings, cx, cy);
				case PrinterLanguageType.EscPos:
					return new ImgPrintingGraphicsEscPos(sizeInSourcePoints, printLabelSettings, cx, cy);
				case PrinterLanguageType.TPCL:
					return new ImgPrintingGraphicsTPCL(sizeInSourcePoints, printLabelSettings, cx, cy);
				case PrinterLanguageType.DPL:
					return new ImgPrintingGraphicsDPL(sizeInSourcePoints, printLabelSettings, cx, cy);
				default:
					return new ImgPrintingGraphicsZPL(sizeInSourcePoints, printLabelSettings, cx, cy);
			}
		}

		static bool IsTurned(PrintLabelSettings printLabelSettings)
		{
			int angle = printLabelSettings.Angle ?? 0;
			return angle == 90 || angle == 270;
		}

		static Bitmap CreatePage(Size sizeInPoints, PrintLabelSettings printLabelSettings, float cx, float cy)
		{
			int width = (int)Math.Ceiling(sizeInPoints.Width * cx);
			int height = (int)Math.Ceiling(sizeInPoints.Height * cy);
			var page = IsTurned(printLabelSettings) ? new Bitmap(height, width) : new Bitmap(width, height);
			// the designer's screen resolution: the page transform alone takes the page to the printer's dots
			page.SetResolution(96, 96);
			return page;
		}

		/// <summary>
		/// Page units to the bitmap's dots, turned about the label's corner by the angle.
		/// </summary>
		static Matrix CreateTransform(Size sizeInPoints, PrintLabelSettings printLabelSettings, float cx, float cy)
		{
			var matrix = new Matrix();
			int angle = printLabelSettings.Angle ?? 0;
			float width = (float)Math.Ceiling(sizeInPoints.Width * cx);
			float height = (float)Math.Ceiling(sizeInPoints.Height * cy);
			if (angle == 90)
				matrix.Translate(height, 0);
			else if (angle == 180)
				matrix.Translate(width, height);
			else if (angle == 270)
				matrix.Translate(0, width);
			matrix.Rotate(angle);
			matrix.Scale(cx, cy);
			return matrix;
		}

		public override void StartJob(Stream stream)
		{
			language = GetPrinterLanguage(stream, printLabelSettings);
			language.StartJob();
		}

		public override void FinishAndRenderPage(Stream stream)
		{
			Graphics.Flush();
			if (CanSaveImage)
				language.WritePage(Page);
		}

		public override void FinishJob(Stream stream)
		{
			language.FinishJob();
		}
	}
}
