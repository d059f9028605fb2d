/*
 * Builds and picks apart mark codes made of GS1 element strings, and makes fake serials and sample
 * tails for demo data. Application identifier 01 carries the GTIN and 21 the serial, and ASCII 29
 * (GS) separates the variable-length fields. The output format differs by product group, which is
 * matched against the ProductGroup enum names.
 */
using Alnotor.Barcoding;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using System;

namespace Alnotor.Connectivity.Marcyronia
{
    internal class MarcyroniaHelper
    {
        static string DEMO_STRING = "demo";

        public static string GetSgtinFromFullCis(string fullCis)
        {
            // If the code does not parse as GS1, it is returned unchanged. Otherwise only the GTIN
            // and serial are kept, and any trailing fields are dropped.
            var barcodeData = new BarcodeData(fullCis);
            if (barcodeData.GS1 == null)
                return fullCis;

            var sgtin = $"01{barcodeData.GS1.GTIN}21{barcodeData.GS1.SerialNumber}";
            return sgtin;
        }

        public static string CombineDemoCis(string theGroup, string gtin, string serialNumber, string currentTail)
        {
            // For milk the serial is cut to 6 characters and for shoes to 13. A shorter serial
            // makes Substring throw. Every other group keeps the full serial and appends
            // currentTail after AI 92.
            if (theGroup == ProductGroup.milk.ToString())
                return $"01{gtin}21{serialNumber.Substring(0, 6)}{(char)29}93demo";

            if (theGroup == ProductGroup.shoes.ToString())
                return $"01{gtin}21{serialNumber.Substring(0, 13)}{(char)29}93demo";

            return $"01{gtin}21{serialNumber}{(char)29}91ffd0{(char)29}92{currentTail}";
        }

        public static string GetEmulatedSerial(string theGroup)
        {
            // A GUID without dashes has 32 hex characters, and the first 13 of them are taken in
            // lower case.
            string serialPart = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 13).ToLower();
            if (theGroup == ProductGroup.milk.ToString())
            {
                // For milk, "dem" plus characters 3..12 of the GUID part gives 13 characters.
                // Other groups get "demo" plus characters 4..12, which also gives 13. That length
                // is enough for the Substring cuts in CombineDemoCis.
                int demoLength = 3;
                return DEMO_STRING.Substring(0, demoLength) + serialPart.Substring(demoLength);
            }
            return DEMO_STRING + serialPart.Substring(DEMO_STRING.Length);
        }

        public static string GetSampleCryptoTail(string theGroup)
        {
            // Fixed sample literals: the bicycle group gets a longer one, and every other group
            // gets a shorter one.
            if (theGroup == ProductGroup.bicycle.ToString())
                return $"Q8Npdq/9TVTItp9Imn6WK9/aiw8cG7op8LPwU03vLPbn+G0dZNRQQu6cDqlCYQWPtBxY+3cqJgd2caC1VuStIg==";

            return $"+G0dZNRQQu6cDqlCYQWPtBxY+3cqJgd2caC1VuStIg==";
        }
    }
}
