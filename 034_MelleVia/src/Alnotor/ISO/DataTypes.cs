/*
 * Defines two registries of ISO 28560 library codes. TypeOfUsage objects are created once as
 * static fields, and each constructor registers itself in a shared dictionary under a one-byte
 * code built from its class and usage numbers. An entry marked as its class's default also
 * registers copies for every higher usage number up to 15, so Get can turn a byte read from a tag
 * back into an object. RelativeOids.ISO28560 builds RelativeOid descriptors for some of the data
 * elements, and pairs several with delegates that convert MemoryBank.BinaryCoding integer or ISIL
 * data to strings and back.
 */
using System;
using System.Collections.Generic;
using MelleVia;

namespace Alnotor.ISO
{
	/// <summary>
	/// Класс, представляющий тип применения объекта
	/// </summary>
	public class TypeOfUsage
	{
		/// <summary>
		/// Keyed by FullCode. It must stay declared above the instance fields: static fields
		/// initialise in textual order, and every constructor writes into this dictionary.
		/// </summary>
		private static Dictionary<byte, TypeOfUsage> typesOfUsage = new Dictionary<byte, TypeOfUsage>();

		public static readonly TypeOfUsage AcquisitionItem_Unspecified = new TypeOfUsage(0, "Acquisition item", 0, "Acquisition item, unspecified");
		public static readonly TypeOfUsage AcquisitionItem_AutomatedProcess = new TypeOfUsage(0, "Acquisition item", 1, "Acquisition item, automated process");
		public static readonly TypeOfUsage AcquisitionItem_ManualProcess = new TypeOfUsage(0, "Acquisition item", 2, "Acquisition item, manual process");
		/// <summary>
		/// Marked as default, so usage codes 4 to 15 of class 0 are also registered with this
		/// description.
		/// </summary>
		public static readonly TypeOfUsage AcquisitionItem_FutureUse = new TypeOfUsage(0, "Acquisition item", 3, "Acquisition item, for future use within the class", true);

		public static readonly TypeOfUsage ItemForCirculation_Unspecified = new TypeOfUsage(1, "Item for circulation", 0, "Circulating item, unspecified");
		public static readonly TypeOfUsage ItemForCirculation_ForAutomaticSorting = new TypeOfUsage(1, "Item for circulation", 1, "Circulating item, for automatic sorting");
		public static readonly TypeOfUsage ItemForCirculation_NotForAutomaticSorting = new TypeOfUsage(1, "Item for circulation", 2, "Circulating item, not for automatic sorting");
		public static readonly TypeOfUsage ItemForCirculation_FutureUse = new TypeOfUsage(1, "Item for circulation", 3, "Circulating item, for future use within the class", true);

		public static readonly TypeOfUsage ItemNotForCirculation_Unspecified = new TypeOfUsage(2, "Item not for circulation", 0, "Non-circulating item, unspecified");
		public static readonly TypeOfUsage ItemNotForCirculation_FutureUse = new TypeOfUsage(2, "Item not for circulation", 1, "Non-circulating item, for future use within the class", true);

		public static readonly TypeOfUsage ForLocalUse_Unspecified = new TypeOfUsage(3, "For local use", 0, "For local use, unspecified sub-class");
		public static readonly TypeOfUsage ForLocalUse_FutureUse = new TypeOfUsage(3, "For local use", 1, "For local use, for future use within the class", true);
		/// <summary>
		/// Class 4 repeats class 3's names and descriptions, so the two are told apart only by
		/// ClassCode.
		/// </summary>
		public static readonly TypeOfUsage ForLocalUse2_Unspecified = new TypeOfUsage(4, "For local use", 0, "For local use, unspecified sub-class");
		public static readonly TypeOfUsage ForLocalUse2_FutureUse = new TypeOfUsage(4, "For local use", 1, "For local use, for future use within the class", true);

