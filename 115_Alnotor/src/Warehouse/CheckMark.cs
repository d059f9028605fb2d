/*
 * Extracts a 16-character code from a PDF417 barcode string and returns it as a 19-digit
 * zero-padded decimal string. It returns an empty string when the input is null or empty, too
 * short, or when the conversion throws.
 */
using Alnotor.DataCollection;
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[Guid("266B7DF2-CBE0-4E97-B4D8-41EC26A8DB27")]
    [ProgId("Alnotor.CheckMark")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CheckMark
    {
        private const int DEFAULT_ALCOCODE_LENGTH = 16;

        public static readonly CheckMark Instance = new CheckMark();

        public CheckMark() { }

        public string GetAlcoCode(string pdf417Barcode)
        {
            try
            {
                if (string.IsNullOrEmpty(pdf417Barcode)) return "";
                var barcode = pdf417Barcode.Trim();
                // The code starts just after the first 'N'. If there is no 'N', or it sits past
                // index 2, the code starts at index 3. For example, "ABN…" gives 3 and "N…" gives
                // 1.
                var firstPos = barcode.IndexOf('N') + 1;
                if (firstPos < 1 || firstPos > 3) firstPos = 3;
                return GetAlcoCodeInternal(barcode, firstPos);
            }
            catch (Exception) { return ""; }
        }

        private static string GetAlcoCodeInternal(string barcode, int firstPos)
        {
            // The trimmed barcode needs at least firstPos + 16 characters, or the result is empty.
            if (firstPos + DEFAULT_ALCOCODE_LENGTH > barcode.Length) return "";
            var code36 = barcode.Substring(firstPos, DEFAULT_ALCOCODE_LENGTH);
            // Converted by Convertion.ToUlong with 36 as its second argument, then padded to 19
            // digits.
            return Convertion.ToUlong(code36, 36).ToString("D19");
        }
	}
}
