/*
 * Renders label designs filled with data onto a Graphics surface, a bitmap or image files. Values
 * are bound by key first. When AutoResize is set, bound __LblWidth__ and __LblHeight__ values in
 * millimetres resize the design before drawing. DrawLblToImage sizes the bitmap from the page size
 * in hundredths of an inch times dpi/100, rotates the whole surface for 90 or 270 degree labels,
 * then draws each visible panel glyph. Receipt labels go instead to DrawerReceiptLabel, whose
 * images PrintReceiptLabelToImage saves as numbered PNG files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Alnotor.Printing.Labels;
using System.Drawing.Imaging;

namespace Alnotor.WindowsPrintingLblLabels
{
    /// <summary>
    /// данный класс является адоптированной версией обертки для печатного варианта печати.
    /// Нужен при печати этикеток при внешней печати
    /// </summary>
	public class PrintPageInfo
	{
		/// <summary>
		/// Pairs keys[i] with data[i] and skips null or empty keys. A repeated key keeps its last
		/// value, and data shorter than keys throws IndexOutOfRangeException. The same dictionary
		/// is bound to the design and returned.
		/// </summary>
		internal static Dictionary<String, Object> Bind(DesignPageInfo designPageInfo, String[] keys, Object[] data)
		{		
			var keyValues = new Dictionary<string, object>();
			for (int i = 0; i < keys.Length; i++)
			{
				String fieldName = keys[i];
				Object fieldValue = data[i];
				if (fieldName != null && !string.IsNullOrEmpty(fieldName))
					keyValues[fieldName] = fieldValue;
			}
			designPageInfo.Bind(keyValues);
			return keyValues;
		}

		public static void DarawLBL(Graphics g, DesignPageInfo designPageInfo, SizeF dpiFactor, Size pageSize, String[] keys, Object[] data)
		{
			Bind(designPageInfo, keys, data);
			DarawLBL(g, designPageInfo, dpiFactor, pageSize);
		}

		internal static Size GetPrintableSize(Graphics g)
		{
			RectangleF clipBounds = g.VisibleClipBounds;
			float left = clipBounds.X;
			if (left < 0f)
				left = 0f;
			float top = clipBounds.Y;
			if (top < 0f)
				top = 0f;

			int width = (int)Math.Round(clipBounds.Width);
			int height = (int)Math.Round(clipBounds.Height);

			return new Size(width, height);
		}

		/// <summary>
		/// Rotates the whole surface by the label angle and shifts it so the rotated label lands
		/// back in the visible area. For 90 or 270 degrees the unrotated label takes the clip size
		/// with width and height swapped, because the bitmap already has the turned shape.
		/// </summary>
		public static void RotateGraphics(Graphics g, float RotationAngle)
        {
			var rect = GetPrintableSize(g);
			RectangleF orig;
			if (RotationAngle == 90f || RotationAngle == 270f)
			{
				orig = new RectangleF(0, 0, rect.Height, rect.Width);
			}
			else
			{
				orig = new RectangleF(0, 0, rect.Width, rect.Height);
			}
			// Rotate and calcute new bounds rectangle
			float cx = ((float)orig.X + (float)orig.Width) / 2;
            float cy = ((float)orig.Y + (float)orig.Height) / 2;
            PointF center = new PointF(0f, 0f);
            Matrix matrix = new Matrix();
            matrix.RotateAt(RotationAngle, center, MatrixOrder.Append);
            PointF[] points = TransformationPanelInfo.CreatePoints(orig);
            matrix.TransformPoints(points);
            RectangleF rotatedBounds = TransformationPanelInfo.CalcRectangle(points);
			// dx and dy are how far rotation about the origin moved the label's bounding corner;
			// translating by their negatives brings that corner back to (0,0). Example: a 465x240
			// label turned 90 degrees reaches x from -240 to 0, so it is shifted 240 to the right.
			float dx = rotatedBounds.Location.X - orig.X;
			float dy = rotatedBounds.Location.Y - orig.Y;
			// Translate and recalculate matrix
			matrix.Translate(-dx, -dy, MatrixOrder.Append);
			points = TransformationPanelInfo.CreatePoints(orig);
			matrix.TransformPoints(points);
			rotatedBounds = TransformationPanelInfo.CalcRectangle(points);
			g.MultiplyTransform(matrix);
		}


		/// <summary>
		/// Draws each visible panel glyph at its bounds scaled by dpiFactor, rounding the position
		/// up to whole pixels; bounds.X 50 at factor 2.03 gives x = 102.
		/// </summary>
		public static void DarawLBL(Graphics g, DesignPageInfo designPageInfo, SizeF dpiFactor, Size pageSize)
		{
			g.SetClip(new Rectangle(new Point(0, 0), pageSize));
			g.Clear(Color.White);
			var originMatrx = g.Transform;
			foreach (TransformationPanelInfo tpi in designPageInfo.Panels)
			{
				
				Glyph glyph = tpi.GlyphInfo.Glyph;
				if (glyph.Visible)
				{
					Rectangle bounds = tpi.Bounds;
					int bounds_width = bounds.Width;
					float resized_panel_width = dpiFactor.Width;
					int bounds_height = bounds.Height;
					float resized_panel_height = dpiFactor.Height;
					
					int x = (int)Math.Ceiling(bounds.X * dpiFactor.Width);
					int y = (int)Math.Ceiling(bounds.Y * dpiFactor.Height);
					var rect = new RectangleF(x, y, glyph.Size.Width * dpiFactor.Width, glyph.Size.Height * dpiFactor.Height);
					
					
					// A rotated panel's matrix is rebuilt for its scaled rectangle and applied
					// before the translation. After rendering, the translation is undone first and
					// the inverted matrix applied second, which restores the transform for the
					// next panel.
					if (tpi.RotationAngle != 0f)
					{
						var currentMatrix = g.Transform;
						
						RectangleF rect2 = new RectangleF(x, y, rect.Width, rect.Height);
						tpi.RestoreMatrix(rect2);
						g.MultiplyTransform(tpi.Matrix);
					}
						
					g.TranslateTransform(x, y);
					// Set after translating, so the clip is in panel coordinates and limits the
					// glyph to its own scaled size.
					g.SetClip(new RectangleF(0, 0, rect.Width, rect.Height));
					glyph.Render(g, dpiFactor);
					g.TranslateTransform(-x, -y);
					if (tpi.RotationAngle != 0f)
					{
						g.MultiplyTransform(tpi.InvertedMatrix);
					}
				}
			}
		}

		/// <summary>
		/// Converts millimetres to hundredths of an inch, rounding up; 58 x 30 mm gives 229 x 119.
		/// </summary>
		private static Size GetRealSize(int width, int height, int angle)
		{
			var size = new Size(width, height);
			width = (int)Math.Ceiling(size.Width * 100 / 25.4f);
			height = (int)Math.Ceiling(size.Height * 100 / 25.4f);

			return new Size(width, height);
		}

		/// <summary>
		/// Inverse of GetRealSize. Bound __LblWidth__ and __LblHeight__ values win; otherwise the
		/// page size is converted back to millimetres and truncated to whole numbers.
		/// </summary>
		private static Size GetPaperSizeInMM(DesignPageInfo designPageInfo,  Dictionary<String, Object> keyValues)
        {
			int? height = null;
			int? width = null;
			var realSize = designPageInfo.PrintingPageInfo.GetRealSize();
			height = ((int?)DesignPageInfo.GetValueFromDictionary<int>(keyValues, "__LblHeight__"));
			if (!(height).HasValue)
			{
				height = (int?)((realSize.Height * 25.4f) / 100);
			}
			width = ((int?)DesignPageInfo.GetValueFromDictionary<int>(keyValues, "__LblWidth__"));
			if (!(width).HasValue)
			{
				width = (int?)((realSize.Width * 25.4f) / 100);
			}
			return new Size(width.Value, height.Value);
		}

		/// <summary>
		/// Returns the design unchanged unless both __LblHeight__ and __LblWidth__ are bound.
		/// Otherwise it resizes to that size, keeping the page's own height for receipt labels or a
		/// zero height, and binds the values to the design that Resize returns.
		/// </summary>
		private static DesignPageInfo CalcSizeDesignPageInfo(DesignPageInfo designPageInfo,
			Dictionary<String, Object> keyValues)
		{
			int? height = null;
			int? width = null;

			height = ((int?)DesignPageInfo.GetValueFromDictionary<int>(keyValues, "__LblHeight__"));
			if (!(height).HasValue)
			{
				return designPageInfo;
			}
			width = ((int?)DesignPageInfo.GetValueFromDictionary<int>(keyValues, "__LblWidth__"));
			if (!(width).HasValue)
			{
				return designPageInfo;
			}
				
			var rotateLbl = designPageInfo.RotateLbl;
			var newSize = GetRealSize((int)width, (int)height, rotateLbl);

			if (newSize.Height == 0 || (designPageInfo.IsReceiptLbl))
			{
				newSize.Height = designPageInfo.PrintingPageInfo.GetRealSize().Height;
			}

			var newDesignLabelInfo = ResizerPanels.Resize(designPageInfo, newSize);
			newDesignLabelInfo.Bind(keyValues);
			
			return newDesignLabelInfo;
		}

		/// <summary>
		/// The caller owns and must dispose the returned bitmap. Example: a page of 229 x 118 at
		/// 203 dpi gives factor 2.03 and 465 x 240 pixels; for a 90 or 270 degree label the bitmap
		/// is 240 x 465.
		/// </summary>
		public static Bitmap DrawLblToImage(DesignPageInfo designPageInfo, String[] keys, Object[] data, int dpiX, int dpiY)
		{

			Dictionary<String, Object> keyValues = Bind(designPageInfo, keys, data);

			if (designPageInfo.AutoResize)
			{
				designPageInfo = CalcSizeDesignPageInfo(designPageInfo, keyValues);
			}
			
			Size realSize = designPageInfo.PrintingPageInfo.GetRealSize();
			float factorX = dpiX / (float)100;
			float factorY = dpiY / (float)100;
			int lbl_width = (int)Math.Ceiling(realSize.Width * factorX);
			int lbl_height = (int)Math.Ceiling(realSize.Height * factorY);
			Size printableSize = new Size(lbl_width, lbl_height);
			SizeF dpiFactor = new SizeF(factorX, factorY);
			// The bitmap takes the rotated shape. The size is swapped back after RotateGraphics
			// because DarawLBL clips in unrotated label coordinates.
			if (designPageInfo.RotateLbl == 90 || designPageInfo.RotateLbl == 270)
            {
				printableSize = new Size(printableSize.Height, printableSize.Width);
			}			
			Bitmap image = new Bitmap(printableSize.Width, printableSize.Height);
			image.SetResolution(dpiX, dpiY);

			using (Graphics g = Graphics.FromImage(image))
			{
				g.PageUnit = GraphicsUnit.Pixel;
				g.CompositingQuality = CompositingQuality.AssumeLinear;
				g.PixelOffsetMode = PixelOffsetMode.Half;
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
				g.Clear(Color.White);


                if (designPageInfo.RotateLbl != 0)
                {
					RotateGraphics(g, designPageInfo.RotateLbl);
					if (designPageInfo.RotateLbl == 90 || designPageInfo.RotateLbl == 270)
						printableSize = new Size(printableSize.Height, printableSize.Width);
				}
				DarawLBL(g, designPageInfo, dpiFactor, printableSize);
			}
			return image;
		}

		public static void PrintLblToImage(DesignPageInfo designPageInfo, String[] keys, Object[] data, int dpiX, int dpiY, String fileName)
		{
			// Receipt labels are saved as fileName_0.png, fileName_1.png and so on, one for each
			// image the drawer delivers; other labels become one fileName.jpg.
			if (designPageInfo.IsReceiptLbl)
			{
				PrintReceiptLabelWithPropagatePartsToImage(designPageInfo, keys, data, dpiX, dpiY, fileName);
			}
			else
			{
				using (Bitmap image = DrawLblToImage(designPageInfo, keys, data, dpiX, dpiY))
				{
					String destFileName = fileName + ".jpg";
					image.Save(destFileName, ImageFormat.Jpeg);
				}
			}
		}

		/// <summary>
		/// Binds through the design's own Bind overload, resizes if AutoResize is set, and lets
		/// DrawerReceiptLabel pass images to a PrintReceiptLabelToImage callback.
		/// </summary>
		public static void PrintReceiptLabelWithPropagatePartsToImage(DesignPageInfo designPageInfo, String[] keys, Object[] data, int dpiX, int dpiY, String fileName)
		{
			float factorX = dpiX / (float)100;
			float factorY = dpiY / (float)100;
			SizeF dpiFactor = new SizeF(factorX, factorY);

			Dictionary<string, object> keyValues = designPageInfo.Bind(keys, data);
			
			if (designPageInfo.AutoResize)
			{
				designPageInfo = CalcSizeDesignPageInfo(designPageInfo, keyValues);
			}

			var printImage = new PrintReceiptLabelToImage(fileName, designPageInfo);

			var labelPrinter = new DrawerReceiptLabel(designPageInfo, dpiFactor, keyValues, printImage.PrintImage);
			
			labelPrinter.Print();
		}

		/// <summary>
		/// Same preparation but with no callback; the drawer's PrintToImage result is returned to
		/// the caller.
		/// </summary>
		public static Bitmap PrintReceiptLabelWithPropagatePartsToImage(DesignPageInfo designPageInfo, String[] keys, Object[] data, int dpiX, int dpiY)
		{
			float factorX = dpiX / (float)100;
			float factorY = dpiY / (float)100;
			SizeF dpiFactor = new SizeF(factorX, factorY);

			Dictionary<string, object> keyValues = designPageInfo.Bind(keys, data);

			if (designPageInfo.AutoResize)
			{
				designPageInfo = CalcSizeDesignPageInfo(designPageInfo, keyValues);
			}

			var labelPrinter = new DrawerReceiptLabel(designPageInfo, dpiFactor, keyValues, (Action<Bitmap, bool>)null);

			return labelPrinter.PrintToImage();
		}
	}

	/// <summary>
	/// Counts the images handed to PrintImage so that each call writes a new file: first
	/// fileName_0.png, then fileName_1.png.
	/// </summary>
	public class PrintReceiptLabelToImage
	{
		private DesignPageInfo designPageInfo;
		private String fileName;
		private int imgNumber;

		public PrintReceiptLabelToImage(String fileName, DesignPageInfo designPageInfo)
		{
			this.fileName = fileName;
			this.designPageInfo = designPageInfo;
		}

		public void PrintImage(Bitmap image, bool isLastReceiptImage)
		{
			image.Save($"{fileName}_{imgNumber}.png", ImageFormat.Png);
			imgNumber++;
		}
	}
}
