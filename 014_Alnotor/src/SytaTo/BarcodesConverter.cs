/*
 * Maps between the app's BarcodeType and the service's BarcodeTypes enum. The static constructor
 * fills the forward table once, and the reverse table is built lazily from it on the first reverse
 * lookup. A value missing from the table falls back to unknown in both directions, and only the
 * forward direction logs it.
 */
using System.Collections.Generic;
using RS.Core.HW;
using Alnotor.Barcoding;

namespace SytaTo
{
    /// <summary>
    /// Типы штрихкодов сопоставленные Libraries.Barcoding.Barcode.BarcodeTypes
    /// </summary>
    public class BarcodesConverter
    {
        static BarcodesConverter()
        {
            // Add throws on a repeated key, so a duplicate entry here would make the type
            // initializer fail.
            Dictionary<BarcodeType, BarcodeTypes> codesTypes = new Dictionary<BarcodeType, BarcodeTypes>();

            codesTypes.Add(BarcodeType.Unknown, BarcodeTypes.unknown);
            codesTypes.Add(BarcodeType.EAN13, BarcodeTypes.ean13);
            codesTypes.Add(BarcodeType.EAN13_5, BarcodeTypes.ean13_2of5);
            codesTypes.Add(BarcodeType.EAN8, BarcodeTypes.ean8);
            codesTypes.Add(BarcodeType.Code39, BarcodeTypes.code39);
            codesTypes.Add(BarcodeType.Code93, BarcodeTypes.code93);
            codesTypes.Add(BarcodeType.Code128, BarcodeTypes.code128);
            codesTypes.Add(BarcodeType.QR, BarcodeTypes.qr);
            codesTypes.Add(BarcodeType.PDF417, BarcodeTypes.pdf417);
            codesTypes.Add(BarcodeType.Interleaved2of5, BarcodeTypes.interleaved2of5);
            codesTypes.Add(BarcodeType.UPCA, BarcodeTypes.upca);
            codesTypes.Add(BarcodeType.UPCE, BarcodeTypes.upce);
            codesTypes.Add(BarcodeType.Datamatrix, BarcodeTypes.datamatrix);
            codesTypes.Add(BarcodeType.GS1, BarcodeTypes.gs128);

            byCodeType = codesTypes;
        }

        static Dictionary<BarcodeType, BarcodeTypes> byCodeType;
        static Dictionary<BarcodeTypes, BarcodeType> byRSType;

        internal static BarcodeType RsTypeToBarcodeType(BarcodeTypes type)
        {
            if (byRSType is null)
            {
                byRSType = new Dictionary<BarcodeTypes, BarcodeType>();
                foreach (var item in byCodeType)
                {
                    // When two app types share one service type, the entry met first during
                    // enumeration wins. With the current table every service value is distinct, so
                    // nothing is skipped.
                    if (!byRSType.ContainsKey(item.Value))
                        byRSType[item.Value] = item.Key;
                }
            }
            // For example gs128 maps back to GS1, and any service type absent from the table gives
            // Unknown.
            if (byRSType.ContainsKey(type))
                return byRSType[type];
            return BarcodeType.Unknown;
        }

        /// <summary>
        /// Преобразует тип штрихкода в число.
        /// <see cref="BarcodeType"/>
        /// </summary>
        /// <param name="barcodeType">Тип штрихкода</param>
        /// <returns>Число, которое соответствует типу штрихкода</returns>
        public static int BarcodeTypeToInt(BarcodeType barcodeType)
        {
            // The integer is the numeric value of the service enum, and ServiceConnection passes
            // it to the core as the symbology id.
            return (int)BarcodeTypeToRS(barcodeType);
        }

        /// <summary>
        /// Конвертирует типы штрихкодов из Barcoding в RS.Core
        /// </summary>
        /// <returns>BarcodeTypes.unknown или нужный тип</returns>
        public static BarcodeTypes BarcodeTypeToRS(BarcodeType barcodeType)
        {
            // Types such as Codabar, Code11 or EAN13_2 have no entry here, so they are logged and
            // converted to unknown.
            if (!byCodeType.ContainsKey(barcodeType))
            {
                Android.Util.Log.Info("URVSCAN-util", $"no definition for {barcodeType} in list of RE.Core encodings");
                return BarcodeTypes.unknown;
            }
            return byCodeType[barcodeType];
        }
    }
}
