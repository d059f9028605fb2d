/*
 * Encodes barcode text with ZintNet, draws it into a GDI+ bitmap and hands it to WPF. The
 * constructor configures a ZintNetLib from the typeface module, the digit font and the owner's
 * settings. It maps DataMatrix_GS1 to DataMatrix with GS1 encoding, then encodes and draws a first
 * bitmap at the measured symbol size. MeasureWidth re-fits the multiplier toward the requested
 * height, redraws, and returns the width scaled by aspect ratio. Render turns the bitmap into a
 * frozen BitmapImage and draws it. Invalid symbols get the shared error width or error mark, and
 * Dispose frees the owned bitmap.
 */
using Alnotor.Printing.ZintBarcode;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using ZintNet;

namespace Alnotor.Barcoding
{
	public class ZIntBarcodeForWpf : IDisposable
	{
		private Bitmap barcodeBitmap;

		private bool disposedValue;

		public ZintNetLib Barcode { get; set; }
		public Bitmap BarcodeBitmap
		{ get => barcodeBitmap; set => barcodeBitmap = value; }

		public double MeasureWidth(BarcodeTypeface bt)
		{
			// CreateBitmap only assigns the bitmap for a valid symbol, so a missing bitmap yields
			// the height as a placeholder width.
			if (this.BarcodeBitmap == null)
				return bt.Height;
			// Target drawn height is bt.Height * bt.Module, and the width follows the symbol's
			// aspect ratio; for example, Height 20, Module 2 and a 300×100 symbol give 40 * 300 /
			// 100 = 120.
			double modulSizeMultiplier = bt.Height * bt.Module;
			Update(bt.Height);
			if (!this.Barcode.IsValid)
				return Alnotor.Barcoding.Barcode.GetBarcodeErrorWidth(bt.Height);
			Size size = GetSize();
			return modulSizeMultiplier * size.Width / size.Height;
		}

		private Bitmap CopyBitMapSection(Bitmap sourceBitmap, Rectangle section)
		{
			Bitmap newBitmap = new Bitmap(section.Width, section.Height);
			using (Graphics g = Graphics.FromImage(newBitmap))
			{
				g.DrawImage(sourceBitmap, 0, 0, section, GraphicsUnit.Pixel);
			}
			return newBitmap;
		}

