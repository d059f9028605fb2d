using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MelleVia.BinaryCoding;
using MelleVia.ISO;

namespace MelleVia.ANSI
{
	public class RelativeOids
	{
		public RelativeOids()
		{ }

		/// <summary>
		/// OID'ы для поля UII расширения ANSI, определенные согласно документу ANSI/NISO Z39.83-2008_ECCnA(R2011).pdf.
		/// Речь идет о схеме nonOptimised, которая требует, чтобы внутри данных UII по DI присутствовал OID, разбитый по октетам.
		/// </summary>
		public static class AnsiMH1082
		{
			static List<RelativeOid> all;
			static ReadOnlyCollection<RelativeOid> all_readonly;

			/// <summary>
			/// Each data identifier gets two entries. The non-optimised one uses the value encoded
			/// from its text. The optimised one uses its RelativeOID. All wraps the list read-only.
			/// </summary>
			static AnsiMH1082()
			{
				all = new List<RelativeOid>();
				all_readonly = new ReadOnlyCollection<RelativeOid>(all);

				foreach (DataIdentifier di in DataIdentifier.All) {
					RelativeOid nonoptimized = new RelativeOid(RootOid.ANSI_MH10_8_2, EncodeDItoRelativeOID(di.IDString), di.IDString, di.IDString);
					RelativeOid optimized = new RelativeOid(RootOid.ANSI_MH10_8_2_Optimised, di.RelativeOID, di.IDString, di.IDString);
					all.Add(nonoptimized);
					all.Add(optimized);
				}
			}

			public static ICollection<RelativeOid> All
			{
				get { return all_readonly; }
			}

			/// <summary>
			/// An empty idString throws ArgumentNullException, the same as null. An unknown
			/// identifier returns null.
			/// </summary>
			public static RelativeOid GetOid(string idString, bool optimized)
			{
				if (String.IsNullOrEmpty(idString)) {
					throw new ArgumentNullException("idString");
				}
				DataIdentifier di = DataIdentifier.GetByIdString(idString);
				if (di == null) {
					return null;
				}
				if (optimized) {
					return RelativeOid.GetOid(RootOid.ANSI_MH10_8_2_Optimised, di.RelativeOID);
				} else {
					return RelativeOid.GetOid(RootOid.ANSI_MH10_8_2, EncodeDItoRelativeOID(di.IDString));
				}
			}
			/// <summary>
			/// Packs the leading digits as a binary number, followed by the letter as a 5-bit
			/// alphabet position. For "11S" the letter block is 'S' - 'A' + 1 = 19.
			/// </summary>
			public static int EncodeDItoRelativeOID(String di)
			{
				// <выдержка из документа Z39.83_2008>
				// 2)  The DI is converted to a string of numeric characters followed by a single upper-case alphabet character. 
				// Any leading zero characters are removed.
				// 3)  The string of numeric characters is encoded into a concatenation of 8-bit encoding blocks. 
				// The string of numeric characters is converted to a number representing a binary integer with
				// the same value; this number is encoded into a concatenation of 8-bit encoding blocks with 
				// the same value as described in ISO/IEC 8825-1:2002 Clause 8.1.x and ITUT X.690. 
				// Within each block, bit 8 is used to indicate whether there is an additional block to follow.
				// The high-order digit is encoded into the last block
				// 4)  The final alphabet character is encoded into a block consisting of one 5-bit encoding unit
				// using the high-order bit of the encoding unit to indicate whether or not there is a preceding
				// block. The 5-bit encoding unit is the binary value of the character position in the upper-case
				// alphabet. The alphabet characters encoded are as defined in Table 33.
				// </выдержка>

				var stream = new BitStream();

				int i = 0;
				for (; i < di.Length; i++) {
					if (!Char.IsDigit(di[i])) {
						break;
					}
				}
				// A DI with no leading digits writes only the 5-bit letter block.
				if (i > 0) {
					uint decimals = uint.Parse(di.Substring(0, i));
					stream.Write(decimals, Bits.GetMostSignificantBitPosition(decimals));
				}
				// Takes the first character after the digits as the letter. A DI made only of
				// digits indexes past its end and throws.
				uint alpha = di[i];
				// Main block
				stream.Write(alpha - 'A' + 1, 5);
				// Reads back every bit written so far as a single value.
				int bits = (int)stream.Read(stream.WriteOffset);
				return bits;
			}

			public static RelativeOid FixedAsset { get { return AnsiMH1082.MappingTable.FixedAsset; } }
			
			public static class MappingTable
			{
				public static RelativeOid FixedAsset { get { return RelativeOid.GetOid(RootOid.ANSI_MH10_8_2_Optimised, DataIdentifier.ID_11S.RelativeOID); } }
			}
		}
	}
}