		public static readonly TypeOfUsage ForFutureUse_Unspecified = new TypeOfUsage(5, "For future use", 0, "For future use, unspecified");
		public static readonly TypeOfUsage ForFutureUse_FutureUse = new TypeOfUsage(5, "For future use", 1, "For future use within the class", true);

		/// <summary>
		/// Default from usage code 0, so all sixteen codes of class 6 resolve to entries with this
		/// description.
		/// </summary>
		public static readonly TypeOfUsage NoInformation = new TypeOfUsage(6, "No information about usage", 0, "No information", true);

		public static readonly TypeOfUsage DiscardedItem_Unspecified = new TypeOfUsage(7, "Discarded item", 0, "Discarded item, unspecified");
		public static readonly TypeOfUsage DiscardedItem_ForSale = new TypeOfUsage(7, "Discarded item", 1, "Discarded item, for sale");
		public static readonly TypeOfUsage DiscardedItem_Sold = new TypeOfUsage(7, "Discarded item", 2, "Discarded item, sold");
		public static readonly TypeOfUsage DiscardedItem_ForDisposal = new TypeOfUsage(7, "Discarded item", 3, "Discarded item, for disposal");
		public static readonly TypeOfUsage DiscardedItem_FutureUse = new TypeOfUsage(7, "Discarded item", 4, "Discarded item, for future use within the class", true);

		public static readonly TypeOfUsage PatronCard_Unspecified = new TypeOfUsage(8, "Patron card", 0, "Patron card, unspecified");
		public static readonly TypeOfUsage PatronCard_Adult = new TypeOfUsage(8, "Patron card", 1, "Patron card, adult borrower");
		public static readonly TypeOfUsage PatronCard_Young = new TypeOfUsage(8, "Patron card", 2, "Patron card, young adult borrower");
		public static readonly TypeOfUsage PatronCard_Child = new TypeOfUsage(8, "Patron card", 3, "Patron card, standard child borrower");
		public static readonly TypeOfUsage PatronCard_FutureUse = new TypeOfUsage(8, "Patron card", 4, "Patron card, for future use within the class", true);

		public static readonly TypeOfUsage LibraryEquipment_Unspecified = new TypeOfUsage(9, "Library equipment", 0, "Library equipment, unspecified");
		public static readonly TypeOfUsage LibraryEquipment_PersonalComputer = new TypeOfUsage(9, "Library equipment", 1, "Personal computer");
		public static readonly TypeOfUsage LibraryEquipment_VideoProjector = new TypeOfUsage(9, "Library equipment", 2, "Video projector");
		public static readonly TypeOfUsage LibraryEquipment_OverheadProjector = new TypeOfUsage(9, "Library equipment", 3, "Overhead projector");
		public static readonly TypeOfUsage LibraryEquipment_Whiteboard = new TypeOfUsage(9, "Library equipment", 4, "Whiteboard");
		public static readonly TypeOfUsage LibraryEquipment_FutureUse = new TypeOfUsage(9, "Library equipment", 5, "Library equipment, for future use within the class", true);

		internal TypeOfUsage(int classCode, string className, int usageCode, string usageDescription) : this(classCode, className, usageCode, usageDescription, false)
		{
		}

		/// <summary>
		/// _default asks the constructor to fill every higher usage code of the same class.
		/// </summary>
		internal TypeOfUsage(int classCode, string className, int usageCode, string usageDescription, bool _default)
		{
			this.ClassCode = classCode;
			this.ClassName = className;
			this.UsageCode = usageCode;
			this.UsageDescription = usageDescription;

			// A later entry with the same full code replaces the earlier one.
			typesOfUsage[this.FullCode] = this;

			if (_default)
			{
				// The filler entries use the four-argument constructor, so they do not cascade
				// further. They are reachable only through Get, not through a field.
				for (int code = usageCode + 1; code <= 0xf; code++)
					new TypeOfUsage(classCode, className, code, usageDescription);
			}
		}

