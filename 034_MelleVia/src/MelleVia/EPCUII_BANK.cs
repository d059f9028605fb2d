/*
 * Holds the EPC memory bank of a tag: a CRC-16, the PC word, and the object identity that starts
 * at bit 32. The identity is a GS1 Epc or an ISO Uii, chosen by the PC toggle bit.
 * BinaryCoding.Decode turns raw bank data into an instance, checks the CRC when the data starts at
 * bit 0, and keeps the original bytes for display. BinaryCoding.Encode rebuilds the bytes from the
 * identity, fills in the PC length and toggle, and computes a new CRC. On a decoding failure it
 * either throws or returns an instance holding an error-marked Epc, depending on throwException.
 */
using MelleVia.GS1;
using MelleVia.ISO;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MelleVia
{
	public partial class RfidTag
	{
		[Guid ("BF174961-B741-4b95-96EB-AC30358D4A2F")]
		[ClassInterface (ClassInterfaceType.None)]
		[ComVisible (true)]
		public partial class EPCUII_BANK :
			MarshalByRefObject, IEPCUII_BANK, IBinaryEncodable, IBank
		{
			#region Constants

			/// <summary>
			/// This is the bit offset of the identity: 16 CRC bits plus 16 PC bits.
			/// </summary>
			public static readonly int EpcUiiOffset = 32;
			public static readonly MemoryBankBitRange CRC16Range = new MemoryBankBitRange (0, 16);
			public static readonly MemoryBankBitRange EpcBankHeaderRange = new MemoryBankBitRange (0, 32);
			/// <summary>
			/// This is the bit offset of the PC toggle. Bank data that starts after it cannot tell
			/// Epc from Uii, so Decode rejects it.
			/// </summary>
			public static readonly int ToggleOffset = 23;

			#endregion

			#region Fields

			internal string errorString;
			private RfidBankData originalData;
			private string binaryString;
			private ObjectIdentity epcuii;
			internal bool isValid = true;
			/// <summary>
			/// This field is replaced by every public constructor. The PC_FIELD overload
			/// substitutes an empty one when given null.
			/// </summary>
			private PC_FIELD pc = new PC_FIELD ();

			#endregion

			#region Constructors

			private EPCUII_BANK ()
			{}

			public EPCUII_BANK (ObjectIdentity epcuii, PC_FIELD pc)
			{
				this.epcuii = epcuii;
				this.pc = pc != null ? pc : new PC_FIELD ();
			}

			public EPCUII_BANK (ObjectIdentity epcuii, ushort pc)
			{
				this.epcuii = epcuii;
				this.pc = PC_FIELD.Decode (pc);
			}

			/// <summary>
			/// Copies the identity's attribute bits or AFI into the PC and sets the toggle to match
			/// its type. Other ObjectIdentity types leave the PC as created. The length is filled
			/// in last, from the identity.
			/// </summary>
			public EPCUII_BANK (ObjectIdentity epcuii)
				: this (epcuii, null)
			{
				if (epcuii is Epc) {
					pc.AttributeBits = (epcuii as Epc).AttributeBits;
					pc.Toggle = false;
				} else if (epcuii is Uii) {
					pc.AFI = (epcuii as Uii).AFI;
					pc.Toggle = true;
				}
				VerifyPCLength (epcuii);
			}

			/// <summary>
			/// Built through the private constructor, so the identity is null and IsValid is false.
			/// </summary>
			public static EPCUII_BANK FromError (string error)
			{
				return new EPCUII_BANK () { isValid = false, errorString = error };
			}

			#endregion

			/// <summary>
			/// Sets the PC length only while it is still zero. It uses four bits per hex character
			/// of OriginalTagId (24 characters give 96), or eight bits per encoded byte otherwise.
			/// Errors are logged and leave the length at zero, which Encode fills in later.
			/// </summary>
			private void VerifyPCLength (ObjectIdentity epcuii)
			{
				try {
					if (pc.Length > 0 || pc == null) {
						return;
					}
					if (!string.IsNullOrEmpty (epcuii.OriginalTagId)) {
						pc.Length = epcuii.OriginalTagId.Length * 4;
					} else {
						byte[] encoded = epcuii.Encode ();
						pc.Length = encoded.Length * 8;
					}
				} catch (Exception exc) {
					Log.Write ("Ошибка VerifyPCLength", exc);
				}
			}

			#region Properties

			public bool IsValid
			{
				get { return isValid && errorString == null && epcuii != null; }
			}

			public string ErrorString
			{ get { return errorString; } }

			public RfidBankData OriginalData
			{ get { return originalData; } }

			/// <summary>
			/// The value is cached on first read, including the bracketed exception message when
			/// building fails. Decode presets the cache with the bank's original hex.
			/// </summary>
			public string BinaryString
			{
				get
				{
					if (binaryString != null) {
						return binaryString;
					}
					try {
						binaryString = _getBinaryStringInternal ();
						return binaryString;
					} catch (Exception exc) {
						Log.Write ("Ошибка бинарной строки EPC", exc);
						binaryString = "[" + exc.Message + "]";
					}
					return binaryString;
				}
			}

			/// <summary>
			/// Prefers a string rebuilt from a valid identity. Next come the raw hex the bank was
			/// decoded from, then the identity's OriginalTagId. Hex of Encode() is the last
			/// fallback.
			/// </summary>
			private string _getBinaryStringInternal ()
			{
				string result = null;
				if (EPCUII != null) {
					if (EPCUII.IsValid) {
						result = CalcOrigBinaryString (EPCUII.BinaryString);
					} else if (OriginalData != null) {
						result = OriginalData.OriginalHex;
					} else if (!string.IsNullOrEmpty (EPCUII.OriginalTagId)) {
						result = CalcOrigBinaryString (EPCUII.OriginalTagId);
					}
				}
				if (result == null) {
					result = HexString.GetBinaryString (Encode ());
				}
				return result;
			}

			/// <summary>
			/// Lays out the CRC (2 bytes), the PC (2 bytes) and the tag id bytes. It then computes
			/// CRC16_CCITT from byte 2 and writes it high byte first into bytes 0 and 1. A 12-byte
			/// tag id yields 16 bytes, which is 32 hex characters.
			/// </summary>
			private string CalcOrigBinaryString (string originalTagId)
			{
				if (PC == null) {
					return null;
				}
				byte[] tagIdBytes = HexString.GetBytes (originalTagId);
				byte[] data = new byte[tagIdBytes.Length + 4];
				ushort pcBits = PC.Encode ();
				data [2] = (byte)(pcBits & 255);
				data [3] = (byte)((pcBits >> 8) & 255);
				Array.Copy (tagIdBytes, 0, data, 4, tagIdBytes.Length);
				ushort crc = CRC.CRC16_CCITT (data, 2);
				data [0] = (byte)((crc >> 8) & 255);
				data [1] = (byte)(crc & 255);
				return HexString.GetString (data);
			}

			/// <summary>
			/// Unlike BinaryString, this rebuilds the string on every read and turns any exception
			/// into an empty string.
			/// </summary>
			[ComVisible (false)]
			public string BinaryStringSafe
			{
				get
				{
					try {
						return _getBinaryStringInternal ();
					} catch (Exception) {
						return "";
					}
				}
			}

			[ComVisible (false)]
			public string TagIdSafe
			{
				get
				{
					string binary = BinaryStringSafe;
					// Drops the first 8 hex characters, which are the CRC and PC words, leaving
					// the identity hex.
					if (binary != null && binary.Length > 8) {
						return binary.Substring (8);
					}
					return "";
				}
			}

			public string PCTagIdHex
			{
				get
				{
					string binary = BinaryStringSafe;
					if (string.IsNullOrEmpty (binary)) {
						return "";
					}
					// Drops only the 4 CRC characters, keeping the PC plus the identity.
					return binary.Substring (4);
				}
			}

			[Obsolete]
			public string TagId { get; internal set; }

			public ObjectIdentity EPCUII
			{ get { return epcuii; } }

			[Obsolete]
			[EditorBrowsable (EditorBrowsableState.Never)]
			public Uii UII
			{ get { return epcuii as Uii; } }

			[Obsolete]
			[EditorBrowsable (EditorBrowsableState.Never)]
			public Epc EPC
			{
				get { return epcuii as Epc; }
				set { epcuii = value; }
			}

			public bool IsEPGglobalCompliant
			{ get { return epcuii is Epc; } }

			public bool IsISO15961Compliant
			{ get { return epcuii is Uii; } }

			[RfidField (RfidBankId.EPC, 0, 16)]
			public short CRC16 { get; internal set; }

			[RfidField (RfidBankId.EPC, 15, 16)]
			public PC_FIELD PC
			{ get { return pc; } }

			#endregion

			#region Decode/Encode

			/// <summary>
			/// Prefixes the CRC and the PC as four upper-case hex digits each. The string then
			/// starts at bank bit 0, so the CRC gets checked.
			/// </summary>
			public static EPCUII_BANK Decode (string epcuiiHexData, ushort crc, ushort pc)
			{
				return Decode (crc.ToString ("X4").ToUpper () + pc.ToString ("X4").ToUpper () + epcuiiHexData);
			}

			public static EPCUII_BANK Decode (string epcbankBinaryString)
			{
				return Decode (epcbankBinaryString, false);
			}

			public static EPCUII_BANK Decode (string epcbankBinaryString, bool throwException)
			{
				return BinaryCoding.Decode (epcbankBinaryString, throwException);
			}

			public byte[] Encode ()
			{
				return BinaryCoding.Encode (this);
			}

			#endregion

			/// <summary>
			/// Returns the cached hex when Decode or BinaryString has set it, so a decoded bank
			/// prints as raw bytes rather than as its identity.
			/// </summary>
			public override string ToString ()
			{
				if (binaryString != null) {
					return binaryString;
				}
				return epcuii != null ? epcuii.ToString () : (errorString ?? string.Empty);
			}

			public override bool Equals (object obj)
			{
				var that = obj as EPCUII_BANK;
				if (that == null) {
					return base.Equals (obj);
				}
				// Only the PC and the identity are compared; the CRC and the original data are
				// ignored.
				return object.Equals (pc, that.pc) && object.Equals (epcuii, that.epcuii);
			}

			#region BinaryCoding implementation

			internal class BinaryCoding
			{
				internal static EPCUII_BANK Decode (string epcbankBinaryString, bool throwException)
				{
					if (epcbankBinaryString == null) { // nothing to decode
						if (throwException) {
							throw new ArgumentNullException ("epc");
						}
						// The error is carried inside the identity, not in errorString.
						return new EPCUII_BANK (Epc.FromError ("[EPC is null]"));
					} else {
						return Decode (new RfidBankData (RfidBankId.EPC, epcbankBinaryString), throwException);
					}
				}

				/// <summary>
				/// Keeps the rejected data in originalData. When the error identity reports itself
				/// invalid, BinaryString then falls back to the raw hex.
				/// </summary>
				private static EPCUII_BANK DecodeAsError (RfidBankData data, bool throwException, string exceptionString, string errorString)
				{
					if (throwException) {
						throw new ArgumentException (exceptionString);
					}
					var result = new EPCUII_BANK (Epc.FromError (errorString));
					result.originalData = data;
					return result;
				}

				public static EPCUII_BANK Decode (RfidBankData data, bool throwException)
				{
					if (data == null) {
						return DecodeAsError (data, throwException, "data", "[data is null]");
					}

					if (data.MemoryRange.Offset > ToggleOffset) { // Not every RfidBankData allow calc UMIXI.
						return DecodeAsError (data, throwException, "data", "[data too short]");
					}

					// A rotated copy is used for the CRC check and for binaryString, while hdr
					// reads the unrotated Data.
					byte[] origData = new byte[data.Data.Length];
					Array.Copy (data.Data, origData, origData.Length);

					BitStream.RotateBytes (origData);

					var hdr = new BitStream (data.Data);

					ushort crcInData = 0;
					// The CRC is checked only when the data covers bits 0..15; otherwise CRC16
					// stays zero.
					if (data.MemoryRange.Contains (CRC16Range)) {
						crcInData  = (ushort)hdr [0, 16];
						var calcedCrc = CRC.CRC16_CCITT (origData, 2);
						if (crcInData != calcedCrc) {
							return DecodeAsError (data, throwException, "CRC16", "CRC16");
						}
					}

					// The PC sits at bank bit 16, so its stream offset shrinks as the data's start
					// moves later. Data from bit 0 reads it at 16, and data from bit 16 reads it
					// at 0.
					PC_FIELD pc = PC_FIELD.Decode (hdr, 16 - data.MemoryRange.Offset);

					// Data shorter than the bytes before the identity makes a negative length and
					// throws here, even when throwException is false.
					int uiiStart = (EpcUiiOffset - data.MemoryRange.Offset) / 8;
					// With Offset 0 the first 4 bytes are skipped, and with Offset 16 the first 2.
					// The rest is the identity.
					byte [] newData = new byte [data.Data.Length - uiiStart];
					Array.Copy (data.Data, uiiStart, newData, 0, newData.Length);
					var binary = new BitStream (newData);

					EPCUII_BANK result;

					// A clear toggle gives a GS1 Epc using the PC attribute bits. A set toggle
					// gives an ISO Uii using the AFI.
					if (pc.Toggle == false) {
						result = new EPCUII_BANK (Epc.Decode (binary, pc.AttributeBits, throwException));
					} else {
						result = new EPCUII_BANK (Uii.Decode (binary, pc.AFI, throwException));
					}

					// These assignments overwrite what the constructor derived, so the decoded PC,
					// including its stored length, is kept as read.
					result.originalData = data;
					result.binaryString = HexString.GetString (origData);
					result.CRC16 = (short)crcInData;
					result.pc = pc;
					return result;
				}

				internal static byte[] Encode (EPCUII_BANK bank)
				{
					// 1. encode polimorphic part
					byte[] result; 
					// Without an identity, 12 zero bytes are encoded.
					if (bank.epcuii != null) {
						result = bank.epcuii.Encode (true);
					} else {
						result = new byte[12];
					}

					// 2. encode PC
					BitStream offset = new BitStream (4);
					// Changes the bank's own PC: a zero length becomes the identity size in bits,
					// and the toggle is forced to match the identity type. Calling Encode
					// therefore alters PC.
					if (bank.pc.Length == 0) {
						bank.pc.Length = result.Length * 8;
					}
					bank.pc.Toggle = bank.epcuii is Uii;
					// The PC goes into bits 16..31 of the 4-byte header, leaving bits 0..15 for
					// the CRC.
					bank.pc.Encode (offset, 16);

					// 3. concatenate
					var encodedData = new byte[EpcUiiOffset / 8 + result.Length];
					offset.ToBytesArray ().CopyTo (encodedData, 0);
					result.CopyTo (encodedData, EpcUiiOffset / 8);
					// The CRC covers everything after the CRC itself, in rotated byte order. This
					// matches how Decode checks it from byte 2 of its rotated copy.
					var coded = new byte [encodedData.Length - 2];
					Array.Copy (encodedData, 2, coded, 0, coded.Length);
					BitStream.RotateBytes (coded);
					var crc = CRC.CRC16_CCITT (coded, 0);
					offset [0, 16] = crc;

					// 3.5. записываем CRC
					Array.Copy (offset.ToBytesArray(), 0, encodedData, 0 , 2);
					return encodedData;
				}

				internal static void Encode_PC (PC_FIELD pc, BitStream bits, int offset)
				{
					// Length / 16 turns bits into words. Only five bits are kept, so the count
					// goes up to 31 words.
					bits [offset, 5] = (byte)(pc.Length / 16);
					bits [offset + 5] = pc.UMI;
					bits [offset + 6] = pc.XI;
					bits [offset + 7] = pc.Toggle;
					if (pc.Toggle == false) {
						bits [offset + 8, 8] =  (byte)pc.AttributeBits;
					} else {
						bits [offset + 8, 8] =  (byte)pc.AFI;
					}
				}

				internal static PC_FIELD Decode_PC (BitStream header, int offset)
				{
					var result = new PC_FIELD ();
					// The five-bit word count times 16 gives bits, so 6 words read back as 96.
					long length = header [offset, 5] * 16L;
					result.Length = (int)length;
					result.UMI = header [offset + 5];
					result.XI = header [offset + 6];
					result.Toggle = header [offset + 7];
					// The same eight bits become AttributeBits or AFI according to the toggle. The
					// other property keeps its default.
					long attribute = header [offset + 8, 8];
					if (result.Toggle == false) {
						result.AttributeBits = (AttributeBits)(short)attribute;
					} else {
						result.AFI = (Afi)(short)attribute;
					}
					return result;
				}
			}
			#endregion
		}
	}
}
