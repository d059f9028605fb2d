/*
 * Helpers for hex-encoded RFID data, where four hex characters make one 16-bit word.
 */
using System;
using System.Linq;
using System.Text;

namespace Alnotor.Compact.Hardware.RFIDTools
{
    internal static class ServiceRfidUtils
    {

        public const int CharsPerWord = 4;
        /// <summary>
        /// Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public static string GetHexStringFromBytes(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 2);
            // сгенерируем строку в hex
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Applies only to an EPC write at word offset 0 with more than one word of data. It drops
        /// the first word and moves the offset to 1, so "3000ABCD" becomes "ABCD" at offset 1. It
        /// returns false and changes nothing otherwise.
        /// </summary>
        public static bool TryConcatPCBits(ref Alnotor.PluginInterop.Rfid.RfidServiceWriteBank bank, ref string strData)
        {
            if (bank.BankId == Alnotor.PluginInterop.Rfid.RfidServiceBankId.EPC && bank.OffsetInWords == 0 && !string.IsNullOrEmpty(strData) && strData.Length > CharsPerWord)
            {
                strData = strData.Substring(CharsPerWord);
                bank.OffsetInWords = 1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts words to characters, so offset 1 and length 2 take characters 4 to 11. The hex
        /// string must have at least 12 characters, or an ArgumentException is thrown.
        /// </summary>
        public static string CropHexString(string hex, int offsetInWords, int lengthInWords)
        {
            int startChar = offsetInWords * CharsPerWord;
            int length = lengthInWords * CharsPerWord;

            if (hex.Length < startChar + length)
                throw new ArgumentException(LR.Get("Hex string too short for given offset and length."));

            return hex.Substring(startChar, length);
        }
    }
}
