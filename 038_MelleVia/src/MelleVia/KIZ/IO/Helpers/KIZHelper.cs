/*
 * Pulls the first SGTIN EPC URN out of free text and decodes it to an EAN-13 GTIN, with GetGTIN
 * using GetURI to find the URN first and returning null whenever no URN is found.
 */
namespace MelleVia.KIZ.IO.Helpers
{
    using System.Text.RegularExpressions;

    using MelleVia.DecodingHelpers;

    public static class KIZHelper
    {
        public static string GetGTIN(string stringHasUri)
        {
            if (string.IsNullOrEmpty(stringHasUri)) return null;

            var uri = GetURI(stringHasUri);
            if (string.IsNullOrEmpty(uri)) return null;

            var gtinString = URIStringBankDecodingHelper.Instance.DecodeEPCTagIdGs1ISO(uri, true);
            return gtinString?.ResultEAN13;
        }
        
        public static string GetURI(string stringHasUri)
        {
            if (string.IsNullOrEmpty(stringHasUri)) return null;

            // Only the first match is used, and it stops at the first character that is not a
            // letter, digit or dot.
            var match = Regex.Match(stringHasUri, @"urn:epc:id:sgtin:[0-9A-Za-z\.]+");
            
            return match.Success ? match.Value : null;
        }
    }
}
