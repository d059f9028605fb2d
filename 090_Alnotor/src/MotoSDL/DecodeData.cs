/*
 * Splits a buffer into a code type from byte 0, payload bytes after a two-byte header, and UTF-8
 * text. When byte 0 is 153 the text joins length-prefixed segments; otherwise the whole payload is
 * decoded, with 0x1D bytes swapped for FN1SubCharacter when the type is 15.
 */
using System;
using System.Text;
namespace MotoSDL {
	public class DecodeData : EventArgs {
		#region constants, private/protected fields
		private int codeType = 0;
		static public bool writeFlag;
		public string text;
		private byte[] data;
		#endregion
		#region constructors/destructors
		public DecodeData (byte[] dataBuf, int dataLen) {
			// Buffers shorter than the two-byte header, or lengths beyond the array, are ignored,
			// leaving CodeType 0 and RawData and Text null.
			if (dataLen >= 2 && dataLen <= dataBuf.Length) {
				codeType = dataBuf[0];
				data = new byte[dataLen-2];
				Array.Copy (dataBuf,2,data,0,dataLen-2);
				if (writeFlag) {
					Console.WriteLine ("DecodeData-> Length=\t{0,2}", dataLen);
				}
				// Payload byte 0 becomes the code type and byte 1 the segment count; each segment
				// is a length byte plus that many bytes, with zeros skipped between, e.g.
				// {7,2,0,2,'a','b',1,'c'} gives type 7 and "abc".
				if (dataBuf[0] == 153 && data.Length >= 2) {
					codeType = data[0];
					UInt32 counter = data[1];
					uint offset = 2;
					StringBuilder concatBuf = new StringBuilder (dataLen);
					while (counter-- > 0) {
						while (offset < (uint)data.Length && data[offset] == 0) {
							offset++;
						}
						if (offset >= (uint)data.Length) {
							break;
						}
						uint symLength = data[offset++];
						if (symLength > (uint)data.Length - offset) {
							break;
						}
						concatBuf.Append (System.Text.Encoding.UTF8.GetString (data, (int)offset, (int)symLength));
						offset += symLength;
					}
					text = concatBuf.ToString();
				} else {
					if (codeType == 15 && FN1SubCharacter != 0) {
						// Convert FN1 => FN1Substitute
						byte[] converted = (byte[])data.Clone();
						for (int i = 0; i < converted.Length; i++) {
							if (converted[i] == 0x1D) {
								converted[i] = (byte) FN1SubCharacter;
							}
						}
						text = System.Text.Encoding.UTF8.GetString(converted, 0, converted.Length);
					} else {
						text = System.Text.Encoding.UTF8.GetString (data, 0, data.Length);
					}
				}
			} else {
				if (writeFlag) {
					Console.WriteLine ("DecodeData: IGNORED!!! Length=\t{0,2}", dataLen);
				}
			}
		}
		#endregion
		#region properties
		public int CodeType {
			get {return codeType;}
		}
		public byte[] RawData {
			get {return data;}
		}
		public string Text {
			get {return text;}
		}
		#endregion
		#region other methods
		static public byte FN1SubCharacter = 0;
		#endregion
	}
}
