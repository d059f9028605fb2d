/*
 * Holds static scanner parameters: three option enums, a list of barcode types, and a table from
 * each internal BarcodeType to an integer code. There are no methods. Both properties return the
 * same collection objects that the static fields hold. Any caller that adds, removes or changes
 * entries therefore changes them for every other user in the process. The list and the table are
 * meant to agree: each type in the list is also a key in the table, but the table has more keys
 * than the list.
 */
using System.Collections.Generic;
using Alnotor.Barcoding;

namespace Alnotor.IntegrationsLib.Seuic
{
    public static class ScannerParams
    {
        /// <summary>
        /// The values follow the declared order, so ENTER is 0, TAB is 1, SPACE is 2 and NONE is 3.
        /// This is not the numbering that SpaceM85ScannerAPI.EnableAddKeyValue documents (0 none, 1
        /// tab, 2 enter, 3 space). A plain cast from this enum to that argument would therefore
        /// pick a different terminator.
        /// </summary>
        public enum EndChar
        {
            ENTER, TAB, SPACE, NONE
        }

        /// <summary>
        /// The values follow the declared order: FOCUS 0, BROADCAST 1, EMUKEY 2, CLIPBOARD 3. This
        /// matches the 0 to 3 order documented for KEY_OUTPUT_ACTION in SpaceM85ScannerAPI.
        /// </summary>
        public enum SendMode
        {
            FOCUS, BROADCAST, EMUKEY, CLIPBOARD
        }

        /// <summary>
        /// The values follow the declared order: NOTHING 0, SYSCODE 1, COUNTRYCODE_SYSCODE 2.
        /// </summary>
        public enum UpcAPreamble 
        {
            NOTHING, SYSCODE, COUNTRYCODE_SYSCODE
        }

        /// <summary>
        /// Holds 23 barcode types. Each one is a key in innerBarcodeTypeToExternalMap, so indexing
        /// the table with any entry from this list finds a value. Types that are only in the table,
        /// such as QR, PDF417 or CODE93, are not listed here. If you add a type here, add it to the
        /// table as well, or a lookup by indexer for that type will throw KeyNotFoundException.
        /// </summary>
        private static readonly List<BarcodeType> _barcodes = new List<BarcodeType>
        {
            BarcodeType.EAN8,
            BarcodeType.EAN128,
            BarcodeType.EAN13,
            BarcodeType.UPC_E,
            BarcodeType.UPC_A,
            BarcodeType.UPC_E1,
            BarcodeType.UPC_E0,
            BarcodeType.IATA25,
            BarcodeType.INDUSTRIAL25,
            BarcodeType.MATRIX_2_OF_5,
            BarcodeType.CHINESE_2_OF_5,
            BarcodeType.CODABAR,
            BarcodeType.I25,
            BarcodeType.CODE128,
            BarcodeType.CODE39,
            BarcodeType.TELEPEN,
            BarcodeType.DATAMATRIX,
            BarcodeType.AZTEC,
            BarcodeType.UPC_E0_EXTANDED,
            BarcodeType.RSS_14_EXPANDED,
            BarcodeType.RSS_14_STACKED_CONVERT_TAIL,
            BarcodeType.RSS_14_STACKED_OMNIDIRECTIONAL,
            BarcodeType.MSI
        };

