using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleVia.ANSI
{
    /// <summary>
    /// An ANSI MH10.8.2 data identifier: its text (IDString, e.g. "11S"), the relative OID under which the
    /// optimised mapping table stores it, and the check of its values. Written from AnsiUii's and RelativeOids' use
    /// (the class is in no part), with the two identifiers AnsiUii names: the asset id (11S) and the location code (26L).
    /// </summary>
    public class DataIdentifier
    {
        private static readonly List<DataIdentifier> all = new List<DataIdentifier>();

        public static readonly DataIdentifier ID_11S = new DataIdentifier("11S", 1);
        public static readonly DataIdentifier ID_26L = new DataIdentifier("26L", 2);

        private DataIdentifier(string idString, int relativeOid)
        {
            IDString = idString;
            RelativeOID = relativeOid;
            all.Add(this);
        }

        public string IDString { get; private set; }

        public int RelativeOID { get; private set; }

        public static ICollection<DataIdentifier> All
        {
            get { return all.AsReadOnly(); }
        }

        /// <summary>A value is upper-case letters, digits and the punctuation of the 6-bit character set, not empty.</summary>
        public bool IsValid(string value)
        {
            return value.Length > 0 && value.All(c => (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-./ ".IndexOf(c) >= 0);
        }

        public static DataIdentifier GetByIdString(string idString)
        {
            return all.FirstOrDefault(d => d.IDString == idString);
        }

        /// <summary>By the OID under either root: the optimised relative OID or the one encoded from the text.</summary>
        public static DataIdentifier GetByOID(int oid)
        {
            return all.FirstOrDefault(d => d.RelativeOID == oid || RelativeOids.AnsiMH1082.EncodeDItoRelativeOID(d.IDString) == oid);
        }

        public override string ToString()
        {
            return IDString;
        }
    }
}
