/*
 * Models the TID memory bank: a header byte, a 12-bit MDID and a 12-bit TMN, optionally followed
 * by an extended TID with a serial number and capability flags. Decode parses these from raw bank
 * data and looks up a chip model by the two ids. That model can then supply a custom serial number
 * and the MCS serial. Encode replays the original bytes, cut to the model's TID size, or builds a
 * 4-byte header when no bytes were kept.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace MelleVia
{
	public partial class RfidTag
	{
		[Guid ("960E6A2F-0B05-4FB5-8307-27D92B4C6D00")]
		[ClassInterface (ClassInterfaceType.None)]
		[ComVisible (true)]
		public class TID_BANK : MarshalByRefObject, ITID_BANK, IBinaryEncodable, IBank
		{

			/// <summary>
			/// Both ids must fit in 12 bits (0..0xFFF); larger values throw. The instance is marked
			/// compliant and has no chip model until DetermineModel is called.
			/// </summary>
			public TID_BANK (ushort mdid, ushort tmn, string serialNumber)
			{
				if (mdid > 0xFFF)
					throw new ArgumentOutOfRangeException ("mdid", mdid, string.Format (SR.MDID_too_big, mdid));
				if (tmn > 0xFFF)
					throw new ArgumentOutOfRangeException ("tmn", tmn, string.Format (SR.TMN_too_big, tmn));
				this.MDID = (short)mdid;
				this.TMN = (short)tmn;
				this._serialNumber = serialNumber;
				this._isEPGglobalCompliant = true;
				this.ChipModel = null;
			}

			readonly string _errorString;

			/// <summary>
			/// Error instances have zero ids and no data, and ToString returns the error.
			/// </summary>
			public TID_BANK (string errorString)
			{
				this._errorString = errorString;
			}

			private TID_BANK ()
			{
				this.ChipModel = null;
			}

			private RfidBankData _originalData;

			public RfidBankData OriginalData
			{ get { return _originalData; } }

			private bool _isEPGglobalCompliant;

			public bool IsEPGglobalCompliant
			{ get { return _isEPGglobalCompliant; } }

			[Obsolete]
			public bool ConformToGS1
			{ get { return _isEPGglobalCompliant; } }

			public short MDID { get; set; }

			public short TMN { get; set; }

			public RfidChipModel ChipModel { get; private set; }

			string _serialNumber;

			/// <summary>
			/// A serial set directly or supplied by the chip model takes precedence over the one
			/// read from the XTID.
			/// </summary>
			public string SerialNumber
			{
				get { return _serialNumber ?? _xtid.SerialNumber; }
				internal set { _serialNumber = value; }
			}


			[RfidField (RfidBankId.TID, -1, -1)]
			public bool IsMcsSerializable
			{
				// True only when the chip model supports MCS serialisation and the kept data
				// includes bit 0.
				get
				{
					if (this.ChipModel != null
					    && this.ChipModel.SupportsMcsSerialization
					    && this.OriginalData != null)
						return OriginalData.MemoryRange.Contains (0);
					return false;
				}
			}

			public ulong McsSerial
			{
				get
				{
					if (!IsMcsSerializable) {
						throw new NotSupportedException ();
					}
					// Throws NotSupportedException unless IsMcsSerializable is true. The serial
					// comes from the chip model applied to the original hex.
					return ChipModel.GetSgtinSerial (OriginalData.OriginalHex);
				}
			}

			public string McsSerialValue
			{
				get
				{
					return McsSerial.ToString ();
				}
			}


			readonly XTID_FIELD _xtid = new XTID_FIELD ();

			public XTID_FIELD XTID
			{ get { return _xtid; } }

			public string BinaryString
			{
				get
				{
					this._initBinaryString ();
					return _binaryString;
				}
			}

			string _binaryString;

			/// <summary>
			/// Computed once from Encode; a failure caches the bracketed exception message.
			/// </summary>
			private void _initBinaryString ()
			{
				if (_binaryString != null) {
					return;
				}
				try {
					_binaryString = HexString.GetBinaryString (Encode ());
				} catch (Exception exc) {
					_binaryString = "[" + exc.Message + "]";
				}
			}

			/// <summary>
			/// MDID and TMN are shown in hex and the serial as is. MDID 1, TMN 2 and serial 7 give
			/// urn:epc:stid:x1.x2.x7.
			/// </summary>
			public string Uri
			{ get { return string.Format ("urn:epc:stid:x{0:X}.x{1:X}.x{2}", MDID, TMN, SerialNumber); } }

			public override string ToString ()
			{
				if (_errorString != null) {
					return _errorString;
				}
				// Non-compliant banks show only their raw string. Otherwise the text is the chip
				// name, or the two ids as three hex digits each, plus the serial when known.
				if (_isEPGglobalCompliant == false) {
					return string.Format ("[NON-GS1, {0}]", BinaryString);
				}

				var result = new StringBuilder ("[");
				if (ChipModel != null) {
					result.Append (ChipModel.DisplayName);
				} else {
					result.AppendFormat (null, "MDID={0:X3}, TMN={1:X3}", MDID, TMN);
				}
				if (SerialNumber != null) {
					result.Append (", Serial=").Append (SerialNumber);
				}
				result.Append (']');
				return result.ToString ();
			}

			/// <summary>
			/// Декодировать строку <see cref="BinaryString"/> в банк памяти TID.
			/// </summary>
			public static TID_BANK Decode (string tidbankBinaryString)
			{
				return Decode (tidbankBinaryString, false);
			}

			/// <summary>
			/// Декодировать строку <see cref="BinaryString"/> в банк памяти TID.
			/// </summary>
			public static TID_BANK Decode (string tidbankBinaryString, bool throwException)
			{
				if (tidbankBinaryString == null) { // nothing to decode
					if (throwException) {
						throw new ArgumentNullException ("tidbankBinaryString");
					} else {
						return new TID_BANK ('[' + SR.Null_TID_string + ']');
					}
				}

				// Input with fewer than 4 hex characters throws regardless of throwException.
				if (tidbankBinaryString.Length < 4) { // Итого размер 2 слова
					throw new ArgumentOutOfRangeException ("tidbankBinaryString", tidbankBinaryString.Length, SR.Invalid_TID_string);
				}
				return Decode (new RfidBankData (RfidBankId.TID, tidbankBinaryString), throwException);
			}

			/// <summary>
			/// Needs at least 8 hex characters to read both ids. It returns the size the chip model
			/// table gives for those ids.
			/// </summary>
			public static int GetTIDLengthInBit (string tidbankBinaryString)
			{
				if (tidbankBinaryString.Length < 8) {
					throw new ArgumentException ("data too short");
				}
				var data = new RfidBankData (RfidBankId.TID, tidbankBinaryString);
				var range = new BitStream (data.Data);
				var mdid = (short)range [8, 12];
				var tmn = (short)range [20, 12];
				return RfidChipModels.Get ((ushort)mdid, (ushort)tmn).TidBankSize;
			}

			public static TID_BANK Decode (RfidBankData data, bool throwException)
			{
				// The header byte is at bit 0, so data that does not include bit 0 cannot be
				// parsed.
				if (data.MemoryRange.Contains (0) == false) { // nothing or too little to decode
					if (throwException) {
						throw new ArgumentException ("data too short");
					} else {
						return new TID_BANK ("data too short");
					}
				}

				var result = new TID_BANK ();
				result._originalData = data;
				BitStream bits = new BitStream (data.Data);
				var origDataHex = data.OriginalHex;

				// Parse MDSP and TMSP
				if (224 != bits [0, 8] && 226 == bits [0, 8]) { // see GS1 UHF Class 1 Gen 2 Air Interface Protocol Standard, Release 1.1.0, Chapter 6.3.4.5

					result._isEPGglobalCompliant = true;

					// Each id is read only when the data covers its bits.
					if (data.MemoryRange.Contains (new MemoryBankBitRange (8, 11))) {
						result.MDID = (short)bits [8, 12];
					}
					if (data.MemoryRange.Contains (new MemoryBankBitRange (20, 11))) {
						result.TMN = (short)bits [20, 12];
					}

					result.DetermineModel ();

					// Determine XTID
					if (bits [8]) {
						try {
							result._xtid.ExtendedHeaderPresent = bits [32];
							result._xtid.ReservedForFutureUse = (byte)bits [33, 8];
							bool umiBlockPerma = bits [42];
							bool blockWriteErase = bits [43];
							bool optionalCmd = bits [44];

							// Determine serial number: bits 48 through 48+((BitsXTIDHeader[45:47]–1)×16)–1
							int serialNumberSize = 48 + ((int)(byte)bits [45, 3] - 1) * 16;
							int offset = 48;
							if (serialNumberSize > 0) { // Если 0, то не читается вообще. 
								result._xtid.SerialNumber = bits [offset, serialNumberSize].ToString ("X");

								offset += serialNumberSize;
							}

							// The Optional Command Support Segment.
							if (optionalCmd) {
								// The first five bits of the segment are multiplied by 16, so a
								// value of 31 gives 496.
								result._xtid.OptionalCommand_MaxEPCSizeSupported = ((int)bits [offset, 5]) * 16; 
								result._xtid.OptionalCommand_RecomSupport = bits [offset + 5];
								result._xtid.OptionalCommand_AccessSupported = bits [offset + 6];
								result._xtid.OptionalCommand_SeparateLockbitsSupported = bits [offset + 7];
								result._xtid.OptionalCommand_AutoUMISupport = bits [offset + 8];
								offset += 16;
							}

							// The Block Write and Block Erase Segment.
							if (blockWriteErase) {
								offset += 64;
							}

							// The User Memory and Block Permalocking Segment.
							if (umiBlockPerma) {
								offset += 32;
							}

						} catch(Exception exc)
						{
							Log.Write (string.Format("TSD XTID, " + SR.Invalid_TID_string, origDataHex), exc);
						}
					}

					// Декодим и проверяем кастомный индентификатор
					try{
						// A custom serial needs a known chip model and at least 8 bytes of data.
						// When the model returns one, it overrides the XTID serial.
						if(result.ChipModel != null && origDataHex.Length >= 16)
						{
							var customSerial = result.ChipModel.GetSerialNumber( bits );
							if(customSerial != null)
								result._serialNumber = customSerial;
						}
					}catch(Exception exc)
					{
						Log.Write(string.Format("CUSTOM STID, " + SR.Invalid_TID_string, origDataHex), exc);
					}
				}

				// Fills the BinaryString cache before returning.
				result._initBinaryString ();
				return result;
			}

			public void DetermineModel ()
			{
				this.ChipModel = RfidChipModels.Get ((ushort)MDID, (ushort)TMN);
			}

			/// <summary>
			/// Rotates the encoded bytes back before converting them to hex.
			/// </summary>
			public string EncodeToString ()
			{
				return HexString.GetString (BitStream.RotateBytes (Encode ()));
			}

			public byte[] Encode ()
			{
				if (_originalData != null) {
					string hexDataForEncoding = _originalData.OriginalHex;
					// TidBankSize counts bits and each hex character holds four, so a 96-bit bank
					// keeps the first 24 characters.
					if (ChipModel != null && ChipModel.TidBankSize > 0) {
						// Обрезание TID банка
						int wordsLimit = ChipModel.TidBankSize / 4;
						if (hexDataForEncoding.Length > wordsLimit) {
							hexDataForEncoding = hexDataForEncoding.Substring (0, wordsLimit);
						}
					}
					return BitStream.RotateBytes (HexString.GetBytes (hexDataForEncoding));
				} else {
					// Without original data, a non-compliant bank encodes as four zero bytes.
					// Otherwise it encodes the 0xE2 header with MDID at bits 8..19 and TMN at bits
					// 20..31.
					if (_isEPGglobalCompliant == false) {
						return new byte[4];
					} else {
						return new BitStream (new byte[] { 226, 0, 0, 0 }) {
							[8, 12] = MDID,
							[20, 12] = TMN
						}.ToBytesArray ();
					}
				}
			}

			public override bool Equals (object obj)
			{
				// An empty bank equals null, which RfidTag.Equals relies on when only one tag has
				// a TID.
				if (obj == null && MDID == 0 && TMN == 0 && string.IsNullOrEmpty (SerialNumber)) {
					return true;
				}

				var that = obj as TID_BANK;
				if (that == null) {
					return base.Equals (obj);
				}

				// Serial numbers are compared case-insensitively.
				return this.MDID == that.MDID
				       && this.TMN == that.TMN
				       && string.Equals (this.SerialNumber, that.SerialNumber, StringComparison.InvariantCultureIgnoreCase);
			}

			public override int GetHashCode ()
			{
				return this.MDID.GetHashCode ()
				       ^ this.TMN.GetHashCode ()
				       ^ (this.SerialNumber == null ? 0 : this.SerialNumber.GetHashCode ());
			}

			#region XTID_FIELD implementation

			/// <summary>
			/// Holds the extended TID values. TID_BANK.Decode fills it only when the XTID flag bit
			/// is set; otherwise it stays empty but still attached to the bank.
			/// </summary>
			[Guid ("83D1E556-B1C1-4251-A18E-A5E5CAE6F76A")]
			[ClassInterface (ClassInterfaceType.None)]
			[ProgId ("MelleVia.XTID_FIELD")]
			[ComVisible (true)]
			public class XTID_FIELD : MarshalByRefObject, IXTID_FIELD
			{
				/// <summary>
				/// Flag: extended XTID header.
				/// </summary>
				public bool ExtendedHeaderPresent { get; set; }

				/// <summary>
				/// ReservedForFutureUse.
				/// </summary>
				public byte ReservedForFutureUse { get; set; }


				#region Extended Header

				/// <summary>
				/// Флаг. Блок памяти пользователя блокируемый.
				/// </summary>
				public bool UserMemoryAndBlockPermalockSegmentPresent { get; set; }

				/// <summary>
				/// Флаг. Поддержка Block Write and Block Erase.
				/// </summary>
				public bool BlockWriteAndBlockEraseSegmentPresent { get; set; }

				/// <summary>
				/// Размер EPC, подтверждаемый на 16-битовых операциях. Используется, когда
				/// вы читаете банк памяти TID прямо перед выполняемой операцией...
				/// https://ru.wikipedia.org/wiki/EPCglobal_C1G2
				/// </summary>
				public int OptionalCommand_MaxEPCSizeSupported { get; set; }

				/// <summary>
				/// Поддержка чтения одного блока.
				/// </summary>
				public bool OptionalCommand_RecomSupport { get; set; }

				/// <summary>
				/// Изменяемые пароли в банке памяти Reserved.
				/// https://ru.wikipedia.org/wiki/EPCglobal_C1G2
				/// </summary>
				public bool OptionalCommand_AccessSupported { get; set; }

				/// <summary>
				/// Переключение EPC / User banks 
				/// </summary>
				public bool OptionalCommand_SeparateLockbitsSupported { get; set; }

				/// <summary>
				/// https://ru.wikipedia.org/wiki/EPCglobal_C1G2
				/// </summary>
				public bool OptionalCommand_AutoUMISupport { get; set; }

				/// <summary>
				/// Первый и более значимых 16 бит серийника.
				/// </summary>
				public string SerialNumber { get; set; }

				#endregion
			}

			#endregion
		}
	}
}
