/*
 * Adds a ToGrayscale extension that renders an image into a 32-bit bitmap and replaces each
 * pixel's colour channels with their average, keeping alpha. It caches the result per source image
 * in a static dictionary, so repeat calls return the same object.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace System.Windows.Media
{
	public static class ImageSource_ExtenalMethods
	{
		public static ImageSource ToGrayscale(this ImageSource imageSource)
		{
			if (imageSource == null) return null;
			ImageSource result;
			if (grayscaleLookup.TryGetValue(imageSource, out result)) return result;
			else
			{
				result = CreateGrayscaleImage(imageSource);
				grayscaleLookup[imageSource] = result;
				return result;
			}
		}

		private static ImageSource CreateGrayscaleImage(ImageSource imageSource)
		{
			DrawingVisual dv = new DrawingVisual();
			DrawingContext dc = dv.RenderOpen();
			dc.DrawImage(imageSource, new Rect(0, 0, imageSource.Width, imageSource.Height));
			dc.Close();

			// The size comes from the image's Width and Height, truncated to whole pixels at 96
			// DPI.
			RenderTargetBitmap bmp = new RenderTargetBitmap((Int32)imageSource.Width, (Int32)imageSource.Height, 96, 96, PixelFormats.Pbgra32);
			bmp.Render(dv);

			var bytes = new byte[bmp.PixelHeight * bmp.PixelWidth * 4];
			byte[] bytes2 = new byte[bytes.Length];
			bmp.CopyPixels(bytes, bmp.PixelWidth * 4, 0);
			for (int i = 3; i < bytes.Length; i += 4)
			{
				// Bytes come in groups of four with alpha last; for example, 30, 60 and 90 average
				// to 60.
				int average = bytes[i - 3] + bytes[i - 2] + bytes[i - 1];
				if (average != 0) average /= 3;
				bytes2[i] = bytes[i];
				bytes2[i - 3] = (byte)average;
				bytes2[i - 2] = (byte)average;
				bytes2[i - 1] = (byte)average;
			}
			return BitmapSource.Create(bmp.PixelWidth, bmp.PixelHeight, 96, 96, PixelFormats.Pbgra32, null, bytes2, bmp.PixelWidth * 4);
		}

		private static Dictionary<ImageSource, ImageSource> grayscaleLookup = new Dictionary<ImageSource, ImageSource>();
	}
}
