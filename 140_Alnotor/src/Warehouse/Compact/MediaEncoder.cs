/*
 * Encodes raw video frames to "video/3gpp" with Android MediaCodec and appends the encoded bytes
 * to a file. The constructor opens the file, configures the encoder and picks one by name. Start
 * must be called before Encode, and Close stops and releases the codec and closes the stream.
 * WriteCodecsToLog is a separate diagnostic that lists every codec on the device.
 */
using System.Collections.Generic;
using Android.Media;
using Java.IO;

namespace Alnotor.Warehouse.Compact
{
	public class MediaEncoder
	{
		int _nWidth;
		int _nHeight;

		FileOutputStream _streamOutput;
		MediaCodec _codec;

		/// <summary>
		/// Logs each codec as Encoder or Decoder, then each supported type with its color formats
		/// and profile/level pairs. The color format line is written only when at least one format
		/// exists, with its trailing ", " cut off.
		/// </summary>
		public static void WriteCodecsToLog()
		{
			var codecList = new MediaCodecList(MediaCodecListKind.RegularCodecs);
			var infos = codecList.GetCodecInfos();
			if (infos.Length > 0)
			{
				foreach (MediaCodecInfo codecInfo in infos)
				{
					if (codecInfo.IsEncoder)
					{
						Log.Write("Encoder: " + codecInfo.Name);
					}
					else
					{
						Log.Write("Decoder: " + codecInfo.Name);
					}
					foreach (string type in codecInfo.GetSupportedTypes())
					{
						Log.Write("\t" + type);
						var caps = codecInfo.GetCapabilitiesForType(type);
						string strFormat = "\t\tColor formats: ";
						foreach (int color in caps.ColorFormats)
						{
							strFormat += color + ", ";
						}
						if (caps.ColorFormats.Count > 0)
						{
							strFormat = strFormat.Substring(0, strFormat.Length - 2);
							Log.Write(strFormat);
						}
						foreach (var profileLevel in caps.ProfileLevels)
						{
							Log.Write("\t\tProfile: " + profileLevel.Profile + ", " + profileLevel.Level);
						}
					}
				}
			}
		}

		/// <summary>
		/// The bit rate is width times height, so 352x288 gives 101376. Input frames must match the
		/// YUV420 semi-planar color format set here.
		/// </summary>
		public MediaEncoder(string strFileName, int nWidth, int nHeight, int nFrameRate, int nKeyIFrameInterval)
		{
			_streamOutput = new FileOutputStream(strFileName);
			_nWidth = nWidth;
			_nHeight = nHeight;

			MediaFormat format = MediaFormat.CreateVideoFormat("video/3gpp", nWidth, nHeight);
			format.SetString(MediaFormat.KeyMime, "video/3gpp");
			format.SetInteger(MediaFormat.KeyWidth, nWidth);
			format.SetInteger(MediaFormat.KeyHeight, nHeight);
			format.SetInteger(MediaFormat.KeyBitRate, nWidth * nHeight);
			format.SetInteger(MediaFormat.KeyFrameRate, nFrameRate);
			format.SetInteger(MediaFormat.KeyColorFormat, (int)MediaCodecCapabilities.Formatyuv420semiplanar);
			format.SetInteger(MediaFormat.KeyIFrameInterval, nKeyIFrameInterval);

			List<string> listEncoders = new List<string>();
			var listCodecs = new MediaCodecList(MediaCodecListKind.RegularCodecs);
			var aCodecs = listCodecs.GetCodecInfos();

			if (aCodecs.Length > 0)
			{
				foreach (MediaCodecInfo codecInfo in aCodecs)
				{
					if (codecInfo.IsEncoder)
					{
						listEncoders.Add(codecInfo.Name);
					}
				}
			}

			// Preference order is the named hardware encoder, then the software encoder, then
			// whatever the platform returns for the MIME type.
			string strEncoder = "OMX.qcom.video.encoder.h263";
			if (listEncoders.Contains(strEncoder))
			{
				_codec = MediaCodec.CreateByCodecName(strEncoder);
				Log.Write("MediaEncode: Encoder is " + strEncoder);
			}
			else
			{
				strEncoder = "OMX.google.h263.encoder";
				if (listEncoders.Contains(strEncoder))
				{
					_codec = MediaCodec.CreateByCodecName(strEncoder);
					Log.Write("MediaEncode: Encoder is " + strEncoder);
				}
				else
				{
					strEncoder = "video/3gpp";
					_codec = MediaCodec.CreateEncoderByType(strEncoder);
					Log.Write("MediaEncode: Encoder is " + strEncoder);
				}
			}
			_codec.Configure(format, null, null, MediaCodecConfigFlags.Encode);
		}

