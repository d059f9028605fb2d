/*
 * Translates between the app's BarcodeType values and the barcode library's BarcodeTypes values
 * using one fixed table that the static constructor fills. Forward lookups read that table
 * directly. The reverse table is built lazily on the first reverse call by inverting the forward
 * one. Values that are not mapped fall back to NONE or unknown, and a forward miss also writes an
 * Android log entry.
 */
using Alnotor.Barcoding;
using System.Collections.Generic;

namespace SytaTo
{
    public class BarcodesConverter
    {
        private static Dictionary<BarcodeType, BarcodeTypes> byCodeType = null;
        /// <summary>
        /// Stays null until the first RsTypeToBarcodeType call fills it from byCodeType.
        /// </summary>
        private static Dictionary<BarcodeTypes, BarcodeType> byRSType = null;

        static BarcodesConverter()
        {
            // EAN13_WITH_ADD2 and EAN13_WITH_ADD5 both map to ean13_2of5, so this table is
            // many-to-one and cannot be inverted without losing a key.
            byCodeType = new Dictionary<BarcodeType, BarcodeTypes>()
            {
                { BarcodeType.NONE,             BarcodeTypes.unknown},
                { BarcodeType.EAN13,            BarcodeTypes.ean13},
                { BarcodeType.EAN13_WITH_ADD2,  BarcodeTypes.ean13_2of5},
                { BarcodeType.EAN8,             BarcodeTypes.ean8},
                { BarcodeType.CODE39,           BarcodeTypes.code39},
                { BarcodeType.CODE93,           BarcodeTypes.code93},
                { BarcodeType.CODE128,          BarcodeTypes.code128},
                { BarcodeType.QR_CODE,          BarcodeTypes.qr},
                { BarcodeType.PDF417,           BarcodeTypes.pdf417},
                { BarcodeType.ITF,              BarcodeTypes.interleaved2of5},
                { BarcodeType.UPCA,             BarcodeTypes.upca},
                { BarcodeType.UPCE,             BarcodeTypes.upce},
                { BarcodeType.GS1_128_CCA,      BarcodeTypes.gs128},
                { BarcodeType.DATA_MATRIX,      BarcodeTypes.datamatrix},
                { BarcodeType.EAN13_WITH_ADD5,  BarcodeTypes.ean13_2of5}
            };
        }

        internal static BarcodeType RsTypeToBarcodeType(BarcodeTypes type)
        {
            if (byRSType == null)
            {
                byRSType = new Dictionary<BarcodeTypes, BarcodeType>();
                foreach (var item in byCodeType)
                {
                    // Several library types share one app type (ean13_2of5 appears twice), so only
                    // the first pair met while enumerating is kept and the reverse lookup returns
                    // that single library type.
                    if (!byRSType.ContainsKey(item.Value))
                        byRSType[item.Value] = item.Key;
                }
            }
            // NONE is paired with unknown in the table, so passing unknown returns NONE through
            // the lookup rather than through the fallback.
            if (byRSType.ContainsKey(type))
                return byRSType[type];
            return BarcodeType.NONE;
        }

        public static int BarcodeTypeToInt(BarcodeType barcodeType)
        {
            // Gives the numeric value of the library enum, so an unmapped app type yields the
            // integer of unknown.
            return (int)BarcodeTypeToRS(barcodeType);
        }

        public static BarcodeTypes BarcodeTypeToRS(BarcodeType barcodeType)
        {
            // Any BarcodeType that is not listed in the table is logged and reported as unknown
            // instead of throwing KeyNotFoundException.
            if (!byCodeType.ContainsKey(barcodeType))
            {
                Android.Util.Log.Info("URVSCAN-util", $"no definition for {barcodeType} in list of RE.Core encodings");
                return BarcodeTypes.unknown;
            }
            return byCodeType[barcodeType];
        }
    }
}