		/// <summary>
		/// Every class from 0 to 9 has a default entry, so any byte from 0x00 to 0x9F is found;
		/// 0xA0 and above return null.
		/// </summary>
		public static TypeOfUsage Get(byte fullCode)
		{
			TypeOfUsage tou;
			if (typesOfUsage.TryGetValue(fullCode, out tou))
				return tou;
			else
				return null;
		}

		public static TypeOfUsage Get(int classCode, int usageCode)
		{
			return Get(GetFullCode(classCode, usageCode));
		}

		public int ClassCode { get; private set; }
		public string ClassName { get; private set; }
		public int UsageCode { get; private set; }
		public string UsageDescription { get; private set; }

		/// <summary>
		/// LibraryUii writes this byte as two hex digits under the Type Of Usage element and parses
		/// it back through Get.
		/// </summary>
		internal byte FullCode
		{
			get
			{
				return GetFullCode(this.ClassCode, this.UsageCode);
			}
		}

		private static byte GetFullCode(int classCode, int usageCode)
		{
			// Class goes in the high nibble and usage in the low one: class 8, usage 2 gives 0x82.
			// Values above 15 spill into the other nibble or are cut off by the byte cast.
			return (byte)((classCode << 4) | usageCode);
		}
	}

	/// <summary>ISO 28560 strings of type Relative Object Identifier (OID)</summary>
	public class RelativeOids
	{
		public static class ISO28560
		{
			/// <summary>
			/// The numeric values are the relative OID numbers handed to RelativeOid; only some of
			/// them get a descriptor below.
			/// </summary>
			private enum dataElement_ReativeOID
			{
				PrimaryItemIdentifier = 1,
				ContentParameter = 2,
				OwnerInstitution_ISIL = 3,
				SetInformation = 4,
				TypeOfUsage = 5,
				ShelfLocation = 6,
				MediaFormat_ONIX = 7,
				MediaFormat_MARC = 8,
				SupplierIdentifier = 9,
				OrderNumber = 10,
				ILL_BorrowingInstitution_ISIL = 11,
				ILL_BorrowingTransactionNumber = 12,
				GS1_ProductIdentifier = 13,
				AlternativeUniqueItemIdentifier = 14,
				LocalDataA = 15,
				LocalDataB = 16,
				Title = 17,
				ProductIdentifierLocal = 18,
				MediaFormat_Other = 19,
				SupplyChainStage = 20,
				SupplierInvoiceNumber = 21,
				AlternativeItemIdentifier = 22,
				AlternativeOwnerInstitution = 23,
				SubsidiaryOfAnOwnerInstitution = 24,
				AlternativeILL_BorrowingInstitution_ISIL = 25,
				LocalDataC = 26
			}

			/// <summary>
			/// Handlers are declared above the descriptors that use them, because static
			/// initialisers run in order and a later one would still be null when passed. This one
			/// reads an integer of the given bit length and returns it in decimal.
			/// </summary>
			private static MemoryBank.BinaryCoding.CustomDecodeHandler dch_oidIndex = (BitStream bits, int length) =>
			{
				return MemoryBank.BinaryCoding.ReadInteger(bits, length).ToString();
			};
			/// <summary>
			/// Reverse of the decoder. ulong.Parse expects a decimal string and throws
			/// FormatException otherwise.
			/// </summary>
			private static MemoryBank.BinaryCoding.CustomEncodeHandler ech_oidIndex = (BitStream bits, string value) =>
			{
				MemoryBank.BinaryCoding.WriteInteger(bits, ulong.Parse(value));
			};

			/// <summary>
			/// The owner ISIL element uses the ISIL reading and writing routines of
			/// MemoryBank.BinaryCoding in both directions.
			/// </summary>
			private static MemoryBank.BinaryCoding.CustomDecodeHandler dch_ISIL = (BitStream bits, int length) =>
			{
				return MemoryBank.BinaryCoding.ReadISIL(bits, length);
			};
			private static MemoryBank.BinaryCoding.CustomEncodeHandler ech_ISIL = (BitStream bits, string value) =>
			{
				MemoryBank.BinaryCoding.WriteISIL(bits, value);
			};