		/// <summary>
		/// SymbolSize needs a Graphics, so a throwaway 100×100 bitmap supplies one; SetGraphics
		/// runs first so measurement uses the same page unit as drawing. Invalid symbols give 0×0.
		/// </summary>
		public Size GetSize()
		{
			using (Bitmap bmp = new Bitmap(100, 100))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					if (this.Barcode.IsValid == true)
					{
						this.SetGraphics(g);
						return this.Barcode.SymbolSize(g);
					}
				}
			}
			return new Size(0, 0);
		}

		private void SetGraphics(Graphics graphics)
		{
			// Measuring and drawing share these settings, so the bitmap size from GetSize fits
			// what DrawBarcode paints.
			graphics.PageUnit = GraphicsUnit.Document;
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		}
		private void CreateBitmap(Size size)
		{
			System.Drawing.Rectangle emptyRectangle = System.Drawing.Rectangle.Empty;

			try
			{
				// The bitmap takes GetSize's numbers as pixel dimensions and is cleared to white
				// before the symbol is drawn from the origin.
				Bitmap barcodeMapWithMaringAbove = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
				using (Graphics gWithMarginAbove = Graphics.FromImage(barcodeMapWithMaringAbove))
				{
					if (this.Barcode.IsValid)
					{
						SetGraphics(gWithMarginAbove);

						float rotAngle = this.Barcode.Rotation;

						gWithMarginAbove.Clear(Color.White);
						Barcode.DrawBarcode(gWithMarginAbove, new PointF(0, 0));

						BarcodeBitmap = barcodeMapWithMaringAbove;
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is rethrown with the cause inside, including the zero size that
				// GetSize returns for an invalid symbol, which Bitmap rejects; ZIntBarcodes
				// catches it.
				throw new ZintNetDLLException("Error generating output image.", ex);
			}
		}

		/// <summary>
		/// Scales the multiplier by target height over current symbol height, rounds it to a whole
		/// number and keeps it at least 1. For example, multiplier 2, height 50 and symbol height
		/// 20 give 2 * 2.5 = 5.
		/// </summary>
		private void RecalckMultiplier(double height)
		{
			var size = GetSize();
			float num = (float)height / size.Height;
			Barcode.Multiplier *= num;
			Barcode.Multiplier = (float)Math.Round(Barcode.Multiplier, 0);
			if (Barcode.Multiplier < 1.0f)
				Barcode.Multiplier = 1.0f;
		}

		private void Update(double height)
		{
			if (this.Barcode.IsValid)
			{
				// The second pass rescales from the size measured after the first pass's rounding.
				for (int i = 0; i < 2; i++)
				{
					RecalckMultiplier(height);
				}
				var size = GetSize();
				CreateBitmap(size);
			}
		}

		public ZIntBarcodeForWpf(ZIntBarcodes owner, string barcodeData, BarcodeTypeface bt)
		{
			Barcode = new ZintNetLib();
			Barcode.Multiplier = (float)bt.Module;
			Barcode.CompositeMode = owner.CompositeMode;
			Barcode.Font = new Font(bt.DigitsTypeface.FontFamily.Source, (float)bt.DigitsHeight);

			// Settings are copied before the symbology mapping, so the encoding choice below
			// overrides whatever EncodingMode they set.
			if (owner.Settings != null)
				owner.Settings.CopyTo(this.Barcode);

			Symbology symbol = owner.SymbolID;
			if (symbol == ZintNet.Symbology.DataMatrix_GS1)
			{
				symbol = ZintNet.Symbology.DataMatrix;
				Barcode.EncodingMode = EncodingMode.GS1;
			}
			else if (symbol == Symbology.DataMatrix)
			{
				// Plain DataMatrix must not keep a GS1 encoding copied from settings.
				if (Barcode.EncodingMode == EncodingMode.GS1)
					Barcode.EncodingMode = EncodingMode.Standard;
			}

			Barcode.CreateBarcode(symbol, barcodeData);
			var size = GetSize();
			CreateBitmap(size);
		}

		/// <summary>
		/// OnLoad reads all pixels during EndInit, so disposing the stream afterwards is fine.
		/// Freeze lets the image cross threads.
		/// </summary>
		public static BitmapImage ToBitmapImage(Bitmap bitmap)
		{
			using (MemoryStream memory = new MemoryStream())
			{
				bitmap.Save(memory, ImageFormat.Bmp);
				memory.Position = 0;
				BitmapImage bitmapimage = new BitmapImage();
				bitmapimage.BeginInit();
				bitmapimage.StreamSource = memory;
				bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapimage.EndInit();
				bitmapimage.Freeze();

				return bitmapimage;
			}
		}

		public void Render(BarcodeTypeface bt, double x, double y, System.Windows.Media.DrawingContext dc)
		{
			if (!this.Barcode.IsValid)
				Alnotor.Barcoding.Barcode.RenderBarcodeError(bt.Height, x, y, dc);
			else
			{
				BitmapImage bmpImage = ToBitmapImage(this.BarcodeBitmap);
				// Same aspect-ratio formula as MeasureWidth, here taken from the bitmap's pixel
				// size.
				double modulSizeMultiplier = bt.Height * bt.Module * this.BarcodeBitmap.Width / this.BarcodeBitmap.Height;
				// Drawn scaled to the measured width at height bt.Height * bt.Module.
				dc.DrawImage(bmpImage, new System.Windows.Rect(x, y, modulSizeMultiplier, bt.Height * bt.Module));
			}
		}

		/// <summary>
		/// Frees the bitmap once; repeated calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					if (BarcodeBitmap != null)
						BarcodeBitmap.Dispose();
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
