/*
 * Certificate whose subject and issuer fields come from two static tables rather than from parsed
 * bytes; the constructor's index selects the table entry. Each overridden field property reads its
 * key from the selected entry and returns an empty string for a missing key. Dates are computed
 * around the current clock, while validity, algorithm, label, device serial and key format are
 * fixed values. Combined properties inherited from CertificateInfo, such as Owner, Address and
 * Organisation, are built from the overridden field values.
 */
using Java.Util;
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.EDO
{
    public class EmulatedCertificate : CertificateInfo
    {

        /// <summary>
        /// Subject values, with entry 0 or 1 picked by index. The keys are INN and OGRN directly,
        /// matching the lookups in the overrides below rather than the OID keys of the base class.
        /// </summary>
        static List<Dictionary<string, string>> _values = new List<Dictionary<string, string>>() {
            new Dictionary<string, string>()
            {
                ["CN"] = "Vendor Soft LLC",
                ["SN"] = "Sidorov",
                ["G"] = "Pavel Andreevich",
                ["C"] = "RU",
                ["S"] = "Moscow",
                ["L"] = "Moscow",
                ["STREET"] = "Example street 1",
                ["O"] = "Vendor Soft LLC",
                ["OGRN"] = "1000000000001",
                ["INN"] = "000000000001",
                ["E"] = "support@vendor.example",
            },

            new Dictionary<string, string>()
            {
                ["CN"] = "Test Test LLC",
                ["SN"] = "Tests",
                ["G"] = "Ivan Ivanovich",
                ["C"] = "RU",
                ["S"] = "Moscow",
                ["L"] = "Moscow",
                ["STREET"] = "Test highway 33",
                ["O"] = "Vendor TEST LLC",
                ["OGRN"] = "1000000000000",
                ["INN"] = "000000000000",
                ["E"] = "support@vendor.example",
            }
        };

        /// <summary>
        /// Issuer values, indexed the same way as _values, so the two lists must keep the same
        /// length.
        /// </summary>
        static List<Dictionary<string, string>> _issuerValues = new List<Dictionary<string, string>>() {
            new Dictionary<string, string>()
            {
                ["OGRN"] = "1027700071530",
                ["INN"] = "007704211201",
                ["C"] = "RU",
                ["S"] = "77 Moscow",
                ["L"] = "Moscow",
                ["STREET"] = "Barykovsky lane, 2. p. 4",
                ["OU"] = "OU",
                ["O"] = "OOO\"Taxom\"",
                ["CN"] = "UTS LLC \"Taxcom\" (GOST2012)"
            },
            new Dictionary<string, string>()
            {
                ["OGRN"] = "1027700071530",
                ["INN"] = "007704211201",
                ["C"] = "RU",
                ["S"] = "77 Moscow",
                ["L"] = "Moscow",
                ["STREET"] = "Barykovsky lane, 2. p. 4",
                ["OU"] = "OU",
                ["O"] = "OOO\"Taxom\"",
                ["CN"] = "UC LLC \"Taxcom\" (GOST2012)"
            }
        };

        string _serial;

        /// <summary>
        /// Index into both tables; it stays 0 when the string constructor is used.
        /// </summary>
        int index = 0;

        /// <summary>
        /// A new GUID is created on the first read and returned unchanged for the rest of this
        /// instance's lifetime.
        /// </summary>
        public override string Serial {
            get
            {
                if (_serial == null) _serial = System.Guid.NewGuid().ToString();
                return _serial;
            }
        }


        private Dictionary<string, string> values{
            get {
                // An index outside 0..1 throws here, at the first field read, not in the
                // constructor.
                return _values[index];
            }
        }
        private Dictionary<string, string> issuerValues{
            get
            {
                return _issuerValues[index];
            }
        }

        public EmulatedCertificate(int number)
        {
            index = number;
        }

        /// <summary>
        /// Uses the first entry of each table. No certificate bytes are stored, so Certificate
        /// stays null and ToBase64 returns an empty string.
        /// </summary>
        public EmulatedCertificate(string cert)
        {
        }

        public override string C { get { return getField("C"); } }

        public override string CN { get { return getField("CN"); } }

        public override string E { get { return getField("E"); } }

        public override string G { get { return getField("G"); } }

        public override DateTime EffectiveDate
        {
            get
            {
                // Recomputed on every read from DateTime.Now, so the window always runs from 100
                // days before to 100 days after the moment of the call, and
                // IsValidAt(DateTime.Now) is true.
                return DateTime.Now.AddDays(-100);
            }
        }

        public override string EffectiveDateS
        {
            get
            {
                // Formatted with the current culture, so the text changes with both the time and
                // the locale.
                return EffectiveDate.ToString();
            }
        }

        public override DateTime ExpirationDate
        {
            get
            {
                return DateTime.Now.AddDays(100);
            }
        }

        public override string ExpirationDateS
        {
            get
            {
                return ExpirationDate.ToString();
            }
        }

        public override string INN
        {
            get
            {
                return getField("INN");
            }
        }

        public override string OGRN
        {
            get
            {
                return getField("OGRN");
            }
        }

        public override string STREET
        {
            get
            {
                return getField("STREET");
            }
        }

        public override string SN { get { return getField("SN"); } }

        public override string S { get { return getField("S"); } }

        public override string O { get { return getField("O"); } }

        public override string L { get { return getField("L"); } }

        public override string IssuerAddress { get { return getIssuerField("IssuerAddress"); } }

        public override string IssuerC { get { return getIssuerField("C"); } }

        public override string IssuerCN { get { return getIssuerField("CN"); } }

        public override string IssuerINN { get { return getIssuerField("INN"); } }

        public override string IssuerL { get { return getIssuerField("L"); } }

        public override string IssuerO { get { return getIssuerField("O"); } }

        public override string IssuerOGRN { get { return getIssuerField("OGRN"); } }

        public override string IssuerOU { get { return getIssuerField("OU"); } }

        public override string IssuerS { get { return getIssuerField("S"); } }

        public override string IssuerStreet { get { return getIssuerField("STREET"); } }

        /// <summary>
        /// Fixed to true, consistent with KeyAlgorythmOID below, which returns one of the two OIDs
        /// the base check accepts.
        /// </summary>
        public override bool ValidAlgorythm { get { return true; } }

        public override string KeyAlgorythmDescription { get { return "ЦП ГОСТ Р 34.10-2012 256 бит"; } }

        public override  string KeyAlgorythmOID { get { return "1.2.643.7.1.1.1.1"; } }

        /// <summary>
        /// Lookup in the selected issuer entry; a missing key gives an empty string.
        /// </summary>
        private string getIssuerField(string v)
        {
            if (issuerValues.ContainsKey(v)) return issuerValues[v];
            return string.Empty;
        }

        /// <summary>
        /// Only the getter is overridden, so assigning Label still stores a value through the base
        /// setter, but reads always return this constant; DeviceSerial behaves the same way.
        /// </summary>
        public override string Label { get { return "EMULATED-LABEL"; } }

        public override bool IsValidByDate { get { return true; } }

        public override string DeviceSerial { get { return "EMULATED"; } }

        /// <summary>
        /// Lookup in the selected subject entry; a missing key gives an empty string, as in the
        /// base class.
        /// </summary>
        private string getField(string key)
        {
            if (values.ContainsKey(key)) return values[key];
            return string.Empty;
        }

        public override string PublicKeyString { get
            {
                return "EMULATED-PUBLIC-KEY";
            }
        }
    }
}
