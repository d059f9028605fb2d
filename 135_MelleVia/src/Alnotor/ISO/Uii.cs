/*
 * Models a tag's unique item identifier (UII) and turns raw memory-bank data into one. The Decode
 * overloads pass hex text to bytes, then to a bit stream, and the stream overload decodes a
 * MemoryBank. It hands ISO 28560 data to LibraryUii and turns failures into an invalid error UII
 * unless the caller asks for exceptions. Equality and hashing use the Value text without regard to
 * case. LibraryUii writes its fields into memory-bank data elements keyed by the registered ISO
 * 28560 relative OIDs, and reads them back the same way.
 */
using System;
using System.Text;
using MelleVia;

namespace Alnotor.ISO
{
	public abstract class Uii : ObjectIdentity
	{
		/// <summary>
		/// Creates invalid UII with provided error message
		/// </summary>
		public static Uii FromError(string error)
		{
			return new ErrorneousUii(error);
		}

		protected Uii(Afi afi)
		{
			AFI = afi;
		}

		public override string GetTypeName()
		{
			return "UII";
		}

		[RfidField(RfidBankId.EPC, 24, 8)]
		public Afi AFI { get; internal set; }

		public abstract string Value { get; }


		
		/// <summary>
		/// Decode UII from the bytes.
		/// Note: it throws no exception in case of any parsing errors; It returns NotValid Uii with error string  
		/// </summary>
		public static Uii Decode(byte[] bytes)
		{
			return Decode(bytes, Afi.Unknown, false);
		}

		/// <summary>
		/// Decode Library UII from the HEX
		/// Note: it throws no exception in case of any parsing errors; It returns NotValid Uii with error string  
		/// </summary>
		public static Uii Decode(string hexUII)
		{
			return Decode(hexUII, false);
		}

		/// <summary>
		/// Decode Library UII from the HEX
		/// </summary>
		public static Uii Decode(string hexUII, bool throwException)
		{
			return Decode(hexUII, Afi.Unknown, throwException);
		}

		/// <summary>
		/// Decode Library UII from the HEX
		/// </summary>
		public static Uii Decode(string hexUII, Afi afi, bool throwException)
		{
			return Decode(HexString.GetBytes(hexUII), afi, throwException);
		}

		/// <summary>
		/// Decode Library UII from the bytes
		/// </summary>
		public static Uii Decode(byte[] bytes, Afi afi, bool throwException)
		{
			return Decode(new BitStream(bytes), afi, throwException);
		}

		/// <summary>
		/// Decode Library UII from the stream
		/// </summary>
		public static Uii Decode(IBitStream stream, Afi afi, bool throwException)
		{
			try
			{
				// An invalid bank returns an error UII even when throwException is true, because
				// no exception is raised on that path.
				MemoryBank memoryBank = MemoryBank.Decode(stream);
				if (!memoryBank.IsValid)
					return FromError(memoryBank.ErrorString);

				if (memoryBank.DSFID.DataFormat == MemoryBank.BinaryCoding.DSFID.dataFormat.iso28560)
					return LibraryUii.Decode(memoryBank, afi);

				// Any other data format lands in the catch below like every other failure; when
				// exceptions are off, the caller gets an error UII with this exception's message.
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				if (throwException)
					throw;
				return FromError(ex.Message);
			}
		}

		#region Comparison & Equality
		public override bool Equals(object obj)
		{
			var another = obj as Uii;
			if (another == null)
				return base.Equals(obj);

			// Two UIIs are equal when their Value texts match ignoring case; for a non-UII
			// argument the decision falls back to the base class.
			return string.Equals(another.Value, Value, StringComparison.InvariantCultureIgnoreCase);
		}

		public override int GetHashCode()
		{
			// The hash is taken from the lower-cased Value, so "AB+1" and "ab+1" hash alike, as
			// their equality requires.
			return ReferenceEquals(Value, null) ? 0 : Value.ToLower().GetHashCode();
		}
		#endregion

		#region Inner Classes
		class ErrorneousUii : Uii
		{
			public ErrorneousUii(string error)
				: base(Afi.Unknown)
			{
				// An error "bad data" becomes the Value "[bad data]".
				this.errorString = '[' + error + ']';
				this.IsValid = false;
			}

