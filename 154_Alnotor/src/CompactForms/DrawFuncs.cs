using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Contains functions to alpha blend a bitmap.
	/// </summary>
	public class DrawFuncs
	{
		public enum BlendOperation : byte
		{
			/// <summary>
			/// The only BlendOp supported in Windows 2000 is AC_SRC_OVER. 
			/// Replaces the destination bitmap with the source bitmap.
			/// </summary>
			AC_SRC_OVER = 0x00
		}

		public enum BlendFlags : byte
		{
			Zero = 0x00
		}

		/// <summary>
		/// Alternatively, set the BlendFunction parameter to DWORD AC_SRC_ALPHA.
		/// Instead of AC_SRC_ALPHA, set the BlendFunction to "AC_SRC_ALPHA, 0""
		/// </summary>
		public enum AlphaFormat : byte
		{
			/// <summary>
			/// Flag with a value of 0x01. This flag is set when the bitmap
			/// has an Alpha channel (that is, per-pixel alpha). Note that
			/// the APIs use premultiplied alpha, which means that the red,
			/// green and blue channel values in the bitmap must be premultiplied
			/// with the alpha channel value. For example, if the alpha channel
			/// value is x, the red, green and blue channels must be multiplied
			/// by x and divided by 0xff.
			/// </summary>
			AC_SRC_ALPHA = 0x01
		}

		/// <summary>
		/// You can use SourceConstantAlpha to fade the bitmap uniformly.
		/// The following are some valid values. 
		/// opaque = byte.MaxValue (255)
		/// transparent = byte.MinValue (0)
		/// </summary>
		public enum SourceConstantAlpha : byte
		{
			Transparent = byte.MinValue,
			Opaque = byte.MaxValue
		}

		/// <summary>
		/// Contains information about how bitmaps are blended.
		/// </summary>
		public struct BlendFunction
		{
			public byte BlendOp,
				BlendFlags,
				SourceConstantAlpha,
				AlphaFormat;
		}

		/// <summary>
		/// Performs a bitmap compositing operation, that is, copy src to dst.
		/// </summary>
		/// <param name="hdcDest">A handle to the destination device context.</param>
		/// <param name="xDest">The x-coordinate of the upper-left corner of the destination rectangle.</param>
		/// <param name="yDest">The y-coordinate of the upper-left corner of the destination rectangle.</param>
		/// <param name="cxDest">The width of the destination rectangle.</param>
		/// <param name="cyDest">The height of the destination rectangle.</param>
		/// <param name="hdcSrc">A handle to the source device context.</param>
		/// <param name="xSrc">The x-coordinate of the upper-left corner of the source rectangle.</param>
		/// <param name="ySrc">The y-coordinate of the upper-left corner of the source rectangle.</param>
		/// <param name="cxSrc">The width of the destination rectangle.</param>
		/// <param name="cySrc">The height of the destination rectangle.</param>
		/// <param name="blendFunction">The alpha-blending function to use.</param>
		[DllImport("coredll.dll")]
		public static extern int AlphaBlend(IntPtr hdcDest,  
			int xDest,int yDest, int cxDest, int cyDest, 
			IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, 
			BlendFunction blendFunction);

		// Функция рисует полупрозрачный битмап на графической поверхности с заданным уровнем Alpha-канала
		public static void DrawAlpha(Graphics g, Bitmap b, Point location, byte opacity)
		{
			// Null bitmap or surface makes this a no-op rather than an exception.
			if (b == null || g == null) return;

			// A Graphics over the bitmap itself is the only way to get a source device context for
			// AlphaBlend.
			using (System.Drawing.Graphics bg = System.Drawing.Graphics.FromImage(b))
			{
				// While an HDC is held, neither Graphics object may be drawn to, so both are
				// released only after the blend.
				IntPtr hdc = g.GetHdc();
				IntPtr bmp_hdc = bg.GetHdc();
				BlendFunction blendFunction = new DrawFuncs.BlendFunction();
				blendFunction.BlendOp = (byte)DrawFuncs.BlendOperation.AC_SRC_OVER;
				blendFunction.BlendFlags = (byte)DrawFuncs.BlendFlags.Zero;
				// Uniform opacity: 0 leaves the destination unchanged, 255 copies the bitmap
				// as-is.
				blendFunction.SourceConstantAlpha = opacity;
				// Zero means no per-pixel alpha, so only the constant opacity above takes effect.
				blendFunction.AlphaFormat = 0;
				// Source and destination sizes are equal, so the bitmap is blended without
				// stretching.
				AlphaBlend(hdc, location.X, location.Y, b.Width, b.Height, bmp_hdc, 0, 0, b.Width, b.Height, blendFunction);
				g.ReleaseHdc(hdc);
				bg.ReleaseHdc(bmp_hdc);
			}
		}

		/// <summary>
		/// Делает битмап более "беленьким"
		/// </summary>
		/// <param name="b">Bitmap</param>
		public static unsafe void WhitenBitmap(Bitmap b)
		{
			// Locking as 24bpp gives three bytes per pixel, which the index arithmetic below
			// relies on.
			BitmapData bmpdata = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
				ImageLockMode.ReadWrite,
				PixelFormat.Format24bppRgb);

			try
			{
				byte* pData = (byte*)bmpdata.Scan0.ToPointer();

				// Byte count of one row's pixels; rows are stepped by the stride.
				int size = b.Width * 3;

				for (int y = 0; y < b.Height; y++, pData += bmpdata.Stride)
				for (int i = 0; i < size; i += 3)
				{
					// White
					pData[i] = unchecked((byte)((pData[i] >> 2) + 189));
					// Each channel becomes a quarter of itself plus 189, so results stay in
					// 189..252 and never wrap. For example, 100 gives 25+189=214.
					pData[i + 1] = unchecked((byte)((pData[i + 1] >> 2) + 189));
					pData[i + 2] = unchecked((byte)((pData[i + 2] >> 2) + 189));
				}
			}
			finally
			{
				b.UnlockBits(bmpdata);
			}
		}
		/// <summary>
		/// Осветляет квадратный участок битмапа
		/// </summary>
		/// <param name="b">Битмап</param>
		/// <param name="rect">Закрашиваемый квадрат</param>
		public static unsafe void WhitenBitmap(Bitmap b, Rectangle rect)
		{
			// A rectangle reaching past the right or bottom edge leaves the bitmap untouched.
			if (rect.Width + rect.Left > b.Width || rect.Height + rect.Top > b.Height)
			{
				return;
			}

			BitmapData bmpdata = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
				ImageLockMode.ReadWrite,
				PixelFormat.Format24bppRgb);

			try
			{
				byte* pData = (byte*)bmpdata.Scan0.ToPointer();

				int w3 = b.Width;

				int start_i = 0;

				if (rect.Top != 0)
				{
					// Rows are stepped by the stride, so row 2 starts at 2*Stride.
					start_i = rect.Top * bmpdata.Stride;
				}

				for (int i = 0; i < rect.Height; i++)
				{
					// Skip the pixels left of the rectangle on this row.
					start_i += rect.Left * 3;

					for (int j = 0; j < rect.Width; j++)
					{
						// White
						pData[start_i] = unchecked((byte)((pData[start_i] >> 2) + 189));
						pData[start_i + 1] = unchecked((byte)((pData[start_i + 1] >> 2) + 189));
						pData[start_i + 2] = unchecked((byte)((pData[start_i + 2] >> 2) + 189));
						start_i += 3;
					}

					// Skip the pixels right of the rectangle. With the Left skip, each row
					// advances exactly Stride bytes.
					start_i += bmpdata.Stride - (rect.Width + rect.Left) * 3;

				}
			}
			finally
			{
				b.UnlockBits(bmpdata);
			}
		}
		/// <summary>
		/// Each channel is lowered by 255 minus the matching modColor component, so white leaves
		/// pixels unchanged.
		/// </summary>
		public static unsafe void DarkenBitmap(Bitmap b, Color modColor)
		{
			BitmapData bmpdata = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
				ImageLockMode.ReadWrite,
				PixelFormat.Format24bppRgb);

			try
			{
				byte* pData = (byte*)bmpdata.Scan0.ToPointer();

				int size = b.Width * 3;

				for (int y = 0; y < b.Height; y++, pData += bmpdata.Stride)
				for (int i = 0; i < size; i += 3)
				{
					// Results below zero are clamped to zero. For example,
					// 100-55 gives 45, but 30-55 gives 0.
					pData[i] = (byte)Math.Max(0, pData[i] - (255 - modColor.R));
					pData[i + 1] = (byte)Math.Max(0, pData[i + 1] - (255 - modColor.G));
					pData[i + 2] = (byte)Math.Max(0, pData[i + 2] - (255 - modColor.B));
				}
			}
			finally
			{
				b.UnlockBits(bmpdata);
			}
		}
	}
}