		/// <summary>
		/// Waits without a timeout for an input buffer and queues the whole frame with presentation
		/// time 0 and no flags. It then drains output without waiting. Encoded data can lag behind
		/// input, so the bytes for one frame may be written during a later call.
		/// </summary>
		public void Encode(byte[] bData)
		{
			int nInputBufIndex = _codec.DequeueInputBuffer(-1);
			if (nInputBufIndex < 0)
			{
				return;
			}
			var pInputBuf = _codec.GetInputBuffer(nInputBufIndex);
			pInputBuf.Put(bData);
			_codec.QueueInputBuffer(nInputBufIndex, 0, bData.Length, 0, 0);

			int nOutputBufIndex = -1;

			do
			{
				MediaCodec.BufferInfo info = new MediaCodec.BufferInfo();
				nOutputBufIndex = _codec.DequeueOutputBuffer(info, 0);
				// Any negative index, including informational codes, ends the drain for this call.
				if (nOutputBufIndex < 0)
				{
					return;
				}
				var buf = _codec.GetOutputBuffer(nOutputBufIndex);
				byte[] bDataOut = new byte[buf.Remaining()];
				buf.Get(bDataOut);

				// Writes the buffer's bytes starting at info.Offset, then flushes so the file
				// holds each chunk as soon as it is produced.
				_streamOutput.Write(bDataOut, info.Offset, bDataOut.Length - info.Offset);
				_streamOutput.Flush();

				_codec.ReleaseOutputBuffer(nOutputBufIndex, false);
			}
			while (nOutputBufIndex >= 0);
		}

		public void Start()
		{
			_codec.Start();
		}
		public void Stop()
		{
			_codec.Stop();
		}
		/// <summary>
		/// Fields are set to null after release, so a second call does nothing.
		/// </summary>
		public void Close()
		{
			if (_codec != null)
			{
				_codec.Stop();
				_codec.Release();
				_codec = null;
			}
			if (_streamOutput != null)
			{
				_streamOutput.Close();
				_streamOutput = null;
			}
		}

		/// <summary>
		/// The Y plane is copied unchanged, and the two chroma quarter-planes are interleaved. For
		/// a 4x4 frame the size is 16 and a quarter is 4, so output[16] = input[20] and output[17]
		/// = input[16].
		/// </summary>
		byte[] YV12toYUV420PackedSemiPlanar(byte[] arrInput, int nWidth, int nHeight)
		{

			/*
			 * COLOR_TI_FormatYUV420PackedSemiPlanar is NV12
We convert by putting the corresponding U and V bytes together (interleaved).
			 */
			int nFrameSize = nWidth * nHeight;
			int nQuarter = nFrameSize / 4;

			byte[] bNewData = new byte[arrInput.Length];

			// Just copy over the luma (Y) information
			System.Buffer.BlockCopy(arrInput, 0, bNewData, 0, nFrameSize);

			// Also pack the U and V values together by interleaving them
			// From YYYYYYYY VVVV UUUU
			//      YYYYYYYY to YYYYYYYY UVUV
			for (int i = 0; i < nQuarter; i++)
			{
				bNewData[nFrameSize + i * 2] = arrInput[nFrameSize + i + nQuarter];  //U
				bNewData[nFrameSize + i * 2 + 1] = arrInput[nFrameSize + i];         //V
			}

			return bNewData;
		}
		/// <summary>
		/// Copies Y unchanged and swaps the two chroma quarter-planes. The block at nFrameSize
		/// moves to nFrameSize + nQuarter, and the block there moves to nFrameSize.
		/// </summary>
		byte[] YV12toYUV420Planar(byte[] arrInput, int nWidth, int nHeight)
		{
			int nFrameSize = nWidth * nHeight;
			int nQuarter = nFrameSize / 4;

			byte[] bNewData = new byte[arrInput.Length];

			// Just copy over the luma (Y) information
			System.Buffer.BlockCopy(arrInput, 0, bNewData, 0, nFrameSize);
			System.Buffer.BlockCopy(arrInput, nFrameSize, bNewData, nFrameSize + nQuarter, nQuarter);
			System.Buffer.BlockCopy(arrInput, nFrameSize + nQuarter, bNewData, nFrameSize, nQuarter);

			return bNewData;
		}
	}
}
