/*
 * Represents one tag observation: the identity read from the EPC bank, optional Reserved, TID and
 * User banks, and reader-side data such as antenna, RSSI, counts and times. Constructors build the
 * EPC bank from a tag id, an identity or a PC word. Decode and Encode pass raw bank data to the
 * nested bank classes by bank id. Once an EPC bank exists the identity lives inside it, so
 * replacing the identity rebuilds that bank. Equality uses the tag id, antenna, storage id and
 * TID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MelleVia.GS1;
using MelleVia.ISO;
using Alnotor.DataCollection.Xml;
using System.Text;
using ANSI = MelleVia.ANSI;

namespace MelleVia {

	[ComVisible(true)]
	[Guid("C09ADAB6-18B4-46fd-9FFB-FF944C9A0387")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("MelleVia.RfidTag")]
	public partial class RfidTag :
		MarshalByRefObject, IRfidTag
	{
		/// <summary>
		/// Shared by CreateRandomTag to produce test data.
		/// </summary>
		static Random rand = new Random ();
		#region Constructors

		public RfidTag()
		{}

		public RfidTag (string tagId)
			: this (tagId, default (AttributeBits))
		{}

		/// <summary>
		/// Decodes tagId as a GS1 Epc without throwing on bad input.
		/// </summary>
		public RfidTag (string tagId, AttributeBits bits)
			: this (null, 0, 0, tagId, (ObjectIdentity)Epc.Decode (tagId, bits, false))
		{}

		public RfidTag (string uii, Afi afi)
			: this (null, 0, 0, uii, (ObjectIdentity)Uii.Decode (uii, afi, false))
		{}

		/// <summary>
		/// A null identity gives an empty tag id.
		/// </summary>
		public RfidTag (ObjectIdentity epcuii)
			: this (null, 0, 0, epcuii == null ? "" : epcuii.BinaryString, epcuii)
		{}

		/// <summary>
		/// Identity is set while epcuii_bank is still null, so it lands in private_identity. The
		/// bank is then built from it, and from then on Identity reads from the bank.
		/// </summary>
		public RfidTag (RfidReader reader, string antennaId, int rssi, string tagId, ObjectIdentity epcuii)
		{
			this.TagId = tagId;
			this.Identity = epcuii;
			this.epcuii_bank = new EPCUII_BANK (Identity);
			this.Reader = reader;
			this.AntennaId = antennaId;
			this.PeakRSSI = rssi;
			this.SeenCount = 1;
		}

		public RfidTag (RfidReader reader, int antennaId, int rssi, string tagId, ObjectIdentity epcuii)
		{
			this.TagId = tagId;
			this.Identity = epcuii;
			this.epcuii_bank = new EPCUII_BANK (Identity);
			this.Reader = reader;
			this.AntennaId = antennaId.ToString ();
			this.PeakRSSI = rssi;
			this.SeenCount = 1;
		}

		/// <summary>
		/// The PC word both selects how tagId is decoded and becomes the bank's PC.
		/// </summary>
		public RfidTag (RfidReader reader, int antennaId, int rssi, string tagId, ushort pc)
		{
			this.TagId = tagId;
			this.Identity = ObjectIdentity.Decode (tagId, pc);
			this.epcuii_bank = new EPCUII_BANK (Identity, pc);
			this.Reader = reader;
			this.AntennaId = antennaId.ToString ();
			this.PeakRSSI = rssi;
			this.SeenCount = 1;
		}

		public RfidTag (RfidReader reader, int antennaId, int rssi, string tagId, string pcHex)
		{
			this.TagId = tagId;
			// The first two bytes of pcHex form the PC, high byte first, so 3000 gives 0x3000.
			var pcBytes = HexString.GetBytes (pcHex);
			ushort pc = pcBytes [0];
			pc <<= 8;
			pc |= pcBytes [1];
			this.Identity = ObjectIdentity.Decode (tagId, pc);
			this.epcuii_bank = new EPCUII_BANK (Identity, pc);
			this.Reader = reader;
			this.AntennaId = antennaId.ToString ();
			this.PeakRSSI = rssi;
			this.SeenCount = 1;
		}

		public static RfidTag CreateTagByPcPlusTagIdHex (string pcPlusTagIdHex)
		{
			// Splits off the first four hex characters as the PC; the rest is the identity. Input
			// shorter than four characters throws.
			string pchex = pcPlusTagIdHex.Substring (0, 4);
			string tagId = pcPlusTagIdHex.Substring (4);
			return new RfidTag (null, 1, 0, tagId, pchex);
		}

		// Хотя это странно: мы создаем тэг по EPC UII, но защитный код вырезаем, а потом опять добавляем при кодировании.
		public static RfidTag CreateTagByEPCUIIBinaryString (string EPCUIIBinaryString)
		{
			RfidTag result = CreateTagByPcPlusTagIdHex (EPCUIIBinaryString.Substring (4));
			return result;
		}

		public static RfidTag CreateTag (ObjectIdentity oi)
		{
			// Encode is called only for its side effect of filling in the PC length and toggle on
			// the tag's bank. The returned bytes are discarded.
			var result = new RfidTag (null, 0, 0, oi.BinaryString, oi);
			EPCUII_BANK.BinaryCoding.Encode (result.EPCUIIBANK);
			return result;
		}

		/// <summary>
		/// Builds an SGTIN with a random prefix, reference and serial. SeenCount is drawn from
		/// SeenCountMin up to, but not including, SeenCountMax. The antenna comes from
		/// enabledAntennas, which must not be empty. Banks are added only when the matching read
		/// flag is set.
		/// </summary>
		public static RfidTag CreateRandomTag (RfidReader reader, RfidCommand command, int SeenCountMin, int SeenCountMax, List<int> enabledAntennas, bool readTid, bool readUser, bool readReserved)
		{
			ulong prefix = (ulong)rand.Next (10000);
			uint reference = (uint)rand.Next (255);
			string serial = rand.Next ().ToString ();
			Epc.Sgtin sgtin = Epc.FromSGTIN (0, prefix, reference, serial);
			var result = new RfidTag (reader, 0, 0, sgtin.BinaryString, sgtin);
			EPCUII_BANK.BinaryCoding.Encode (result.EPCUIIBANK);
			result.FirstTimeSeen = result.LastTimeSeen = DateTime.Now;
			result.PeakRSSI = rand.Next (34, 255);
			result.SeenCount = rand.Next (SeenCountMin, SeenCountMax);
			result.AntennaId = enabledAntennas [rand.Next (enabledAntennas.Count)].ToString ();
			result.Reader = reader;
			result.Command = command;
			if (readReserved) {
				result.reserved = new RESERVED_BANK (0u, 0u, new byte[0]);
			}
			if (readTid) {
				result.tid = new TID_BANK ((ushort)rand.Next (4095), (ushort)rand.Next (4095), rand.Next (100000000).ToString ());
			}
			if (readUser) {
				// Two random ints as 16 hex digits each give a 32-character User bank string. This
				// Decode overload throws on bad data.
				result.user = USER_BANK.Decode (rand.Next ().ToString ("X16") + rand.Next ().ToString ("X16"));
			}
			return result;
		}

		#endregion

		#region Model properties

		public string TagId { get; internal set; }

		public int Hash
		{ get { return idHash; } set { idHash = value; } }
		int idHash;

		/// <summary>
		/// When a bank is present, setting a new identity replaces the whole EPC bank, dropping its
		/// decoded PC, CRC and original data.
		/// </summary>
		public ObjectIdentity Identity {
			get { return epcuii_bank != null ? epcuii_bank.EPCUII : private_identity; }
			set {
				if (epcuii_bank != null) {
					epcuii_bank = new EPCUII_BANK (value);
				} else {
					private_identity = value;
				}
			}
		}
		ObjectIdentity private_identity;

		[XmlSerializable (default (XmlSerializationType))]
		public virtual RfidReader Reader { get; internal set; }

		[ComVisible (false)]
		public virtual void InternalSetReader (RfidReader reader)
		{
			this.Reader = reader;
		}

		[XmlSerializable (default (XmlSerializationType))]
		public virtual RfidCommand Command { get; set; }

		/// <summary>
		/// The reader's URL takes precedence; the stored value is used only when there is no
		/// reader.
		/// </summary>
		public string ReaderUrl
		{
			get { return (Reader != null) ? Reader.Url : readerUrl; }
			internal set { readerUrl = value; }
		}
		string readerUrl;

		public Dictionary<string,object> ExtendedFields => extendedFields;
		Dictionary<string,object> extendedFields = new Dictionary<string, object> ();

		#endregion

		#region Deprecated

		[Obsolete]
		[XmlSerializable (default (XmlSerializationType))]
		public Epc EPC
		{
			get { return this.Identity as Epc; }
			set { this.Identity = value; }
		}

		[Obsolete]
		[XmlSerializable (default (XmlSerializationType))]
		public Uii UII
		{
			get { return this.Identity as Uii; }
			set { this.Identity = value; }
		}

		[Obsolete]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public EPCUII_BANK.PC_FIELD PC {
			get {
				return epcuii_bank == null ? null : epcuii_bank.PC;
			}
		}

		#endregion

		#region Base banks

		public RESERVED_BANK RESERVED
		{ get { return reserved; } set { reserved = value; } }
		internal RESERVED_BANK reserved;


		/// <summary>
		/// TagId follows the bank only when the bank is valid, and then becomes the identity hex
		/// after the CRC and PC.
		/// </summary>
		public EPCUII_BANK EPCUIIBANK
		{
			get { return epcuii_bank; }
			set {
				this.epcuii_bank = value;
				if (epcuii_bank != null && epcuii_bank.IsValid) {
					TagId = epcuii_bank.TagIdSafe;
				}
			}
		}
		internal EPCUII_BANK epcuii_bank;

		public TID_BANK TID
		{ get { return tid; } set { tid = value; } }
		internal TID_BANK tid;

		public USER_BANK USER
		{ get { return user; } set { user = value; } }
		internal USER_BANK user;

		#endregion

		#region Server Stuff

		public string AntennaId { get; set; }

		public string ServerStorageId
		{
			get
			{
				return _storageId;
			}
		}
		[ComVisible( false )]
		public string InternalServerStorageId
		{
			get
			{
				return _storageId;
			}
			set
			{
				_storageId = value;
			}
		}
		string _storageId = "";

		public DateTime FirstTimeSeen { get; set; }

		public DateTime LastTimeSeen { get; set; }

		public int SeenCount { get; set; }

		public int PeakRSSI { get; set; }

		#endregion

		#region Decode/Encode

		/// <summary>
		/// Only the matching bank is replaced, and decoding errors are held inside the bank
		/// objects. Unknown bank ids are ignored. EPC data is assigned to the field directly, not
		/// through the EPCUIIBANK setter, so TagId is not updated.
		/// </summary>
		public void Decode (RfidBankData data)
		{
			if (data.BankId == RfidBankId.EPC) { // EPC+UII.
				this.epcuii_bank = EPCUII_BANK.BinaryCoding.Decode (data, false);
			} else if (data.BankId == RfidBankId.TID) {
				this.tid = TID_BANK.Decode (data, false);
			} else if (data.BankId == RfidBankId.Reserved) {
				this.reserved = RESERVED_BANK.Decode (data, false);
			} else if (data.BankId == RfidBankId.USER) {
				this.USER = USER_BANK.Decode (data.OriginalHex, false);
			}
		}

		/// <summary>
		/// Without an EPC bank, this encodes a temporary one built from Identity. TID and USER
		/// require their banks to be set; Reserved and other ids throw ArgumentException.
		/// </summary>
		public byte[] Encode (RfidBankId bankId)
		{
			if (bankId == RfidBankId.EPC) {
				return epcuii_bank != null ? epcuii_bank.Encode () : new EPCUII_BANK (Identity).Encode ();
			}
			if (bankId == RfidBankId.TID) {
				return tid.Encode ();
			}
			if (bankId == RfidBankId.USER) {
				return user.Encode ();
			}
			throw new ArgumentException ("bankId");
		}

		#endregion

		#region Equals & GetHashCode

		public override bool Equals (object obj)
		{
			var other = obj as RfidTag;
			if (other == null) {
				return base.Equals (obj);
			}

			if (!string.Equals (TagId, other.TagId, StringComparison.InvariantCultureIgnoreCase))
				return false;

			if (AntennaId != other.AntennaId)
				return false;

			if (ServerStorageId != other.ServerStorageId)
				return false;

			// When only one tag has a TID, the result is TID_BANK.Equals(null), which is true only
			// for an empty TID.
			if (tid != null) {
				return tid.Equals (other.tid);
			} else if (other.tid != null) {
				return other.tid.Equals (tid);
			}

			return true;
		}

		public override int GetHashCode ()
		{
			// Built only from values that Equals compares.
			int hash = 0;
			if (TagId != null) {
				hash = StringComparer.InvariantCultureIgnoreCase.GetHashCode (TagId);
			}

			if (TID != null) {
				hash = hash ^ TID.GetHashCode ();
			}

			return hash;
		}

		public override string ToString ()
		{
			return this.TagId;
		}

		#endregion

		#region Bibl

		[ComVisible (false)]
		public string GetBarcode ()
		{
			// Only SGTIN identities have a barcode. It is built as 8P, the EAN-13, S, then the
			// serial.
			var epcSGTIN = this.Identity as Epc.Sgtin;
			if (epcSGTIN == null) {
				return null;
			}
			return "8P" + epcSGTIN.EAN13.ToString () + "S" + epcSGTIN.Serial.ToString ();
		}

		#endregion

	}
}
