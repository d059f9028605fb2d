/*
 * Validates and converts EAN-13, EAN-8, UPC-A and 14-digit GTIN strings by their mod-10 check
 * digit. Each test turns the string into digits with GetDigits, recomputes the check digit over
 * all but the last with GetCheckSum, and compares it with the last digit. Conversions add or strip
 * leading zeros, which leaves the check digit unchanged because weights are counted from the
 * right. GetEAN13 is the hub that GetUPCA and longer GetEAN8 inputs go through. The class keeps no
 * state.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Barcoding
{
    [ComVisible(false)]
    public class EANUPC
    {
        /// <summary>
        /// Accepts any length and treats the last character as the check digit of the ones before
        /// it. A lone "0" passes, since an empty body sums to 0 and gives check digit 0.
        /// </summary>
        public static bool CheckSum(String barcode)
        {
            if (String.IsNullOrEmpty(barcode)) return false;
            int[] digits = GetDigits(barcode);
            int checkSum = GetCheckSum(digits, true);
            if (checkSum == digits[digits.Length - 1])
                return true;
            return false;
        }

        public static bool IsEAN13(String barcode)
        {
            if (String.IsNullOrEmpty(barcode)) return false;
            if (barcode.Length != 13) return false;
            int[] digits = GetDigits(barcode);
            int checkSum = GetCheckSum(digits, true);

            if (checkSum == digits[12])
                return true;

            return false;
        }

        public static bool IsEAN8(String barcode)
        {
            if (String.IsNullOrEmpty(barcode)) return false;
            if (barcode.Length != 8) return false;
            int[] digits = GetDigits(barcode);
            int checkSum = GetCheckSum(digits, true);

            if (checkSum == digits[7])
                return true;

            return false;
        }

        public static bool IsUPC(String barcode)
        {
            if (String.IsNullOrEmpty(barcode)) return false;
            if (barcode.Length != 12) return false;
            int[] digits = GetDigits(barcode);
            int checkSum = GetCheckSum(digits, true);

            if (checkSum == digits[11])
                return true;

            return false;
        }

        /// <summary>
        /// Tries the forms in the order GTIN-14, EAN-13, UPC-A, and returns "" when none has a
        /// valid check digit. IsGTIN reads Length before any null test, so a null barcode throws
        /// NullReferenceException here. Examples: "04006381333931" becomes "4006381333931", and
        /// "012345678905" becomes "0012345678905".
        /// </summary>
        public static String GetEAN13(String barcode)
        {
            if (IsGTIN(barcode))
                return GTINToEAN13(barcode);
            else if (IsEAN13(barcode))
                return barcode;
            else if (IsUPC(barcode))
                return UPCToEAN13(barcode);
            else
                return "";
        }

        public static String GetEAN8(String barcode)
        {
            if (String.IsNullOrEmpty(barcode)) return "";
            // Inputs longer than 8 are first normalised to EAN-13; shorter ones are used as given.
            // Leading zeros are then trimmed and the rest is padded back to 8, so "0000040170725"
            // gives "40170725", while an EAN-13 whose significant part exceeds 8 digits gives "".
            var bc = (barcode.Length > 8) ? GetEAN13(barcode) : barcode;
            if (String.IsNullOrEmpty(bc)) return "";
            bc = bc.TrimStart('0');
            if (bc.Length > 8) return "";
            if (!CheckSum(bc)) return "";
            return bc.PadLeft(8, '0');
        }

        public static String GetUPCA(String barcode)
        {
            // Only an EAN-13 starting with 0 fits in 12 digits after the trim: "0012345678905"
            // trims to "12345678905" and is padded back to "012345678905". As in GetEAN13, a null
            // barcode throws.
            var bc = GetEAN13(barcode);
            if (String.IsNullOrEmpty(bc)) return "";
            bc = bc.TrimStart('0');
            if (bc.Length > 12) return "";
            if (!CheckSum(bc)) return "";
            return bc.PadLeft(12, '0');
        }

        private static String GTINToEAN13(String barcode)
        {
            if (barcode.Length != 14) return "";
            // The GTIN's first digit carries weight 3 in its sum, so dropping it changes the sum.
            // The check digit is therefore recomputed for the 12 digits kept rather than copied.
            var bc = barcode.Substring(1, 12);
            return AddCheckSum(bc);
        }

        public static bool IsGTIN(String barcode)
        {
            if (barcode.Length != 14) return false;
            int[] digits = GetDigits(barcode);
            int checkSum = GetCheckSum(digits, true);

            if (checkSum == digits[13])
                return true;

            return false;
        }

        public static bool IsEAN13orUPC(String barcode)
        {
            if ((barcode.Length != 13) && (barcode.Length != 12)) return false;
            int[] digits = GetDigits(barcode);
            int checkSum = GetCheckSum(digits, true);

            if (checkSum == digits[digits.Length - 1])
                return true;

            return false;
        }

        public static String EAN13ToUPC(String barcode)
        {
            if (barcode.Length != 13) return null;
            int[] digits = GetDigits(barcode);
            // Only an EAN-13 whose first digit is 0 has a UPC-A form, and dropping that 0 keeps
            // the check digit valid. Returns null, not "", when the input does not fit.
            if (digits[0] != 0) return null;
            int checkSum = GetCheckSum(digits, true);

            if (checkSum != digits[12])
                return null;

            return barcode.Substring(1);
        }

        /// <summary>
        /// A valid UPC gains a leading 0, which adds nothing to the weighted sum; an invalid one
        /// gives null.
        /// </summary>
        public static String UPCToEAN13(String barcode)
        {
            if (!IsUPC(barcode))
                return null;

            return "0" + barcode;
        }

        /// <summary>
        /// Switches between the 13- and 12-character forms by length alone; other lengths and
        /// failed conversions give null.
        /// </summary>
        public static String GetBarcodeInOppositeType(String barcode)
        {
            if (barcode.Length == 13)
            {
                return EAN13ToUPC(barcode);
            }
            else if (barcode.Length == 12)
            {
                return UPCToEAN13(barcode);
            }
            return null;
        }

        /// <summary>
        /// Maps each character to its digit value and counts every non-digit as 0, so the length
        /// checks do not prove an input numeric: "12A4" gives 1, 2, 0, 4.
        /// </summary>
        public static int[] GetDigits(String data)
        {
            var digits = new int[data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                if (!Char.IsDigit(data[i]))
                    digits[i] = 0;
                else
                    digits[i] = Int32.Parse(data[i].ToString());
            }

            return digits;
        }

        /// <summary>
        /// Here every element is body, so the result is the check digit to append, as AddCheckSum
        /// does.
        /// </summary>
        public static int GetCheckSum(int[] data)
        {
            return GetCheckSum(data, false);
        }

        /// <summary>
        /// Weights digits from the rightmost counted one leftwards as 3, 1, 3, ..., and returns 10
        /// minus the sum mod 10, with 10 mapped to 0. With withoutlast, the final element (the
        /// existing check digit) is left out. For "4006381333931" the first twelve digits sum to
        /// 89, so 10 − 9 = 1, matching the last digit. Values outside 0–9 count as 0, and an empty
        /// body gives 0.
        /// </summary>
        private static int GetCheckSum(int[] data, bool withoutlast)
        {
            int sum = 0;
            var count = withoutlast ? data.Length - 1 : data.Length;
            for (int i = 0; i < count; i++)
            {
                int digit = data[count - 1 - i];
                if (digit < 0 || digit > 9) digit = 0;
                sum += digit * ((i % 2 == 0) ? 3 : 1);
            }
            sum = 10 - (sum % 10);
            return sum == 10 ? 0 : sum;
        }

        /// <summary>
        /// Counts the whole string as body, so the input must not already end in a check digit:
        /// "400638133393" becomes "4006381333931".
        /// </summary>
        public static String AddCheckSum(String barcode)
        {
            int[] digits = GetDigits(barcode);
            int checkSum = GetCheckSum(digits, false);
            return barcode + checkSum.ToString();
        }


    }
}
