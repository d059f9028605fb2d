/*
 * Represents the filter value of an EPC tag for a given scheme, exposed to COM. Each predefined
 * instance registers itself in a static dictionary keyed by scheme and byte value. GetValue looks
 * a pair up in that dictionary and builds an "[Invalid]" instance for unknown pairs. ObjectSubType
 * maps an instance to a subtype by comparing it against the predefined objects. The Extensions
 * class adds scheme helpers: the root object type, whether a serial belongs in the URI, and the
 * EPC tag URI prefix with its bit length.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

using MelleVia.EPCglobal_GS1;

namespace MelleVia.GS1
{
    [ComVisible(true)]
    [Guid("EAF39983-0812-4229-A349-398E43CD53A0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MelleVia.EpcFilterValue")]
    public class EpcFilterValue : MarshalByRefObject, IEpcFilterValue
    {
        /// <summary>
        /// COM activation through the ProgId needs a public parameterless constructor. An instance
        /// made this way is not registered, has Value 0 and null strings.
        /// </summary>
        public EpcFilterValue()
        {
        }

        internal EpcFilterValue(
            EpcScheme scheme,
            byte value,
            string type,
            string displayName
            )
        {
            this.epcScheme = scheme;
            this.value = value;
            this.type = type;
            this.displayName = displayName;

            // Registration uses the indexer, so a later instance with the same scheme and value
            // replaces the earlier entry. Nothing is thrown for the duplicate.
            values[new Key(scheme, value)] = this;
        }

        /// <summary>
        /// Dictionary key made of scheme and byte value. Struct equality compares both fields, so
        /// two keys built from the same pair find the same entry.
        /// </summary>
        private struct Key
        {
            public Key(
                EpcScheme scheme,
                byte value
                )
            {
                this.scheme = scheme;
                this.value = value;
            }

            public override int GetHashCode()
            {
                // XOR of the two field hashes; equal pairs give equal hashes, as the dictionary
                // requires.
                return this.scheme.GetHashCode() ^ this.value.GetHashCode();
            }

            private EpcScheme scheme;
            private byte value;
        }

        /// <summary>
        /// Declared before the predefined objects on purpose: static initializers run in text
        /// order, and each predefined constructor writes into this dictionary. Moved below them,
        /// the dictionary would still be null when they run.
        /// </summary>
        private static Dictionary<Key, EpcFilterValue> values = new Dictionary<Key, EpcFilterValue>();

        #region Predefined objects

        /// <summary>
        /// SGTIN uses every value 0 through 7. The other schemes below define only a few values.
        /// </summary>
        public static readonly EpcFilterValue SGTIN_AllOthers = new EpcFilterValue(
            EpcScheme.SGTIN, 0, "All Others", SR.SGTIN_AllOthers);

        public static readonly EpcFilterValue SGTIN_PointOfSaleTradeItem = new EpcFilterValue(
            EpcScheme.SGTIN, 1, "Point Of Sale (POS) Trade Item", SR.SGTIN_PointOfSaleTradeItem);

        public static readonly EpcFilterValue SGTIN_FullCaseForTransport = new EpcFilterValue(
            EpcScheme.SGTIN, 2, "Full Case for Transport", SR.SGTIN_FullCaseForTransport);

        public static readonly EpcFilterValue SGTIN_Reserved1 = new EpcFilterValue(
            EpcScheme.SGTIN, 3, "Reserved (see Section 10.1)", SR.SGTIN_Reserved1);

        public static readonly EpcFilterValue SGTIN_PackTradeItemGrouping = new EpcFilterValue(
            EpcScheme.SGTIN, 4, "Pack Trade Item Grouping for Handling Inner", 
                SR.SGTIN_PackTradeItemGrouping);

        public static readonly EpcFilterValue SGTIN_Reserved2 = new EpcFilterValue(
            EpcScheme.SGTIN, 5, "Reserved (see Section 10.1)", SR.SGTIN_Reserved2);

        public static readonly EpcFilterValue SGTIN_UnitLoad = new EpcFilterValue(
            EpcScheme.SGTIN, 6, "Unit Load (see Section 10.1)", SR.SGTIN_UnitLoad);

        public static readonly EpcFilterValue SGTIN_UnitInsideTradeItem = new EpcFilterValue(
            EpcScheme.SGTIN, 7, "Unit inside Trade Item or component inside a"
            + " product not intended for individual sale", 
                SR.SGTIN_UnitInsideTradeItem);

        /// <summary>
        /// The GDTI and SSCC entries reuse the SGTIN display strings for the same meaning.
        /// </summary>
        public static readonly EpcFilterValue GDTI_AllOthers = new EpcFilterValue(
            EpcScheme.GDTI, 0, "All Others", SR.SGTIN_AllOthers);

        public static readonly EpcFilterValue GDTI_Reserved = new EpcFilterValue(
            EpcScheme.GDTI, 1, "Reserved (see Section 10.1)", SR.SGTIN_Reserved1);

        public static readonly EpcFilterValue SSCC_AllOthers = new EpcFilterValue(
            EpcScheme.SSCC, 0, "All Others", SR.SGTIN_AllOthers);

        public static readonly EpcFilterValue SSCC_Reserved = new EpcFilterValue(
            EpcScheme.SSCC, 1, "Reserved (see Section 10.1)", SR.SGTIN_Reserved1);

        public static readonly EpcFilterValue SSCC_FullCaseForTransport = new EpcFilterValue(
            EpcScheme.SSCC, 2, "Full Case for Transport", SR.SGTIN_FullCaseForTransport);

        public static readonly EpcFilterValue SSCC_UnitLoad = new EpcFilterValue(
            EpcScheme.SSCC, 6, "Unit Load (see Section 10.1)", SR.SGTIN_UnitLoad);

        #endregion
        #region Public interface

        [ComVisible(false)]
        public ObjectIdentitySubType ObjectSubType
        {
            get
            {
                // The == operator compares only Value, so each test in this getter matches any
                // instance with that byte, whatever its scheme. Any instance with value 0 gives
                // Others, including an "[Invalid]" one.
                if (this == SGTIN_AllOthers 
                    || this == GDTI_AllOthers
                    || this == SSCC_AllOthers
                    )
                {
                    return ObjectIdentitySubType.Others;
                }

                // The scheme check matters because GDTI_Reserved and SSCC_Reserved also have value
                // 1. Without it they would match here. With it, they fall through to the Reserved1
                // test.
                if (this == SGTIN_PointOfSaleTradeItem && this.epcScheme == EpcScheme.SGTIN)
                {
                    return ObjectIdentitySubType.PointOfSaleTradeItem;
                }

                if (this == SGTIN_FullCaseForTransport
                    || this == SSCC_FullCaseForTransport
                    )
                {
                    return ObjectIdentitySubType.FullCaseForTransport;
                }

                if (this == SGTIN_Reserved1
                    || this == GDTI_Reserved
                    || this == SSCC_Reserved
                    )
                {
                    return ObjectIdentitySubType.Reserved1;
                }

                if (this == SGTIN_Reserved2)
                {
                    return ObjectIdentitySubType.Reserved2;
                }

                if (this == SGTIN_PackTradeItemGrouping)
                {
                    return ObjectIdentitySubType.PackTradeItemGrouping;
                }

                if (this == SGTIN_UnitLoad
                    || this == SSCC_UnitLoad
                    )
                {
                    return ObjectIdentitySubType.UnitLoad;
                }

                if(this == SGTIN_UnitInsideTradeItem)
                {
                    return ObjectIdentitySubType.UnitInsideTradeItem;
                }

                // Reached only for byte values with no predefined object, since values 0 to 7 all
                // match a test above.
                return ObjectIdentitySubType.Unknown;
            }
        }

        public EpcScheme EpcScheme { get { return this.epcScheme; } }
        public byte Value { get { return this.value; } }
        public string Type { get { return this.type; } }
        public string DisplayName { get { return this.displayName; } }

        public override string ToString()
        {
            return this.DisplayName;
        }

        public static EpcFilterValue GetValue(
            EpcScheme scheme,
            byte value
            )
        {
            EpcFilterValue result;

            if (values.TryGetValue(new Key(scheme, value), out result))
            {
                return result;
            }

            // The new instance registers itself through the constructor, so a later GetValue with
            // the same pair returns that same "[Invalid]" object.
            return new EpcFilterValue(scheme, value, "[Invalid]", SR.Invalid);
        }

        /// <summary>
        /// Lets an instance be used wherever a byte is expected, giving its Value.
        /// </summary>
        public static implicit operator byte(EpcFilterValue value)
        {
            return value.Value;
        }

        public static bool operator ==(EpcFilterValue v1, EpcFilterValue v2)
        {
            // Equality uses only the byte value, so SGTIN_FullCaseForTransport ==
            // SSCC_FullCaseForTransport is true.
            return v1.value == v2.value;
        }

        public static bool operator !=(EpcFilterValue v1, EpcFilterValue v2)
        {
            return v1.value != v2.value;
        }

        private EpcScheme epcScheme;
        private byte value;
        private string type;
        private string displayName;

        #endregion
    }



    public static class Extensions
    {
        public static ObjectIdentityRootType ConvertToObjectRootType(
            this EpcScheme scheme
            )
        {
            // Any scheme not listed here, GIAI among them, maps to Unknown.
            switch (scheme)
            {
                case EpcScheme.SGTIN: return ObjectIdentityRootType.Product;

                case EpcScheme.SSCC: return ObjectIdentityRootType.Container;

                case EpcScheme.SGLN: return ObjectIdentityRootType.Location;

                case EpcScheme.GRAI: return ObjectIdentityRootType.ReturnableAsset;

                case EpcScheme.GSRN: return ObjectIdentityRootType.ServiceRelation;

                case EpcScheme.GDTI: return ObjectIdentityRootType.DocumentType;

                case EpcScheme.GID: return ObjectIdentityRootType.CommonIdentifier;

                case EpcScheme.USDOD: return ObjectIdentityRootType.USAMilitaryAsset;

                default: return ObjectIdentityRootType.Unknown;
            }
        }

        /// <summary>
        /// Возвращает, нужно ли добавлять в URI серийный номер
        /// </summary>
        public static bool NeedAddSerialToURI(this EpcScheme scheme)
        {
            // For SSCC, GSRN and GIAI the URI is built without a separate serial; every other
            // scheme gets one.
            if (scheme == EpcScheme.SSCC
                || scheme == EpcScheme.GSRN
                || scheme == EpcScheme.GIAI
                )
            {
                return false;
            }
            return true;
        }

        public static string GetEPCTagURIPrefix(this EpcScheme scheme)
        {
            // Default data length = 96 bits
            return GetEPCTagURIPrefix(scheme, 96);
        }

        public static string GetEPCTagURIPrefix(this EpcScheme scheme, int bitLength)
        {
            // The prefix is the lower-case enum name, for example "sgtin" or "sgln".
            string prefix = scheme.ToString().ToLower();

            switch (scheme)
            {
                case EpcScheme.SGTIN:
                case EpcScheme.SSCC:
                case EpcScheme.GRAI:
                case EpcScheme.GIAI:
                case EpcScheme.GDTI:
                {
                    // Only these five schemes carry the bit length: SGTIN with 96 gives
                    // "sgtin-96". Other schemes keep the bare name, and bitLength is ignored for
                    // them.
                    prefix = (prefix + "-" + bitLength.ToString());
                }
                break;
            }
            return prefix;
        }
    }


}
