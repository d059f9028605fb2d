/*
 * Turns text into barcode bitmaps with ZXing and converts them into WPF images for display. The
 * short GenerateCode overload builds a 150x150 QR code on top of the general overload. ShowImage
 * passes a bitmap through ConvertByteArrayToBitmapImage and shows it in a modal window.
 */
using System.IO;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;
using ZXing;
using ZXing.Common;
using System.Drawing;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{
	public static class MSCloudLiteConnectionBarcodeHelper
	{
		
		public static Bitmap GenerateCode(string data, BarcodeFormat format, int width = 0, int height = 0)
		{
			BarcodeWriter barcodeWriter = new BarcodeWriter();
			barcodeWriter.Format = format;
			barcodeWriter.Options = new EncodingOptions
			{
				Width = width,
				Height = height
			};
			// Lowest error-correction level and zero margin, so the data needs as few modules as
			// possible and no quiet zone is drawn around them.
			barcodeWriter.Options.Hints.Add(EncodeHintType.ERROR_CORRECTION, ZXing.QrCode.Internal.ErrorCorrectionLevel.L);
			barcodeWriter.Options.Hints.Add(EncodeHintType.MARGIN, 0);
			return barcodeWriter.Write(data);
		}

		public static Bitmap GenerateCode(string content)
		{
			using (Bitmap tmp = GenerateCode(content, BarcodeFormat.QR_CODE, 150, 150))
			{
				// The code is copied onto a white canvas of the same size, so any area the writer
				// leaves uncovered comes out white. The writer's bitmap is disposed when the using
				// block ends.
				Bitmap bitmap = new Bitmap(150, 150);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(System.Drawing.Color.White);
					graphics.DrawImage(tmp, new System.Drawing.Point(0, 0));
				}
				return bitmap;
			}
		}

		
		public static BitmapImage ConvertByteArrayToBitmapImage(Bitmap bytes)
		{
			MemoryStream memoryStream = new MemoryStream();
			bytes.Save(memoryStream, ImageFormat.Png);
			// Rewinds after saving; otherwise BitmapImage would start reading at the end of the
			// stream and get no data.
			memoryStream.Seek(0L, SeekOrigin.Begin);
			BitmapImage bitmapImage = new BitmapImage();
			bitmapImage.BeginInit();
			// The stream is not disposed because, with the default cache option, BitmapImage may
			// still read from it after EndInit.
			bitmapImage.StreamSource = memoryStream;
			bitmapImage.EndInit();
			return bitmapImage;
		}
	
		/// <summary>
		/// Shows the code enlarged in a window of its own (MeduzaCloudConnection, on a click on the image).
		/// </summary>
		public static void ShowImage(Bitmap code)
		{
			var image = new System.Windows.Controls.Image { Source = ConvertByteArrayToBitmapImage(code), Stretch = System.Windows.Media.Stretch.Uniform };
			new System.Windows.Window { Content = image, Width = 500, Height = 500, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen }.ShowDialog();
		}
	}
}
