/*
 * Validates EAN-13 and 12-digit UPC barcodes and converts between them using the check digit.
 * GetDigits turns each character into a digit, reading non-digit characters as 0. GetCheckSum
 * weights digits 3 and 1 starting from the right and returns the digit that makes the sum a
 * multiple of 10.
 */
using System;

namespace Alnotor.Warehouse
{
	public class Barcodes
	{
		public static bool IsEAN13(string barcode)
		{
			if (barcode.Length != 13)
				return false;
			int[] digits = GetDigits(barcode);
			int checksum = GetCheckSum(digits, true);
			if (checksum == digits[12])
				return true;
			return false;
		}

		public static bool IsUPC(string barcode)
		{
			if (barcode.Length != 12)
				return false;
			int[] digits = GetDigits(barcode);
			int checksum = GetCheckSum(digits, true);
			if (checksum == digits[11])
				return true;
			return false;
		}

		public static bool IsEAN13orUPC(string barcode)
		{
			if (barcode.Length != 13 && barcode.Length != 12)
				return false;
			int[] digits = GetDigits(barcode);
			int checksum = GetCheckSum(digits, true);
			if (checksum == digits[digits.Length - 1])
				return true;
			return false;
		}

		public static string EAN13ToUPC(string barcode)
		{
			if (barcode.Length != 13)
				return null;
			int[] digits = GetDigits(barcode);
			if (digits[0] != 0)
				return null; // Not standard
			// Only codes starting with 0 that have a valid check digit convert; removing the 0
			// gives the UPC.
			int checksum = GetCheckSum(digits, true);
			if (checksum != digits[12])
				return null; // invalid barcode
			return barcode.Substring(1);
		}

		public static string UPCToEAN13(string barcode)
		{
			if (!IsUPC(barcode))
				return null;
			// Weights count from the right, so a leading 0 adds nothing and the check digit stays
			// valid for EAN-13.
			return ("0" + barcode);
		}

		public static string GetBarcodeInOppositeType(string barcode)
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


		public static int[] GetDigits(string data)
		{
			int[] temp = new int[data.Length];
			for (int i = 0; i < data.Length; i++)
			{
				if (!Char.IsDigit(data[i]))
					temp[i] = 0;
				else
					temp[i] = Int32.Parse(data[i].ToString());
			}
			return temp;
		}

		public static int GetCheckSum(int[] data)
		{
			return GetCheckSum(data, false);
		}

		/// <summary>
		/// withoutlast skips the final check digit. Example: for [1,2,3,4] without skipping, 4×3 +
		/// 3×1 + 2×3 + 1×1 = 22, and 10 − 2 gives 8.
		/// </summary>
		private static int GetCheckSum(int[] data, bool withoutlast)
		{
			int checksum = 0;
			int length = withoutlast ? data.Length - 1 : data.Length;
			for (int i = 0; i < length; i++)
			{
				int cur = data[length - 1 - i];
				if (cur < 0 || cur > 9)
					cur = 0;
				checksum += cur * (i % 2 == 0 ? 3 : 1);
			}
			checksum = 10 - (checksum % 10);
			// A sum that is already a multiple of 10 gives 10 − 0 = 10, which becomes check digit
			// 0.
			if (checksum == 10)
				return 0;
			return checksum;
		}

	}
}
