/*
 * Represents the 16-bit Protocol Control word that follows the CRC in the EPC bank. It holds a
 * 5-bit length in words, the UMI, XI and toggle flags, and an 8-bit field. That field is read as
 * GS1 attribute bits when the toggle is clear and as an ISO AFI when it is set. The bit layout is
 * written and read by EPCUII_BANK.BinaryCoding.Encode_PC and Decode_PC. The ushort overloads here
 * only move the word between a ushort and a BitStream, swapping its two bytes on the way.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
	public partial class RfidTag
	{
		public partial class EPCUII_BANK
		{
			#region PC class implementation

			[Guid ("6E162E73-505A-471a-AF55-6A00E2AC6EC5")]
			[ClassInterface (ClassInterfaceType.None)]
			[ComVisible (true)]
			public class PC_FIELD : MarshalByRefObject, IPC_FIELD
			{
				#region Static methods

				public static short CreateLengthPCBits (int wordCount)
				{
					// Places the word count in the top five bits, so 6 words gives 6 << 11 =
					// 0x3000. Counts above 31 are cut off by the short cast.
					return (short)((short)wordCount << 11);
				}

				/// <summary>
				/// Packs, from the top down, five bits of word count, then UMI, XPC and toggle,
				/// then the low byte. For example, 6 words with all flags false and 0x00 gives
				/// 0x3000, and with the toggle set it gives 0x3100.
				/// </summary>
				public static short CreatePCBits (int wordCount, bool umi, bool xpc, bool toggle, byte attributeAfiBits)
				{
					return (short)((short)((short)((short)((short)((short)((short)((short)((short)((short)wordCount << 1) | (short)(umi ? 1 : 0)) << 1)
						               | (short)(xpc ? 1 : 0)) << 1) | (short)(toggle ? 1 : 0)) << 8) | attributeAfiBits));
				}

				#endregion

				/// <summary>
				/// Length is in bits, not words. The encoder writes Length / 16, so 96 is stored as
				/// 6 and decodes back to 96. A length that is not a multiple of 16 loses its
				/// remainder.
				/// </summary>
				public int Length { get; internal set; }

				[RfidField (RfidBankId.EPC, 21, 1)]
				public bool UMI { get; internal set; }

				[RfidField (RfidBankId.EPC, 22, 1)]
				public bool XI { get; set; }

				[RfidField (RfidBankId.EPC, 23, 1)]
				public bool Toggle { get; set; }

				/// <summary>
				/// This is the inverse view of Toggle, where a clear toggle marks GS1 attribute
				/// bits. Setting this to false therefore sets Toggle.
				/// </summary>
				public bool EPCGlobalCompliant
				{
					get { return !Toggle; }
					set { Toggle = !value; }
				}

				/// <summary>
				/// AttributeBits shares bits 24..31 with AFI. The coder writes or reads only the
				/// one that Toggle selects.
				/// </summary>
				[RfidField (RfidBankId.EPC, 24, 8)]
				public MelleVia.GS1.AttributeBits AttributeBits { get; set; }

				[RfidField (RfidBankId.EPC, 24, 8)]
				public MelleVia.ISO.Afi AFI { get; set; }

				public void Encode (BitStream bits, int offset)
				{
					EPCUII_BANK.BinaryCoding.Encode_PC (this, bits, offset);
				}

				/// <param name="pc">Записано в пamяти в порядке SW2 SW1.</param>
				public static PC_FIELD Decode (ushort pc)
				{
					// Swaps the two bytes of BitConverter's output and rotates them before
					// decoding from bit 0. Encode() undoes the same steps.
					var data = BitConverter.GetBytes (pc);
					data = BitStream.RotateBytes (new byte[] {data [1], data [0]});
					return Decode (new BitStream (data), 0);
				}

				/// <returns>Записано в пamяти в порядке SW2 SW1.</returns>
				public ushort Encode ()
				{
					BitStream bits = new BitStream (16);
					Encode (bits, 0);
					byte[] data = bits.ToBytesArray ();
					data = BitStream.RotateBytes (data);
					// Reassembles the word with the second byte as the high byte, giving the order
					// named in the doc comment.
					return (ushort) ((data [1] << 8) | data [0]);
				}

				/// <summary>
				/// Получить для декодирования ISOTEST полученного от ридер Formula ID MP6
				/// </summary>
				public ushort EncodeInvByteOrder ()
				{
					var bits = Encode ();
					// Swaps the two bytes of Encode(), so 0x3000 becomes 0x0030.
					return (ushort)((bits << 8) | ((bits >> 8) & 255));
				}

				internal static PC_FIELD Decode (BitStream header, int offset)
				{
					return EPCUII_BANK.BinaryCoding.Decode_PC (header, offset);
				}

				public override bool Equals (object obj)
				{
					var that = obj as PC_FIELD;
					if (that == null) {
						return base.Equals (obj);
					}
					// UMI and XI are not compared, so two words that differ only there are equal.
					return this.Toggle == that.Toggle
					&& this.AFI == that.AFI
					&& this.Length == that.Length
					&& this.AttributeBits == that.AttributeBits;
				}
			}

			#endregion
		}
	}
}
