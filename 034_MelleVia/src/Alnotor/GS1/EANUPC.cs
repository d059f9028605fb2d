using System;

namespace Alnotor.GS1
{
    /// <summary>
    /// Barcode helpers for EAN-8, UPC-A, EAN-13 and GTIN-14. Validators return false and converters
    /// return an empty string or null on bad input; none of them throws on a wrong length.
    /// </summary>
    public class EANUPC
    {
        /// <summary>
        /// Verifies checksum for EAN13 or UPC code
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
		public static bool CheckSum(String barcode)
		{
			if (String.IsNullOrEmpty(barcode))
				return false;

			// Non-digit characters count as 0 here, so a string such as "A000000000000" can still
			// pass the checksum. Length is checked only by the specific Is* methods.
			int[] data = EANUPC.GetDigits(barcode);
			int checksum = EANUPC.GetCheckSum(data, true);

			if (checksum == data[data.Length - 1])
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Checks if the barcode is EAN13
		/// </summary>
		/// <param name="barcode">Barcode</param>
		/// <returns>true/false</returns>
		public static bool IsEAN13(string barcode)
		{
			if (String.IsNullOrEmpty(barcode))
				return false;

			// Must be 13 digits
			if (barcode.Length != 13)
				return false;

			int[] data = EANUPC.GetDigits(barcode);
			int checksum = EANUPC.GetCheckSum(data, true);

			if (checksum == data[12])
				return true;
			else
				return false;
		}		

        /// <summary>
        /// Check if the barcode is EAN8
        /// </summary>
        /// <param name="barcode">Barcode</param>
        /// <returns>true/false</returns>
		public static bool IsEAN8(String barcode)
		{
			if (String.IsNullOrEmpty(barcode))
				return false;

			// Must be 8 digits
			if (barcode.Length != 8)
				return false;

			int[] data = EANUPC.GetDigits(barcode);
			int checksum = EANUPC.GetCheckSum(data, true);

			if (checksum == data[7])
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Checks if the barcode is UPC
		/// </summary>
		/// <param name="barcode">Barcode</param>
		/// <returns>true/false</returns>
		public static bool IsUPC(String barcode)
		{
			if (String.IsNullOrEmpty(barcode))
				return false;

			// Must be 12 digits
			if (barcode.Length != 12)
				return false;

			int[] data = EANUPC.GetDigits(barcode);
			int checksum = EANUPC.GetCheckSum(data, true);

			if (checksum == data[11])
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Converts GTIN-14, EAN13 or UPC to EAN13 or returns empty string
		/// </summary>
		/// <param name="barcode">Barcode</param>
		/// <returns>EAN13 or empty string</returns>
		public static String GetEAN13(String barcode)
		{
            // The order matters because the length checks are exclusive: 14 digits goes to GTIN,
            // 13 to EAN-13 and 12 to UPC. Anything else yields "".
            if (IsGTIN(barcode)) return GTINToEAN13(barcode);

            if (IsEAN13(barcode)) return barcode;

            if (IsUPC(barcode)) return UPCToEAN13(barcode);

			return "";
		}

        /// <summary>
        /// Converts EAN13, UPC or GTIN14 to EAN8 or returns an empty string
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public static String GetEAN8(String barcode)
        {
            if (String.IsNullOrEmpty(barcode))
                return "";

            // Inputs of 8 characters or fewer are used as they are, so an EAN-8 passes straight
            // through to the checksum test.
            String ean13 = (barcode.Length > 8 ? GetEAN13(barcode) : barcode);

            if (string.IsNullOrEmpty(ean13))
                return "";

            // Leading zeros are stripped so that an EAN-13 like 0000012345670 shrinks to 12345670
            // and fits 8 digits. The checksum is unchanged because zeros add nothing to the
            // weighted sum.
            ean13 = ean13.TrimStart('0');

            // More than 8 significant digits cannot be represented as EAN-8.
            if (ean13.Length > 8 )
                return "";

            if (!CheckSum(ean13))
                return "";

            return ean13.PadLeft(8, '0');
        }

        /// <summary>
        /// Converts EAN13, UPC or GTIN14 to UPCA or returns an empty string
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public static String GetUPCA(String barcode)
        {
            String ean13 = GetEAN13(barcode);

            if (String.IsNullOrEmpty(ean13))
                return "";

            // The same stripping as GetEAN8. An EAN-13 with a nonzero first digit keeps 13 digits
            // and is rejected.
            ean13 = ean13.TrimStart('0');

            if (ean13.Length > 12)
                return "";

            if (!CheckSum(ean13))
                return "";

            return ean13.PadLeft(12, '0');
        }

		/// <summary>
		/// Converts GTIN-14 to EAN13
		/// </summary>
		/// <param name="barcode">GTIN-14</param>
		/// <returns>EAN13</returns>
		private static String GTINToEAN13(String barcode)
		{
			// This drops the leading indicator digit and the old check digit, keeping the 12
			// digits in between, and then computes a new check digit.
			if (barcode.Length != 14)
				return "";
			else
				return EANUPC.AddCheckSum(barcode.Substring(1, 12));
		}

		/// <summary>
		/// Check is the barcode is a GTIN-14
		/// </summary>
		/// <param name="barcode">Barcode</param>
		/// <returns>true/false</returns>
		public static bool IsGTIN(String barcode)
		{
			if (String.IsNullOrEmpty(barcode))
				return false;

			if (barcode.Length != 14)
				return false;

			int[] data = EANUPC.GetDigits(barcode);
			int checksum = EANUPC.GetCheckSum(data, true);

			if (checksum == data[13])
			{
				return true;
			}
			else
			{
				return false;
			}
		}

        /// <summary>
        /// Is EAN-13 or UPC-A
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
		public static bool IsEAN13orUPC(string barcode)
		{
			// This throws NullReferenceException on null, unlike the other validators.
			if ((barcode.Length != 13) && (barcode.Length != 12))
				return false;

			int[] data = EANUPC.GetDigits(barcode);
			int checksum = EANUPC.GetCheckSum(data, true);

			if (checksum == data[data.Length - 1])
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Converts EAN13 to UPC. Removes '0' at first place.
		/// </summary>
		/// <param name="barcode">EAN13</param>
		/// <returns>UPC</returns>
		public static string EAN13ToUPC(string barcode)
		{
			// Only EAN-13 codes with a leading 0 map to UPC-A. Otherwise the result is null rather
			// than "".
			if (barcode.Length != 13)
				return null;

			// Check the first char
			int[] data = EANUPC.GetDigits(barcode);
			if (data[0] != 0)
				return null;

			// Verify checksum
			if (EANUPC.GetCheckSum(data, true) != data[12])
				return null;

			// Remove the prefix
			return barcode.Substring(1);
		}

		/// <summary>
		/// Converts UPC to EAN13. Adds '0' at first place.
		/// </summary>   
		/// <param name="barcode">UPC</param>
		/// <returns>EAN13</returns>
		public static String UPCToEAN13(String barcode)
		{
			if (!EANUPC.IsUPC(barcode))
				return null;

			return "0" + barcode;
		}

		/// <summary>
		/// Converts one EAN/UPC type to the opposite. UPC -> EAN or EAN -> UPC
		/// </summary>
		/// <param name="barcode">Barcode</param>
		/// <returns>Opposite barcode type</returns>
		public static String GetBarcodeInOppositeType(String barcode)
		{
			if (barcode.Length == 13)
			{
				// EAN
				// Convert to UPC
				return EANUPC.EAN13ToUPC(barcode);
			}
			else
			    if (barcode.Length == 12)
			    {
				    // UPC
				    // Convert to EAN
				    return EANUPC.UPCToEAN13(barcode);
			    }
				
			return null;
		}

		/// <summary>
		/// Get all digits from barcode
		/// </summary>
		/// <param name="data">Data string</param>
		/// <returns>int[] with every digit of the data. Non-int all == 0</returns>
		public static int[] GetDigits(String data)
		{
			int[] barcode = new int[data.Length];

			for (int i = 0; i < data.Length; i++)
			{
				if (!Char.IsDigit(data[i]))
				{
					barcode[i] = 0;
				}
				else
				{
					barcode[i] = Int32.Parse(data[i].ToString());
				}
			}

			return barcode;
		}

		/// <summary>
		/// Calculates CheckSum from Array of integers
		/// </summary>
		/// <param name="data">Barcode Digits</param>
		/// <returns>ChechSum for supplied data</returns>
		public static int GetCheckSum(int[] data)
		{
			return EANUPC.GetCheckSum(data, false);
		}


		/// <summary>
		/// The weighting runs from the rightmost data digit, starting at 3 and then alternating
		/// with 1, so one routine serves 8, 12, 13 and 14 digits. Example: for 4006381 the weighted
		/// sum is 1*3+8+3*3+6+0+0+4 = 30, giving check digit 0.
		/// </summary>
		private static int GetCheckSum(int[] data, bool withoutlast)
		{
			int sum = 0;
            int endIndex = withoutlast ? (data.Length - 1) : (data.Length);
            for (int i = 0; i < endIndex; i++)
            {
                int currentDigit = data[endIndex - 1 - i];
                if (currentDigit < 0 || currentDigit > 9)
                    currentDigit = 0;

                sum = sum + currentDigit * ((i % 2 == 0) ? 3 : 1);
            }

			// sum%10 == 0 gives 10, which maps to check digit 0 below.
			sum = 10 - (sum % 10);

			if (sum != 10)
			{
				return sum;
			}
			else
			{
				return 0;
			}
		}

        /// <summary>
        /// Just appends checksum at the end of barcode without checking any format
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public static string AddCheckSum(string barcode)
        {
            // This uses all digits (withoutlast false), because the input has no check digit yet.
            int sum = EANUPC.GetCheckSum(EANUPC.GetDigits(barcode));

            return barcode + sum.ToString();
        }
    }
}
