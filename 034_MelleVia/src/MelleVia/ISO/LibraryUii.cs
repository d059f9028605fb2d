/*
 * Holds an ISO 28560 library UII made of a primary item identifier, an optional owner ISIL and an
 * optional type of usage, with the AFI kept by the Uii base class. Encode writes these parts as
 * data elements into a non-directory ISO 28560 memory bank, and the internal Decode rebuilds a
 * LibraryUii from a bank that Uii.Decode has already parsed. Value joins the parts with '+', and
 * Uii.Equals and GetHashCode compare UIIs through that string. IsValid is true only while ItemId
 * is non-empty; it is set in the constructor and set again on every Encode.
 */
using System.Text;
using System.ComponentModel;

namespace MelleVia.ISO
{
	/// <summary>Concrete UII implementation targeted for libraries, museums and archives
	/// It may be encoded/decoded from/to hex string or hex byte array.
	/// </summary>
	public class LibraryUii : Uii
	{
		#region Construction
		/// <summary>Creates a UII for a library item</summary>
		public LibraryUii(string itemIdentifier)
			: this(itemIdentifier, null, null, Afi.LibraryItem)
		{
		}

		/// <summary>Creates a UII for a library item</summary>
		public LibraryUii(string itemIdentifier, string isil)
			: this(itemIdentifier, isil, null, Afi.LibraryItem)
		{
		}

		/// <summary>Creates a UII for a library item</summary>
		public LibraryUii(string itemIdentifier, string isil, Afi afi)
			: this(itemIdentifier, isil, null, afi)
		{
		}

		/// <summary>Creates a UII for a library item</summary>
		public LibraryUii(string itemIdentifier, string isil, TypeOfUsage tou, Afi afi)
			: base(afi)
		{
			this.ItemId = itemIdentifier;
			this.ISIL = isil;
			this.TypeOfUsage = tou;
			// Validity depends only on the item identifier, because ISIL and type of usage are
			// optional parts.
			this.IsValid = !string.IsNullOrEmpty(itemIdentifier);
		}
		#endregion

		public override string GetTypeName()
		{
			return SR.UII_LibraryItem;
		}

		/// <summary>Primary Item Identifier</summary>
		[RfidField(RfidBankId.EPC)]
		public string ItemId { get; set; }

		/// <summary>Primary Item Identifier</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Obsolete]
		public string PrimaryItemIdentifier
		{
			// Alias that reads and writes ItemId, so both properties always hold the same value.
			get { return this.ItemId; }
			set { this.ItemId = value; }
		}

		/// <summary>Owner's Institution ISIL</summary>
		[RfidField(RfidBankId.EPC)]
		public string ISIL { get; set; }

		/// <summary>Type Of Usage</summary>
		[RfidField(RfidBankId.EPC)]
		public TypeOfUsage TypeOfUsage { get; set; }

		/// <summary>
		/// Only non-empty parts are joined, with '+' between them; for example, ISIL "DE-1", ItemId
		/// "123" and no type of usage give "DE-1+123".
		/// </summary>
		public override string Value
		{
			get
			{
				StringBuilder encodedValue = new StringBuilder();
				if (!string.IsNullOrEmpty(this.ISIL))
				{
					encodedValue.Append(this.ISIL);
				}

				if (!string.IsNullOrEmpty(this.ItemId))
				{
					if (encodedValue.Length > 0)
						encodedValue.Append('+');

					encodedValue.Append(this.ItemId);
				}

				if (this.TypeOfUsage != null)
				{
					if (encodedValue.Length > 0)
						encodedValue.Append('+');

					// The usage description text is used here, not the hex code that Encode
					// writes.
					encodedValue.Append(this.TypeOfUsage.UsageDescription);
				}

				return encodedValue.ToString();
			}
		}

		public override byte[] Encode(bool alignToWords)
		{
			// ItemId can change after construction, so validity is checked again here; an empty
			// identifier gives an empty array and builds no memory bank.
			this.IsValid = !string.IsNullOrEmpty(this.ItemId);
			if (!this.IsValid)
				return new byte[0];

			MemoryBank mem = new MemoryBank(new MemoryBank.BinaryCoding.DSFID() { AccessMethod = DSFID.AccessMethod.NonDirectory, DataFormat = DSFID.DataFormat.Iso28560 });

			// The primary item identifier is always written; ISIL and type of usage are written
			// only when they are present.
			mem.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier] = ItemId;
			if (!string.IsNullOrEmpty(ISIL))
				mem.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution] = ISIL;
			// FullCode is written as two hex digits; class 1 with usage 1 gives 0x11 and so "11",
			// which Decode reads back with a hex byte.Parse.
			if (TypeOfUsage != null)
				mem.DataElements[RelativeOids.ISO28560.TypeOfUsage] = TypeOfUsage.FullCode.ToString("X2");

			// The second flag is true whenever AFI is anything other than Afi.LibraryItem.
			return mem.Encode(alignToWords, AFI != Afi.LibraryItem);
		}

		internal static LibraryUii Decode(MemoryBank memoryBank, Afi afi)
		{
			var itemIdentifier = memoryBank.DataElements[RelativeOids.ISO28560.PrimaryItemIdentifier];
			var isil = memoryBank.DataElements[RelativeOids.ISO28560.ISIL_OwnerInstitution];
			// This constructor sets IsValid from itemIdentifier, so a bank without a primary
			// identifier gives an invalid UII.
			var uii = new LibraryUii(itemIdentifier, isil, afi);
			var typeOfUsage = memoryBank.DataElements[RelativeOids.ISO28560.TypeOfUsage];
			// An unknown code makes TypeOfUsage.Get return null, so TypeOfUsage stays null. A
			// non-hex string makes byte.Parse throw, and Uii.Decode catches that exception.
			if (!string.IsNullOrEmpty(typeOfUsage))
				uii.TypeOfUsage = ISO.TypeOfUsage.Get(byte.Parse(typeOfUsage, System.Globalization.NumberStyles.HexNumber));
			// The bank's error text is carried over onto the UII even when decoding succeeded.
			uii.warningString = memoryBank.ErrorString;
			return uii;
		}

		public override string ToString()
		{
			// Display text starts from the type name and is built separately from Value.
			var display = new StringBuilder(SR.UII_LibraryItem); // dont want to affect the encoded version
			if (TypeOfUsage != null)
				display.Append(", ").Append(TypeOfUsage.UsageDescription);

			if (!string.IsNullOrEmpty(ItemId))
				display.Append(", #").Append(ItemId);

			if (!string.IsNullOrEmpty(ISIL))
				display.Append(", ISIL=").Append(ISIL);
			
			return display.ToString();
		}

		public override string GetEncodedDataDescription()
		{
			return ToString();
		}
	}
}
