/*
 * Abstract base for UIIs that carry an AFI, plus the static decoding entry point. Each Decode
 * overload ends in the BitStream overload, which chooses a decoder. For AFI LibraryItem it uses an
 * ISO 28560 memory bank. For an EANUCC header it uses the EANUCC decoder. Otherwise it decodes a
 * generic memory bank and dispatches on the bank's DSFID data format. When throwException is
 * false, failures mostly come back as an ErrorneousUii. Equality and hashing go through Value,
 * ignoring case.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.ISO
{
	/// <summary>
	/// Common interface for any type of UII
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public abstract class Uii : ObjectIdentity, IUii
	{
		/// <summary>
		/// Just an error
		/// </summary>
		private sealed class ErrorneousUii : Uii
		{
			public ErrorneousUii()
				: base(Afi.Unknown)
			{
				// The error text is wrapped in brackets and returned as Value.
				errorString = "[]";
				this.IsValid = false;
			}

			public ErrorneousUii(string error)
				: base(Afi.Unknown)
			{
				errorString = "[" + error + "]";
				this.IsValid = false;
			}

			public override string Value
			{
				get
				{
					return errorString;
				}
			}

			/// <summary>
			/// Encoding always gives an empty array.
			/// </summary>
			public override byte[] Encode(bool alignToWords)
			{
				return new byte[0];
			}

			public override string GetEncodedDataDescription()
			{
				return ErrorString;
			}
		}

		/// <summary>
		/// Create erroneous UII
		/// </summary>
		/// <param name="error">Error string</param>
		public new static Uii FromError(string error)
		{
			// Hides the base FromError so that the result is typed as Uii.
			return new ErrorneousUii(error);
		}

		protected Uii(Afi afi)
			: base()
		{
			AFI = afi;
		}

		/// <inheritdoc />
		public override string GetTypeName()
		{
			return "UII";
		}

		/// <inheritdoc />
		public override bool IsGs1EPC
		{
			get { return false; }
		}

		/// <summary>Application Family Identifier</summary>
		[RfidField(RfidBankId.EPC, 24, 8)]
		public Afi AFI { get; set; }

		public abstract string Value { get; }

		public static Uii Decode(byte[] bytes)
		{
			return Decode(bytes, Afi.Unknown, false);
		}

		public static Uii Decode(string hexUII)
		{
			return Decode(hexUII, false);
		}

		public static Uii Decode(string hexUII, bool throwException)
		{
			return Decode(hexUII, Afi.Unknown, throwException);
		}

		public static Uii Decode(string hexUII, Afi afi, bool throwException)
		{
			BitStream stream = new BitStream(hexUII);
			return Decode(stream, afi, throwException);
		}

		public static Uii Decode(byte[] bytes, Afi afi, bool throwException)
		{
			BitStream stream = new BitStream(bytes);
			return Decode(stream, afi, throwException);
		}

		public static Uii Decode(BitStream stream, Afi afi, bool throwException)
		{
			try
			{
				// When the caller says the AFI is LibraryItem, the EANUCC header check is skipped
				// and an ISO 28560 non-directory layout is assumed.
				if (afi == Afi.LibraryItem)
				{
					MemoryBank memory = MemoryBank.Decode(stream, DSFID.AccessMethod.NonDirectory, DSFID.DataFormat.Iso28560);
					if (!memory.IsValid)
						return FromError(memory.ErrorString);

					return LibraryUii.Decode(memory, afi);
				}

				if (EANUCC.IsEANUCC_Header(stream))
				{
					try
					{
						return EANUCC.Decode(stream, afi);
					}
					catch
					{
						// Unlike other failures, an EANUCC decode failure gives null rather than
						// an erroneous UII when throwException is false.
						if (throwException)
							throw;

						return null;
					}
				}

				// Unknown AFI
				MemoryBank bank = MemoryBank.Decode(stream);
				
				if (!bank.IsValid)
					return FromError(bank.ErrorString);

				if (bank.DSFID.DataFormat == DSFID.DataFormat.Iso28560)
					return LibraryUii.Decode(bank, afi);

				if (bank.DSFID.DataFormat == DSFID.DataFormat.Di ||
					bank.DSFID.DataFormat == DSFID.DataFormat.AnsiDiMappingTable)
					return MelleVia.ANSI.AnsiUii.Decode(bank, afi);

				// Any other data format ends up in the catch below and becomes an erroneous UII
				// carrying the exception message.
				throw new NotSupportedException();
			}
			catch(Exception ex)
			{
				if (throwException)
					throw;
				return FromError(ex.Message);
			}
		}

		public override bool Equals(object obj)
		{
			Uii uii = obj as Uii;
			// An object that is not a Uii falls back to the base equality.
			if (uii == null)
				return base.Equals(obj);

			return string.Equals(uii.Value, this.Value, StringComparison.InvariantCultureIgnoreCase);
		}

		public override int GetHashCode()
		{
			// Lowercasing gives values that differ only in letter case, which Equals treats as
			// equal, the same hash.
			if (this.Value != null)
				return this.Value.ToLower().GetHashCode();

			return 0;
		}
	}
}
