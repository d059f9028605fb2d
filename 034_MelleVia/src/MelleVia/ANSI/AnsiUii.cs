/*
 * Holds the data elements of an ANSI-format UII, keyed by relative OID, and converts them to and
 * from a memory bank image. Values are set either by OID, as Decode does, or by data identifier
 * string, which maps to an OID under the optimized or the full scheme that Optimized selects. Both
 * setters check that the identifier is known and that the value is valid for it, and a null value
 * skips the value check. Encode copies the non-null elements into a MemoryBank whose data format
 * follows Optimized, and Decode feeds each element of a bank back through the OID setter.
 */
using System;
using System.Linq;
using System.Text;
using MelleVia.ISO;
using DSFID = MelleVia.ISO.DSFID;

namespace MelleVia.ANSI
{
	public class AnsiUii : Uii
	{
		public AnsiUii()
			: this(0x00)
		{ }

		private DataElementCollection dataElements = new DataElementCollection();

		public AnsiUii(Afi afi)
			: base(afi)
		{
			Optimized = true;
		}

		/// <summary>
		/// Будет ли использоваться при кодировании Optimized-схема или полная OID-схема
		/// </summary>
		public bool Optimized { get; set; }

		/// <summary>
		/// The setter stores under the current scheme, as LocationCode's does.
		/// </summary>
		[RfidField(RfidBankId.EPC)]
		public String AssetId { get { return this[DataIdentifier.ID_11S.IDString]; } set { this[DataIdentifier.ID_11S.IDString] = value; } }

		[RfidField(RfidBankId.EPC)]
		public String LocationCode { get { return this[DataIdentifier.ID_26L.IDString]; } set { this[DataIdentifier.ID_26L.IDString] = value; } }
		

		public string this[RelativeOid oid] {
			get { return dataElements[oid]; }
			set {
				if (oid == null) {
					throw new ArgumentNullException("oid");
				}

				DataIdentifier di = DataIdentifier.GetByOID(oid.Oid);
				if (di == null) {
					throw new ArgumentException(String.Format(SR.ANSI_unknown_di, oid), "oid");
				}
				if (value != null && !di.IsValid(value)) {
					throw new ArgumentException(String.Format(SR.ANSI_invalid_di_value, value, di), "value");
				}
				dataElements[oid] = value;
			}
		}

		public String this[String idString] {
			get {
				// Looks in the current scheme first and then in the other one, so an element
				// decoded under either scheme can be read by identifier; if it is absent from
				// both, the result is an empty string, not null.
				RelativeOid oid = RelativeOids.AnsiMH1082.GetOid(idString, Optimized);
				if (oid != null && dataElements.Contains(oid.Oid)) {
					return dataElements[oid];
				}
				oid = RelativeOids.AnsiMH1082.GetOid(idString, !Optimized);
				if (oid != null && dataElements.Contains(oid.Oid)) {
					return dataElements[oid];
				}
				return "";
			}
			set {
				SetDIValue(idString, value);
			}
		}

		public void SetDIValue(String idString, String value)
		{
			if (String.IsNullOrEmpty(idString)) {
				throw new ArgumentNullException("idString");
			}

			DataIdentifier di = DataIdentifier.GetByIdString(idString);
			if (di == null) {
				throw new ArgumentException(String.Format(SR.ANSI_unknown_di, idString), "idString");
			}
			if (value != null && !di.IsValid(value)) {
				throw new ArgumentException(String.Format(SR.ANSI_invalid_di_value, value, di), "value");
			}
			// The key follows Optimized at the time of the call, so changing Optimized later does
			// not move elements already stored.
			dataElements[RelativeOids.AnsiMH1082.GetOid(idString, Optimized)] = value;
		}


		public override string GetTypeName()
		{
			return "ANSI";
		}

		public override String Value {
			get { return null; }
		}

		public override String ToString()
		{
			StringBuilder buffer = new StringBuilder();
			foreach (var de in dataElements) {
				if (buffer.Length > 0) {
					buffer.Append(", ");
				}
				buffer.Append(de);
			}
			return buffer.ToString();
		}

		public override byte[] Encode(bool alignToWords)
		{
			// An invalid UII encodes to an empty array rather than throwing.
			if (!IsValid) {
				return new byte[0];
			}
			MemoryBank memory = new MemoryBank(new MemoryBank.BinaryCoding.DSFID {
				AccessMethod = DSFID.AccessMethod.NonDirectory,
				DataFormat = Optimized ? DSFID.DataFormat.AnsiDiMappingTable : DSFID.DataFormat.Di,
			});
			foreach (DataElement element in dataElements) {
				// Elements set to null stay in the collection but are left out of the bank image,
				// as they are left out of the description below.
				if (element.Value != null) {
					memory.DataElements[element.RelativeOid] = element.Value;
				}
			}
			return memory.Encode(alignToWords);
		}

		public static AnsiUii Decode(MemoryBank memoryBank, Afi afi)
		{
			AnsiUii result = new AnsiUii(afi);
			foreach (DataElement element in memoryBank.DataElements) {
				// Going through the OID indexer means an unknown identifier or an invalid value in
				// the bank throws instead of being copied unchecked.
				result[element.RelativeOid] = element.Value;
			}
			return result;
		}

		public override String GetEncodedDataDescription()
		{
			if (!IsValid) {
				return ErrorString;
			}
			return GetDataElementsDescription(dataElements);
		}

		public static String GetDataElementsDescription(DataElementCollection elements)
		{
			StringBuilder sb = new StringBuilder();
			foreach (DataElement element in elements) {
				if (element.Value != null) {
					if (sb.Length > 0) {
						sb.Append(", ");
					}
					sb.AppendFormat("{0}={1}", element.RelativeOid.DisplayName, element.Value);
				}
			}
			return sb.ToString();
		}
	}
}
