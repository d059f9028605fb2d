/*
 * Translation tables between the framework's BarcodeType and the Datalogic SDK. ConfigMethods
 * names the ScannerProperties property that holds each type's settings, and typesById maps decoder
 * result ids to framework types. idsByType is its inverse, built lazily on the first toDataLogic
 * call. Several SDK ids collapse onto one framework type, so the inverse cannot recover every id.
 */
using System;
using System.Collections.Generic;
using Alnotor.Barcoding;
using Com.Datalogic.Decode;

namespace ZalvaVik.Datalogic
{
    public static class util
    {
        /// <summary>
        /// Read by Skorpio4Scanner.SetSymbologyEnable, which looks up each value as a property name
        /// by reflection. A type missing here falls back to that scanner's hardcoded switch, and a
        /// misspelt name makes the lookup return null.
        /// </summary>
        public static Dictionary<Alnotor.Barcoding.BarcodeType, String> ConfigMethods = new Dictionary<global::Alnotor.Barcoding.BarcodeType, string>()
        {
            { BarcodeType.Ean8, "Ean8" },
            { BarcodeType.EAN13, "Ean13" },
            { BarcodeType.Code128, "Code128" },
            { BarcodeType.Pdf417, "Pdf417" },
            { BarcodeType.Datamatrix, "Datamatrix" },
            { BarcodeType.QRCode, "QrCode" }
        };

        /// <summary>
        /// Ean8 and both of its add-on ids all map to Ean8, and both Code39 ids map to Code39, so a
        /// scanned EAN-8 with an add-on reports the same type as a plain one.
        /// </summary>
        public static Dictionary<Com.Datalogic.Decode.BarcodeID, Alnotor.Barcoding.BarcodeType> typesById = new Dictionary<Com.Datalogic.Decode.BarcodeID, global::Alnotor.Barcoding.BarcodeType>()
        {
            { Com.Datalogic.Decode.BarcodeID.Ean13, BarcodeType.EAN13 },
            { Com.Datalogic.Decode.BarcodeID.Ean8, BarcodeType.Ean8 },
            { Com.Datalogic.Decode.BarcodeID.Pdf417, BarcodeType.Pdf417 },
            { Com.Datalogic.Decode.BarcodeID.Qrcode, BarcodeType.QRCode },
            { Com.Datalogic.Decode.BarcodeID.Datamatrix, BarcodeType.Datamatrix },
            { Com.Datalogic.Decode.BarcodeID.Aztec, BarcodeType.Aztec },
            { Com.Datalogic.Decode.BarcodeID.Codabar, BarcodeType.CodaBar },
            { Com.Datalogic.Decode.BarcodeID.Code128, BarcodeType.Code128 },
            { Com.Datalogic.Decode.BarcodeID.Code32, BarcodeType.Code32 },
            { Com.Datalogic.Decode.BarcodeID.Code39, BarcodeType.Code39 },
            { Com.Datalogic.Decode.BarcodeID.Code39Fullascii, BarcodeType.Code39 },
            { Com.Datalogic.Decode.BarcodeID.Code93, BarcodeType.Code93 },
            { Com.Datalogic.Decode.BarcodeID.Discrete25, BarcodeType.Discrete2of5 },
            { Com.Datalogic.Decode.BarcodeID.Ean13Addon2, BarcodeType.Ean13Supp2 },
            { Com.Datalogic.Decode.BarcodeID.Ean13Addon5, BarcodeType.Ean13Supp5 },
            { Com.Datalogic.Decode.BarcodeID.Ean8Addon2, BarcodeType.Ean8 },
            { Com.Datalogic.Decode.BarcodeID.Ean8Addon5, BarcodeType.Ean8 },
            { Com.Datalogic.Decode.BarcodeID.Gs1128, BarcodeType.Gs1_128 },
            { Com.Datalogic.Decode.BarcodeID.Gs114, BarcodeType.Gs1_14 },
            { Com.Datalogic.Decode.BarcodeID.Gs1Exp, BarcodeType.Gs1_128Exp },
            { Com.Datalogic.Decode.BarcodeID.Gs1Limit, BarcodeType.Gs1Limited },
            { Com.Datalogic.Decode.BarcodeID.Interleaved25, BarcodeType.Interleaved2of5 },
            { Com.Datalogic.Decode.BarcodeID.Matrix25, BarcodeType.Matrix2of5 },
            { Com.Datalogic.Decode.BarcodeID.Maxicode, BarcodeType.Maxi },
            { Com.Datalogic.Decode.BarcodeID.Micropdf417, BarcodeType._MicroPDF417 },
            { Com.Datalogic.Decode.BarcodeID.MicroQr, BarcodeType.MicroQR },
            { Com.Datalogic.Decode.BarcodeID.Msi, BarcodeType.MSI },
            { Com.Datalogic.Decode.BarcodeID.PostalAustralian, BarcodeType.AustraliaPost },
            { Com.Datalogic.Decode.BarcodeID.PostalJapan, BarcodeType.JapanPost },
            { Com.Datalogic.Decode.BarcodeID.PostalKix, BarcodeType.KixCode },
            { Com.Datalogic.Decode.BarcodeID.PostalPlanet, BarcodeType.PLANET },
            { Com.Datalogic.Decode.BarcodeID.PostalPostnet, BarcodeType.POSTNET },
            { Com.Datalogic.Decode.BarcodeID.Trioptic, BarcodeType.MonitoremComplex },
            { Com.Datalogic.Decode.BarcodeID.Upca, BarcodeType.UPC_A },
            { Com.Datalogic.Decode.BarcodeID.UpcaAddon2, BarcodeType.UPC_ASupp2 },
            { Com.Datalogic.Decode.BarcodeID.UpcaAddon5, BarcodeType.UPC_ASupp5 },
            { Com.Datalogic.Decode.BarcodeID.Upce, BarcodeType.UPC_E },
            { Com.Datalogic.Decode.BarcodeID.UpceAddon2, BarcodeType.UPC_ESupp2 },
            { Com.Datalogic.Decode.BarcodeID.UpceAddon5, BarcodeType.UPC_ESupp5 }
        };

        public static Alnotor.Barcoding.BarcodeType toAlnotorBarcodeType(this Com.Datalogic.Decode.BarcodeID type)
        {
            // Unmapped ids, such as NotDefined, yield the cast value -1 instead of throwing.
            return (typesById.ContainsKey(type)) ? typesById[type] : (BarcodeType)(-1);
        }

        /// <summary>
        /// Stays null until checkIdsByType fills it.
        /// </summary>
        public static Dictionary<BarcodeType, Com.Datalogic.Decode.BarcodeID> idsByType = null;
        public static Com.Datalogic.Decode.BarcodeID toDataLogic(this BarcodeType type)
        {
            checkIdsByType();
            // Unmapped types return BarcodeID.NotDefined; Ean8 returns whichever of its three ids
            // the inverse kept.
            return (idsByType.ContainsKey(type)) ? idsByType[type] : BarcodeID.NotDefined;
        }

        /// <summary>
        /// For a framework type reached from several ids, only the first one met while enumerating
        /// typesById is kept, and later duplicates are skipped.
        /// </summary>
        private static void checkIdsByType()
        {
            if (idsByType != null) return;
            idsByType = new Dictionary<BarcodeType, BarcodeID>();
            foreach (var entry in typesById)
            {
                if (!idsByType.ContainsKey(entry.Value))
                    idsByType[entry.Value] = entry.Key;
            }
        }
    }
}
