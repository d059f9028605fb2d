/*
 * Decodes barcodes from camera YUV frames with a ZXing multi-format reader and reports the text,
 * the raw decoded data and the barcode type. A frame goes through Decode, which optionally renders
 * a thumbnail, tries a counter-rotated and then an unrotated luminance source, and for Data Matrix
 * and Code 128 results decodes again to detect GS1 content. The callbacks for result points and
 * thumbnails are stored in fields. The frame rectangle is cached until InvalidateFrameRect clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Renderscripts;
using Android.OS;
using Android.Util;
using Android.Media;
using Android.Graphics;
using Android.Content;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Barcoding.ZXing
{
	/// <summary>
	/// Each member is a distinct power of two, so values can be combined as bit flags.
	/// </summary>
	[Flags]
	public enum BarcodeFormat2
	{
		AZTEC = 1,
		CODABAR = 2,
		CODE_39 = 4,
		CODE_93 = 8,
		CODE_128 = 16,
		DATA_MATRIX = 32,
		EAN_8 = 64,
		EAN_13 = 128,
		ITF = 256,
		MAXICODE = 512,
		PDF_417 = 1024,
		QR_CODE = 2048,
		RSS_14 = 4096,
		RSS_EXPANDED = 8192,
		UPC_A = 16384,
		UPC_E = 32768,
		UPC_EAN_EXTENSION = 65536,
		MSI = 131072,
		PLESSEY = 262144,
		IMB = 524288,
		All_1D = 61918,
	}

	public delegate void OnResultPointCallback(float x, float y);
	public delegate void OnThumbnailCallback(Bitmap bmpThumbnail);

	/// <summary>
	/// Owns a MultiReader that is reused for every frame, so decoding on one instance is not meant
	/// to be done from several threads at once.
	/// </summary>
	public class ZXing
	{
		List<string> _knownFormats = new List<string>();
		Camera.Device _device;
		BarcodeScanner _scanner;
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
				List<BarcodeFormat2> allowed = new List<BarcodeFormat2>();

				foreach (string type in value)
				{
					BarcodeFormat2 bf = (BarcodeFormat2)Enum.Parse(typeof(BarcodeFormat2), type);
					allowed.Add(bf);
				}
			}
		}

		MultiReader reader;
		bool _fRotate = true;
		OnResultPointCallback _onResultPoint;
		OnThumbnailCallback _onThumbnailCallback;
		RectF _rectFrame;
		int _lastSourceWidth;
		int _lastSourceHeight;
		bool _fLowEnd;

		/// <summary>
		/// The reader also tries inverted images. KnownFormats gets every enum name except All_1D,
		/// in declaration order.
		/// </summary>
		public ZXing(bool fTryHarder, bool fLowEnd, Camera.Device device, BarcodeScanner scanner)
		{
			_fLowEnd = fLowEnd;
			_device = device;
			_scanner = scanner;

			reader = new MultiReader();
			reader.TryInverted = true;

			foreach (string format in Enum.GetNames(typeof(BarcodeFormat2)))
			{
				if (format != "All_1D")
				{
					_knownFormats.Add(format);
				}
			}
		}

		/// <summary>
		/// Forwards a point's coordinates to the registered callback. It does nothing when the
		/// point is null or no callback is set.
		/// </summary>
		void OnResultPoint(Com.Alnotor.Zxing.ResultPoint point)
		{
			if (point == null) return;
			if (_onResultPoint != null)
			{
				_onResultPoint(point.GetX(), point.GetY());
			}
		}

		Com.Alnotor.Zxing.LuminanceSource CreateLuminanceSource(YuvImage yuvImage)
		{
			Com.Alnotor.Zxing.PlanarYUVLuminanceSource source = new Com.Alnotor.Zxing.PlanarYUVLuminanceSource(yuvImage.GetYuvData(), yuvImage.Width, yuvImage.Height, 0, 0, yuvImage.Width, yuvImage.Height, false);
			return source;
		}
		/// <summary>
		/// Low-end devices get the global histogram binarizer and other devices get the hybrid one.
		/// Only the Code 128 GS1 re-decode uses this method.
		/// </summary>
		Com.Alnotor.Zxing.Binarizer CreateBinarizer(Com.Alnotor.Zxing.LuminanceSource source)
		{
			if (_fLowEnd)
			{
				return new Com.Alnotor.Zxing.Common.GlobalHistogramBinarizer(source);
			}
			return new Com.Alnotor.Zxing.Common.HybridBinarizer(source);
		}

		/// <summary>
		/// Wraps the raw frame bytes in a YuvImage and returns only the decoded text, or null when
		/// nothing was found or decoding failed.
		/// </summary>
		public string Decode(int nWidth, int nHeight, ImageFormatType imageFormatType, byte[] bData)
		{
            YuvImage yuvImage = new YuvImage(bData, imageFormatType, nWidth, nHeight, null);
			DecodeResult result = Decode(yuvImage);
			return result?.Text;
		}

		/// <summary>
		/// Once computed, the cached rectangle is returned whatever sizes are passed, so
		/// InvalidateFrameRect must be called when the source size changes. For 640x480: edge 80,
		/// height 480/4/2 = 60, top 60+30 = 90, giving (80, 90, 560, 390).
		/// </summary>
		RectF GetFrameRect(int nSourceWidth, int nSourceHeight)
		{
			if (_rectFrame != null)
			{
				return _rectFrame;
			}
			int nFrameEdge = nSourceWidth / 8;
			int nFrameHeight = nSourceHeight / 4;
			nFrameHeight /= 2;
			_rectFrame = new RectF(nFrameEdge, nFrameHeight + nFrameHeight / 2, nSourceWidth - nFrameEdge, nSourceHeight - nFrameHeight - nFrameHeight / 2);
			return _rectFrame;
		}
		public void InvalidateFrameRect()
		{
			_rectFrame = null;
		}

        public class DecodeResult
        {
            public DecodeResult()
            {
                Encodings = new List<string>();
            }
            public string Text { get; set; }
            public string Source { get; set; }
            public BarcodeType BarcodeType { get; set; }
            public List<string> Encodings { get; set; }
            /// <summary>
            /// Joins the encoding names with '|', so ["a","b"] gives "a|b". A null list gives an
            /// empty string.
            /// </summary>
            public string EncodingsString
            {
                get
                {
                    if (Encodings != null)
                    {
                        return string.Join('|', Encodings);
                    }

                    return "";
                }
            }
        }
		/// <summary>
		/// Returns null when no pass finds a barcode, and also when any step throws; in that case
		/// the exception is logged.
		/// </summary>
		public DecodeResult Decode(YuvImage yuvImage)
		{
			try
			{
				long nStart = Java.Lang.JavaSystem.CurrentTimeMillis();
				PlanarYUVLuminanceWrapper wrapper = new PlanarYUVLuminanceWrapper(yuvImage);

				// The thumbnail comes from the unrotated image and is produced before decoding
				// starts, whether or not a barcode is later found.
				if (_onThumbnailCallback != null)
				{
					var rendered = wrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.NoRotaion, null);
					var thumb = rendered.RenderThumbnail();
					Bitmap bmpThumb = Bitmap.CreateBitmap(thumb, rendered.ThumbnailWidth, rendered.ThumbnailHeight, Bitmap.Config.Argb8888);
					_onThumbnailCallback(bmpThumb);
				}

				Com.Alnotor.Zxing.Result result = null;
				Com.Alnotor.Zxing.PlanarYUVLuminanceSource yuvLum = wrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.Counter90, null);

				// Pass 0 uses the counter-rotated source built above and pass 1 uses the unrotated
				// one. A decode exception only ends that pass, so the second orientation is still
				// tried.
				for (int nPass = 0; nPass < 2; nPass++)
				{
					result = null;
					if (nPass > 0)
					{
						yuvLum = wrapper.GetLuminanceSource(PlanarYUVLuminanceWrapper.Rotation.NoRotaion, null);
					}

					try
					{
						result = reader.Decode(yuvLum);
					}
					catch (Exception ex)
					{
					}
					if (result != null) break;
				}

				long nEnd = Java.Lang.JavaSystem.CurrentTimeMillis();

				if (result == null)
				{
					Android.Util.Log.Info("ZXing", "Time to scan " + (nEnd - nStart) + " ms");
					return null; // try again
				}
				else
				{
					Android.Util.Log.Info("ZXing", "Found barcode in " + (nEnd - nStart) + " ms");

					string text = result.Text;
					BarcodeType barcodeType = ConvertBarcodeFormatToBarcodeType(result.BarcodeFormat);
					string rawDataText = text;
					List<String> encodings = new List<string>();
					// Data Matrix raw bytes are parsed again to collect the encodings used and the
					// underlying data text. When that text starts with a particular marker
					// character, leading '\x1D' characters are trimmed and the type becomes
					// GS1_128.
					if (result.BarcodeFormat == Com.Alnotor.Zxing.BarcodeFormat.DataMatrix)
					{
						barcodeType = BarcodeType.DATA_MATRIX;
						var dmResult = global::ZXing.Datamatrix.Internal.DecodedBitStreamParser.decode(result.GetRawBytes(), out encodings);
						rawDataText = dmResult.Text;
						if (dmResult.Text[0] == (char)0xE8)
						{
							text = text.TrimStart('\x1D');
							barcodeType = BarcodeType.GS1_128;
						}
					}
					else if(result.BarcodeFormat == Com.Alnotor.Zxing.BarcodeFormat.Code128)
					{
						barcodeType = BarcodeType.CODE_128;
						var rawBytes = result.GetRawBytes();
						// Decodes again from the luminance source that succeeded, with the GS1
						// hint set. If the text starts with "]C1", those three characters are
						// removed and the type becomes GS1_128.
						Com.Alnotor.Zxing.BinaryBitmap binaryMap = new Com.Alnotor.Zxing.BinaryBitmap(this.CreateBinarizer(yuvLum));
						var code128 = new Com.Alnotor.Zxing.Oned.Code128Reader();
						var hints = new Dictionary<Com.Alnotor.Zxing.DecodeHintType, object>
						{
							{Com.Alnotor.Zxing.DecodeHintType.AssumeGs1, true}
						};						
						var resultGs1 = code128.Decode(binaryMap, hints);
						if (resultGs1 != null)
						{
							if (resultGs1.Text.StartsWith("]C1"))
							{
								text = resultGs1.Text.Remove(0, 3);
								barcodeType = BarcodeType.GS1_128;
							}
						}
					}

					return new DecodeResult { Text = text, Source = rawDataText, BarcodeType = barcodeType, Encodings = encodings };
				}
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("ZXing.Decode", ex);
			}

			return null;
		}
		/// <summary>
		/// Formats with no match here, such as ITF or RSS expanded, map to (BarcodeType)(-1).
		/// </summary>
		static BarcodeType ConvertBarcodeFormatToBarcodeType(Com.Alnotor.Zxing.BarcodeFormat f)
		{
			if (f == Com.Alnotor.Zxing.BarcodeFormat.Aztec)
				return BarcodeType.AZTEC;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Codabar)
				return BarcodeType.CODABAR;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Code128)
				return BarcodeType.CODE_128;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Code39)
				return BarcodeType.CODE_39;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Code93)
				return BarcodeType.CODE_93;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.DataMatrix)
				return BarcodeType.DATA_MATRIX;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Ean13)
				return BarcodeType.EAN_13;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Ean8)
				return BarcodeType.EAN_8;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Maxicode)
				return BarcodeType.MAXICODE;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Pdf417)
				return BarcodeType.PDF_417;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.QrCode)
				return BarcodeType.QR_CODE;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.Rss14)
				return BarcodeType.RSS;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.UpcA)
				return BarcodeType.UPC_A;

			if (f == Com.Alnotor.Zxing.BarcodeFormat.UpcE)
				return BarcodeType.UPC_E;

			return (BarcodeType)(-1);
		}
	}
}