        /// <summary>
        /// The collection initializer calls Add for each pair. A duplicate key would throw while
        /// the static fields are being set up, and the class would then fail to load with a
        /// TypeInitializationException. Every value is currently distinct, so the table can be
        /// inverted from code back to type without collisions. Looking up a type that is not a key,
        /// such as UNKNOWN_BARCODE, throws with the indexer, so use TryGetValue when the type may
        /// be absent.
        /// </summary>
        private static readonly Dictionary<BarcodeType, int> innerBarcodeTypeToExternalMap = new Dictionary<BarcodeType, int>
                                                                                                {
                                                                                                    {BarcodeType.EAN8, 257},
                                                                                                    {BarcodeType.UPC_E, 258},
                                                                                                    {BarcodeType.UPC_E0, 259},
                                                                                                    {BarcodeType.IATA25, 260},
                                                                                                    {BarcodeType.INDUSTRIAL25, 261},
                                                                                                    {BarcodeType.COMPOSITE, 262},

                                                                                                    {BarcodeType.EAN128, 276},
                                                                                                    {BarcodeType.EAN13, 277},
                                                                                                    {BarcodeType.UPC_A, 278},
                                                                                                    {BarcodeType.UPC_E1, 279},
                                                                                                    {BarcodeType.MATRIX_2_OF_5, 280},
                                                                                                    {BarcodeType.CHINESE_2_OF_5, 281},
                                                                                                    {BarcodeType.CODABAR, 289},
                                                                                                    {BarcodeType.IATA25_CHECK, 292},
                                                                                                    {BarcodeType.I25, 293},
                                                                                                    {BarcodeType.CODE128, 305},
                                                                                                    {BarcodeType.COMPOSITE_HEXA, 306},
                                                                                                    {BarcodeType.CODE39, 321},
                                                                                                    {BarcodeType.MSI, 337},
                                                                                                    {BarcodeType.TELEPEN, 353}, 
                                                                                                    {BarcodeType.RSS_14, 369},
                                                                                                    {BarcodeType.CODE93, 401},

                                                                                                    { BarcodeType.TLC_39, 513},
                                                                                                    { BarcodeType.MAXICODE, 529},
                                                                                                    { BarcodeType.PDF417, 530},
                                                                                                    { BarcodeType.QR, 531},
                                                                                                    { BarcodeType.DATAMATRIX, 545},
                                                                                                    { BarcodeType.AZTEC, 549},
                                                                                                    { BarcodeType.UPC_E0_EXTANDED, 561},
                                                                                                    { BarcodeType.CODE11, 577},
                                                                                                    { BarcodeType.RSS_14_EXPANDED, 593},
                                                                                                    { BarcodeType.RSS_14_EXPANDED_CONVERT_TAIL, 609},
                                                                                                    { BarcodeType.RSS_14_LIMITED, 610},
                                                                                                    { BarcodeType.RSS_14_OMNIDIRECTIONAL, 611},
                                                                                                    { BarcodeType.RSS_14_TRUNCATED, 612},
                                                                                                    { BarcodeType.RSS_14_STACKED, 613},
                                                                                                    { BarcodeType.RSS_14_STACKED_CONVERT_TAIL, 705},
                                                                                                    { BarcodeType.RSS_14_STACKED_OMNIDIRECTIONAL, 721},
                                                                                                    { BarcodeType.TRIOPTIC_39, 737},
                                                                                                    { BarcodeType.UCC_128, 753},
                                                                                                    { BarcodeType.UPC_A_EXTANDED, 769},
                                                                                                    { BarcodeType.EAN_8_EXTANDED, 785},
                                                                                                    { BarcodeType.CHINESE_2_OF_5_CHECK, 817},
                                                                                                    { BarcodeType.INDUSTRIAL25_CHECK, 833},
                                                                                                    { BarcodeType.MATRIX25_CHECK, 834},
                                                                                                    { BarcodeType.MATRIX25_CHECK_CONVERT, 835},
                                                                                                    { BarcodeType.GS1_128_COMPOSITE_EMBEDDED_LINER, 865},
                                                                                                };

        /// <summary>
        /// Returns the live dictionary, not a copy, so a change made through this property affects
        /// every later lookup.
        /// </summary>
        public static Dictionary<BarcodeType, int> InnerBarcodeTypeToExternalMap
        {
            get { return innerBarcodeTypeToExternalMap; }
        }

        /// <summary>
        /// Returns the live list, not a copy. Entries added through this property should also get a
        /// key in InnerBarcodeTypeToExternalMap.
        /// </summary>
        public static List<BarcodeType> Barcodes
        {
            get { return _barcodes; }
        }
    }
}
