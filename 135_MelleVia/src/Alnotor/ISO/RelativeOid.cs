/*
 * Keeps a process-wide registry of relative OIDs, keyed first by standard and then by OID number,
 * which each RelativeOid constructor fills as it runs. GetOid looks entries up and returns null
 * when either key is missing. The nested ISO28560 class creates the well-known entries as static
 * fields. RelativeOid's static constructor touches one of them, so the whole set is registered
 * before any lookup. Some entries carry delegates that convert between bits and text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Alnotor.ISO
{
	/// <summary>
	/// RelativeOid combines minimal possible set of data together
	/// </summary>
	public class RelativeOid
	{
		#region Cached RelativeOids
		/// <summary>
		/// This initializer runs before the static constructor body, so the dictionary already
		/// exists when the well-known entries register from inside that body.
		/// </summary>
		private static Dictionary<IsoStandard, Dictionary<int, RelativeOid>> allOids = new Dictionary<IsoStandard, Dictionary<int, RelativeOid>>();
		#endregion	

		/// <summary>
		/// Reading this property forces ISO28560's static field initializers to run, and they
		/// construct, and so register, all of its entries; without this, GetOid could return null
		/// for a well-known OID that nothing had touched yet.
		/// </summary>
		static RelativeOid()
		{
			// Make sure the well-known OIDs are registered
			RelativeOid primary = RelativeOids.ISO28560.PrimaryItemIdentifier;
		}

		public RelativeOid(IsoStandard standard, int oid, string name, string displayName)
			:this(standard, oid, name, displayName, null, null, false)
		{}

		public RelativeOid(IsoStandard standard, int oid, string name, string displayName,
			MemoryBank.BinaryCoding.CustomDecodeHandler decodeHandler, MemoryBank.BinaryCoding.CustomEncodeHandler encodeHandler, bool shouldBeLocked)
		{
			this.Standard = standard;
			this.Oid = oid;
			this.Name = name;
			this.DisplayName = displayName;
			this.decodeHandler = decodeHandler;
			this.encodeHandler = encodeHandler;
			Lock = shouldBeLocked;
			// Taking the lock keeps two concurrent constructors from both creating the inner
			// dictionary for one standard.
			lock (typeof (RelativeOid))
			{
				Dictionary<int, RelativeOid> dict;
				if (!allOids.TryGetValue(standard, out dict))
				{
					dict = new Dictionary<int, RelativeOid>();
					allOids[standard] = dict;
				}

				// A later RelativeOid with the same standard and number replaces the earlier one.
				dict[oid] = this;
			}
		}

		#region Properties
		private MemoryBank.BinaryCoding.CustomDecodeHandler decodeHandler;
		private MemoryBank.BinaryCoding.CustomEncodeHandler encodeHandler;
		public IsoStandard Standard { get; private set; }	
		/// <summary>
		/// OID per Standard
		/// </summary>
		public int Oid { get; private set; }
		public string Name { get; private set; }
		public string DisplayName { get; private set; }
		/// <summary>
		/// Among the well-known entries, only Primary Item Identifier and ISIL pass true.
		/// </summary>
		public bool Lock { get; private set; }

		internal MemoryBank.BinaryCoding.CustomDecodeHandler DecodeHandler
		{
			get { return decodeHandler; }
		}

		internal MemoryBank.BinaryCoding.CustomEncodeHandler EncodeHandler
		{
			get { return encodeHandler; }
		}
		#endregion

		/// <summary>
		/// Returns null both for an unknown standard and for an unknown number within a known one.
		/// </summary>
		public static RelativeOid GetOid(IsoStandard standard, int oidValue)
		{
			Dictionary<int, RelativeOid> dict;
			if (!allOids.TryGetValue(standard, out dict))
				return null;

			RelativeOid oid;
			if (dict.TryGetValue(oidValue, out oid))
				return oid;

			return null;
		}

		public override string ToString()
		{
			// For Title this gives "[<standard text>, Title (17)]".
			return '[' + Standard.ToString() + ", " + DisplayName + " (" + Oid + ")]";
		}
	}

	/// <summary>
	/// Groups well-known RelativeOid sets; each set registers its entries when it is first
	/// initialized.
	/// </summary>
	public class RelativeOids
	{
		public static class ISO28560
		{
			public static RelativeOid PrimaryItemIdentifier { get { return primaryItemIdentifier; } }
			public static RelativeOid ContentParameter { get { return contentParameter; } }
			public static RelativeOid ISIL_OwnerInstitution { get { return isil_OwnerInstitution; } }
			public static RelativeOid SetInformation { get { return setInformation; } }
			public static RelativeOid ShelfLocation { get { return shelfLocation; } }
			public static RelativeOid Title { get { return title; } }
			public static RelativeOid TypeOfUsage { get { return typeOfUsage; } }

			static RelativeOid primaryItemIdentifier = new RelativeOid(IsoStandard.ISO28560, 1, "Primary Item Identifier", "Primary Item Identifier", null, null, true);

			// This is oid_index
			static RelativeOid contentParameter = new RelativeOid(IsoStandard.ISO28560, 2, "OID Index", "OID Index",
				(bits, length) => MemoryBank.BinaryCoding.ReadInteger(bits, length).ToString(),
				(bits, value) => MemoryBank.BinaryCoding.WriteInteger(bits, ulong.Parse(value)), false);

			/// <summary>
			/// OID 3 converts through BinaryCoding's ISIL reader and writer; LibraryUii uses this
			/// entry for the owner institution.
			/// </summary>
			static RelativeOid isil_OwnerInstitution = new RelativeOid(IsoStandard.ISO28560, 3, "ISIL (Owner Institution)", "ISIL (Owner Institution)",
				(bits, length) => MemoryBank.BinaryCoding.ReadISIL(bits, length),
				(bits, value) => MemoryBank.BinaryCoding.WriteISIL(bits, value), true);

			/// <summary>
			/// OIDs 4, 6 and 17 are registered by name only, without coding delegates and with Lock
			/// false.
			/// </summary>
			static RelativeOid setInformation = new RelativeOid(IsoStandard.ISO28560, 4, "Set Information", "Set Information");
			static RelativeOid shelfLocation = new RelativeOid(IsoStandard.ISO28560, 6, "Shelf Location", "Shelf Location");
			static RelativeOid title = new RelativeOid(IsoStandard.ISO28560, 17, "Title", "Title");


			/// <summary>
			/// Shows the value as two uppercase hex digits: a read integer of 26 gives "1A", and
			/// encoding parses "1A" back to the byte 26. Text that is not hex, or is above FF,
			/// makes byte.Parse throw.
			/// </summary>
			static RelativeOid typeOfUsage = new RelativeOid(IsoStandard.ISO28560, 5, "Type Of Usage", "Type Of Usage",
					(bits, length) => MemoryBank.BinaryCoding.ReadInteger(bits, length).ToString("X2"),
					(bits, value) => MemoryBank.BinaryCoding.WriteInteger(bits, byte.Parse(value, NumberStyles.HexNumber)), false);

			/// <summary>
			/// Names the numbers 1 to 26; only 1 to 6 and 17 have registered entries above.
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
		}

	}
}
