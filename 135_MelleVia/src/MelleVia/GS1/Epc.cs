/*
 * Models GS1 Electronic Product Codes (SGTIN, SSCC, GDTI, GIAI, GRAI) and converts them between
 * barcode text, GTIN/EAN-13/EAN-8 strings, EPC URIs and the 96-bit tag layout. Static factories
 * and the string setters of the subclasses fill in a company number, a reference and a serial. The
 * company number, its decimal digit count and the chosen partition live in a per-instance
 * CompanyPrefixInfo, which picks a partition lazily and calls ClearWrongDecodedArray on its EPC
 * whenever one of them changes. Encoding and decoding go through BinaryCoding, whose static
 * constructor registers one CodingScheme per supported header, each with seven partition layouts.
 * Sgtin.CompanyPrefix and CompanyPrefixInfo.CustomCompanyPrefix are static, so every instance
 * shares them.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Alnotor.GS1;
using System.Text;
using System.Runtime.InteropServices;

namespace MelleVia.GS1
{
    /// <summary>
    /// Класс описывает EPC
    /// </summary>
	[Guid("8AE39049-9304-4dc8-A3AC-12AF04FB7E0F")]
	[ComVisible(true)]
	public class Epc : ObjectIdentity
    {
        #region Constructors

        /// <summary>
        /// Builds a GDTI whose reference field holds the document type and whose serial holds the
        /// document serial. The company goes through CompanyPrefixInfo, so its digit count becomes
        /// the length of the value's decimal text, but never less than 6.
        /// </summary>
        public static Epc FromGDTI(byte filterValue, ulong company, uint documentType, string documentSerial)
        {
            var epc = new Gdti
            {
                FilterValue = EpcFilterValue.GetValue(EpcScheme.GDTI, filterValue),
                reference = documentType,
                serial = documentSerial
            };
            epc.company.Company = company;
            return epc;
        }

        /// <summary>
        /// Writes the reference and serial fields directly, so those assignments skip the property
        /// setters that call ClearWrongDecodedArray. The binary decoder uses this overload and
        /// afterwards replaces the company digit count with the one of the decoded partition.
        /// </summary>
        public static Sgtin FromSGTIN(byte filterValue, ulong company, uint item, string serial)
        {
            Sgtin epc = new Sgtin();
            epc.FilterValue = EpcFilterValue.GetValue(EpcScheme.SGTIN, filterValue);
            epc.company.Company = company;
            epc.reference = item;
            epc.serial = serial;
            return epc;
        }

        /// <summary>
        /// Builds an SGTIN from GTIN-14, EAN-13 or EAN-8 text. The GTIN setter chooses the parsing
        /// path by length and takes the company length from the GCP lookup. A null or empty gtin
        /// throws before any object is created.
        /// </summary>
        public static Sgtin FromSGTIN(byte filterValue, string gtin, string serial)
        {
            if (string.IsNullOrEmpty(gtin))
                throw new ArgumentNullException("gtin");

            Sgtin epc = new Sgtin();
            epc.FilterValue = EpcFilterValue.GetValue(EpcScheme.SGTIN, filterValue);
            epc.GTIN = gtin;
            epc.serial = serial;
            return epc;
        }

        /// <summary>
        /// Unlike the numeric overload above, this one goes through the Company and Reference
        /// setters and can then force the company digit count. The order matters: the Company
        /// setter derives the count from the decimal text (at least 6), so a prefix 0012345 passed
        /// as 12345 keeps 7 digits only because companyDigitCount is applied afterwards. A count of
        /// zero or less keeps the derived one.
        /// </summary>
        public static Sgtin FromSGTIN(byte filterValue, ulong company, int companyDigitCount, uint item, string serial)
        {
            Sgtin epc = new Sgtin();
            epc.FilterValue = EpcFilterValue.GetValue(EpcScheme.SGTIN, filterValue);
            epc.serial = serial;
            epc.Company = company;
            epc.Reference = item;
            if (companyDigitCount > 0)
                epc.CompanyDigitCount = companyDigitCount;
            return epc;
        }

        /// <summary>
        /// Builds an SSCC from numeric parts with no serial. The extension value is stored
        /// unchanged in the reference field, and Sscc exposes it again as Extension.
        /// </summary>
        public static Epc FromSSCC(byte filterValue, ulong company, ulong extension)
        {
            var epc = new Sscc
            {
                FilterValue = EpcFilterValue.GetValue(EpcScheme.SSCC, filterValue),
                reference = extension
            };
            epc.company.Company = company;
            return epc;
        }

        /// <summary>
        /// Parses SSCC-18 text, with or without the "(00)" application identifier, into company and
        /// reference. The text is left-padded with zeros to 18 digits. The company length comes
        /// from the GCP lookup, or is 7 when the lookup gives nothing.
        /// </summary>
        public static Epc FromSSCC(byte filterValue, string sscc)
        {
            if (string.IsNullOrEmpty(sscc))
                throw new ArgumentNullException("sscc");
            // Surrounding spaces are trimmed and a leading "(00)" is removed. Inner spaces stay
            // and will fail parsing later.
            if (sscc.IndexOf(' ') != -1)
                sscc = sscc.Trim();
            if (sscc.StartsWith("(00)"))
                sscc = sscc.Substring("(00)".Length).Trim();

            // After trimming and removing the identifier, more than 18 characters cannot be an
            // SSCC-18.
            if (sscc.Length > 18)
                throw new ArgumentOutOfRangeException("sscc");

            // Shorter input is left-padded: the 17 digits "12345670000000019" become
            // "012345670000000019".
            int add0 = 18 - sscc.Length;
            if (add0 > 0)
                sscc = new string('0', add0) + sscc;

            Sscc epc = new Sscc();
            epc.FilterValue = EpcFilterValue.GetValue(EpcScheme.SSCC, filterValue);
            // The first digit (extension) is skipped when finding the company. The reference is
            // the extension digit followed by the digits between the company and the final check
            // digit. For example, with a 7-digit company, "012345670000000019" gives company
            // 1234567 and reference 0000000001 (digit 0 and the digits at 8..16).
            epc.company.SetCompanyByGTIN(sscc.Substring(1));
            int offs = 1 + epc.CompanyDigitCount;
            epc.Reference = ulong.Parse(sscc[0] + sscc.Substring(offs, sscc.Length - offs - 1));
            return epc;
        }

        /// <summary>
        /// The binary decoder uses this overload. It works like the numeric overload but also
        /// stores the decoded serial field text, which for SSCC-96 comes from the 24 bits after the
        /// reference.
        /// </summary>
        internal static Epc FromSSCC(byte filterValue, ulong company, ulong extension, string reserved)
        {
            Epc result = FromSSCC(filterValue, company, extension);
            result.serial = reserved;
            return result;
        }

        /// <summary>
        /// Builds a GIAI with no serial. The asset reference may be wider than 32 bits: up to 62
        /// bits in the partition with the smallest company field.
        /// </summary>
        public static Epc FromGIAI(byte filterValue, ulong company, ulong assetReference)
        {
            var epc = new Giai
            {
                FilterValue = EpcFilterValue.GetValue(EpcScheme.GIAI, filterValue),
                reference = assetReference
            };
            epc.Company = company;
            return epc;
        }

        /// <summary>
        /// Builds a GRAI whose reference is the asset type and whose serial is kept as text.
        /// </summary>
        public static Epc FromGRAI(byte filterValue, ulong company, ulong assetType, string serial)
        {
            var epc = new Grai
            {
                FilterValue = EpcFilterValue.GetValue(EpcScheme.GRAI, filterValue),
                reference = assetType,
                serial = serial
            };
            epc.company.Company = company;
            return epc;
        }

        /// <summary>
        /// Creates a scheme-less Epc that stands for a failed parse. The message is wrapped in
        /// square brackets, and ToString returns that bracketed text instead of a URI.
        /// </summary>
        public static Epc FromError(string error)
        {
            return new Epc(EpcScheme.Unknown)
            {
                errorString = "[" + error + "]",
                IsValid = false
            };
        }

        /// <summary>
        /// First tries the text as a GS1-128 barcode. When Ean128.Parse gives null, the whole text
        /// is treated as a GTIN or EAN and the serial argument is kept. For GS1-128, an SSCC-18
        /// element wins over an SSCC-14 element, which wins over a GTIN; any other content throws a
        /// plain Exception.
        /// </summary>
        public static Epc FromBarcode(byte filterValue, string barcode, string serial)
        {
            Epc epc;
            Ean128 ean128 = Ean128.Parse(barcode);
            if (ReferenceEquals(ean128, null))
                epc = FromSGTIN(filterValue, barcode, serial);
            else
            {
                if (ean128.SSCC18 != null)
                    epc = FromSSCC(filterValue, ean128.SSCC18);
                else if (ean128.SSCC14 != null)
                    epc = FromSGTIN(filterValue, ean128.SSCC14, serial);
                else if (ean128.GTIN != null)
                    epc = FromSGTIN(filterValue, ean128.GTIN, serial);
                else
                    throw new Exception();
                // For every GS1-128 result, the barcode's own serial element replaces both the
                // serial argument and any serial the factory set, even when that element is null.
                epc.serial = ean128.SerialNumber;
            }
            return epc;
        }

        public static Epc FromBarcode(byte filterValue, string barcode)
        {
            return FromBarcode(filterValue, barcode, null);
        }

        /// <summary>
        /// Returns the first registered binary coding for this EPC scheme, or null. Each of the
        /// five supported schemes has exactly one 96-bit coding registered, so the first match is
        /// that one; schemes such as Unknown get null.
        /// </summary>
        BinaryCoding.CodingScheme GetCodingScheme()
        {
            foreach (BinaryCoding.CodingScheme sch in BinaryCoding.GetCodingSchemes(EpcScheme))
                return sch;
            return null;
        }

        #region IObjectIdentity implementation

        /// <summary>
        /// Encodes through the scheme's 96-bit coding. An SGTIN whose company number is zero is
        /// first swapped for a copy whose company and reference come from its EAN-13 digits. The
        /// partition of this instance is passed only as a suggestion: the coding scheme runs its
        /// own search when that partition cannot hold the company and reference of the object being
        /// encoded.
        /// </summary>
        public override byte[] Encode(bool alignToWords)
        {
            Epc epc = this;
            // The comparison with 0 uses the implicit conversion of the prefix holder to its
            // company number.
            if (this is Sgtin && company == 0)
                epc = (this as Sgtin).AlterEPCforCustomCompanyCoding();
            // Reading Partition selects a partition lazily and can throw when none fits. It is
            // null only when no coding scheme exists for the EPC scheme, and that case is reported
            // with the scheme name.
            if (company.Partition == null)
                throw new NotSupportedException(EpcScheme.ToString());
            var scheme = GetCodingScheme();
            if (scheme != null)
                return scheme.Encode(epc, company.Partition);
            throw new ArgumentException();
        }

        public override bool IsGs1EPC
        {
            get { return true; }
        }

        /// <summary>
        /// As for the other identities: an invalid EPC is described by its error, a valid one by its text (empty here,
        /// so the caller shows ToString).
        /// </summary>
        public override string GetEncodedDataDescription()
        {
            return IsValid ? "" : ErrorString;
        }

        /// <summary>
        /// Reports a bit range only for a scheme with a binary coding and an EPC with no serial.
        /// The range is built from 0 and the serial offset (58 for SGTIN-96), so it covers header,
        /// filter, partition, company and reference. With a serial set it returns false and leaves
        /// range untouched.
        /// </summary>
        public override bool GetEncodingBitRange(ref MemoryBankBitRange range)
        {
            var codingScheme = GetCodingScheme();
            if (codingScheme == null)
                return false;
            if (Serial != null)
                return false;
            range = new MemoryBankBitRange(0, codingScheme.SerialOffset);
            return true;
        }

        #endregion

        /// <summary>
        /// Decodes hex text; failures come back as an error Epc instead of an exception.
        /// </summary>
        public static Epc Decode(string epc)
        {
            return Decode(epc, false);
        }

        public static Epc Decode(string epc, bool throwException)
        {
            return Decode(epc, default(AttributeBits), throwException);
        }

        /// <summary>
        /// Wraps the whole parse, including building the BitStream from text. Any exception becomes
        /// an error Epc carrying its message, unless throwException is set, in which case the
        /// exception is rethrown unchanged.
        /// </summary>
        public static Epc Decode(string epc, AttributeBits bits, bool throwException)
        {
            try
            {
                return Decode(new BitStream(epc), bits, throwException);
            }
            catch (Exception e)
            {
                if (throwException)
                    throw;
                return FromError(e.Message);
            }
        }

        /// <summary>
        /// Reads the 8-bit header from the start of the stream and hands the stream to the matching
        /// 96-bit coding scheme. Each decoded result then goes through CorrectOldWrongEncoded. A
        /// header with no coding scheme gives an error whose wording depends on whether the byte is
        /// a defined EPC header, such as GSRN-96 or SGTIN-198, or a reserved one.
        /// </summary>
        public static Epc Decode(  BitStream bits, AttributeBits abits, bool throwException)
        {
            byte headerValue = (byte)bits[0, 8];
            BinaryCoding.CodingScheme codingScheme = BinaryCoding.GetCodingScheme(headerValue);
            if (codingScheme != null)
            {
                Epc epc = codingScheme.Decode(bits);
                epc.CorrectOldWrongEncoded();
                return epc;
            }

            string errorMessage;
            // HeaderValue has an entry for each of the 256 byte values, so this lookup finds one
            // for any header byte.
            BinaryCoding.HeaderValue hvalue = BinaryCoding.HeaderValue.GetValue(headerValue);
            if (hvalue.IsValid)
                errorMessage = string.Format(SR.EPC_header_not_supported, headerValue, bits);
            else
                errorMessage = string.Format(SR.Invalid_EPC_header, headerValue, hvalue.DisplayName, bits);

            if (!throwException)
                return FromError(errorMessage);

            throw new ArgumentException(errorMessage, "epc");
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the per-instance company prefix holder first. The holder keeps a back reference
        /// to this EPC so its setters can reach SelectPartitionCoding and ClearWrongDecodedArray.
        /// Every instance starts with filter value 0 of its scheme.
        /// </summary>
        protected Epc(EpcScheme scheme)
        {
            company = new CompanyPrefixInfo(this);
            epcScheme = scheme;
            FilterValue = EpcFilterValue.GetValue(scheme, 0);
        }
        #endregion
        #region SchemeSpecificDisplayName
        /// <summary>
        /// Returns "EPC" when the scheme is the enum's default value, otherwise the enum name, for
        /// example SGTIN.
        /// </summary>
        public override string GetTypeName()
        {
            if (epcScheme == default(EpcScheme))
                return "EPC";
            return epcScheme.ToString();
        }
        #endregion

        #region Field

        #region EpcScheme
        /// <summary>
        /// Схема кодирования.
        /// </summary>
        [RfidField(RfidBankId.EPC, 0, 8)]
        public EpcScheme EpcScheme { get { return epcScheme; } }
        EpcScheme epcScheme;
        #endregion

        #region AttributeBits
        /// <summary>
        /// Атрибуты GDTI-113 / SGTIN-198
        /// </summary>
        [RfidField(RfidBankId.EPC, 24, 8)]
        public AttributeBits AttributeBits
        {
            // Only code in this assembly can set the attribute bits, and the 96-bit coding neither
            // reads nor writes them.
            get;
            internal set;
        }
        #endregion

        #region Company

        /// <summary>
        /// The protected setter goes through SetCompany, so it recomputes the digit count from the
        /// decimal text (at least 6) and forgets the cached partition when that count changes.
        /// </summary>
        [RfidField(RfidBankId.EPC)]
        public ulong Company
        {
            get { return company.Company; }
            protected set { company.Company = value; }
        }
        /// <summary>
        /// A changed digit count forgets the cached partition, so the next encode or URI picks a
        /// new one. Set it after Company, because setting Company recomputes the count.
        /// </summary>
        public int CompanyDigitCount
        {
            get { return company.CompanyDigitCount; }
            set { company.CompanyDigitCount = value; }
        }

        /// <summary>
        /// Represents company partition and prefix of GS1 company
        /// </summary>
        readonly CompanyPrefixInfo company;

        /// <summary>
        /// Holds additional information for GS1 company digit count
        /// </summary>
        class CompanyPrefixInfo
        {
            /// <summary>
            /// The owning EPC. The holder uses it to select a partition and to clear the owner's
            /// stored wrong-decoded array whenever the company, the digit count or the partition
            /// changes.
            /// </summary>
            private Epc _epc;
            private ulong _company;
            /// <summary>
            /// _companyDigitCount can differ from the decimal length of _company. Decoding sets it
            /// from the partition, so company 12345 read from a 7-digit partition keeps a count of
            /// 7.
            /// </summary>
            private int _companyDigitCount;
            #region Constructor
            public CompanyPrefixInfo(Epc epc)
            {
                _epc = epc;
            }
            #endregion

            #region CustomCompanyPrefix
            /// <summary>
            /// Static, so one value is shared by every EPC. It is read only when building EAN
            /// prefix strings.
            /// </summary>
            private static ulong _customCompanyPrefix = 0;
            /// <summary>
            /// свойство CustomCompanyPrefix
            /// </summary>
            public static ulong CustomCompanyPrefix
            {
                get { return _customCompanyPrefix; }
                set { _customCompanyPrefix = value; }
            }
            #endregion

            #region IsCustom

            /// <summary>
            /// Возвращает true для одного из двух присвоенных префиксов 0 или 4.
            /// </summary>
            public bool IsCustom
            {
                // The EAN-8 setter assigns 4 to codes starting with 2.
                get
                {
                    return Company == 0 || Company == 4;
                }
            }
            #endregion

            /// <summary>
            /// Parses a decimal company string of at most 12 characters; non-digit text makes
            /// ulong.Parse throw. The digit count is the string length but at least 6, so "460"
            /// gives 6 and "0004600" gives 7, keeping leading zeros in the count. A change of
            /// number or count clears the owner's wrong-decoded array. If only the number changes
            /// and the count stays the same, the cached partition is kept.
            /// </summary>
            public void SetCompany(string company)
            {
                if (company.Length > 12)
                    throw new IndexOutOfRangeException(LR.Get("The company code must not exceed 12 characters in length"));

                ulong cmp = ulong.Parse(company);
                int trimLen = company.Length;
                trimLen = Math.Max(6, trimLen);
                if ((_company != cmp) ||
                    (trimLen != CompanyDigitCount))
                    _epc.ClearWrongDecodedArray();
                _company = cmp;
                CompanyDigitCount = trimLen;
            }
            /// <summary>
            /// Takes the company length from the GCP table for the GTIN; a result of 0 or less
            /// falls back to 7 digits. A 14-digit GTIN loses its indicator digit first, so the
            /// prefix is cut from the remaining 13 digits. Example: "14600001123457" with length 7
            /// gives company "4600001".
            /// </summary>
            public void SetCompanyByGTIN(string gtin)
            {
                int companyDecCnt = GCPStorage.Instance.GetGCPLengthByGTIN(gtin);
                if (companyDecCnt <= 0)
                    companyDecCnt = 7;

                string cmp = GetGTIN14CompanyPrefix(gtin).Substring(0, companyDecCnt);
                SetCompany(cmp);
            }

            /// <summary>
            /// Cached partition layout; null means none has been chosen yet.
            /// </summary>
            BinaryCoding.CodingScheme.PartitionCoding partitionCoding;

            public BinaryCoding.CodingScheme.PartitionCoding Partition
            {
                get
                {
                    // Chosen lazily from the owner's current company digit count and reference.
                    // This can throw when no partition of the scheme fits them.
                    if (partitionCoding == null)
                        partitionCoding = _epc.SelectPartitionCoding();
                    return partitionCoding;
                }
                // Sets the count directly from the partition's company digits, without going
                // through the CompanyDigitCount setter, which would null the partition just
                // stored. The decoder relies on this to give the company the digit count of its
                // layout.
                set
                {
                    if (partitionCoding != value)
                        _epc.ClearWrongDecodedArray();
                    partitionCoding = value;
                    if (partitionCoding != null)
                        _companyDigitCount = partitionCoding.CompanyPrefixDigits;
                }
            }

            /// <summary>
            /// The setter goes through the decimal text, so leading zeros are lost and the digit
            /// count is recomputed. Set CompanyDigitCount afterwards to restore them.
            /// </summary>
            public ulong Company
            {
                get { return _company; }
                set
                {
                    SetCompany(value.ToString());
                }
            }

            public int CompanyDigitCount
            {
                get { return _companyDigitCount; }
                set
                {
                    // Only a real change clears the owner's array and forgets the partition;
                    // assigning the same count keeps both.
                    if (_companyDigitCount != value)
                    {
                        _epc.ClearWrongDecodedArray();
                        partitionCoding = null;
                    }
                    _companyDigitCount = value;
                }
            }

            public string GetCompanyEAN13PrefixString()
            {
                return GetCompanyEANPrefixString(6);
            }
            public string GetCompanyEAN8PrefixString()
            {
                return GetCompanyEANPrefixString(3);
            }
            /// <summary>
            /// For the custom companies 0 and 4, the prefix is the shared custom prefix when the
            /// company is 0 and one is set, otherwise "2". Company 4, as the EAN-8 setter stores
            /// codes starting with 2, therefore always yields "2".
            /// </summary>
            private string GetCompanyEANPrefixString(int defaultLen)
            {
                if (IsCustom)
                {
                    if (Company == 0 && CustomCompanyPrefix != 0)
                        return CustomCompanyPrefix.ToString();
                    return "2";
                }
                if (Company == CustomCompanyPrefix)
                {
                    return CustomCompanyPrefix.ToString();
                }
                defaultLen = Partition.CompanyPrefixDigits;
                string len = "";
                len.PadLeft(defaultLen, '0');
                return Company.ToString(len);
            }

            /// <summary>
            /// For a non-custom company, the reference is zero-padded so that prefix and reference
            /// together fill 12 digits: with a 7-digit partition prefix, 42 becomes "00042".
            /// Reading Partition may select one and can throw if none fits. Custom companies get
            /// the plain decimal value.
            /// </summary>
            public string GetItemReferenceString(ulong referenceValue)
            {
                if (IsCustom)
                {
                    return referenceValue.ToString();
                }
                var format = new string('0', 12 - Partition.CompanyPrefixDigits);
                return referenceValue.ToString(format);
            }

            #region Object method overloads

            public override string ToString()
            {
                return Company.ToString();
            }

            /// <summary>
            /// Two holders are equal when their company numbers match. Digit count and partition
            /// are ignored, so 12345 stored with 6 digits and with 7 digits compare equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj != null
                    && obj is CompanyPrefixInfo)
                {
                    return this.Company.Equals((obj as CompanyPrefixInfo).Company);
                }
                return false;
            }

            /// <summary>
            /// Hashes only the company number, matching Equals.
            /// </summary>
            public override int GetHashCode()
            {
                return this.Company.GetHashCode();
            }
            #endregion

            #region Cast conversions

            /// <summary>
            /// Lets the holder stand in for its number, for example in company == 0 in Encode, the
            /// (long) cast in UriValue and the bit-fit test in IsApplicableTo.
            /// </summary>
            public static implicit operator ulong(CompanyPrefixInfo d)
            {
                return d.Company;
            }
            public static implicit operator long(CompanyPrefixInfo d)
            {
                return (long)d.Company;
            }
            #endregion
        }
        #endregion



        #region Reference
        /// <summary>
        /// Ссылка
        /// </summary>
        [RfidField(RfidBankId.EPC)]
        public ulong Reference
        {
            // A changed value clears the stored wrong-decoded array. Factories and parsers that
            // write the reference field directly skip that step.
            get { return reference; }
            protected set
            {
                if (reference != value)
                    ClearWrongDecodedArray();
                reference = value;
            }
        }
        private ulong reference;
        #endregion

        #region Serial
        /// <summary>
        /// Серийный номер
        /// </summary>
        [RfidField(RfidBankId.EPC)]
        public string Serial
        {
            // Serials are compared by string value, so assigning an equal string leaves the stored
            // array in place.
            get { return serial; }
            set
            {
                if (serial != value)
                    ClearWrongDecodedArray();
                serial = value;
            }
        }
        private string serial;
        #endregion

        #region FilterValue
        /// <summary>
        /// Код назначения
        /// </summary>
        [RfidField("filter", RfidBankId.EPC, 8, 3)]
        public EpcFilterValue FilterValue { get; private set; }
        #endregion


        #endregion

        // Прикладной ID		                                 
        #region EPCTagURI
        /// <summary>
        /// URI идентификатора EPC
        /// Tag EPC
        /// </summary>
        public string EPCTagURI
        {
            // Unlike URI, the tag URI includes the filter value. The scheme part comes from
            // EPCSchemeHelper, not from the type name.
            get
            {
                return "urn:epc:tag:" + EPCSchemeHelper.GetEPCTagURIPrefix(EpcScheme) + ":" + EPCTagURIValue;
            }
        }
        #endregion

        #region EPCTagURIValue
        /// <summary>
        /// Получить идентификатор EPC в формате condensed EPC URI
        /// </summary>
        public string EPCTagURIValue
        {
            get
            {
                // Filter 1, company 4600001 in a 7-digit partition, reference 12345 and serial 100
                // give "1.4600001.012345.100" when the scheme carries a serial.
                string tag = FilterValue.Value.ToString() + "." + UriValue;
                return tag;
            }
        }
        #endregion

        #region URI
        /// <summary>
        /// URI идентификатора.
        /// </summary>
        public string URI
        {
            get
            {
                // The scheme part is the lower-cased runtime type name, so an Sgtin gives
                // "urn:epc:id:sgtin:...".
                System.Text.StringBuilder sb = new System.Text.StringBuilder("urn:epc:id:").Append(GetType().Name.ToLower()).Append(':');
                sb.Append(UriValue);
                return sb.ToString();
            }
        }
        /// <summary>
        /// Идентификатор для URI.
        /// </summary>
        public virtual string UriValue
        {
            // With a partition, company and reference are zero-padded to the partition's digit
            // counts, so the URI keeps leading zeros; without one they are written as plain
            // numbers. Reading Partition may select one here and throw when none fits.
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                if (company.Partition != null)
                    sb.Append(company.Company.ToString(company.Partition.CompanyPrefixFormatString)).
                        Append('.').
                        Append(reference.ToString(company.Partition.ItemReferenceFormatString));
                else
                    sb.Append((long)company).
                        Append('.').
                        Append(reference);
                // For schemes that carry a serial, a missing serial is written as ".0", so the URI
                // keeps the same number of fields.
                if (EPCSchemeHelper.NeedAddSerialToURI(EpcScheme))
                {
                    if (serial != null)
                        sb.Append('.').Append(serial);
                    else
                        sb.Append(".0");
                }
                return sb.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Asks the first coding scheme of this EPC's scheme for a fitting partition. It returns
        /// null when the scheme has no binary coding; Encode turns that into NotSupportedException,
        /// and UriValue writes an unpadded URI.
        /// </summary>
        BinaryCoding.CodingScheme.PartitionCoding SelectPartitionCoding()
        {
            foreach (BinaryCoding.CodingScheme codsch in BinaryCoding.GetCodingSchemes(EpcScheme))
                return codsch.GetPartitionCoding(this);
            return null;
        }

        #region Compatible
        /// <summary>
        /// Метод тестирует только соответствует ли длина строки заявленной.
        /// </summary>
        /// <param name="epc"></param>
        /// <returns></returns>
        public static bool Compatible(string epc)
        {
            // 24 hex digits are exactly 96 bits, the size of the codings registered here. Only
            // upper-case A–F pass, and a null string throws on the Length access.
            if (epc.Length != 24)
                return false;
            foreach (char c in epc)
            {
                if (!char.IsDigit(c) && (c < 'A' || c > 'F'))
                    return false;
            }
            return true;
        }
        #endregion
        
        #region CastSchemeSpecific
        /// <summary>
        /// SGTIN.
        /// 
        /// </summary>
        public Sgtin SGTIN { get { return this as Sgtin; } }

        /// <summary>
        /// Like SGTIN, these casts return null for an instance of another scheme, including an
        /// error Epc.
        /// </summary>
        public Gdti GDTI { get { return this as Gdti; } }

        public Sscc SSCC { get { return this as Sscc; } }

        #endregion
        #region ObjectIdentity override
        /// <summary>
        /// An error Epc shows its bracketed message; any other shows the id URI, which may throw
        /// when no partition fits.
        /// </summary>
        public override string ToString()
        {
            if (errorString != null)
                return errorString;
            return URI;
        }
        #endregion

        #region sourceEpc

        /// <summary>
        /// Drops the leading indicator digit of a 14-digit GTIN, so the GS1 company prefix starts
        /// at index 0. Null, empty and other lengths come back unchanged.
        /// </summary>
        public static string GetGTIN14CompanyPrefix(string gtin)
        {
            if (string.IsNullOrEmpty(gtin))
                return gtin;
            if (gtin.Length == 14)
            {
                return gtin.Substring(1);
            }
            return gtin;
        }
        #endregion


		/// <summary>
		/// Document identifier whose reference field holds the document type.
		/// </summary>
		public class Gdti : Epc
		{
            
            internal Gdti()
				: base(EpcScheme.GDTI)
			{
			}
			public uint DocumentType
			{
				get { return (uint)Reference; }
			}

			#region ObjectIdentity override
			public override string ToString()
			{
				if (ErrorString != null)
					return ErrorString;
				// A null serial leaves the part after the dot empty, for example "12.".
				return DocumentType.ToString() + '.' + Serial;
			}
			#endregion
		}
	
		#region

        /// <summary>
        /// Serialised trade item. Besides the binary fields, it converts the company and item
        /// reference to and from GTIN-14, EAN-13 and EAN-8 text.
        /// </summary>
        public class Sgtin : Epc
        {
            /// <summary>
            /// Static, so one value is shared by every Sgtin and read by the EAN-13 and EAN-8
            /// setters. It is separate from the custom prefix used when formatting EAN prefixes.
            /// </summary>
            static uint companyPrefix;
			private object findedProduct;

            internal Sgtin()
                : base(EpcScheme.SGTIN)
            {
            }


            /// <summary>
            /// When nonzero, EAN-13 and EAN-8 strings that start with its decimal text are split at
            /// that text's length instead of using the GCP lookup.
            /// </summary>
            public static uint CompanyPrefix
            {
                get { return companyPrefix; }
                set { companyPrefix = value; }
            }



            #region свойства
            /// <summary>
            /// Код продукта (номер по порядку).
            /// Product Code (number on order).
            /// </summary>
            [RfidField(RfidBankId.EPC)]
            public uint ItemNumber
            {
                // The reference cast to 32 bits. SGTIN-96 item references are at most 24 bits
                // wide, so decoded tags keep their whole value.
                get { return (uint)Reference; }
            }

            #region свойства кодирования EAN13
            [RfidField(RfidBankId.EPC)]
            public string GTIN
            {
                get
                {
                    if (ErrorString != null)
                        return ErrorString;

                    string cprefix, itemref;
                    int required0count;
                    // Without a partition, the company is padded to 7 digits and zeros are
                    // inserted after the indicator digit until the text is 14 characters long.
                    if (company.Partition == null)
                    {
                        cprefix = Company.ToString("0000000");
                        itemref = Reference.ToString();
                        required0count = 14 - (cprefix.Length + itemref.Length);
                        // A reference too long for 14 characters gives a bracketed message instead
                        // of an exception.
                        if (required0count < 0)
                            return '[' + SR.Invalid_GTIN_cannot_evaluate + ']';
                        string gtin = itemref[0] + new string('0', required0count) + cprefix + itemref.Substring(1);
                        return gtin;
                    }
                    else
                    {
                        // With a partition, company and reference are padded to the partition's
                        // digit counts, which add up to 13 for every SGTIN-96 partition. The first
                        // reference digit is the indicator and goes in front. Example: a 7-digit
                        // partition with company 4600001 and reference 12345 gives "0" + "4600001"
                        // + "12345", then the check digit.
                        var compPrefix = Company.ToString();
                        compPrefix = compPrefix.PadLeft(company.Partition.CompanyPrefixDigits, '0');
                        var item = Reference.ToString();
                        item = item.PadLeft(company.Partition.ItemReferenceDigits, '0');
                        string gtin = string.Format("{0}{1}{2}", item[0], compPrefix, item.Substring(1));
                        var cs = Alnotor.GS1.GTIN14.GetCheckSum(gtin);
                        gtin += cs.ToString();
                        return gtin;
                    }
                }
                // Dispatches by length: up to 8 characters is an EAN-8 (left-padded to 8), 9 to 13
                // an EAN-13 (padded to 13), and 14 a GTIN-14. A GTIN-14 with indicator 0 names the
                // same item as its last 13 digits, so it goes the EAN-13 way; other indicators use
                // the GCP split. An empty string becomes "00000000", which yields company 0 and
                // reference 0.
                set
                {
                    if (value == null)
                        throw new ArgumentNullException("GTIN");

                    if (value.Length > 14)
                        throw new ArgumentException(string.Format(SR.Invalid_GTIN, value), "GTIN");

                    if (value.Length <= 8)
                    {
                        EAN8 = new string('0', 8 - value.Length) + value;
                        return;
                    }
                    if (value.Length <= 13)
                    {
                        EAN13 = new string('0', 13 - value.Length) + value;
                        return;
                    }

                    if (value.Length == 14)
                    {
                        if (value[0] == '0')
                        {
                            EAN13 = value.Substring(1);
                            return;
                        }
                        SetCompanyAndRefByGTIN14(value);
                    }


                   
                }
            }
            #endregion

            /// <summary>
            /// Splits a GTIN-14 into company and reference; the reference is the indicator digit
            /// followed by the digits between the company prefix and the check digit. Example:
            /// "14600001123457" with a 7-digit company gives company 4600001 and reference "1" +
            /// "12345" = 112345.
            /// </summary>
            private void SetCompanyAndRefByGTIN14(string gtin)
            {
                if (string.IsNullOrEmpty(gtin) || gtin.Length != 14)
                {
                    throw new ArgumentException(LR.Get("GTIN-14 must contain 14 characters"));
                }

                // Indicator 0 adds nothing to the reference, so the EAN-13 path handles it.
                if (gtin[0] == '0')
                {
                    this.EAN13 = gtin.Substring(1);
                    return;
                }


                company.SetCompanyByGTIN(gtin);
                int pos = company.CompanyDigitCount + 1;
                string itemRef = gtin[0] + gtin.Substring(pos, gtin.Length - pos - 1);
                reference = ulong.Parse(itemRef);
            }

            [RfidField(RfidBankId.EPC)]
            public string EAN13
            {
                get
                {
                    if (errorString != null)
                        return errorString;

                    // An empty SGTIN shows thirteen zeros with no check digit calculation.
                    if (Company == 0 && ItemNumber == 0)
                        return "0000000000000";

                    // The prefix follows the holder's custom-prefix rules, and the reference is
                    // padded to the partition.
                    string cprefix = company.GetCompanyEAN13PrefixString();
                    string itemref = company.GetItemReferenceString(Reference);

                    // EAN-13 has 12 data digits plus a check digit. When prefix and reference
                    // together are longer than 12, a bracketed message is returned.
                    int required0count = 12 - (cprefix.Length + itemref.Length);
                    if (required0count < 0)
                        return '[' + SR.Invalid_EAN13_cannot_evaluate + ']';

                    // The padding zeros are inserted at index 0, so both branches give zeros +
                    // prefix + reference. Example: custom company 0 with no shared custom prefix
                    // and reference 12345 gives "000000" + "2" + "12345" before the check digit.
                    StringBuilder sb = new StringBuilder(cprefix, 13);
                    if (company.IsCustom)
                        sb.Append(itemref);
                    if (required0count > 0)
                        sb.Insert(0, "0", required0count);
                    if (!company.IsCustom)
                        sb.Append(itemref);
                    // GTIN14.GetCheckSum is applied to the 12 data digits and its result appended.
                    sb.Append(Alnotor.GS1.GTIN14.GetCheckSum(sb.ToString()));
                    return sb.ToString();
                }
                set
                {


                    if (value == null)
                        throw new ArgumentNullException("EAN13");
                    foreach (char c in value)
                        if (!char.IsDigit(c))
                            throw new ArgumentException(string.Format(SR.Invalid_EAN13, value), "EAN13");
                    if (value.Length != 12 && value.Length != 13)
                        throw new ArgumentException(string.Format(SR.Invalid_EAN13, value), "EAN13");
                    uint itemRef;
                    string compPrefixStr = CompanyPrefix.ToString();
                    // The shared Sgtin.CompanyPrefix takes priority over the GCP lookup whenever
                    // the value starts with its digits. The item reference is what lies between
                    // that prefix and the final digit.
                    if ((CompanyPrefix != 0) && value.StartsWith(compPrefixStr))
                    {
                        Company = CompanyPrefix;
                        // Отбрасываем префикс компании
                        string itemrefs = value.Substring(compPrefixStr.Length, value.Length - compPrefixStr.Length - 1);
                        try
                        {
                            itemRef = uint.Parse(itemrefs);
                        }
                        catch (OverflowException)
                        {
                            // An item reference beyond the uint range is reported as an
                            // ArgumentException naming EAN13.
                            throw new ArgumentException(string.Format(SR.Item_reference_too_big_for_EAN13, itemrefs), "EAN13");
                        }
                    }
                    else
                    {
                        // Otherwise the GCP table gives the company length. With 7,
                        // "4600001123457" splits into company 4600001 and reference 12345, and the
                        // last digit is taken as the check digit.
                        company.SetCompanyByGTIN(value);
                        int trimLen = company.CompanyDigitCount;
                        itemRef = uint.Parse(value.Substring(trimLen, value.Length - trimLen - 1));
                    }
                    // Going through Reference clears the stored wrong-decoded array when the value
                    // changes. The error state is then reset, so the getters compute codes again.
                    Reference = itemRef;
                    this.errorString = null;
                    IsValid = true;
                }
            }

            [RfidField(RfidBankId.EPC)]
            public string EAN8
            {
                get
                {
                    if (errorString != null)
                        return errorString;
                    // An empty SGTIN shows eight zeros with no check digit calculation.
                    if (Company == 0 && ItemNumber == 0)
                        return "00000000";
                    string cprefix = company.GetCompanyEAN8PrefixString();
                    string itemref = Reference.ToString();
                    // EAN-8 has 7 data digits plus a check digit; the reference is not padded
                    // here.
                    int required0count = 7 - (cprefix.Length + itemref.Length);
                    if (required0count < 0)
                        return '[' + SR.Invalid_EAN8_cannot_evaluate + ']';

                    // Unlike EAN-13, zeros are appended. A custom company gets prefix + reference
                    // + zeros, any other company prefix + zeros + reference. Company 4 with
                    // reference 123456 gives "2" + "123456", and company 460 with reference 1234
                    // gives "460" + "1234"; each then gets its check digit.
                    StringBuilder sb = new StringBuilder(cprefix, 8);
                    if (company.IsCustom)
                        sb.Append(itemref);
                    if (required0count > 0)
                        sb.Append('0', required0count);
                    if (!company.IsCustom)
                        sb.Append(itemref);
                    sb.Append(Alnotor.GS1.GTIN14.GetCheckSum(sb.ToString()));
                    return sb.ToString();
                }
                set
                {
                    if (value == null)
                        throw new ArgumentNullException("EAN8");
                    foreach (char c in value)
                        if (!char.IsDigit(c))
                            throw new ArgumentException(string.Format(SR.Invalid_EAN8, value), "EAN8");
                    if (value.Length != 7 && value.Length != 8)
                        throw new ArgumentException(string.Format(SR.Invalid_EAN8, value), "EAN8");

                    uint itemRef;
                    string compPrefixStr = CompanyPrefix.ToString();
                    if ((CompanyPrefix != 0) && value.StartsWith(compPrefixStr))
                    {
                        Company = CompanyPrefix;
                        // Отбрасываем префикс компании
                        string itemrefs = value.Substring(compPrefixStr.Length, value.Length - compPrefixStr.Length - 1);
                        try
                        {
                            itemRef = uint.Parse(itemrefs);
                        }
                        catch (OverflowException)
                        {
                            throw new ArgumentException(string.Format(SR.Item_reference_too_big_for_EAN13, itemrefs), "EAN8");
                        }
                    }
                    else if (value[0] == '2')
                    {
                        Company = 4; //Custom EAN-8 Data Capture Agency Prefix
                        string itemrefs = value.Substring(1, 6);
                        try
                        {
                            itemRef = uint.Parse(itemrefs);
                        }
                        catch (OverflowException)
                        {
                            throw new ArgumentException(string.Format(SR.Item_reference_too_big_for_EAN13, itemrefs), "EAN8");
                        }
                    }
                    else
                    {
                        // Any other code is split into a 3-digit company and a 4-digit reference:
                        // "46012345" gives company 460 and reference 1234. The company's digit
                        // count becomes 6, because SetCompany never goes below 6.
                        company.SetCompany(value.Substring(0, 3));
                        itemRef = uint.Parse(value.Substring(3, 4));
                    }
                    Reference = itemRef;
                    this.errorString = null;
                    IsValid = true;
                }
            }
            #endregion


            #region ObjectIdentity override

            /// <summary>
            /// Joins GTIN and serial with a dot; an error SGTIN shows its message instead.
            /// </summary>
            public override string ToString()
            {
                if (errorString != null)
                    return errorString;
                return GTIN + '.' + Serial;
            }

            /// <summary>
            /// Two SGTINs are equal when filter value, company number, 32-bit item number and
            /// serial text all match. Company digit count and partition are not compared.
            /// </summary>
            public override bool Equals(object obj)
            {
                Sgtin sgtin = obj as Sgtin;
                if (sgtin == null)
                    return base.Equals(obj);
                return FilterValue == sgtin.FilterValue
                    && company.Equals(sgtin.company)
                    && ItemNumber == sgtin.ItemNumber
                    && string.Equals(serial, sgtin.serial);
            }
            #endregion
            #region  fixGTIN
            /// <summary>
            /// For company 0, builds a copy whose company is the first 6 EAN-13 digits and whose
            /// reference is the next 6, copying filter and serial. Example: shared custom prefix
            /// 460000 and reference 123456 give EAN-13 "460000123456" plus a check digit, so the
            /// copy has company 460000 and reference 123456. This instance stays unchanged.
            /// </summary>
            internal Epc AlterEPCforCustomCompanyCoding()
            {
                if (Company != 0)
                    return this;
                Sgtin se = new Sgtin();
                se.FilterValue = FilterValue;
                se.serial = serial;
                string compet = this.EAN13;
                se.Company = ulong.Parse(compet.Substring(0, 6));
                se.Reference = ulong.Parse(compet.Substring(6, 6));
                return se;
            }
            #endregion wrong encoded types fix


            /// <summary>
            /// An SGTIN counts as old-style only when its company has 8 digits and GTIN characters
            /// 1 and 2, the start of the company prefix, are "02" or "04". Any exception while
            /// building the GTIN counts as not old-style.
            /// </summary>
            [ComVisible(false)]
            internal bool IsOldWrongEncodedSGTIN()
            {
                try
                {
                    if (company.CompanyDigitCount != 8)
                        return false;
                    string gtin = GTIN;
                    string header_info = gtin.Substring(1, 2);
                    if ((string.Compare(header_info, "02") != 0)
                        && (string.Compare(header_info, "04") != 0))
                        return false;
                    return true;
                }
                catch
                {
                }
                return false;
            }







            /// <summary>
            /// The order matters. The current bytes are encoded while the 8-digit partition is
            /// still cached. Then the digit count drops to 7, which forgets the partition and
            /// clears the stored array, and only after that are the bytes saved. Saving before
            /// changing the count would let the setter wipe them.
            /// </summary>
            [ComVisible(false)]
            internal override void CorrectOldWrongEncoded()
            {
                // Every decoded SGTIN starts with no saved array, even when it is not old-style.
                ClearWrongDecodedArray();
                if (!IsOldWrongEncodedSGTIN())
                    return;

                // Такие метки спокойно декодируются старой версией,
                // но вот кодирование у них неправильное.Правильней перекодировать метки, чтобы они работали и старым ПО

                byte[] buff = Encode(true);
                CompanyDigitCount = 7;
                SaveWrongDecodedArray(buff);
            }


            /// <summary>
            /// Looks up a product by the 13-digit EAN-13 text; error text and other lengths give
            /// null. Lookup failures are logged and give null instead of an exception.
            /// </summary>
            public object SelectedProduct
            {
                get
                {
                    if (findedProduct != null)
                        return findedProduct;
                    string code = this.ProductSearchCode;
                    if (string.IsNullOrEmpty(code) || code.Length != 13)
                        return null;

                    try
                    {
                        return RfidProductsProvider.ProductsProvider.SelectedProduct(code);
                    }
                    catch (Exception ex)
                    {
                        Log.Write("Epc.Sgtin.SelectedProduct", ex);
                    }
                    return null;
                }
            }



            /// <summary>
            /// Always the EAN-13 text, which may be a bracketed message.
            /// </summary>
            public string ProductSearchCode
            {
                get
                {
                    return this.EAN13;
                }
            }


        }
		#endregion
		#region Sscc

        /// <summary>
        /// Serial shipping container code. When built by the string parser, its reference field
        /// holds the extension digit followed by the serial reference.
        /// </summary>
        public class Sscc : Epc
        {

            internal Sscc()
                : base(EpcScheme.SSCC)
            {
            }


            public ulong Extension
            {
                get { return Reference; }
            }

            #region ObjectIdentity override

            public override string ToString()
            {
                if (errorString != null)
                    return errorString;
                // Joins company and extension as plain decimal numbers, without padding or check
                // digit.
                return Company.ToString() + Extension.ToString();
            }

            #endregion
        }
        #endregion
		#region BinaryCoding

        /// <summary>
        /// Defines the header values and binary encodings schemes for the Electronic Product Code (EPC).
        /// </summary>
        internal static class BinaryCoding
        {
            #region Constants
            /// <summary>
            /// Defines the offset of the header value in the EPC.
            /// </summary>
            public const int EPCHeaderValueOffset = 0;

            /// <summary>
            /// Defines the length of the header value in the EPC.
            /// </summary>
            public const int EPCHeaderValueLength = 8;

            /// <summary>
            /// Defines the offset of the filter value in the EPC.
            /// </summary>
            public const int FilterOffset = 8;

            /// <summary>
            /// Defines the length of the filter value in the EPC.
            /// </summary>
            public const int FilterLength = 3;

            /// <summary>
            /// Defines the offset of the partition value in the EPC.
            /// </summary>
            public const int PartitionOffset = 11;

            /// <summary>
            /// Defines the length of the partition value in the EPC.
            /// </summary>
            public const int PartitionLength = 3;
            #endregion

            #region Coding schemes
            /// <summary>
            /// One coding per supported 96-bit header. The static constructor fills these and
            /// registers each one in CodingScheme.schemeLookup.
            /// </summary>
            private static CodingScheme sgtin96;
            private static CodingScheme gdti96;
            private static CodingScheme sscc96;
            private static CodingScheme giai96;
            private static CodingScheme grai96;

            /// <summary>
            /// Gets the SGTIN-96 coding scheme.
            /// </summary>
            public static CodingScheme SGTIN96 { get { return sgtin96; } }

            /// <summary>
            /// Get the GDTI-96 coding scheme.
            /// </summary>
            public static CodingScheme GDTI96 { get { return gdti96; } }

            /// <summary>
            /// Gets the SSCC-96 coding scheme.
            /// </summary>
            public static CodingScheme SSCC96 { get { return sscc96; } }

            /// <summary>
            /// Gets the GIAI-96 coding scheme.
            /// </summary>
            public static CodingScheme GIAI96 { get { return giai96; } }

            /// <summary>
            /// Gets the GRAI-96 coding scheme.
            /// </summary>
            public static CodingScheme GRAI96 { get { return grai96; } }

            /// <summary>
            /// Runs before the first use of any BinaryCoding member, so GetCodingScheme and
            /// GetCodingSchemes always see these five registrations. Each PartitionCoding gives
            /// company-prefix and item-reference widths in bits. Within a scheme, the two widths of
            /// every partition add up to the same total, so the serial starts at one fixed offset.
            /// </summary>
            static BinaryCoding()
            {
                // SGTIN-96: company and item share 44 bits, so the serial starts at bit 58 and
                // takes 38 bits, 96 in all. In digits the partitions run from 12+1 to 6+7, 13
                // digits each.
                sgtin96 = new CodingScheme(
                    HeaderValue.SGTIN96,
                    38,
                    new CodingScheme.PartitionCoding(0, 40, 4),
                    new CodingScheme.PartitionCoding(1, 37, 7),
                    new CodingScheme.PartitionCoding(2, 34, 10),
                    new CodingScheme.PartitionCoding(3, 30, 14),
                    new CodingScheme.PartitionCoding(4, 27, 17),
                    new CodingScheme.PartitionCoding(5, 24, 20),
                    new CodingScheme.PartitionCoding(6, 20, 24));

                // GDTI-96: company and document type share 41 bits, and the serial starts at bit
                // 55 with 41 bits. The item width of partition 3 is the PartitionOffset constant,
                // which is 11.
                gdti96 = new CodingScheme(
                    HeaderValue.GDTI96,
                    41,
                    new CodingScheme.PartitionCoding(0, 40, 1),
                    new CodingScheme.PartitionCoding(1, 37, 4),
                    new CodingScheme.PartitionCoding(2, 34, 7),
                    new CodingScheme.PartitionCoding(3, 30, PartitionOffset),
                    new CodingScheme.PartitionCoding(4, 27, 14),
                    new CodingScheme.PartitionCoding(5, 24, 17),
                    new CodingScheme.PartitionCoding(6, 20, 21));

                // SSCC-96: company and reference share 58 bits, then 24 bits from bit 72, which
                // the decoder passes to FromSSCC as the reserved text.
                sscc96 = new CodingScheme(
                    HeaderValue.SSCC96,
                    24,
                    new CodingScheme.PartitionCoding(0, 40, 18),
                    new CodingScheme.PartitionCoding(1, 37, 21),
                    new CodingScheme.PartitionCoding(2, 34, 24),
                    new CodingScheme.PartitionCoding(3, 30, 28),
                    new CodingScheme.PartitionCoding(4, 27, 31),
                    new CodingScheme.PartitionCoding(5, 24, 34),
                    new CodingScheme.PartitionCoding(6, 20, 38));

                // GIAI-96: company and asset reference fill all 82 bits after the partition, so
                // there is no serial field.
                giai96 = new CodingScheme(
                    HeaderValue.GIAI96,
                    0,
                    new CodingScheme.PartitionCoding(0, 40, 42),
                    new CodingScheme.PartitionCoding(1, 37, 45),
                    new CodingScheme.PartitionCoding(2, 34, 48),
                    new CodingScheme.PartitionCoding(3, 30, 52),
                    new CodingScheme.PartitionCoding(4, 27, 55),
                    new CodingScheme.PartitionCoding(5, 24, 58),
                    new CodingScheme.PartitionCoding(6, 20, 62));

                // GRAI-96: the company and asset type widths are the same as SGTIN-96, with a
                // serial length of 0, so the decoded serial is empty.
                grai96 = new CodingScheme(
                    HeaderValue.GRAI96,
                    0,
                    new CodingScheme.PartitionCoding(0, 40, 4),
                    new CodingScheme.PartitionCoding(1, 37, 7),
                    new CodingScheme.PartitionCoding(2, 34, 10),
                    new CodingScheme.PartitionCoding(3, 30, 14),
                    new CodingScheme.PartitionCoding(4, 27, 17),
                    new CodingScheme.PartitionCoding(5, 24, 20),
                    new CodingScheme.PartitionCoding(6, 20, 24));

                _ = SGTIN96;
                _ = GDTI96;
                _ = SSCC96;
                _ = GIAI96;
                _ = GRAI96;
            }


            #endregion

            #region Queries
            /// <summary>
            /// Gets the coding schema for the given header value.
            /// </summary>
            /// <param name="headerValue">The header value for which the coding scheme should be queried.</param>
            /// <returns>The coding scheme for the given header value; otherwise null.</returns>
            public static CodingScheme GetCodingScheme(byte headerValue)
            {
                // Returns null for header bytes without a registered coding, which Epc.Decode
                // turns into an error.
                CodingScheme result;
                if (CodingScheme.schemeLookup.TryGetValue(headerValue, out result))
                    return result;
                return null;
            }

            /// <summary>
            /// Gets the coding schema for the given header value.
            /// </summary>
            /// <param name="headerValue">The header value for which the coding scheme should be queried.</param>
            /// <returns>The coding scheme for the given header value; otherwise null.</returns>
            public static CodingScheme GetCodingScheme(HeaderValue headerValue)
            {
                if (headerValue == null)
                    throw new ArgumentNullException("headerValue");
                return GetCodingScheme(headerValue.Value);
            }

            /// <summary>
            /// Gets an enumeration over all codings schemes which matches to the given EPC scheme.
            /// </summary>
            /// <param name="scheme">The EPC scheme to find matching coding schemes for.</param>
            /// <returns>An enumeration over zero or more <see cref="CodingScheme"/> instances.</returns>
            public static IEnumerable<CodingScheme> GetCodingSchemes(EpcScheme scheme)
            {
                // Filters the registry lazily. Dictionary order is not defined, so callers that
                // take the first match rely on there being only one coding per EPC scheme, as the
                // static constructor registers.
                foreach (CodingScheme codingScheme in CodingScheme.schemeLookup.Values)
                    if (codingScheme.HeaderValue.EpcScheme == scheme)
                        yield return codingScheme;
            }

            /// <summary>
            /// Test whether the specified 64 bit value fits into the given number of bits.
            /// </summary>
            /// <param name="value">The value to be tested.</param>
            /// <param name="numberOfBits">The number of bits to be checked.</param>
            /// <returns>True, when the value fits into the given number of bits; otherwise false.</returns>
            public static bool DoesValueFitInto(ulong value, int numberOfBits)
            {
                // Shifting out numberOfBits bits leaves zero only when the value needs no more
                // bits: 1000 fits in 10 bits (1000 >> 10 = 0) but not in 9. C# masks a ulong shift
                // count to 6 bits, and a width of 0 accepts only 0.
                return (value >> numberOfBits) == 0;
            }

            public static bool DoesValueFitIntoDigits(ulong value, int numberOfDigits)
            {
                return (System.Math.Log10(value) <= numberOfDigits);
            }

            /// <summary>
            /// Test whether the specified string value fits into the given number of bits. (7 bits used for character encoding)
            /// </summary>
            /// <param name="value">The value to be tested.</param>
            /// <param name="numberOfBits">The number of bits to be checked.</param>
            /// <returns>True, when the value fits into the given number of bits; otherwise false.</returns>
            public static bool DoesValueFitInto(string value, int numberOfBits)
            {
                // Counts 7 bits per character: 38 bits hold at most 5 characters (38 / 7 = 5), and
                // each must be ASCII. Null always fits.
                if (value == null)
                    return true;

                if (numberOfBits/7 < value.Length)
                {
                    return false;
                }

                foreach (char c in value)
                    if (c > 127)
                        return false;

                return true;
            }

            /// <summary>
            /// Tests whether the specified string value fits into the given number of bits. (7 bits used for character encoding)
            /// </summary>
            /// <param name="value">The value to be tested.</param>
            /// <param name="numberOfBits">The number of bits to be checked.</param>
            /// <param name="valueName">The name of the value which should be used in an <see cref="ArgumentException"/> when the check fails.</param>
            /// <param name="paramName">The name of the parameter which should be used in an <see cref="ArgumentException"/> when the check fails.</param>
            public static void CheckValueFitInto(string value, int numberOfBits, Encoding encoding, string valueName, string paramName)
            {
                // Throws instead of returning false. The length test always counts 7 bits per
                // character, while the per-character ASCII test runs only when the Encoding.ASCII
                // instance itself is passed.
                if (value != null)
                {
                    if (numberOfBits/7 < value.Length)
                    {
                        throw new ArgumentException(
                            string.Format(SR.Value_is_tool_long_to_fit_into_bits,
                                          valueName, value, numberOfBits), paramName);
                    }
                    if (encoding == Encoding.ASCII)
                        foreach (char c in value)
                            if (c > 127)
                            {
                                throw new ArgumentException(string.Format(SR.Illegal_char_for_ASCII,
                                    valueName, value, c), paramName);
                            }
                }
            }
            #endregion

            #region CodingScheme class
            internal class CodingScheme
            {
                #region Constructors
                /// <summary>
                /// The serial starts at the furthest end of company plus reference among the
                /// partitions; for SGTIN-96 that is 14 + 44 = 58, giving TotalLength 96. The new
                /// scheme is stored in the static lookup by header byte, replacing any earlier
                /// scheme with the same byte.
                /// </summary>
                internal CodingScheme(HeaderValue headerValue, int serialLength, params PartitionCoding[] partitionCodings)
                {
                    if (headerValue == null)
                        throw new ArgumentNullException("headerValue");

                    HeaderValue = headerValue;
                    int totalLength = 0;
                    foreach (PartitionCoding partitionCoding in partitionCodings)
                    {
                        this.partitionCodings.Add(partitionCoding);
                        int tmpLen = partitionCoding.ItemReferenceOffset + partitionCoding.ItemReferenceLength;
                        if (tmpLen > totalLength)
                            totalLength = tmpLen;
                    }
                    SerialLength = serialLength;
                    SerialOffset = totalLength;
                    TotalLength = totalLength + serialLength;

                    schemeLookup[headerValue.Value] = this;
                }
                #endregion

                public HeaderValue HeaderValue { get; private set; }

                public int TotalLength { get; private set; }

                public int SerialOffset { get; private set; }

                public int SerialLength { get; private set; }

                /// <summary>
                /// No scheme registered here has a serial length of 58 or more, so all of them
                /// report a numeric serial.
                /// </summary>
                public bool SerialIsAlphanumeric { get { return SerialLength >= 58; } }

                /// <summary>
                /// Static and filled only by the constructor. BinaryCoding's queries read it, and
                /// calling any of those static methods first runs BinaryCoding's static
                /// constructor, which fills it.
                /// </summary>
                internal static Dictionary<byte, BinaryCoding.CodingScheme> schemeLookup = new Dictionary<byte, BinaryCoding.CodingScheme>();

                #region EPC partition coding
                /// <summary>
                /// Represents the coding format of a EPC partition.
                /// </summary>
                internal class PartitionCoding
                {
                    #region Constructor
                    /// <summary>
                    /// a <see cref="BinaryCoding.CodingScheme.PartitionCoding"/> class.
                    /// </summary>
                    /// <param name="partition">The partition value for this EPC <see cref="partition"/>.</param>
                    public PartitionCoding(byte partition, int companyPrefixLength, int itemReferenceLength)
                    {
                        // Digit counts are the integer part of log10 of 2 raised to the bit width.
                        // 40 bits give log10(1099511627776) ≈ 12.04, so 12 digits; 24 bits give
                        // log10(16777216) ≈ 7.22, so 7. Format strings of that many zeros pad the
                        // numbers in URIs.
                        this.Partition = partition;
                        this.CompanyPrefixLength = companyPrefixLength;
                        this.CompanyPrefixDigits =
                            (int)System.Math.Log10(1UL << companyPrefixLength);
                        CompanyPrefixFormatString = new string('0', CompanyPrefixDigits);
                        this.ItemReferenceLength = itemReferenceLength;
                        this.ItemReferenceDigits =
                            (int)System.Math.Log10(1UL << itemReferenceLength);
                        ItemReferenceFormatString = new string('0', ItemReferenceDigits);
                    }
                    #endregion

                    public byte Partition { get; private set; }

                    /// <summary>
                    /// The company field always starts right after the 3-bit partition, at bit 14.
                    /// </summary>
                    public int CompanyPrefixOffset { get { return BinaryCoding.PartitionOffset + BinaryCoding.PartitionLength; } }

                    public int CompanyPrefixLength { get; private set; }

                    public int CompanyPrefixDigits { get; private set; }

                    public string CompanyPrefixFormatString { get; private set; }

                    /// <summary>
                    /// For SGTIN-96 partition 5, whose company field is 24 bits, the reference
                    /// starts at bit 38.
                    /// </summary>
                    public int ItemReferenceOffset { get { return CompanyPrefixOffset + CompanyPrefixLength; } }

                    public int ItemReferenceLength { get; private set; }

                    public int ItemReferenceDigits { get; private set; }

                    public string ItemReferenceFormatString { get; private set; }

                    #region Queries
                    /// <summary>
                    /// Test whether this partition coding is applicable to the given EPC
                    /// </summary>
                    /// <param name="epc">The EPC to test whether this partition coding may be used or not.</param>
                    /// <returns>True, when this partition coding may be used for encoding of the given EPC; otherwise false.</returns>
                    public bool IsApplicableTo(Epc epc)
                    {
                        // Checks bit widths only, not the digit counts that GetPartitionCoding
                        // compares. Encode uses it to decide whether a suggested partition can be
                        // kept.
                        return (BinaryCoding.DoesValueFitInto(epc.company, CompanyPrefixLength)) &&
                               (BinaryCoding.DoesValueFitInto(epc.Reference , ItemReferenceLength));
                    }
                    #endregion
                }
                #endregion

                #region PartitionCodingCollection class
                /// <summary>
                /// Represents a collection which allows to lookup PartitionCoding instances by there Ids.
                /// </summary>
                class PartitionCodingCollection : System.Collections.ObjectModel.KeyedCollection<byte, PartitionCoding>
                {
                    /// <summary>
                    /// Keys each layout by its 3-bit partition value, so Decode can look it up by
                    /// the bits it reads.
                    /// </summary>
                    protected override byte GetKeyForItem(PartitionCoding item)
                    {
                        return item.Partition;
                    }
                }
                #endregion

                private PartitionCodingCollection partitionCodings = new PartitionCodingCollection();

                // конструктор Epc из значений разбора HEX строки
                private delegate Epc CreateEpc(ulong company, uint reference, string serial);


                #region Encode / Decode

                #region Decode
                /// <summary>
                /// Turns hex text or raw bytes into a bit stream and decodes it with this scheme. A
                /// header belonging to another scheme throws.
                /// </summary>
                public Epc Decode(string epc)
                {
                    return Decode(new BitStream(epc));
                }

                public Epc Decode(byte[] epc)
                {
                    return Decode(new BitStream(epc));
                }

                /// <summary>
                /// метод для декодирования epc в Epc instance.
                /// </summary>
                /// <param name="epc"></param>
                /// <returns></returns>
                internal Epc Decode(BitStream bits)
                {
                    // These bit positions match the BinaryCoding constants: header at bits 0 to 7,
                    // filter at 8 to 10, partition at 11 to 13.
                    long headerValue = bits[0, 8];
                    if (headerValue != HeaderValue.Value)
                        throw new ArgumentException();

                    byte filterValue = (byte)bits[8, 3];
                    byte partition = (byte)bits[11, 3];

                    PartitionCoding coding = partitionCodings[partition];
                    if (coding == null)
                        throw new ArgumentException();

                    ulong company = (ulong) bits[coding.CompanyPrefixOffset, coding.CompanyPrefixLength];
                    // The reference is read as ulong, since the widest item field here (GIAI-96,
                    // 42 bits) is wider than 32 bits.
                    ulong reference = (ulong)bits[coding.ItemReferenceOffset, coding.ItemReferenceLength];
                    string serial = DecodeSerialNumber(bits);

                    Epc epc = null;

                    // The scheme of this coding's header picks the factory. SGTIN and GDTI
                    // references are narrowed to 32 bits, while GRAI, GIAI and SSCC keep all 64.
                    if (HeaderValue.EpcScheme == EpcScheme.SGTIN)
                        epc = FromSGTIN(filterValue, company, (uint)reference, serial);
                    else if (HeaderValue.EpcScheme == EpcScheme.GDTI)
                        epc = Epc.FromGDTI(filterValue, company, (uint)reference, serial);
                    else if (HeaderValue.EpcScheme == EpcScheme.GRAI)
                        epc = Epc.FromGRAI(filterValue, company, reference, serial);
                    else if (HeaderValue.EpcScheme == EpcScheme.GIAI)
                        epc = Epc.FromGIAI(filterValue, company, reference);
                    else if (HeaderValue.EpcScheme == EpcScheme.SSCC)
                        epc = FromSSCC(filterValue, company, reference, serial);
                    else
                        throw new NotSupportedException();

                    // Assigning the partition last makes the company digit count that of the
                    // layout, replacing the count the factory derived from the decimal text.
                    // Company 12345 from a 7-digit partition thus keeps 7 digits and re-encodes
                    // with the same partition.
                    epc.company.Partition = coding;
                    return epc;
                }

                private string DecodeSerialNumber(BitStream bits)
                {

                    // Schemes with no serial bits decode an empty serial rather than null.
                    if (SerialLength == 0)
                        return string.Empty;
                    // The serial field is read as a number and stored as its decimal text.
                    string serial = bits[SerialOffset, SerialLength].ToString();
                    return serial;
                }


    
                #endregion

                #region Encode


                /// <summary>
                /// Encodes and lets the scheme pick the partition.
                /// </summary>
                public byte[] Encode(Epc epc)
                {
                    return Encode(epc, null);
                }

                /// <summary>
                /// Builds a buffer of TotalLength / 8 bytes (12 for 96 bits) and writes header,
                /// filter, partition, company, reference and serial at their bit offsets.
                /// </summary>
                internal byte[] Encode(Epc epc, PartitionCoding suggestedCoding)
                {
                    if (epc.EpcScheme != HeaderValue.EpcScheme)
                        throw new ArgumentException();
                    BitStream buffer = new BitStream(new byte[TotalLength / 8]);
                    buffer[0, 8] = HeaderValue.Value;
                    buffer[8, 3] = epc.FilterValue.Value;
                    ulong serialInt = 0;
                    bool serialUseNumeric = false;
                    bool serialCouldBeEncodedNumeric = false;
                    // A null serial is written as numeric zero. Otherwise the serial counts as
                    // numeric if ulong.Parse accepts it with the invariant culture, and then it
                    // must fit the serial width. Text that ulong.Parse rejects, negative numbers
                    // included, is checked as 7-bit ASCII of at most SerialLength / 7 characters.
                    if (epc.serial == null)
                        serialUseNumeric = true;
                    else
                    {
                        try
                        {
                            serialInt = ulong.Parse(epc.serial, NumberStyles.Integer, CultureInfo.InvariantCulture);
                            serialCouldBeEncodedNumeric = true;
                        }
                        catch
                        {
                            serialInt = 0;
                        }
                    }

                    if (serialCouldBeEncodedNumeric)
                    {
                        serialUseNumeric = true;
                        if (!BinaryCoding.DoesValueFitInto(serialInt, SerialLength))
                            throw new ArgumentException();
                    }
                    else
                        BinaryCoding.CheckValueFitInto(epc.serial, SerialLength, Encoding.ASCII, "Serial", "epc");

                    CodingScheme.PartitionCoding partitionCoding;
                    // A suggested partition is kept only if company and reference fit its bit
                    // widths; otherwise the digit-based search picks one.
                    if (suggestedCoding == null || !suggestedCoding.IsApplicableTo(epc))
                        partitionCoding = GetPartitionCoding(epc);
                    else
                        partitionCoding = suggestedCoding;

                    buffer[PartitionOffset, 3] = partitionCoding.Partition;
                    // The holder converts implicitly to the company number here.
                    buffer[partitionCoding.CompanyPrefixOffset, partitionCoding.CompanyPrefixLength] = epc.company;
                    
                    buffer[partitionCoding.ItemReferenceOffset, partitionCoding.ItemReferenceLength] = (long)epc.reference;
                    if (serialUseNumeric)
                        buffer[SerialOffset, SerialLength] = (long)serialInt;
                    else
                        if (epc.serial!=null)
                    {
                        // Text serials are packed at 7 bits per character from SerialOffset, so
                        // "AB" writes 65 and then 66 into two consecutive 7-bit slots.
                        int offs = SerialOffset;
                        foreach (char c in epc.serial)
                        {
                            buffer[offs, 7] = (byte) c;
                            offs += 7;
                        }
                    }
                    return buffer.ToBytesArray();
                }

                /// <summary>
                /// Walks the partitions from the fewest company digits upwards. It takes the first
                /// one whose company digits are at least the holder's digit count and whose
                /// reference digits are at least the decimal length of the reference. Example with
                /// SGTIN-96: 7 company digits and reference 123456 skip the 6+7 partition and stop
                /// at 7+6. Reference 0 counts as one digit.
                /// </summary>
                internal CodingScheme.PartitionCoding GetPartitionCoding(Epc epc)
                {
                    bool companyOk = false;
                    bool referenceOk = false;
                    CodingScheme.PartitionCoding found = null;

                    foreach (CodingScheme.PartitionCoding partitionCoding in SortedPartionCoding)
                    {
                        if (epc.company.CompanyDigitCount <= partitionCoding.CompanyPrefixDigits)
                        {
                            companyOk = true;
                            if (epc.reference.ToString().Length <= partitionCoding.ItemReferenceDigits)
                            {
                                referenceOk = true;
                                found = partitionCoding;
                                break;
                            }
                        }
                    }
                    // When no partition accepts the company digit count, the message names both
                    // values. When some partitions accept the company but none the reference, only
                    // the reference is named.
                    if (!companyOk && !referenceOk)
                        throw new ArgumentException(string.Format(SR.Item_reference_and_company_prefix_too_big,
                                                                  epc.company, epc.reference, HeaderValue.DisplayName),
                                                    "epc");
                    if (!companyOk)
                        throw new ArgumentException(string.Format(SR.Company_prefix_too_big, epc.company,
                                                                  HeaderValue.DisplayName), "epc");
                    if (!referenceOk)
                        throw new ArgumentException(string.Format(SR.Item_reference_too_big, epc.reference,
                                                                  HeaderValue.DisplayName), "epc");
                    return found;
                }

                #endregion


                /// <summary>
                /// Builds a fresh sorted copy on each call, leaving the keyed collection in
                /// insertion order.
                /// </summary>
                IEnumerable<CodingScheme.PartitionCoding> SortedPartionCoding
                {
                    get
                    {
                        List<CodingScheme.PartitionCoding> list = new List<CodingScheme.PartitionCoding>();
                        foreach (CodingScheme.PartitionCoding partitionCoding in partitionCodings)
                            list.Add(partitionCoding);
                        list.Sort(PartitonComparation);
                        return list;
                    }
                }

                /// <summary>
                /// Orders by company digits only. The registered partitions of each scheme all
                /// differ in that count, so ties do not occur.
                /// </summary>
                private int PartitonComparation(CodingScheme.PartitionCoding p1, CodingScheme.PartitionCoding p2)
                {
                    if (p1.CompanyPrefixDigits > p2.CompanyPrefixDigits)
                        return 1;
                    if (p1.CompanyPrefixDigits < p2.CompanyPrefixDigits)
                        return -1;
                    return 0;
                }


                #endregion //Encode/Decode methods

            }
            #endregion

            #region HeaderValue

            /// <summary>
            /// Represents a header value.
            /// This class is similar to a byte but can keep additionally definitions like length, epc scheme and a display name
            /// </summary>
            internal class HeaderValue
            {
                #region Constructor
                /// <summary>
                /// its constructor
                /// </summary>
                /// <param name="scheme"></param>
                /// <param name="value"></param>
                /// <param name="length"></param>
                /// <param name="name"></param>
                /// <param name="isValid"></param>
                private HeaderValue(EpcScheme scheme, byte value, int length, string name, bool isValid)
                {
                    // Each instance registers itself by byte value. Dictionary.Add throws on a
                    // second registration of the same byte, so each value can be defined only
                    // once. The dictionary is created on the first registration.
                    EpcScheme = scheme;
                    Value = value;
                    EncodingLength = length;
                    DisplayName = name;
                    IsValid = isValid;
                    if (valuesLookup == null)
                        valuesLookup = new Dictionary<byte, HeaderValue>();
                    valuesLookup.Add(value, this);
                }
                #endregion

                #region Queries
                /// <summary>
                /// Throws ArgumentException for unregistered bytes. The static constructor
                /// registers all 256 values, so a byte argument always finds an entry.
                /// </summary>
                public static HeaderValue GetValue(byte value)
                {
                    HeaderValue result;
                    if (valuesLookup.TryGetValue(value,out result))
                        return result;
                    throw new ArgumentException("value");
                }
                #endregion
             
                #region Attributes

                public EpcScheme EpcScheme { get; private set; }

                public byte Value { get; private set; }

                /// <summary>
                /// False for reserved and unassigned headers; Epc.Decode uses it to choose between
                /// the not-supported and the invalid-header messages.
                /// </summary>
                public bool IsValid { get; private set; }

                /// <summary>
                /// Total bit length of the encoding the header names, for example 96 or 198, and 0
                /// for unassigned values.
                /// </summary>
                public int EncodingLength { get; private set; }

                public string DisplayName { get; private set; }
                #endregion

                #region Initialization
                private static Dictionary<byte, HeaderValue> valuesLookup;
                #region static values definition

                public static readonly HeaderValue GDTI96;
                public static readonly HeaderValue GSRN96;
                public static readonly HeaderValue DoD96;
                public static readonly HeaderValue SGTIN96;
                public static readonly HeaderValue SSCC96;
                public static readonly HeaderValue SGLN96;
                public static readonly HeaderValue GRAI96;
                public static readonly HeaderValue GIAI96;
                public static readonly HeaderValue GID96;
                public static readonly HeaderValue SGTIN198;
                public static readonly HeaderValue GRAI170;
                public static readonly HeaderValue GIAI202;
                public static readonly HeaderValue SGLN195;
                public static readonly HeaderValue GDTI113;

                #endregion

                #endregion

                #region Conversions

                /// <summary>
                /// These conversions let header objects be compared and stored as bytes. Converting
                /// a byte back goes through GetValue.
                /// </summary>
                public static implicit operator byte(HeaderValue value)
                {
                    return value.Value;
                }

                public static implicit operator HeaderValue(byte value)
                {
                    return GetValue(value);
                }
                #endregion




                   /// <summary>
                   /// The named EPC headers 44 to 58 come first, so the public fields are set. Then
                   /// every remaining byte from 0 to 255 gets a reserved entry with IsValid false,
                   /// leaving no gaps. Keep byte loops below 0xFF: a byte counter at 255 wraps to 0
                   /// on ++ and a &lt;= 0xFF test would never stop the loop, which is why 0xFF has
                   /// its own entry.
                   /// </summary>
                   static HeaderValue()
                {
                    GDTI96 = new HeaderValue(EpcScheme.GDTI, 44, 96, "GDTI-96", true);
                    GSRN96 = new HeaderValue(EpcScheme.GSRN, 45, 96, "GSRN-96", true);
                    DoD96 = new HeaderValue(EpcScheme.USDOD, 47, 96, "DoD-96", true);
                    SGTIN96 = new HeaderValue(EpcScheme.SGTIN, 48, 96, "SGTIN-96", true);
                    SSCC96 = new HeaderValue(EpcScheme.SSCC, 49, 96, "SSCC-96", true);
                    SGLN96 = new HeaderValue(EpcScheme.SGLN, 50, 96, "SGLN-96", true);
                    GRAI96 = new HeaderValue(EpcScheme.GRAI, 51, 96, "GRAI-96", true);
                    GIAI96 = new HeaderValue(EpcScheme.GIAI, 52, 96, "GIAI-96", true);
                    GID96 = new HeaderValue(EpcScheme.GID, 53, 96, "GID-96", true);
                    SGTIN198 = new HeaderValue(EpcScheme.SGTIN, 54, 198, "SGTIN-198", true);
                    GRAI170 = new HeaderValue(EpcScheme.GRAI, 55, 170, "GRAI-170", true);
                    GIAI202 = new HeaderValue(EpcScheme.GIAI, 56, 202, "GIAI-202", true);
                    SGLN195 = new HeaderValue(EpcScheme.SGLN, 57, 195, "SGLN-195", true);
                    GDTI113 = new HeaderValue(EpcScheme.GDTI, 58, 113, "GDTI-113", true);

                    // Следующие значения нельзя перетаскивать наверх, т.к. они имеют несколько определений.
                    new HeaderValue(EpcScheme.Unknown, 0, 0, "Not Set", false);
                    for (byte value = 1; value <= 7; value++)
                        new HeaderValue(EpcScheme.Unknown, value, 0, "Reserved for Future Use", false);
                    new HeaderValue(EpcScheme.Unknown, 8, 64, "Reserved until 64bit Sunset <SSCC-64>", false);
                    new HeaderValue(EpcScheme.Unknown, 9, 64, "Reserved until 64bit Sunset <SGLN-64>", false);
                    new HeaderValue(EpcScheme.Unknown, 10, 64, "Reserved until 64bit Sunset <GRAI-64>", false);
                    new HeaderValue(EpcScheme.Unknown, 11, 64, "Reserved until 64bit Sunset <GIAI-64>", false);
                    for (byte value = 12; value <= 15; value++)
                        new HeaderValue(EpcScheme.Unknown, value, 0, "Reserved until 64 bit Sunset (Due to 64 bit encoding rule in Gen 1)", false);

                    for (byte value = 16; value <= 43; value++)
                        new HeaderValue(EpcScheme.Unknown, value, 0, "Reserved for Future Use", false);
                    new HeaderValue(EpcScheme.Unknown, 46, 0, "Reserved for Future Use", false);//Вот такой пробел имеется.

                    for (byte value = 59; value <= 63; value++)
                        new HeaderValue(EpcScheme.Unknown, value, 0, "Reserved for Header values", false);

                    for (byte value = 0x40; value <= 0x7F; ++value)
                        new HeaderValue(EpcScheme.Unknown, value, 0, "Reserved until 64 bit Sunset", false);
                    for (byte value = 0x80; value <= 0xBF; ++value)
                        new HeaderValue(EpcScheme.Unknown, value, 64, "Reserved until 64 bit Sunset <SGTIN-64> (64 header values)", false);
                    for (byte value = 0xC0; value <= 0xCD; ++value)
                        new HeaderValue(EpcScheme.Unknown, value, 0, "Reserved until 64 bit Sunset", false);
                    new HeaderValue(EpcScheme.Unknown, 0xCE, 64, "Reserved until 64 bit Sunset <DoD-64>", false);
                    for (byte value = 0xCF; value <= 0xE1; ++value)
                        new HeaderValue(EpcScheme.Unknown, value, 0, "Reserved until 64 bit Sunset", false);
                    new HeaderValue(EpcScheme.Unknown, 0xE2, 0, "Reserved to avoid confusion with the first eight bits of TID memory", false);
                    for (byte value = 0xE3; value <= 0xFE; value++)
                        new HeaderValue(EpcScheme.Unknown, value, 0, "Reserved until 64 bit Sunset", false);
                    new HeaderValue(EpcScheme.Unknown, 0xFF, 0, "Reserved for future headers longer than 8 bit", false);
                }
            }
            #endregion
        }
        #endregion
	
		/// <summary>
		/// GIAI identity with no serial; the reference field holds the asset reference.
		/// </summary>
		public class Giai : Epc
		{
			internal Giai()
				: base(EpcScheme.GIAI)
			{
			}
		}
		/// <summary>
		/// GRAI identity; the reference field holds the asset type, and the serial is kept
		/// separately as text.
		/// </summary>
		public class Grai : Epc
		{
			internal Grai()
				: base(EpcScheme.GRAI)
			{
			}
		}
	}
}
