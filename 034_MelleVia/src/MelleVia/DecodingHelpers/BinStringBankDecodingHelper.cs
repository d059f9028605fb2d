/*
 * Decodes banks given as strings of 0s and 1s by packing every 8 bits into a byte of hex text and
 * passing that to the hex decoder. Each public method first calls DecodeIfNotBin. That method
 * either returns an error node, when the text holds a character other than 0, 1 or a space, or
 * returns null and hands back the hex text. Successful results therefore come from the hex decoder
 * and describe the hex form. Failed conversions keep the original binary input.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

using static MelleVia.RfidTag;

namespace MelleVia.DecodingHelpers
{
    /// <summary>
    /// Декодирование двоичной строки (через преобразование в HEX)
    /// </summary>
    [ComVisible(false)]
    public class BinStringBankDecodingHelper : BankDecodingHelperBase
    {
        private static BinStringBankDecodingHelper _instance;

        private BinStringBankDecodingHelper()
        {
        }

        public static BinStringBankDecodingHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BinStringBankDecodingHelper();
                }
                return _instance;
            }
        }

        public override BankDecodingResultNode DecodeEPCFull(string data)
        {
            string binStr = "";
            // A non-null node means conversion failed and is returned as-is. The out value is then
            // empty and not used.
            BankDecodingResultNode result = this.DecodeIfNotBin(data, BankDecodingMethod.EpcFullBank, out binStr);
            if (result != null) return result;
            // binStr already holds hex text here, so the result node reports HexString and shows
            // hex as its Data.
            return HexStringBankDecodingHelper.Instance.DecodeEPCFull(binStr);
        }

        public override BankDecodingResultNode DecodeEPCTagIdGs1ISO(string data, bool isEpc)
        {
            string binStr = "";
            // The method label is chosen up front, so an error node still says whether GS1 or ISO
            // decoding was asked for.
            BankDecodingResultNode result = this.DecodeIfNotBin(data, isEpc ? BankDecodingMethod.EpcTagIdGS1 : BankDecodingMethod.EpcTagIdIso, out binStr);
            if (result != null) return result;
            return HexStringBankDecodingHelper.Instance.DecodeEPCTagIdGs1ISO(binStr, isEpc);
        }

        public override BankDecodingResultNode DecodeEPCTagIdPC(string data)
        {
            string binStr = "";
            BankDecodingResultNode result = this.DecodeIfNotBin(data, BankDecodingMethod.EpcPCTagId, out binStr);
            if (result != null) return result;
            return HexStringBankDecodingHelper.Instance.DecodeEPCTagIdPC(binStr);
        }

        public override BankDecodingResultNode DecodeTID(string data)
        {
            string binStr = "";
            BankDecodingResultNode result = this.DecodeIfNotBin(data, BankDecodingMethod.TID, out binStr);
            if (result != null) return result;
            return HexStringBankDecodingHelper.Instance.DecodeTID(binStr);
        }

        private BankDecodingResultNode DecodeIfNotBin(string data, BankDecodingMethod method, out string binStr)
        {
            try
            {
                // Returning null is the success signal; callers test for null before using binStr.
                binStr = BinToHex(data);
                return null;
            }
            catch (Exception ex)
            {
                binStr = "";
                // The error node keeps the untouched binary input and marks the format as
                // BinString. The exception message becomes its result text.
                BankDecodingResultNode result = new BankDecodingResultNode()
                {
                    Data = data,
                    DecodeMethod = method,
                    ConvertorType = BankDecodingDataType.BinString
                };
                result.SetErrorResult(ex.Message);
                return result;
            }
        }

        private string BinToHex(string data)
        {
            StringBuilder result = new StringBuilder();
            byte sum = 0;
            // Spaces are dropped again here even though the router already strips them, so direct
            // callers may also pass grouped bits.
            data = data.Replace(" ", "");
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == '1')
                {
                    // Each bit is ORed into the low position and the sum is shifted left
                    // afterwards, except after the eighth bit. For "00110000" the sum reaches 0x30
                    // and "30" is appended.
                    sum |= 1;
                }
                else
                    if (data[i] != '0')
                    {
                        throw new ArgumentException("Двоичная строка содержит недопустимый символ", "data");
                    }
                // Bytes are emitted only at every eighth bit. For 12 input bits, one byte is
                // written, and the last 4 bits are never appended.
                if ((i + 1) % 8 == 0)
                {
                    result.Append(sum.ToString("X2"));
                    sum = 0;
                }
                else
                {
                    sum <<= 1;
                }
            }
            return result.ToString();
        }
    }
}
