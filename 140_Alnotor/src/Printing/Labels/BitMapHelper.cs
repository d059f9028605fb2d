/*
 * Turns a Bitmap into the bytes of a 1-bit, two-colour BMP file. GetByteArray selects the bitmap's
 * GDI handle into a memory DC. CreateBinary blits that DC into a monochrome DIB section, copies
 * the pixel rows out, and prepends a 14-byte file header, a 40-byte info header and an 8-byte
 * black/white palette. The native handles and buffers are released before each method returns.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Alnotor.Printing.Labels
{
	public class BitMapHelper
	{
		/// <summary>
		/// Matches the Win32 layout. These field types marshal to exactly 40 bytes, which is the
		/// value written to biSize.
		/// </summary>
		private struct BITMAPINFOHEADER
		{
			public uint biSize;
			public Int32 biWidth;
			public Int32 biHeight;
			public UInt16 biPlanes;
			public UInt16 biBitCount;
			public uint biCompression;
			public uint biSizeImage;
			public Int32 biXPelsPerMeter;
			public Int32 biYPelsPerMeter;
			public uint biClrUsed;
			public uint biClrImportant;
		}

		/// <summary>
		/// Not marshalled, because alignment would pad it to 16 bytes. CreateBinary instead writes
		/// bfType, bfSize and bfOffBits at offsets 0, 2 and 10 of a 14-byte array.
		/// </summary>
		private struct BITMAPFILEHEADER
		{
			public UInt16 bfType;
			public uint bfSize;
			public UInt16 bfReserved1;
			public UInt16 bfReserved2;
			public uint bfOffBits;

		}


		[DllImport("coredll.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("coredll.dll")]
		public static extern int InvalidateRect(
			IntPtr hwnd,
			IntPtr rect,
			int bErase
			);

		[DllImport("coredll.dll")]
		public static extern IntPtr GetDC(
			IntPtr hwnd
			);


		[DllImport("coredll.dll")]
		public static extern IntPtr CreateCompatibleDC(
			IntPtr hdc // handle to DC
			);


		[DllImport("coredll.dll")]
		public static extern int ReleaseDC(
			IntPtr hwnd, // handle to window whose DC is to be released
			IntPtr hdc // handle to DC to release
			);

		[DllImport("coredll.dll")]
		public static extern int DeleteDC(
			IntPtr hdc
			);

		[DllImport("coredll.dll")]
		public static extern IntPtr SelectObject(
			IntPtr hdc, //handle to DC
			IntPtr hgdiobj //handle to object
			);

		[DllImport("coredll.dll")]
		public static extern int BitBlt(
			IntPtr hdcDst, // handle to destination DC
			int xDst,      // x-coord of destination upper-left corner
			int yDst,      // y-coord of destination upper-left corner
			int w,         // width of destination rectangle
			int h,         // height of destination rectangle
			IntPtr hdcSrc,    // handle to source DC
			int xSrc,        // x-coordinate of source upper-left corner
			int ySrc,      // y-coordinate of source upper-left corner
			int rop        // raster operation code
			);

		[DllImport("coredll.dll")]
		private static extern IntPtr LocalAlloc(
			uint flags,
			uint cb
			);

		[DllImport("coredll.dll")]
		private static extern IntPtr LocalFree(
			IntPtr hMem
			);


		[DllImport("coredll.dll")]
		private static extern IntPtr CreateDIBSection(
			IntPtr hdc,
			IntPtr hdr,
			uint colors,
			ref IntPtr pBits,
			IntPtr hFile,
			uint offset
			);

		/// <summary>
		/// 72 dots per inch expressed per metre (72 / 0.0254 ≈ 2834).
		/// </summary>
		private const int XPelsPerMeter = 2834;
		private const int YPelsPerMeter = 2834;

		/// <summary>
		/// GPTR gives fixed, zero-filled memory, so any byte not written reads as 0.
		/// </summary>
		private const int Gptr = 64;

		private const Int32 Srccopy = 0x00CC0020;

		public static byte[] GetByteArray(Bitmap bitmap)
		{
			IntPtr hBmp = bitmap.GetHbitmap();
			IntPtr hDc = GetDC(IntPtr.Zero);
			IntPtr cDc = CreateCompatibleDC(hDc);
			SelectObject(cDc, hBmp);
			Byte[] res = CreateBinary(cDc, bitmap.Height, bitmap.Width);
			// The DC is deleted before hBmp, because a bitmap still selected into a DC cannot be
			// deleted.
			DeleteDC(cDc);
			ReleaseDC(IntPtr.Zero, hDc);
			DeleteObject(hBmp);
			return res;
		}


		/// <summary>
		/// Bytes per scanline, rounded up to a multiple of 4 as DIB rows require. A width of 100
		/// gives (131 / 32) * 4 = 16 bytes, so 50 rows need 800.
		/// </summary>
		private static int WIDTHBYTES(int bits)
		{
			return ((((bits)+31) / 32) * 4);
		}
		/// <summary>
		/// Учитывая обстоятельство что на CF невозможна запись bmp c шириной, не кратной 4
		/// В embedded version нельзя использовать Marshal.SizeOf&lt;struct&gt;();
		/// </summary>
		private static Byte[] CreateBinary(IntPtr hDc, int height, int width)
		{
			IntPtr mDc = CreateCompatibleDC(hDc);
			int length = 0;

			BITMAPINFOHEADER btmf;
			btmf = new BITMAPINFOHEADER();
			btmf.biSize = (UInt32)Marshal.SizeOf(btmf);
			btmf.biBitCount = 1; // 1bit per pixels (black & white)
			btmf.biClrUsed = 2; // Colors in pal
			btmf.biClrImportant = 2;
			btmf.biCompression = 0;// BI_RGB;
			btmf.biHeight = height;
			btmf.biWidth = width;
			btmf.biPlanes = 1;
			
			length = WIDTHBYTES((int)(btmf.biWidth * btmf.biBitCount)) * (int)btmf.biHeight;
			
			btmf.biSizeImage = (UInt32)length;
			btmf.biXPelsPerMeter = XPelsPerMeter;
			btmf.biYPelsPerMeter = YPelsPerMeter;

			IntPtr pBits = IntPtr.Zero;
			// Holds the info header plus two 4-byte palette entries. The first entry stays zero,
			// which is black.
			IntPtr hmData = LocalAlloc(Gptr, btmf.biSize + 8);
			Marshal.StructureToPtr(btmf, hmData, false);
			// Second palette entry: white in RGBQUAD byte order.
			Marshal.WriteInt32(hmData, (int)btmf.biSize + 4, 0x00FFFFFF);
			IntPtr dib = CreateDIBSection(hDc, hmData, (uint)DIB_RGB_COLORS.DIB_RGB_COLORS, ref pBits, IntPtr.Zero, 0);
			BITMAPINFOHEADER bmiHdr = (BITMAPINFOHEADER)Marshal.PtrToStructure(hmData, typeof(BITMAPINFOHEADER));
			LocalFree(hmData);
			IntPtr hOldbmp = SelectObject(mDc, dib);
			// Draws the source into the 1-bit DIB, reducing it to the two palette colours. Rows
			// come out bottom-up because biHeight is positive.
			BitBlt(mDc, 0, 0, btmf.biWidth, btmf.biHeight, hDc, 0, 0, Srccopy);

			Byte[] bitmapData = new byte[length];
			// pBits is owned by the DIB section, so the bits must be copied before the section is
			// deleted below.
			Marshal.Copy(pBits, bitmapData, 0, length);


			BITMAPFILEHEADER dibFh;
			dibFh = new BITMAPFILEHEADER();
			UInt32 clrStolen = 8;
			// 54 is the 14-byte file header plus the 40-byte info header. With the 8 palette
			// bytes, pixels start at 62, so the 800-byte example has a bfSize of 862.
			UInt32 dibHeadSize = 54 + clrStolen;

			dibFh.bfSize = (UInt32)(length + dibHeadSize);
			dibFh.bfType = 0x4d42;//((WORD)('M' << 8) | 'B');
			dibFh.bfOffBits = dibHeadSize;

			int FH_SIZE = 14;

			Byte[] fhBytes = new Byte[FH_SIZE];

			BitConverter.GetBytes(dibFh.bfType).CopyTo(fhBytes, 0);
			BitConverter.GetBytes(dibFh.bfSize).CopyTo(fhBytes, 2);
			BitConverter.GetBytes(dibFh.bfOffBits).CopyTo(fhBytes, 10);

			// Allocate memory and copy bitmap to it
			Byte[] newBitmapData = new byte[length + dibFh.bfOffBits];
			fhBytes.CopyTo(newBitmapData, 0);

			fhBytes = new Byte[Marshal.SizeOf(btmf)];
			IntPtr info = LocalAlloc(Gptr, (UInt32)Marshal.SizeOf(btmf));
			Marshal.StructureToPtr(bmiHdr, info, false);
			Marshal.Copy(info, fhBytes, 0, Marshal.SizeOf(btmf));
			LocalFree(info);
			fhBytes.CopyTo(newBitmapData, FH_SIZE);


			// The palette goes at offset 54, and bytes 4..6 make the second entry white. Its two
			// extra bytes land on offsets 62 and 63, where the pixel copy below overwrites them,
			// so that copy must come last.
			Byte[] clrData = new Byte[clrStolen + 2];
			clrData[4] = 0xff;
			clrData[5] = 0xff;
			clrData[6] = 0xff;
			clrData.CopyTo(newBitmapData, (int)(dibFh.bfOffBits - clrStolen));
			
			bitmapData.CopyTo(newBitmapData, (int)dibFh.bfOffBits);

			// Restoring the old bitmap hands back the DIB section, which is deleted here.
			DeleteObject(SelectObject(mDc, hOldbmp));
			DeleteDC(mDc);
			return newBitmapData;
		}
	}
}