			public override string Value
			{
				get { return errorString; }
			}

			/// <summary>
			/// An error UII encodes to an empty array, as an invalid LibraryUii does.
			/// </summary>
			public override byte[] Encode(bool alignToWords)
			{
				return new byte[0];
			}
		}
		#endregion
	}

	public class LibraryUii : Uii
	{
		/// <summary>
		/// Shorter constructors default to no ISIL, no type of usage and Afi.Library.
		/// </summary>
		public LibraryUii(string itemIdentifier)
			: this(itemIdentifier, null, null, Afi.Library)
		{
		}

		public LibraryUii(string itemIdentifier, string isil)
			: this(itemIdentifier, isil, null, Afi.Library)
		{
		}

		public LibraryUii(string itemIdentifier, string isil, Afi afi)
			: this(itemIdentifier, isil, null, afi)
		{ }

		public LibraryUii(string itemIdentifier, string isil, TypeOfUsage tou, Afi afi)
			: base(afi)
		{
			this.PrimaryItemIdentifier = itemIdentifier;
			this.ISIL = isil;
			this.TypeOfUsage = tou;
			// Validity depends only on the item identifier: a LibraryUii with an ISIL but an empty
			// identifier is invalid.
			IsValid = !string.IsNullOrEmpty(itemIdentifier);
		}

		public override string GetTypeName()
		{
			return SR.UII_LibraryItem;
		}

		#region Public properties
		public string PrimaryItemIdentifier { get; set; }
		public string ISIL { get; set; }
		public TypeOfUsage TypeOfUsage { get; set; }
		#endregion

		public override string Value
		{
			get
			{
				// Joins the ISIL, the identifier and the usage description with '+', skipping
				// empty parts; ISIL "DE-1" and identifier "123" give "DE-1+123", and without the
				// ISIL the result is "123".
				StringBuilder str = new StringBuilder();
				if (!string.IsNullOrEmpty(ISIL))
					str.Append(ISIL);
				if (!string.IsNullOrEmpty(PrimaryItemIdentifier))
				{
					if (str.Length > 0) str.Append('+');
					str.Append(PrimaryItemIdentifier);
				}
				if (TypeOfUsage != null)
				{
					if (str.Length > 0) str.Append('+');
					str.Append(TypeOfUsage.UsageDescription);
				}
				return str.ToString();
			}
		}

		public override byte[] Encode(bool alignToWords)
		{
			if (!IsValid)
				return new byte[0];

			// Writes the same non-directory, ISO 28560 format that Uii.Decode checks for, so this
			// output decodes back into a LibraryUii.
			MemoryBank memoryBank = new MemoryBank(
					new MemoryBank.BinaryCoding.DSFID() {
						AccessMethod = MemoryBank.BinaryCoding.DSFID.accessMethod.nonDirectory,
						DataFormat = MemoryBank.BinaryCoding.DSFID.dataFormat.iso28560 });

			// The identifier is always written; the ISIL and the type of usage are written only
			// when present.
			memoryBank.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier] = this.PrimaryItemIdentifier;

			if(!string.IsNullOrEmpty(ISIL))
				memoryBank.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution] = this.ISIL;

			if (this.TypeOfUsage != null)
				memoryBank.DataElements[RelativeOids.ISO28560.TypeOfUsage] = this.TypeOfUsage.FullCode.ToString("X2");

			return memoryBank.Encode(alignToWords);
		}

		internal static LibraryUii Decode(MemoryBank memoryBank, Afi afi)
		{
			string pii = memoryBank.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier];
			string isil = memoryBank.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution];

			// If pii comes back null or empty, the result is an invalid LibraryUii rather than an
			// error UII.
			LibraryUii uii = new LibraryUii(pii, isil, afi);
			string tou = memoryBank.DataElements[RelativeOids.ISO28560.TypeOfUsage];
			// A hex text such as "1A" is parsed to 26 and looked up with TypeOfUsage.Get; without
			// it, TypeOfUsage stays null.
			if (!string.IsNullOrEmpty(tou))
				uii.TypeOfUsage = ISO.TypeOfUsage.Get(byte.Parse(tou, System.Globalization.NumberStyles.HexNumber));

			return uii;
		}

	}

}
