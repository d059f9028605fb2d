/*
 * Wraps a MemoryBank for the User memory bank. The data format is chosen from a standard
 * identifier, and decoding, encoding and description are handed to the MemoryBank. Instances built
 * from errors hold the error inside the MemoryBank instead of throwing.
 */
using System;
using MelleVia.ISO;
using DSFID = MelleVia.ISO.DSFID;
using MelleVia.ANSI;
using System.Runtime.InteropServices;

namespace MelleVia
{
	public partial class RfidTag
	{
		[ClassInterface (ClassInterfaceType.None)]
		[ComVisible (true)]
		[Guid ("1E4DBCD5-7721-41E0-A8FC-E6CF67B7B428")]
		[ProgId ("MelleVia.USER_BANK")]
		public class USER_BANK : MarshalByRefObject, IUSER_BANK, IBank
		{
			private MemoryBank memoryBank;

			public static USER_BANK FromError (string error)
			{
				var result = new USER_BANK (MemoryBank.FromError (error));
				return result;
			}

			/// <summary>
			/// Each supported standard maps to one DSFID data format, all with non-directory
			/// access. Any other standard throws ArgumentException.
			/// </summary>
			public USER_BANK (RootOid standard)
			{
				if (standard == RootOid.ALNOTOR) {
					memoryBank = new MemoryBank (new MemoryBank.BinaryCoding.DSFID () {
						DataFormat = DSFID.DataFormat.NotFormatted,
						AccessMethod = DSFID.AccessMethod.NonDirectory
					});
				} else if (standard == RootOid.ISO15961) {
					memoryBank = new MemoryBank (new MemoryBank.BinaryCoding.DSFID () {
						DataFormat = DSFID.DataFormat.Iso15961Combined,
						AccessMethod = DSFID.AccessMethod.NonDirectory
					});
				} else if (standard == RootOid.ISO28560) {
					memoryBank = new MemoryBank (new MemoryBank.BinaryCoding.DSFID () {
						DataFormat = DSFID.DataFormat.Iso28560,
						AccessMethod = DSFID.AccessMethod.NonDirectory
					});
				} else if (standard == RootOid.ANSI_MH10_8_2) {
					memoryBank = new MemoryBank (new MemoryBank.BinaryCoding.DSFID () {
						DataFormat = DSFID.DataFormat.Di,
						AccessMethod = DSFID.AccessMethod.NonDirectory
					});
				} else if (standard == RootOid.ANSI_MH10_8_2_Optimised) {
					memoryBank = new MemoryBank (new MemoryBank.BinaryCoding.DSFID () {
						DataFormat = DSFID.DataFormat.AnsiDiMappingTable,
						AccessMethod = DSFID.AccessMethod.NonDirectory
					});
				} else {
					throw new System.ArgumentException ("standard");
				}
			}

			private USER_BANK (MemoryBank memoryBank)
			{
				this.memoryBank = memoryBank;
			}

			public DataElementCollection DataElements
			{
				get { return memoryBank.DataElements; }
			}

			public string BinaryString
			{
				// A missing MemoryBank gives an empty string.
				get { return memoryBank == null ? string.Empty : memoryBank.BinaryString; }
			}

			public byte[] Encode ()
			{
				return memoryBank.Encode ();
			}

			public override int GetHashCode ()
			{
				if (memoryBank == null) {
					return 0;
				}
				return memoryBank.GetHashCode ();
			}

			/// <summary>
			/// Defaults to throwing on bad data, unlike the default Decode overloads of the other
			/// banks.
			/// </summary>
			public static USER_BANK Decode (string hexString)
			{
				return Decode (hexString, true);
			}

			public static USER_BANK Decode (string hexString, bool throwException)
			{
				var result = new USER_BANK (MemoryBank.Decode (hexString, throwException));
				return result;
			}

			public static USER_BANK Decode (byte[] bytes)
			{
				return Decode (bytes, true);
			}

			public static USER_BANK Decode (byte[] bytes, bool throwException)
			{
				var result = new USER_BANK (MemoryBank.Decode (bytes, throwException));
				return result;
			}

			/// <summary>
			/// Returns an empty string when there is no MemoryBank, and the bank's error text when
			/// it is invalid. Otherwise it returns the ANSI data-element description.
			/// </summary>
			public virtual string GetEncodedDataDescription ()
			{
				if (memoryBank == null) {
					return "";
				}
				if (!memoryBank.IsValid) {
					return memoryBank.ErrorString;
				}
				return AnsiUii.GetDataElementsDescription (memoryBank.DataElements);
			}
		}
	}
}
