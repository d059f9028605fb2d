namespace MelleVia.ISO
{
	/// <summary>
	/// Set of objects identifiers assigned by ISO 28560.
	/// ISO 28560 defines two types of data.
	/// Data of the first type are designated primary data. They are required to be assigned by ISO 28560 to enable tag 
	/// privilege system. Primary data are as well required to enable the use of DSFID.
	/// The second type of data is designated as secondary data. They are optional in the ISO 28560 standard. 
	/// Each of the assigned data has a reference number (OID) with which it can be identified. The need for unique and standard identification is crucial 
	/// for the key interoperability objective for RFID. The object identifiers are stated as decimal integer numbers and locked in ISO 28560.
	/// Implementers may assign and optional OID Index (second RFU bit) as well as new OIDs to implement the requirements of this document. 
	/// Unless otherwise specified, all data stored on an RFID tag do carry with them the implied OID.
	/// </summary>
	public class RelativeOids
	{
		#region ISO 28560 Related OIDs
		/// <summary>
		/// Values of the data elements are defined in ISO 28560 based on the data element type related to each element. The following paragraphs list the available data elements types and 
		/// their related definitions as referenced in ISO 28560.
		/// </summary>
		public static class ISO28560
		{
			/// <summary>
			/// 1: Primary Item Identifier
			/// A primary item identifier is globally unique. It shall be unique within an administrative domain, either by using an assigned ISIL combined with a local identifier, or by being directly globally unique, 
			/// such as an ISBN, ISSN or ISAN.
			/// </summary>
			public static RelativeOid PrimaryItemIdentifier
			{
				get { return primaryItemIdentifier; }
			}

			/// <summary>
			/// 2: OID Index
			/// An OID Index can be used to indicate whether or not an item has further information (secondary data) encoded on its RFID tag. Where OID Index is set to 1 then secondary data with the standard OID 
			/// values will be encoded on the item. Where OID Index is set to 0 then only the item identifier will be encoded on the item.
			/// </summary>
			public static RelativeOid ContentParameter
			{
				get { return contentParameter; }
			}

			/// <summary>
			/// 3: Owner Institution (ISIL)
			/// An ISIL is a unique code, assigned to a responsible institution under ISO 15511. The ISIL identifies the holder of an item by appearing in item identification. An institution may use ISIL codes 
			/// provided either by its national ISIL authority under ISO 15511 or sub-codes provided internally by the institution where it has the authority to do so.
			/// </summary>
			public static RelativeOid ISIL_OwnerInstitution
			{
				get { return isil_OwnerInstitution; }
			}

			/// <summary>
			/// 4: Set Information.
			/// This gives the ability for physical or virtual combination of tags on an item. A maximum of 15 tags is possible in linking for a given data set, stating the total number of tags, from 1 to 15. 
			/// The second part of the BCD "set information" gives the position of the tag for the data set. This aspect shall not be confused with multi-volume data set. Each tag in a data set may have set index data encoded.
			/// </summary>
			public static RelativeOid SetInformation
			{
				get { return setInformation; }
			}

			/// <summary>
			/// 6: Shelf Location (NOTE Mapping Table data for OID 06 is fixed by ISO 28560-3.)
			/// Shelf location data is an indicator of the physical location of the item for inventory or stock control purposes. OID 06 data may be used to store the proprietary shelf location data 
			/// for mapping table as defined by ISO 28560-3 else where revised data such as shelf location, local identifiers or location indicators necessitating a unique proprietary mapping table may be 
			/// implemented as defined by ISO 28560-1, 7.3.2.4.
			/// </summary>
			public static RelativeOid ShelfLocation
			{
				get { return shelfLocation; }
			}

			/// <summary>
			/// 17: Title
			/// Title, trustworthy or informal depending on the needs of the implementer.
			/// </summary>
			public static RelativeOid Title
			{
				get { return title; }
			}

			/// <summary>
			/// 05: Type of Usage Data
			/// Type of Usage is a 12-bit field. The structure is "X Y U", where
			/// X = Class Code (4 bits)
			/// Y = Usage Code (4 bits) - This is the bottom half of primary RFID chip's byte #28
			/// Usage = Usage code (4 bits). Usage codes are related to a specific Class Code, and such relation is indicated by ISO docs.
			/// </summary>
			public static RelativeOid TypeOfUsage
			{
				get { return typeOfUsage; }
			}

			/// <summary>
			/// 13: GS1 Product Identifier.
			/// Items carrying a RFID tag may have GS1 managed barcodes applied, the GS1 barcode data may also be encoded to the tag for convenience of item identification in the absence of standard barcoding infrastructure.
			/// </summary>
			public static RelativeOid GS1_ProductIdentifier
			{
				get { return gs1_ProductIdentifier; }
			}

			/// <summary>
			/// The primary item identifier has no custom coders and is the only one here marked to
			/// be locked besides the ISIL.
			/// </summary>
			private static RelativeOid primaryItemIdentifier = new RelativeOid(RootOid.ISO28560, 1, "Primary Item Identifier", "Primary Item Identifier", null, null, true);

			/// <summary>
			/// The OID Index value is held as a decimal string; encoding parses it as ulong, so a
			/// non-numeric string throws.
			/// </summary>
			private static RelativeOid contentParameter = new RelativeOid(RootOid.ISO28560, 2, "OID Index", "OID Index",
				(bits, length) => MemoryBank.BinaryCoding.ReadInteger(bits, length).ToString(),
				(bits, value) => MemoryBank.BinaryCoding.WriteInteger(bits, ulong.Parse(value)),
				false);

			private static RelativeOid isil_OwnerInstitution = new RelativeOid(RootOid.ISO28560, 3, "ISIL (Owner Institution)", "ISIL (Owner Institution)",
				(bits, length) => MemoryBank.BinaryCoding.ReadISIL(bits, length),
				(bits, value) => MemoryBank.BinaryCoding.WriteISIL(bits, value),
				true);

			private static RelativeOid setInformation = new RelativeOid(RootOid.ISO28560, 4, "Set Information", "Set Information");

			private static RelativeOid shelfLocation = new RelativeOid(RootOid.ISO28560, 6, "Shelf Location", "Shelf Location");

			private static RelativeOid title = new RelativeOid(RootOid.ISO28560, 17, "Title", "Title");

			/// <summary>
			/// Type of usage is held as a two-digit hex string, e.g. class 1 usage 2 is "12";
			/// encoding parses it back as a hex byte.
			/// </summary>
			private static RelativeOid typeOfUsage = new RelativeOid(RootOid.ISO28560, 5, "Type Of Usage", "Type Of Usage",
				(bits, length) => MemoryBank.BinaryCoding.ReadInteger(bits, length).ToString("X2"),
				(bits, value) => MemoryBank.BinaryCoding.WriteInteger(bits, byte.Parse(value, System.Globalization.NumberStyles.HexNumber)),
				false);

			private static RelativeOid gs1_ProductIdentifier = new RelativeOid(RootOid.ISO28560, 13, "GS1 Product Identifier", "GS1 Product Identifier");

			/// <summary>
			/// ISO 28560 Data Elements Types are defined as referenced in ISO 28560-1 (General data model), clause 7. They consist of O, P, A, B and S(Other and U are not currently defined.).
			/// </summary>
			private enum dataElement_ReativeOID
			{
				/// <summary>
				/// A primary item identifier is globally unique. It shall be unique within an administrative domain, either by using an assigned ISIL combined with a local identifier, or by being directly globally unique, 
				/// such as an ISBN, ISSN or ISAN.
				/// </summary>
				PrimaryItemIdentifier = 1,										// Primary Item Identifier

				/// <summary>
				/// An OID Index can be used to indicate whether or not an item has further information (secondary data) encoded on its RFID tag. Where OID Index is set to 1 then secondary data with 
				/// the standard OID values will be encoded on the item. Where OID Index is set to 0 then only the item identifier will be encoded on the item.
				/// </summary>
				ContentParameter = 2,											// OID Index

				/// <summary>
				/// An ISIL is a unique code, assigned to a responsible institution under ISO 15511. The ISIL identifies the holder of an item by appearing in item identification. An institution may use ISIL codes 
				/// provided either by its national ISIL authority under ISO 15511 or sub-codes provided internally by the institution where it has the authority to do so.
				/// </summary>
				OwnerInstitution_ISIL = 3,										// Owner Institution (ISIL)

				/// <summary>
				/// An OID set index encoded on the tag. A maximum of 15 tags is possible in linking for a given data set, stating the total number of tags, from 1 to 15. The second part of the BCD "set information" gives 
				/// the position of the tag for the data set. This aspect shall not be confused with multi-volume data set. Each tag in a data set may have set index data encoded.
				/// </summary>
				SetInformation = 4,												// Set Information

				/// <summary>
				/// This 4-bit value encoded on PRIMARY RFID chips is implied on all other RFID chips.
				/// </summary>
				TypeOfUsage = 5,												// Type of Usage Data

				/// <summary>
				/// Shelf location data is an indicator of the physical location of the item for inventory or stock control purposes. OID 06 data may be used to store the proprietary shelf location data 
				/// for mapping table as defined by ISO 28560-3 else where revised data such as shelf location, local identifiers or location indicators necessitating a unique proprietary mapping table may be 
				/// implemented as defined by ISO 28560-1, 7.3.2.4.
				/// </summary>
				ShelfLocation = 6,												// Shelf Location

				/// <summary>
				/// ISO 28560-3, a media format definition including ONIX and MARC information from ISO 26324 and ISO 2709.
				/// </summary>
				MediaFormat_ONIX = 7,											// Media Format

				/// <summary>
				/// Implementers of libraries, archives and museums may implement media format to be under a MARC record. This allows synchronization between the RF transaction and the associated MARC record. 
				/// This allows for quick RF transaction to be reconciled in the ILS by the MARC control number 001, encoding the bibliographic information.
				/// </summary>
				MediaFormat_MARC = 8,											// Media Format

				/// <summary>
				/// A unique code, assigned under ISO 15511 that identifies the supplier for reference. The supplier may use ISIL codes provided either by its national ISIL registration authority 
				/// under ISO 15511 or sub-codes provided internally where it has the authority to do so.
				/// </summary>
				SupplierIdentifier = 9,											// Supplier Identifier

				/// <summary>
				/// The order number by which the item was purchased, it uniquely identifies an acquisition agreement with an external supplier.
				/// </summary>
				OrderNumber = 10,												// Order Number

				/// <summary>
				/// A unique code, assigned under ISO 15511 that identifies the borrowing institution for reference. The borrowing institution may use ISIL codes provided either by its national 
				/// ISIL registration authority under ISO 15511 or sub-codes provided internally where it has the authority to do so.
				/// </summary>
				ILL_BorrowingInstitution_ISIL = 11,								// ILL - Borrowing Institution

				/// <summary>
				/// A reference number identifying an inter library loan transaction.
				/// </summary>
				ILL_BorrowingTransactionNumber = 12,							// ILL - Borrowing Transaction Number

				/// <summary>
				/// Items carrying a RFID tag may have GS1 managed barcodes applied, the GS1 barcode data may also be encoded to the tag for convenience of item identification in the absence of standard barcoding infrastructure.
				/// </summary>
				GS1_ProductIdentifier = 13,										// GS1 Product Identifier

				/// <summary>
				/// An alternative primary item identifier may be used when its conditions are met.
				/// </summary>
				AlternativeUniqueItemIdentifier = 14,							// Alternative Unique Item Identifier

				/// <summary>
				/// Any legacy alphanumeric identifiers may be stored as local data
				/// </summary>
				LocalDataA = 15,												// Local Data A

				/// <summary>
				/// Any legacy alphanumeric identifiers may be stored as local data
				/// </summary>
				LocalDataB = 16,												// Local Data B

				/// <summary>
				/// Title, trustworthy or informal depending on the needs of the implementer.
				/// </summary>
				Title = 17,														// Title

				/// <summary>
				/// Any other identifier may be encoded locally, this might be an implementers primary identifier moved and locked using OID 02 where OID 01 might not be unique
				/// </summary>
				ProductIdentifierLocal = 18,									// Product Identifier, Local

				/// <summary>
				/// Other media format options not specified by ISO 28560-3.
				/// </summary>
				MediaFormat_Other = 19,											// Media Format

				/// <summary>
				/// The external partner (for example the supplier) that has primary responsibility for identifying an item and managing, protecting and securing its related data.
				/// </summary>
				SupplyChainStage = 20,											// Supply Chain Stage

				/// <summary>
				/// The number of the supplier's invoice pertaining to an item.
				/// </summary>
				SupplierInvoiceNumber = 21,										// Supplier Invoice Number

				/// <summary>
				/// If the primary item identifier is insufficient to identify an item another identifier may be used and encoded to this secondary OID.
				/// An example of this may be, a set of volumes to be identified by both the ISBN of the set and the ISBN of the individual volume.
				/// </summary>
				AlternativeItemIdentifier = 22,									// Alternative Item Identifier

				/// <summary>
				/// In the event of a shared responsibility for an item the Owner Institution (OID 03) may not be unique, this OID may be used to identify another owner institution by the use of an ISIL.
				/// </summary>
				AlternativeOwnerInstitution = 23,								// Alternative Owner Institution

				/// <summary>
				/// Where an ISIL authority allows multiple ISIL for a given institution to control, for example multiple legacy libraries of one institution, these subsidiaries should be indicated 
				/// by use of this OID.
				/// </summary>
				SubsidiaryOfAnOwnerInstitution = 24,							// Subsidiary of an Owner Instition

				/// <summary>
				/// An alternative ISIL may be used if approved by the ISIL authorities.
				/// </summary>
				AlternativeILL_BorrowingInstitution_ISIL = 25,					// Alternative ILL - Borrowing Institution

				/// <summary>
				/// Any local information can be stored in this OID
				/// </summary>
				LocalDataC = 26,												// Local Data C
			}
		}
		#endregion

	}
}
