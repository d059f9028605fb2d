/*
 * Routes a bank string to the binary, hex or URI decoder by guessing its format from the text, so
 * callers need not say which format they hold. Each public decode method first calls
 * SuggestDataType. For binary and hex it strips the separators ':', '-' and ' ' before handing
 * over; URI text is passed on unchanged. Each helper is reached through its lazily created
 * Instance, and the methods keep no state between calls.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace MelleVia.DecodingHelpers
{
    /// <summary>
    /// Универсальный класс для декодирования тегов.
    /// Автоматически определяет тип данных строки (BIN, HEX, URI).
    /// </summary>
    [ComVisible(false)]
    public class BankDecodingHelper : BankDecodingHelperBase
    {
        /// <summary>
        /// Set on the first read of Instance and returned on every later read; the private
        /// constructor makes Instance the only way to obtain the object.
        /// </summary>
        private static BankDecodingHelper _instance;

        private BankDecodingHelper()
        {
        }

        public static BankDecodingHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BankDecodingHelper();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Удаляет из двоичной или шестнадцатеричной строки разделители 
        /// символы.
        /// </summary>
        private string NormalizeBinOrHex(string data)
        {
            // Separators are removed in turn, so "30:00-E2 00" becomes "3000E200". Any other
            // character is kept and left for the chosen decoder to reject.
            data = data.Replace(":", "");
            data = data.Replace("-", "");
            data = data.Replace(" ", "");
            return data;
        }

        /// <summary>
        /// Определяет тип данных по строке, содержится ли в ней URI
        /// </summary>
        private BankDecodingDataType SuggestDataType(string data)
        {
            // This check runs before any separators are stripped. A single dot anywhere in the
            // text is enough to pick the URI decoder, whatever else the string holds.
            if (data.Contains("."))//проверка для URI
            {
                return BankDecodingDataType.Uri;
            }

            // The binary test below runs on the stripped copy only. The caller's data is
            // normalized again when it is dispatched.
            data = NormalizeBinOrHex(data);

            bool isBinaryDigitsOnly = true;
            foreach (char c in data)
            {
                if ((c != '1') && (c != '0'))
                {
                    isBinaryDigitsOnly = false;
                    break;
                }
            }

            // Only strings of 0s and 1s longer than 32 characters count as binary. A 40-character
            // run of 0s and 1s goes to the binary decoder. A 32-character run such as "1010…10" is
            // read as 16 hex bytes. An empty string also falls through to hex.
            if (isBinaryDigitsOnly && data.Length > 32)
            {//простой признак для банка - если строка сложится из 1 и 0, и длиннее 32 бит - считаем что это BIN
                return BankDecodingDataType.BinString;
            }
            return BankDecodingDataType.HexString;
        }

        public override BankDecodingResultNode DecodeEPCFull(string data)
        {
            // The guess is made on every call, so the same text always reaches the same decoder
            // whichever decode method is used.
            switch (SuggestDataType(data))
            {
                case BankDecodingDataType.BinString:
                    {
                        return BinStringBankDecodingHelper.Instance.DecodeEPCFull(NormalizeBinOrHex(data));
                    }
                case BankDecodingDataType.HexString:
                    {
                        return HexStringBankDecodingHelper.Instance.DecodeEPCFull(NormalizeBinOrHex(data));
                    }
                case BankDecodingDataType.Uri:
                    {
                        // URI text keeps its ':' and '-' characters, which NormalizeBinOrHex would
                        // remove, so it is forwarded as given.
                        return URIStringBankDecodingHelper.Instance.DecodeEPCFull(data);
                    }
                default:
                    {
                        throw new NotSupportedException("Неизвестный тип данных строки");
                    }
            }
        }

        /// <summary>
        /// Same routing as DecodeEPCFull; isEpc is passed through unchanged to whichever decoder is
        /// chosen.
        /// </summary>
        public override BankDecodingResultNode DecodeEPCTagIdGs1ISO(string data, bool isEpc)
        {
            switch (SuggestDataType(data))
            {
                case BankDecodingDataType.BinString:
                    {
                        return BinStringBankDecodingHelper.Instance.DecodeEPCTagIdGs1ISO(NormalizeBinOrHex(data), isEpc);
                    }
                case BankDecodingDataType.HexString:
                    {
                        return HexStringBankDecodingHelper.Instance.DecodeEPCTagIdGs1ISO(NormalizeBinOrHex(data), isEpc);
                    }
                case BankDecodingDataType.Uri:
                    {
                        return URIStringBankDecodingHelper.Instance.DecodeEPCTagIdGs1ISO(data, isEpc);
                    }
                default:
                    {
                        throw new NotSupportedException("Неизвестный тип данных строки");
                    }
            }
        }

        /// <summary>
        /// Same routing as DecodeEPCFull, ending in the chosen decoder's PC + TagId decoding.
        /// </summary>
        public override BankDecodingResultNode DecodeEPCTagIdPC(string data)
        {
            switch (SuggestDataType(data))
            {
                case BankDecodingDataType.BinString:
                    {
                        return BinStringBankDecodingHelper.Instance.DecodeEPCTagIdPC(NormalizeBinOrHex(data));
                    }
                case BankDecodingDataType.HexString:
                    {
                        return HexStringBankDecodingHelper.Instance.DecodeEPCTagIdPC(NormalizeBinOrHex(data));
                    }
                case BankDecodingDataType.Uri:
                    {
                        return URIStringBankDecodingHelper.Instance.DecodeEPCTagIdPC(data);
                    }
                default:
                    {
                        throw new NotSupportedException("Неизвестный тип данных строки");
                    }
            }
        }

        /// <summary>
        /// Same routing as DecodeEPCFull, ending in the chosen decoder's TID decoding.
        /// </summary>
        public override BankDecodingResultNode DecodeTID(string data)
        {
            switch (SuggestDataType(data))
            {
                case BankDecodingDataType.BinString:
                    {
                        return BinStringBankDecodingHelper.Instance.DecodeTID(NormalizeBinOrHex(data));
                    }
                case BankDecodingDataType.HexString:
                    {
                        return HexStringBankDecodingHelper.Instance.DecodeTID(NormalizeBinOrHex(data));
                    }
                case BankDecodingDataType.Uri:
                    {
                        return URIStringBankDecodingHelper.Instance.DecodeTID(data);
                    }
                default:
                    {
                        throw new NotSupportedException("Неизвестный тип данных строки");
                    }
            }
        }
    }
}
