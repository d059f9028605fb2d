/*
 * Builds ZXing PlanarYUVLuminanceSource objects from a camera YuvImage, or from an existing
 * source, turned by a chosen number of quarter turns. All turning comes from one routine that
 * copies luma bytes into a new array rotated a quarter turn counterclockwise. Half and
 * three-quarter turns apply it two or three times, swapping width and height between calls.
 */
using Android.Graphics;
using Com.Alnotor.Zxing;

namespace Alnotor.Warehouse.Compact.Decoder
{
	public class PlanarYUVLuminanceWrapper
	{
		/// <summary>
		/// Each value equals the number of counterclockwise quarter turns GetLuminanceSource
		/// applies, so Clock90 is three of them.
		/// </summary>
		public enum Rotation
		{
			NoRotaion	= 0,
			Counter90	= 1,
			Clock180	= 2,
			Clock90		= 3
		}

		private readonly YuvImage yuvImage;

		public PlanarYUVLuminanceWrapper(YuvImage yuvImage)
		{
			this.yuvImage = yuvImage;
		}

		/// <summary>
		/// When source is given, its matrix and size are rotated instead of the image's; every
		/// returned source is cropped to the whole rotated array.
		/// </summary>
		public PlanarYUVLuminanceSource GetLuminanceSource(Rotation rotation, PlanarYUVLuminanceSource source = null)
		{
			var originalByteArray = (source == null) ? yuvImage.GetYuvData() : source.GetMatrix();
			var originalWidth = (source == null) ? yuvImage.Width : source.Width;
			var originalHeight = (source == null) ? yuvImage.Height : source.Height;

			switch (rotation)
			{
				case Rotation.Counter90:
					var counter90 = Rotate(originalByteArray, originalWidth, originalHeight);
					return new PlanarYUVLuminanceSource(counter90, originalHeight, originalWidth, 0, 0,
						originalHeight, originalWidth, false);
				case Rotation.Clock180:
					var clock180 = Rotate(Rotate(originalByteArray, originalWidth, originalHeight), originalHeight, originalWidth);
					return new PlanarYUVLuminanceSource(clock180, originalWidth, originalHeight, 0, 0,
						originalWidth, originalHeight, false);
				case Rotation.Clock90:
					var clock90 = Rotate(Rotate(Rotate(originalByteArray, originalWidth, originalHeight), originalHeight, originalWidth),
						originalWidth, originalHeight);
					return new PlanarYUVLuminanceSource(clock90, originalHeight, originalWidth, 0, 0,
						originalHeight, originalWidth, false);
				default:
					return new PlanarYUVLuminanceSource(originalByteArray, originalWidth, originalHeight,
						0, 0, originalWidth, originalHeight, false);
			}

		}

		/// <summary>
		/// Pixel (x, y) lands at row width-x-1, column y of a height-wide output; e.g. the 2x1 row
		/// [a b] becomes the column [b; a]. Only the first width*height bytes of data are read.
		/// </summary>
		private byte[] Rotate(byte[] data, int width, int height)
		{
			byte[] rotatedData = new byte[width * height];
			for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
				rotatedData[(width - x - 1) * height + y] = data[y * width + x];

			return rotatedData;
		}

		private byte[] Rotate(YuvImage yuvImage)
		{
			var data = yuvImage.GetYuvData();
			var width = yuvImage.Width;
			var height = yuvImage.Height;

			return Rotate(data, width, height);
		}
	}
}
