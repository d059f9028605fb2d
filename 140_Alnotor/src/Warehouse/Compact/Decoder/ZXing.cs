/*
 * Decodes one camera frame into barcode text with a ZXing MultiReader that also tries inverted
 * images. Decode(YuvImage) wraps the frame, optionally hands an unrotated thumbnail to a callback,
 * then tries the frame turned counterclockwise and, failing that, as captured. Code 128 text is
 * reformatted by Ean128.Format when that yields text, and null means either no barcode or a logged
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Graphics;
using Alnotor.Barcoding;
using Com.Alnotor.Zxing;
using Com.Alnotor.Zxing.Common;
using Alnotor.Decoder;
using Alnotor.Warehouse.Compact.Camera;

namespace Alnotor.Warehouse.Compact.Decoder
{
	[Flags]
	public enum BarcodeFormat2
	{
		AZTEC = 1 << 0,
		CODABAR = 1 << 1,
		CODE_39 = 1 << 2,
		CODE_93 = 1 << 3,
		CODE_128 = 1 << 4,
		DATA_MATRIX = 1 << 5,
		EAN_8 = 1 << 6,
		EAN_13 = 1 << 7,
		ITF = 1 << 8,
		MAXICODE = 1 << 9,
		PDF_417 = 1 << 10,
		QR_CODE = 1 << 11,
		RSS_14 = 1 << 12,
		RSS_EXPANDED = 1 << 13,
		UPC_A = 1 << 14,
		UPC_E = 1 << 15,
		UPC_EAN_EXTENSION = 1 << 16,
		MSI = 1 << 17,
		PLESSEY = 1 << 18,
		IMB = 1 << 19,
		/// <summary>
		/// The added bits are distinct powers of two, so the sum equals their bitwise OR: Codabar,
		/// Code 39, Code 93, Code 128, EAN-8, EAN-13, ITF, RSS-14, RSS Expanded, UPC-A and UPC-E.
		/// </summary>
		All_1D = (1<<1) + (1<<2) +  (1<<3) + (1<<4) + (1<<6) +(1<<7) +
			(1<<8)+(1<<12)+(1<<13)+(1<<14)+(1<<15)
	};

	public delegate void OnResultPointCallback(float x, float y);
	public delegate void OnThumbnailCallback(Bitmap bmpThumbnail);

	public class ZXing
	{
		#region public properties

		public IList<string> KnownFormats
		{
			get { return _knownFormats; }
		}

		public OnResultPointCallback ResultPointCallback
		{
			set { _onResultPoint = value; }
		}

		public OnThumbnailCallback ThumbnailCallback
		{
			set { _onThumbnailCallback = value; }
		}

		public IList<string> AllowedFormats
		{
			get { return new List<string>(); }
			set
			{
				List<BarcodeFormat2> actualFormats = new List<BarcodeFormat2>();
				foreach (string format in value)
				{
					// Enum.Parse here matches case-sensitively and throws ArgumentException for a
					// name that is not a BarcodeFormat2 member.
					BarcodeFormat2 actualFormat = (BarcodeFormat2)Enum.Parse(typeof(BarcodeFormat2), format);
					actualFormats.Add(actualFormat);
				}

			}
		}

		#endregion

		private List<string> _knownFormats = new List<string>();
		private bool _fRotate = true;
		private Device _device;
		private BarcodeScanner _scanner;
		private MultiReader reader;
		private OnResultPointCallback _onResultPoint;
		private OnThumbnailCallback _onThumbnailCallback;
		/// <summary>
		/// Cached scan frame, filled by GetFrameRect and cleared by InvalidateFrameRect.
		/// </summary>
		private RectF _rectFrame;
		private int _lastSourceWidth;
		private int _lastSourceHeight;
		private bool _fLowEnd;

		public ZXing(bool fTryHarder, bool fLowEnd, Device device, BarcodeScanner scanner)
		{
			_fLowEnd = fLowEnd;
			_device = device;
			_scanner = scanner;

			reader = new MultiReader();
			reader.TryInverted = true;
			// Collects the 20 single-format names in ascending value order, leaving out the All_1D
			// combination.
			foreach (string name in Enum.GetNames(typeof(BarcodeFormat2)))
			{
				if (name != "All_1D")
				{
					_knownFormats.Add(name);
				}
			}
		}

		private void OnResultPoint(ResultPoint point)
		{
			if (point == null)
			{
				return;
			}

			if (_onResultPoint != null)
			{
				_onResultPoint((float)point.GetX(), (float)point.GetY());
			}
		}

		private LuminanceSource CreateLuminanceSource(YuvImage yuvImage)
		{
			return new PlanarYUVLuminanceSource(yuvImage.GetYuvData(), yuvImage.Width, yuvImage.Height, 0, 0, yuvImage.Width, yuvImage.Height, false);
		}

		/// <summary>
		/// Low-end devices get GlobalHistogramBinarizer, one threshold for the whole image; others
		/// get HybridBinarizer, which thresholds per block at more cost.
		/// </summary>
		private Binarizer CreateBinarizer(LuminanceSource source)
		{
			if (_fLowEnd)
			{
				return new GlobalHistogramBinarizer(source);
			}

			return new HybridBinarizer(source);
		}

		public string Decode(int nWidth, int nHeight, ImageFormatType imageFormatType, byte[] bData)
		{
			// This is outside Decode(YuvImage)'s try block, so an exception from the YuvImage
			// constructor reaches the caller.
			var yuvImage = new YuvImage(bData, imageFormatType, nWidth, nHeight, null);

			return Decode(yuvImage);
		}

		private RectF GetFrameRect(int nSourceWidth, int nSourceHeight)
		{
			// Once cached, the rectangle ignores new source sizes until InvalidateFrameRect is
			// called.
			if (_rectFrame != null)
			{
				return _rectFrame;
			}

			// E.g. 640x480: side offset 80, vertical offset 480/4/2 = 60, top 60+30 = 90, bottom
			// 480-90 = 390, giving (80, 90, 560, 390).
			int nSideOffset = nSourceWidth / 8;
			int nVertOffset = nSourceHeight / 4;
			nVertOffset /= 2;

			_rectFrame = new RectF(nSideOffset, nVertOffset + nVertOffset / 2, nSourceWidth - nSideOffset, nSourceHeight - nVertOffset - nVertOffset / 2);
			return _rectFrame;
		}

		public void InvalidateFrameRect()
		{
			_rectFrame = null;
		}

		public string Decode(YuvImage yuvImage)
		{
			try
			{
				var start = Java.Lang.JavaSystem.CurrentTimeMillis();

				var lumaWrapper = new PlanarYUVLuminanceWrapper(yuvImage);
				if (_onThumbnailCallback != null)
				{
					var crap = lumaWrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.NoRotaion);
					var bmp = Bitmap.CreateBitmap(crap.RenderThumbnail(), crap.ThumbnailWidth, crap.ThumbnailHeight, Bitmap.Config.Argb8888);
					_onThumbnailCallback(bmp);
				}

				var source = lumaWrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.Counter90);

				Result zxingResult = null;
				// Step 0 uses the counterclockwise-rotated source, step 1 the frame as captured;
				// the first non-null result ends the loop.
				for (int nStep = 0; nStep < 2; nStep++)
				{
					zxingResult = null;
					if (nStep > 0)
					{
						source = lumaWrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.NoRotaion);
					}

					try
					{
						// Failures, including ZXing's not-found exception, are swallowed so the
						// other orientation still gets its try.
						zxingResult = reader.Decode(source);
					}
					catch (Exception)
					{
					}
					if (zxingResult != null)
					{
						break;
					}
				}

				var stop = Java.Lang.JavaSystem.CurrentTimeMillis();
				if (zxingResult == null)
				{
					Android.Util.Log.Info("ZXing", "Time to scan " + (stop - start) + " ms");
					return null;
				}

				Android.Util.Log.Info("ZXing", "Found barcode in " + (stop - start) + " ms");
				
				string strRawValue = zxingResult.Text;
				if (zxingResult.BarcodeFormat == BarcodeFormat.Code128)
				{
					// A null or empty formatted string keeps the raw Code 128 text.
					var formatted = Ean128.Format(strRawValue);
					if (!string.IsNullOrEmpty(formatted))
					{
						strRawValue = formatted;
					}
				}

				return strRawValue;
			}
			catch(Exception ex)
			{
				// Errors from the thumbnail, callback or formatting end here and reach the caller
				// as null, the same as a missed scan.
				Log.Write("ZXing.Decode", ex);
				return null;
			}
		}
	}
}
