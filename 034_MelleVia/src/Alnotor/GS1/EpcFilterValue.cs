using System;
using System.Collections.Generic;
using MelleVia;

namespace Alnotor.GS1
{
    /// <summary>
    /// Filter values for different EPC schemes.
    /// </summary>
    public class EpcFilterValue
    {
        /// <summary>
        /// Related EPC scheme.
        /// </summary>
        public EpcScheme EpcScheme
        {
            get { return epcScheme; }
        }
        private EpcScheme epcScheme;

        /// <summary>
        /// Filter value.
        /// </summary>
        public byte Value
        {
            get { return value; }
        }
        private byte value;

        /// <summary>
        /// Filter type, a general description of value.
        /// </summary>
        public string Type
        {
            get { return type; }
        }
        private string type;
        
        /// <summary>
        /// A human readble description of value.
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
        }
        private string displayName;

        /// <summary>
        /// This must stay declared above the static readonly filter fields. Static initializers run
        /// in textual order, and each constructor writes into this dictionary, so a later
        /// declaration would leave it null during their construction.
        /// </summary>
        static Dictionary<Key, EpcFilterValue> values = new Dictionary<Key, EpcFilterValue>();

        internal EpcFilterValue(EpcScheme scheme, byte value, string type, string displayName)
        {
            epcScheme = scheme;
            this.value = value;
            this.type = type;
            this.displayName = displayName;
            // Every construction registers itself, and a later entry with the same scheme and
            // value replaces the earlier one. The static fields therefore fill the registry when
            // the type is initialized.
            values[new Key(scheme, value)] = this;
        }

        /// <summary>
        /// Key does not override Equals, so lookups fall back to the struct's default
        /// field-by-field equality.
        /// </summary>
        struct Key
        {
            EpcScheme scheme;
            byte value;

            public Key(EpcScheme scheme, byte value)
            {
                this.scheme = scheme;
                this.value = value;
            }

            public override int GetHashCode()
            {
                // The XOR hash can collide while equality still separates keys. For example, SGTIN
                // (1) with value 3 and SSCC (2) with value 0 both hash to 2.
                return scheme.GetHashCode() ^ value.GetHashCode();
            }
        }

        /// <summary>
        /// Gets a filter value by scheme and value.
        /// </summary>
        /// <param name="scheme">EPC scheme-.</param>
        /// <param name="value">Filter value.</param>
        /// <returns>Filter value object.</returns>
        public static EpcFilterValue GetValue(EpcScheme scheme, byte value)
        {
            EpcFilterValue result;
            // An unknown scheme and value pair never yields null. It yields an "[Invalid]" object
            // that also registers itself, so later lookups of the same pair return that same
            // object and the registry grows by one entry per distinct unknown pair.
            if (values.TryGetValue(new Key(scheme, value), out result))
                return result;
            return new EpcFilterValue(scheme, value, "[Invalid]", SR.Invalid);
        }

        /// <summary>
        /// Filter value type conversion.
        /// </summary>
        /// <param name="value">Value of the filter.</param>
        /// <returns>Filter value object.</returns>
        public static implicit operator byte(EpcFilterValue value)
        {
            // Converting a null EpcFilterValue throws NullReferenceException.
            return value.Value;
        }

        /// <summary>
        /// SGTIN Identifiers: All Others (default).
        /// </summary>
        public static readonly EpcFilterValue SGTIN_AllOthers = new EpcFilterValue(EpcScheme.SGTIN, 0,
             "All Others", SR.SGTIN_AllOthers);

        /// <summary>
        /// SGTIN Identifiers: Point Of Sale (POS) Trade Item.        
        /// </summary>
        public static readonly EpcFilterValue SGTIN_PointOfSaleTradeItem = new EpcFilterValue(EpcScheme.SGTIN, 1,
            "Point Of Sale (POS) Trade Item", SR.SGTIN_PointOfSaleTradeItem);

        /// <summary>
        /// SGTIN Identifiers: Full Case.
        /// </summary>
        public static readonly EpcFilterValue SGTIN_FullCaseForTransport = new EpcFilterValue(EpcScheme.SGTIN, 2,
              "Full Case for Transport", SR.SGTIN_FullCaseForTransport);

        /// <summary>
        /// SGTIN Identifiers: Reserved.
        /// </summary>
        public static readonly EpcFilterValue SGTIN_Reserved1 = new EpcFilterValue(EpcScheme.SGTIN, 3,
              "Reserved (see Section 10.1)", SR.SGTIN_Reserved1);

        /// <summary>
        /// SGTIN Identifiers: Internal grouping or partial case.
        /// </summary>
        public static readonly EpcFilterValue SGTIN_PackTradeItemGrouping = new EpcFilterValue(EpcScheme.SGTIN, 4,
              "Pack Trade Item Grouping for Handling Inner", SR.SGTIN_PackTradeItemGrouping);

        /// <summary>
        /// SGTIN Identifiers: Reserved.
        /// </summary>
        public static readonly EpcFilterValue SGTIN_Reserved2 = new EpcFilterValue(EpcScheme.SGTIN, 5,
              "Reserved (see Section 10.1)", SR.SGTIN_Reserved2);

        /// <summary>
        /// SGTIN Identifiers: Unit Load.
        /// </summary>
        public static readonly EpcFilterValue SGTIN_UnitLoad = new EpcFilterValue(EpcScheme.SGTIN, 6,
              "Unit Load (see Section 10.1)", SR.SGTIN_UnitLoad);

        /// <summary>
        /// SGTIN Identifiers: Unit inside Trade Item or component inside a product not intended for individual sale.
        /// </summary>
        public static readonly EpcFilterValue SGTIN_UnitInsideTradeItem = new EpcFilterValue(EpcScheme.SGTIN, 7,
              "Unit inside Trade Item or component inside a product not intended for individual sale", SR.SGTIN_UnitInsideTradeItem);

        /// <summary>
        /// GDTI Identifiers: All Others (default).
        /// </summary>
        public static readonly EpcFilterValue GDTI_AllOthers = new EpcFilterValue(EpcScheme.GDTI, 0,
             "All Others", SR.SGTIN_AllOthers);

        /// <summary>
        /// GDTI Identifiers: Reserved.
        /// </summary>
        public static readonly EpcFilterValue GDTI_Reserved = new EpcFilterValue(EpcScheme.GDTI, 1,
              "Reserved (see Section 10.1)", SR.SGTIN_Reserved1);

        /// <summary>
        /// SSCC Identifiers: All Others (default).
        /// </summary>
        public static readonly EpcFilterValue SSCC_AllOthers = new EpcFilterValue(EpcScheme.SSCC, 0,
             "All Others", SR.SGTIN_AllOthers);

        /// <summary>
        /// SSCC Identifiers: Reserved.
        /// </summary>
        public static readonly EpcFilterValue SSCC_Reserved = new EpcFilterValue(EpcScheme.SSCC, 1,
              "Reserved (see Section 10.1)", SR.SGTIN_Reserved1);

        /// <summary>
        /// SSCC Identifiers: Full Case.
        /// </summary>
        public static readonly EpcFilterValue SSCC_FullCaseForTransport = new EpcFilterValue(EpcScheme.SSCC, 2,
              "Full Case for Transport", SR.SGTIN_FullCaseForTransport);

        /// <summary>
        /// SSCC Identifiers: Unit Load.
        /// </summary>
        public static readonly EpcFilterValue SSCC_UnitLoad = new EpcFilterValue(EpcScheme.SSCC, 6,
              "Unit Load (see Section 10.1)", SR.SGTIN_UnitLoad);
    }
}