			/// <summary>
			/// Type of usage travels as hex with at least two digits: 0x82 becomes "82", the same
			/// form LibraryUii builds from TypeOfUsage.FullCode.
			/// </summary>
			private static MemoryBank.BinaryCoding.CustomDecodeHandler dch_typeOfUsage = (BitStream bits, int length) =>
			{
				return MemoryBank.BinaryCoding.ReadInteger(bits, length).ToString("X2");
			};
			private static MemoryBank.BinaryCoding.CustomEncodeHandler ech_typeOfUsage = (BitStream bits, string value) =>
			{
				// byte.Parse with HexNumber accepts only one byte of value, so "100" throws
				// OverflowException.
				MemoryBank.BinaryCoding.WriteInteger(bits, byte.Parse(value, System.Globalization.NumberStyles.HexNumber));
			};


			/// <summary>Primary item identifier</summary>
			public static RelativeOid PrimaryItemIdentifier {
				get {
					return primaryItemIdentifier;
				}
			}
			/// <summary>
			/// The last argument is the Lock flag. It is true only here and for the owner ISIL.
			/// </summary>
			private static RelativeOid primaryItemIdentifier = new RelativeOid(IsoStandard.ISO28560, (int)dataElement_ReativeOID.PrimaryItemIdentifier, "Primary Item Identifier", "Primary Item Identifier", null, null, true);

			/// <summary>Parameter that allows decoding of content of specific item identifiers</summary>
			public static RelativeOid ContentParameter {
				get {
					return contentParameter;
				}
			}
			/// <summary>
			/// The content parameter has no Lock flag and is carried as a decimal integer string.
			/// </summary>
			private static RelativeOid contentParameter = new RelativeOid(IsoStandard.ISO28560, (int)dataElement_ReativeOID.ContentParameter, "OID Index", "OID Index", dch_oidIndex, ech_oidIndex, false);

			/// <summary>ISIL of the item</summary>
			public static RelativeOid ISIL_OwnerInstitution {
				get {
					return isil_OwnerInstitution;
				}

			}
			private static RelativeOid isil_OwnerInstitution = new RelativeOid(IsoStandard.ISO28560, (int)dataElement_ReativeOID.OwnerInstitution_ISIL, "ISIL (Owner Institution)", "ISIL (Owner Institution)", dch_ISIL, ech_ISIL, true);

			/// <summary>Set or set package information</summary>
			public static RelativeOid SetInformation
			{
				get
				{
					return setInformation;
				}

			}
			/// <summary>
			/// The four-argument constructor leaves both handlers null and Lock false.
			/// </summary>
			private static RelativeOid setInformation = new RelativeOid(IsoStandard.ISO28560, (int)dataElement_ReativeOID.SetInformation, "Set Information", "Set Information");

			/// <summary>Item's shelf location</summary>
			public static RelativeOid ShelfLocation
			{
				get
				{
					return shelfLocation;
				}

			}
			private static RelativeOid shelfLocation = new RelativeOid(IsoStandard.ISO28560, (int)dataElement_ReativeOID.ShelfLocation, "Shelf Location", "Shelf Location");

			/// <summary>Item's title</summary>
			public static RelativeOid Title
			{
				get
				{
					return title;
				}

			}
			private static RelativeOid title = new RelativeOid(IsoStandard.ISO28560, (int)dataElement_ReativeOID.Title, "Title", "Title");

			/// <summary>Item's type of usage</summary>
			public static RelativeOid TypeOfUsage
			{
				get
				{
					return typeOfUsage;
				}
			}
			/// <summary>
			/// Paired with the hex handlers, so the string stored for this element is the two-digit
			/// FullCode that LibraryUii writes and parses.
			/// </summary>
			private static RelativeOid typeOfUsage = new RelativeOid(IsoStandard.ISO28560, (int)dataElement_ReativeOID.TypeOfUsage, "Type Of Usage", "Type Of Usage", dch_typeOfUsage, ech_typeOfUsage, false);
		}
	}
}
