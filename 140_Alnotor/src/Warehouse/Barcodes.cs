using System;

namespace Alnotor.Warehouse
{
    /// <summary>Helper methods for different barcodes.</summary>
    public class Barcodes
    {
        /// <summary>
        /// Checks if barcode with length 13 has good checksum.
        /// </summary>
        /// <param name="barcode">Barcode candidate.</param>
        /// <returns>True for 13-digit EAN.</returns>
        public static bool IsEAN13(string barcode)
        {
            // A null barcode throws here rather than returning false.
            if (barcode.Length != 13)
                return false;
            // проверяем контрольную сумму
            var r = GetDigits(barcode);
            // The last digit is left out of the sum because it is the check digit being verified.
            var cs = GetCheckSum(r, true);
            if (cs == r[12])
                return true;
            return false;
        }

        /// <summary>
        /// Checks if barcode with length 12 has good checksum.
        /// </summary>
        /// <param name="barcode">Barcode candidate.</param>
        /// <returns>True for 12-digit UPC.</returns>
        public static bool IsUPC(string barcode)
        {
            if (barcode.Length != 12)
                return false;
            // проверяем контрольную сумму
            var r = GetDigits(barcode);
            var cs = GetCheckSum(r, true);
            if (cs == r[11])
                return true;
            return false;
        }

        /// <summary>
        /// Converts UPC to EAN.
        /// </summary>
        /// <param name="barcode">Barcode in unknown format.</param>
        /// <returns>EAN13 string or empty string.</returns>
        public static string GetEAN13(string barcode)
        {
            if (IsEAN13(barcode))
                return barcode;
            if (IsUPC(barcode))
                return UPCToEAN13(barcode);
            // Returns an empty string on failure, while the converters below return null.
            return "";
        }

        /// <summary>
        /// Checks if barcode is EAN13orUPC.
        /// </summary>
        /// <param name="barcode">Barcode candidate.</param>
        /// <returns>True for EAN13 or UPC string.</returns>
        public static bool IsEAN13orUPC(string barcode)
        {
            if (barcode.Length != 13 && barcode.Length != 12)
                return false;
            // проверяем контрольную сумму
            var r = GetDigits(barcode);
            var cs = GetCheckSum(r, true);
            if (cs == r[r.Length - 1])
                return true;
            return false;
        }

        /// <summary>Converts barcode from EAN13 to UPC.</summary>
        /// <returns>EAN13 string converted to UPC format string.</returns>
        public static string EAN13ToUPC(string barcode)
        {
            if (barcode.Length != 13)
                return null;
            // проверяем признак 0 в начале
            var r = GetDigits(barcode);
            // Only EAN-13 codes with a leading 0 have a 12-digit UPC form.
            if (r[0] != 0)
                return null;
            // проверяем контрольную сумму EAN13
            var cs = GetCheckSum(r, true);
            if (cs != r[12])
                return null;

            // EAN13 -> UPC строки всегда одинаковые, за исключением признака в начале
            return barcode.Substring(1);
        }

        /// <summary>Converts barcode from UPC to EAN13.</summary>
        /// <returns>UPC string converted to EAN13 format string.</returns>
        public static string UPCToEAN13(string barcode)
        {
            // проверяем контрольную сумму UPC
            if (!IsUPC(barcode))
                return null;
            // конвертация UPC -> EAN13 заключается в добавлении одного 0 в начало
            return "0" + barcode;
        }

        /// <summary>
        /// Checks if barcode is in correct format and returns the same barcode in 
        /// opposite format in such cases.
        /// </summary>
        /// <returns>Barcode or null.</returns>
        public static string GetBarcodeInOppositeType(string barcode)
        {
            // Dispatch is by length only; the called converters check the check digit and return
            // null when it does not match.
            switch (barcode.Length)
            {
                case 13:
                    return EAN13ToUPC(barcode);
                case 12:
                    return UPCToEAN13(barcode);
                default:
                    return null;
            }
        }

        /// <summary>Returns array of digits from the string.</summary>
        public static int[] GetDigits(string data)
        {
            var result = new int[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                // Non-digit characters become 0 instead of throwing, so a malformed code still
                // yields an array of the input length and usually just fails the check-digit
                // comparison.
                if (!Char.IsDigit(data[i]))
                    result[i] = 0;
                else
                    result[i] = int.Parse(data[i].ToString());
            }
            return result;
        }

        /// <summary>Calculates "modulo 10" check sum as in EAN.</summary>
        public static int GetCheckSum(int[] data)
        {
            return GetCheckSum(data, false);
        }

        /// <summary>Calculates "modulo 10" check sum as in EAN.</summary>
        static int GetCheckSum(int[] data, bool withoutlast)
        {
            var sum = 0;
            var count = (withoutlast) ? data.Length - 1 : data.Length;
            for (var j = 0; j < count; j++)
            {
                // Weights run from the rightmost counted digit leftward, so the digit next to the
                // check digit always gets weight 3. That makes the same routine valid for 12- and
                // 13-digit codes: a leading zero adds nothing to the sum.
                var digit = data[count - 1 - j];
                if (digit < 0 || digit > 9)
                    digit = 0;
                sum += digit * ((j % 2 == 0) ? 3 : 1);
            }
            // Example: digits 4,0,0,6,3,8,1,3,3,3,9,3 give a weighted sum of 89, so 10 - 9 = 1 is
            // the check digit of 4006381333931.
            sum = 10 - (sum % 10);
            // A sum that is already a multiple of 10 would give 10 here; the check digit must be a
            // single digit, so it becomes 0.
            if (sum == 10)
                sum = 0;
            return sum;
        }
    }
}
