/*
 * Validates GTIN codes by their check digit and shortens 14-digit codes to 13 digits. IsValidGtin
 * pads 8, 12 or 13 digits with leading zeros to 14 before checking, while TryGetGtin_13 looks only
 * at length and the leading zero.
 */
using System;

namespace MelleVia.KIZ.IO.Helpers
{
    public static class GTINHelper
    {
        public static bool IsValidGtin(string code)
        {
            // Rejects null, blank or any string containing a character other than ASCII 0-9.
            if (string.IsNullOrWhiteSpace(code) || code != System.Text.RegularExpressions.Regex.Replace(code, @"[^0-9]", ""))
                return false;
            switch (code.Length)
            {
                case 8:
                    code = "000000" + code;
                    break;
                case 12:
                    code = "00" + code;
                    break;
                case 13:
                    code = "0" + code;
                    break;
                case 14:
                    break;
                default:
                    return false;
            }
            // Weights alternate 3,1,3,... over the first thirteen padded digits, so padding zeros
            // add nothing to the sum.
            int[] digits = new int[13];
            digits[0] = int.Parse(code[0].ToString()) * 3;
            digits[1] = int.Parse(code[1].ToString()) * 1;
            digits[2] = int.Parse(code[2].ToString()) * 3;
            digits[3] = int.Parse(code[3].ToString()) * 1;
            digits[4] = int.Parse(code[4].ToString()) * 3;
            digits[5] = int.Parse(code[5].ToString()) * 1;
            digits[6] = int.Parse(code[6].ToString()) * 3;
            digits[7] = int.Parse(code[7].ToString()) * 1;
            digits[8] = int.Parse(code[8].ToString()) * 3;
            digits[9] = int.Parse(code[9].ToString()) * 1;
            digits[10] = int.Parse(code[10].ToString()) * 3;
            digits[11] = int.Parse(code[11].ToString()) * 1;
            digits[12] = int.Parse(code[12].ToString()) * 3;
            int sum = digits[0] + digits[1] + digits[2] + digits[3] + digits[4] + digits[5] + digits[6] + digits[7] + digits[8] + digits[9] + digits[10] + digits[11] + digits[12];
            // The outer modulo turns 10 into 0. For 12345670, padded to 00000012345670, the sum is
            // 3+2+9+4+15+6+21=60, so control is 0, matching the last digit.
            int control = (10 - (sum % 10)) % 10;
            int realControl = int.Parse(code[13].ToString());
            return control == realControl;
        }

        /// <summary>
        /// A 13-character string is returned as is and a 14-character one loses its leading zero.
        /// Anything else gives false and an empty output.
        /// </summary>
        public static bool TryGetGtin_13(string gtin_14, out string gtin_13)
        {
            gtin_13 = string.Empty;
            if (gtin_14.Length == 13)
            {
                gtin_13 = gtin_14;
                return true;
            }
            if (gtin_14.Length == 14 && gtin_14[0] == '0')
            {
                gtin_13 = gtin_14.Substring(1);
                return true;
            }
            return false;
        }
    }
}
