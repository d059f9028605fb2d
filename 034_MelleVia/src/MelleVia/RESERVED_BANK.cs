/*
 * Models the Reserved memory bank as a 32-bit access password, a 32-bit kill password and any
 * bytes after them. Decode reads the two passwords from a BitStream over the bank data and keeps
 * the remaining bytes. Encode writes them back in the same order, each password high byte first.
 * Errors are reported either by exception or by an instance whose ToString returns the error text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;

namespace MelleVia
{
	public partial class RfidTag
	{
		[Guid ("675CB7D9-1A4B-461C-8CE1-7400804A1FC7")]
		[ClassInterface (ClassInterfaceType.None)]
		[ComVisible (true)]
		public class RESERVED_BANK : MarshalByRefObject, IRESERVED_BANK, IBank
		{
			#region Fields

			private string errorString;
			private RfidBankData originalData;
			private string binaryString;

			#endregion

			#region Constructors

			public RESERVED_BANK (uint accessPassword, uint killPassword, params byte[] extendedBytes)
			{
				// The uint values are stored bit for bit in int properties. 0xFFFFFFFF becomes -1,
				// and Encode writes the same four bytes back.
				AccessPassword = (int)accessPassword;
				KillPassword = (int)killPassword;
				ExtededBytes = extendedBytes;
			}

			/// <summary>
			/// Leaves both passwords at zero and ExtededBytes null.
			/// </summary>
			public RESERVED_BANK (string errorString)
			{
				this.errorString = errorString;
			}

			public RESERVED_BANK ()
			{}
			
			#endregion

			public RfidBankData OriginalData
			{ get { return originalData; } }

			/// <summary>
			/// Пароль доступа.
			/// </summary>
			public int AccessPassword { get; set; }

			/// <summary>
			/// Пароль физического уничтожения метки.
			/// </summary>
			public int KillPassword { get; set; }

			public byte[] ExtededBytes { get; set; }

			/// <summary>
			/// Computed once from Encode and cached, with the exception message in brackets on
			/// failure. Later property changes do not refresh it.
			/// </summary>
			public string BinaryString
			{
				get
				{
					if (binaryString == null) {
						try {
							binaryString = HexString.GetBinaryString (this.Encode ());
						} catch (Exception exc) {
							binaryString = "[" + exc.Message + "]";
						}
					}
					return binaryString;
				}
			}

			/// <summary>
			/// Returns zero until BinaryString has been read, since it hashes only the cached
			/// string.
			/// </summary>
			public override int GetHashCode ()
			{
				if (string.IsNullOrEmpty (binaryString)) {
					return 0;
				}
				return binaryString.GetHashCode ();
			}

			public override string ToString ()
			{
				if (errorString != null) {
					return errorString;
				}
				if (ExtededBytes != null) {
					return string.Format ("{{ap={0}, kp={1}, bytes={2}}}", AccessPassword, KillPassword, HexString.GetString (ExtededBytes));
				} else {
					return string.Format ("{{ap={0}, kp={1}}}", AccessPassword, KillPassword);
				}
			}

			/// <summary>
			/// Декодировать строку <see cref="BinaryString"/> в банк памяти Reserved.
			/// </summary>
			public static RESERVED_BANK Decode (string bankBinaryString)
			{
				return Decode (bankBinaryString, false);
			}

			/// <summary>
			/// Декодировать строку <see cref="BinaryString"/> в банк памяти Reserved.
			/// </summary>
			public static RESERVED_BANK Decode (string bankBinaryString, bool throwException)
			{
				if (bankBinaryString == null) {
					// nothing to decode
					if (throwException) {
						throw new ArgumentNullException ("bankBinaryString");
					} else {
						return new RESERVED_BANK ("[RESERVED bank BinaryString is null]");
					}
				}

				// Input with fewer than 8 hex characters throws even when throwException is false.
				if (bankBinaryString.Length < 8) { // Итого размер 4 слова
					throw new ArgumentOutOfRangeException ("bankBinaryString", bankBinaryString.Length, SR.Invalid_RESERVED_string);
				}

				return Decode (new RfidBankData (RfidBankId.Reserved, bankBinaryString), throwException);
			}

			public static RESERVED_BANK Decode (RfidBankData data, bool throwException)
			{
				if (data == null) {
					// nothing to decode
					if (throwException) {
						throw new ArgumentNullException ("data");
					} else {
						return new RESERVED_BANK ("[RESERVED bank bytes are null]");
					}
				}

				// Data holds the bank's bytes as a BitStream keeps them (RfidBankData rotates them).
				var bits = new BitStream (data.Data);
				// Bits 0..31 hold the access password and bits 32..63 the kill password.
				uint accessPasssword = (uint)bits [0, 32];
				uint killPasssword = (uint)bits [32, 32];

				// Everything after byte 8 is kept as the extra bytes, so an 8-byte bank gives an
				// empty array.
				var rest = new byte[data.Data.Length - 8];
				Array.Copy (data.Data, 8, rest, 0, rest.Length);

				return new RESERVED_BANK (accessPasssword, killPasssword, rest) { originalData = data };
			}

			public byte[] Encode ()
			{
				// BitConverter's bytes are reversed so each password is written most significant
				// byte first on a little-endian host. The array named killPassword holds
				// AccessPassword and fills bytes 0..3. The array named accessPassword holds
				// KillPassword and fills bytes 4..7, matching Decode's order.
				byte[] killPassword = BitConverter.GetBytes (AccessPassword);
				Array.Reverse (killPassword);
				byte[] accessPassword = BitConverter.GetBytes (KillPassword);
				Array.Reverse (accessPassword);
				var result = new byte[8 + (ExtededBytes == null ? 0 : ExtededBytes.Length)];
				killPassword.CopyTo (result, 0);
				accessPassword.CopyTo (result, killPassword.Length);
				if (ExtededBytes != null) {
					ExtededBytes.CopyTo (result, killPassword.Length + accessPassword.Length);
				}
				return result;
			}
		}
	}
}
