/*
 * Bit-level encoders and decoders for packed-object data, reached through a lazily created single
 * instance that holds no other state. They cover variable-length integers written as groups of one
 * continuation bit plus data bits, and auxiliary lengths in a fixed-width or a nibble-escape form.
 * They also cover decimal numbers packed into PackedObjectsKTable.bitsForNumBase10 widths, and
 * digit-only alphanumeric sections made of a three-flag header, length runs, filler bits and
 * binary chunks. Each decoder reads back its encoder's layout in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using MelleVia.ISO;

namespace MelleVia.PackedObjects
{
    public class EncodeHelper
    {
        private static EncodeHelper _instance;
        public static EncodeHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EncodeHelper();
                }

                return _instance;
            }
        }

        private EncodeHelper() { }

        /// <summary>
        /// A run covers 6 to 20 digits, because its 3-bit header stores (length-6)/2. Runs are
        /// started only while at least 8 digits remain.
        /// </summary>
        private const int MIN_PREFIX_RUN_LEN = 6;
        private const int MIN_PREFIX_RUN_ECONOMY_LEN = 8;
        private const int MAX_PREFIX_RUN_LEN = 20;

        #region Encode

        /// <summary>
        /// Finds the smallest multiple of 6 bits that, added to baseBitLength, leaves room for the
        /// six-bit-group count of total bytes. For 100 bits, adding 6 gives 106 bits, or 14 bytes,
        /// which fits one group, so the result is 106. For 300 bits, adding 6 gives 306 bits, or 39
        /// bytes, which needs 12 bits, so the padding grows to 12 and the result is 312.
        /// </summary>
        public int RecalcTotalBitLenWithEBV6Length(int baseBitLength)
        {
            int ret_val = baseBitLength;
            int ext_padding = 0;
            BitStream bs;
            do
            {
                ext_padding += 6;

                bs = new BitStream();
                int bytes_len = (ret_val + ext_padding) / 8;
                if ((ret_val + ext_padding) % 8 > 0)
                    bytes_len++;
                EncodeEBVValue(bs, bytes_len, 6);
            } while (bs.Length > ext_padding);

            return ret_val + ext_padding;
        }

        public int GetEBVValueLength(int value, int ebvLength)
        {
            BitStream bs = new BitStream();
            EncodeEBVValue(bs, value, ebvLength);
            return bs.Length;
        }

        /// <summary>
        /// In each group of ebvLength bits, a set first bit means another group follows, and the
        /// remaining bits are shifted in most significant first. With ebvLength 6, the groups
        /// 100001 001000 read 1, then 1&lt;&lt;5 | 8 = 40.
        /// </summary>
        public long DecodeEBVValue(BitStream bs, int ebvLength)
        {
            if (ebvLength <= 1)
            {
                throw new ArgumentException("EncodeEBVValue ebvLength should be greater then 1", "ebvLength");
            }

            long ret_val = 0;

            bool terminationBitPresent;
            do
            {
                terminationBitPresent = !bs.Read();

                for (int i = 0; i < ebvLength - 1; i++)
                {
                    ret_val <<= 1;
                    if (bs.Read())
                    {
                        ret_val |= 1;
                    }
                }
            } while (!terminationBitPresent);

            return ret_val;
        }

        /// <summary>
        /// Zero becomes a single all-zero group. A negative value throws, and so does an ebvLength
        /// below 2.
        /// </summary>
        public void EncodeEBVValue(BitStream bs, int value, int ebvLength)
        {
            if (ebvLength <= 1)
            {
                throw new ArgumentException("EncodeEBVValue ebvLength should be greater then 1", "ebvLength");
            }

            if (value < 0)
            {
                throw new ArgumentException("value ebvLength should be greater or equal to 0", "value");
            }

            int elementCount = GetMinBitLengthForValue(value);

            // Bits are collected least significant first, then zero-padded at the high end to
            // whole data groups. For example, 40 (101000) with ebvLength 6 pads to 10 bits and is
            // written as 1 00001 then 0 01000.
            List<bool> reverseList = new List<bool>();
            while (value != 0)
            {
                reverseList.Add((value & 1) != 0);
                value >>= 1;
            }

            if (reverseList.Count == 0)
            {
                reverseList.Add(false);
            }

            int extension = reverseList.Count % (ebvLength - 1);
            if (extension > 0)
            {
                extension = (ebvLength - 1) - extension;
            }
            for (int i = 0; i < extension; i++)
            {
                reverseList.Add(false);
            }

            int writeIndex = reverseList.Count - 1;
            while (writeIndex >= 0)
            {
                // A group's continuation bit is set while more than one group of bits remains,
                // counting the current one. The final group gets 0.
                bool dataElementPresent = writeIndex >= ebvLength - 1;

                bs.Write(dataElementPresent ? 1 : 0, 1); // 1 - есть продолжение, 0 - последний блок

                for (int i = 0; i < ebvLength - 1; i++)
                {
                    bs.Write(reverseList[writeIndex--] ? 1 : 0, 1);
                }
            }
        }

        /// <summary>
        /// A positive auxLen overrides len. For example, with len 5, a read value of 1234 and
        /// decimalPoint 2, the text is zero-padded to "01234" and the point is inserted two digits
        /// from the right, giving "012.34".
        /// </summary>
        public string DecodeK10NumericNode(int auxLen, int decimalPoint, int len, BitStream bs)
        {
            if (auxLen > 0)
            {
                len = auxLen;
            }

            int bitCount = PackedObjectsKTable.bitsForNumBase10[len];
            long value = bs.Read(bitCount);
            string formatStr = string.Format("D{0}", len);
            string ret_val = value.ToString(formatStr);

            if (decimalPoint > 0)
            {
                ret_val = ret_val.Insert(ret_val.Length - decimalPoint, ".");
            }

            return ret_val;
        }
        #endregion

        #region Encode helpers

        /// <summary>
        /// Returns the count of significant bits, at least 1. For example, 0 gives 1 and 5 gives 3.
        /// </summary>
        public int GetMinBitLengthForValue(long value)
        {
            if (value < 0)
            {
                throw new System.ArgumentException("GetMinBitLengthForValue allows only non-negative numbers", "value");
            }

            if (value == 0)
            {
                return 1;
            }

            int ret_val = 0;
            for (; value != 0; value = value >> 1)
            {
                ret_val++;
            }

            return ret_val;
        }

        /// <summary>
        /// Returns the bits needed to number value distinct values. A value of 1 or less gives 0, 8
        /// gives 3 and 9 gives 4.
        /// </summary>
        public int GetMinBitLengthForRange(int value)
        {
            int rangeMax = value - 1;
            int ret_val = 0;
            for (; rangeMax > 0; rangeMax >>= 1)
            {
                ret_val++;
            }

            return ret_val;
        }
        #endregion

        /// <summary>
        /// Restores the caller's read offset in every case. After the six-bit-group byte length it
        /// reads one flag. When that flag is set, it scans backwards from bit byteLen*8+7 and
        /// counts bits up to and including the first set one. For example, byteLen 3 with bit 29 as
        /// the highest set bit gives 3.
        /// </summary>
        public int CalcPadBitCountWithotTrailing8Zeros(BitStream bs)
        {
            int savedReadOffset = bs.ReadOffset;
            try
            {
                // 0 - конец секции данных. + unsignificant first byte
                bs.ReadOffset = 8;
                int byteLen = (int)DecodeEBVValue(bs, 6);

                // 0 - значит паддинг отсутствует.
                if (! bs.Read())
                    return 0;

                int byteCount = 0;
                for (int i = byteLen * 8 - 1 + 8; i >= 0; i--)
                {
                    byteCount++;
                    if (bs[i])
                    {
                        break;
                    }
                }

                return byteCount;
            }
            finally
            {
                bs.ReadOffset = savedReadOffset;
            }
        }

        /// <summary>
        /// The result is always at least 8; for example, a pad count of 3 gives 11. The
        /// alphanumeric decoder subtracts it from the bits left in the stream.
        /// </summary>
        public int CalcNonSignificantBitCount(BitStream bs)
        {
            int unsignificantData = this.CalcPadBitCountWithotTrailing8Zeros(bs);

            // Bytes overlap. padding skip two zero significant data.
            unsignificantData += 8;

            return unsignificantData;
        }

        /// <summary>
        /// AUXDecodeLength chooses between the same two layouts by the same test. A narrow or wide
        /// range gets len-minlen in the fewest bits that number it; for example, minlen 1 and
        /// maxlen 4 give 2 bits, and equal bounds write nothing. Otherwise, 4-bit steps escape with
        /// 1111: 20 becomes 1111 0101, 44 becomes 1111 1111 1110, and 45 or more becomes twelve
        /// ones plus 6 bits of value-44.
        /// </summary>
        public void AUXEncodeLength(BitStream bs, int len, int minlen, int maxlen)
        {
            int range = maxlen - minlen;
            int value = len - minlen;

            if (maxlen >= 1)
            {
                if (range < 8 || range > 44)
                {
                    this._auxEncodeLengthLess8Greater44(bs, len, minlen, maxlen);
                    return;
                }
            }

            // value 0..14
            if (value >= 0 && value <= 14)
            {
                this._auxEncodeLength0_14(bs, value);
            }
            else if (value >= 15 && value <= 29)
            {
                this._auxEncodeLength15_29(bs, value);
            }
            else if (value >= 30 && value <= 44)
            {
                this._auxEncodeLength30_44(bs, value);
            }
            else
            {
                this._auxEncodeLengthGreater44(bs, value);
            }
        }

        /// <summary>
        /// The decimal point is stripped through the ref parameter, so the header and the binary
        /// data see only digits.
        /// </summary>
        public void AlphaNumericVarLenEncode(BitStream bs, string data)
        {
            this._anVerfiyData(ref data);

            this._anWriteHeader(bs, data);
            this._anEncodeBinaryData(bs, data);
        }

        /// <summary>
        /// Every dot is removed, and unless fixedLen is set, each removal also shortens len. For
        /// example, "12.5" with len 4 is written as 125 in bitsForNumBase10[3] bits. The remaining
        /// text must parse as a long.
        /// </summary>
        public void EncodeK10NumericNode(BitStream bs, string data, int len, bool fixedLen)
        {
            while (true)
            {
                int dotIndex = data.IndexOf(".");
                if (dotIndex < 0)
                {
                    break;
                }

                data = data.Remove(dotIndex, 1);

                if (!fixedLen)
                {
                    len--;
                }
            }

            long value = long.Parse(data);
            int bitCount = PackedObjectsKTable.bitsForNumBase10[len];
            bs.Write(value, bitCount);
        }

        #region Decode

        /// <summary>
        /// Reads up to three 4-bit steps. A step other than 15 returns i*15+value+minlen, and three
        /// steps of 15 are followed by 6 bits worth 44 more.
        /// </summary>
        public int AUXDecodeLength(BitStream bs, int minlen, int maxlen)
        {
            int range = maxlen - minlen;

            if (maxlen >= 1)
            {
                if (range < 8 || range > 44)
                {
                    return _auxDecodeLengthLess8Greater44(bs, minlen, maxlen);
                }
            }

            for (int i = 0; i < 3; ++i)
            {
                int value = (int)bs.Read(4);
                if (value != 15)
                {
                    return i * 15 + value + minlen;
                }
            }

            return (int)bs.Read(6) + 44 + minlen;
        }

        /// <summary>
        /// Reads chunks in the same sizes as _anEncodeBinaryData. Each chunk's decimal text is
        /// left-padded with zeros to the chunk size, which restores leading zeros.
        /// </summary>
        public string AlphaNumericVarLenDecode(BitStream bs)
        {
            int base10CharCount;
            _anDecodeHeader(bs, out base10CharCount);

            int maxCharsIn1Shot = PackedObjectsKTable.bitsForNumBase10.Length - 1;
            string ret_val = "";
            while (base10CharCount > 0)
            {
                int charsInChunk = Math.Min(base10CharCount, maxCharsIn1Shot);

                int bitsInChunk = PackedObjectsKTable.bitsForNumBase10[charsInChunk];
                BigInteger bi = new BigInteger(0);
                for (int i = 0; i < bitsInChunk; ++i)
                {
                    bi <<= 1;
                    if (bs.Read())
                    {
                        bi |= 1;
                    }
                }

                var binaryInChunkStr = bi.ToString();
                while (binaryInChunkStr.Length < charsInChunk)
                {
                    binaryInChunkStr = "0" + binaryInChunkStr;
                }
                
                ret_val += binaryInChunkStr;

                base10CharCount -= charsInChunk;
            }

            return ret_val;
        }
        #endregion

        #region Encode Proc

        private void _auxEncodeLengthLess8Greater44(BitStream bs, int len, int minlen, int maxlen)
        {
            int range = maxlen - minlen + 1;
            int bitsForRange = GetMinBitLengthForRange(range);

            if (bitsForRange <= 0)
            {
                return;
            }

            bs.Write(len - minlen, bitsForRange);
        }

        private void _auxEncodeLength0_14(BitStream bs, int value)
        {
            bs.Write(value, 4);
        }

        private void _auxEncodeLength15_29(BitStream bs, int value)
        {
            bs.Write(0xf, 4);
            bs.Write(value - 15, 4);
        }

        private void _auxEncodeLength30_44(BitStream bs, int value)
        {
            bs.Write(0xff, 8);
            bs.Write(value - 30, 4);
        }

        private void _auxEncodeLengthGreater44(BitStream bs, int value)
        {
            bs.Write(0xfff, 12);
            bs.Write(value - 44, 6);
        }

        /// <summary>
        /// Accepts digits and at most one dot, in any position. An empty string passes and produces
        /// an empty section.
        /// </summary>
        private void _anVerfiyData(ref string data)
        {
            int decimalDotCount = 0;
            bool isNumeric = true;
            foreach (char c in data)
            {
                if (c == '.')
                {
                    decimalDotCount++;
                }
                else if (!Char.IsDigit(c))
                {
                    isNumeric = false;
                    break;
                }
            }

            if (!isNumeric || decimalDotCount > 1)
            {
                throw new Exception("Кодирование A/N данных в EANUCC реализованно только для числовых значений.");
            }

            data = data.Replace(".", "");
        }

        /// <summary>
        /// The third flag is 1 exactly when at least one run is written. After the runs, one zero
        /// bit is written for each digit the run headers do not account for, and _anDecodeHeader
        /// consumes these bits to rebuild the digit count.
        /// </summary>
        private void _anWriteHeader(BitStream bs, string data)
        {
            int suffixRunLen = this.CalcSuffixRuns(data);

            // Хедр секции - всего 3 флага:
            // - кодирование по 6 бит - 1 значение
            // - префикс - 0.
            // - суффикс 2 значений
            bs.Write(0, 1); // 6 бит base - 30 кодировка
            bs.Write(0, 1); // нет префикса из 6 бит
            bs.Write(suffixRunLen == 0 ? 0 : 1, 1); // есть суффиксы (1) или нет(0).

            this._anEncodeSuffixRuns(bs, data);

            // на данный момент поддерживаются только секции без charMapLen.
            int charMapLen = this.CalcCharMapLen(data);
            for (int i = 0; i < charMapLen; ++i)
            {
                bs.Write(0, 1);
            }
        }

        /// <summary>
        /// For example, 45 digits give 2 runs, because the remainder of 5 is too short to form a
        /// run. 28 digits also give 2, because the remainder of 8 forms its own run.
        /// </summary>
        private int CalcSuffixRuns(string data)
        {
            int ret_val = data.Length / MAX_PREFIX_RUN_LEN;

            if (data.Length % MAX_PREFIX_RUN_LEN >= MIN_PREFIX_RUN_ECONOMY_LEN)
            {
                ret_val++;
            }

            return ret_val;
        }

        /// <summary>
        /// Each leftover digit below 8 needs a filler bit. A leftover run of 8 to 19 digits needs
        /// one only when it is odd, because run headers store even lengths. For example, 45 gives
        /// 5, 29 gives 1 and 28 gives 0.
        /// </summary>
        private int CalcCharMapLen(string data)
        {
            int ret_val = data.Length % MAX_PREFIX_RUN_LEN;

            if (ret_val < MIN_PREFIX_RUN_ECONOMY_LEN)
            {
                return ret_val;
            }

            return ret_val % 2;
        }

        /// <summary>
        /// Runs are written last to first, so the run for the start of the data carries the
        /// terminate flag and is the last one _anDecodeRunList reads.
        /// </summary>
        private void _anEncodeSuffixRuns(BitStream bs, string data)
        {
            var runLengthData = new List<string>();
            const int maxRunLen = MAX_PREFIX_RUN_LEN;

            while (data.Length >= MIN_PREFIX_RUN_ECONOMY_LEN)
            {
                int thisRunLen = Math.Min(maxRunLen, data.Length);
                string thisRunStr = data.Substring(0, thisRunLen);
                runLengthData.Add(thisRunStr);
                data = data.Substring(thisRunLen);
            }

            for (int i = (runLengthData.Count - 1); i >= 0; --i)
            {
                string curr_data = runLengthData[i];
                this._anEncodeRun(bs, curr_data, i == 0);
            }
        }

        private void _anEncodeRun(BitStream bs, string data, bool isLast)
        {
            if (String.IsNullOrEmpty(data) || data.Length < MIN_PREFIX_RUN_LEN || data.Length > MAX_PREFIX_RUN_LEN)
            {
                throw new Exception("Недопустимая длина для Prefix Run в EANUCC");
            }

            bs.Write(isLast ? 1 : 0, 1); // RunTerminate.
            bs.Write(0, 1); // 6 bit base-30 charset
            bs.Write(0, 1); // decimal charset

            // Odd lengths round down. For example, 9 digits store 1 and read back as 8, and the
            // filler bit from CalcCharMapLen supplies the missing digit.
            int suffixLen = (data.Length - MIN_PREFIX_RUN_LEN) / 2;
            bs.Write(suffixLen, 3);
        }

        /// <summary>
        /// Each chunk is written as its binary value, most significant bit first, zero-padded on
        /// the left to bitsForNumBase10[chunk size] bits. A chunk of all zeros is written as
        /// padding only.
        /// </summary>
        private void _anEncodeBinaryData(BitStream bs, string data)
        {
            int dataLen = data.Length;
            while (dataLen > 0)
            {
                int maxCharsIn1Shot = PackedObjectsKTable.bitsForNumBase10.Length - 1;

                int charsInChunk = Math.Min(maxCharsIn1Shot, dataLen);
                string chunkStr = data.Substring(0, charsInChunk);
                data = data.Substring(charsInChunk);

                BigInteger bi = BigInteger.Parse(chunkStr);
                string binaryRepresentation = "";
                for (BigInteger v = bi; v > 0; v >>= 1)
                    binaryRepresentation = (v.IsEven ? "0" : "1") + binaryRepresentation;

                int bitCountForChunk = PackedObjectsKTable.bitsForNumBase10[charsInChunk];
                for (int i = 0; i < bitCountForChunk - binaryRepresentation.Length; ++i)
                {
                    bs.Write(0, 1); // padding
                }

                for (int i = 0; i < binaryRepresentation.Length; ++i)
                {
                    bs.Write(binaryRepresentation[i] == '0' ? 0 : 1, 1);
                }

                dataLen -= charsInChunk;
            }
        }

        #endregion

        #region De-Encode proc
        /// <summary>
        /// Returns minlen when the range holds a single value. The encoder writes no bits in that
        /// case.
        /// </summary>
        private int _auxDecodeLengthLess8Greater44(BitStream bs, int minlen, int maxlen)
        {
            int range = maxlen - minlen + 1;
            int bitsForRange = GetMinBitLengthForRange(range);

            if (bitsForRange <= 0)
            {
                return minlen;
            }

            return (int)bs.Read(bitsForRange) + minlen;
        }

        /// <summary>
        /// The run lengths give the starting digit count. The loop compares the bits that count
        /// needs with the bits left before the non-significant tail. On a match the count is final;
        /// otherwise it consumes one filler bit and adds one digit. For example, 45 digits start at
        /// 40 and consume five filler bits.
        /// </summary>
        private void _anDecodeHeader(BitStream bs, out int base10CharCount)
        {
            base10CharCount = 0;

            // ---------------------------------------------------------------
            // чтение заголовка
            // encoding indicator
            if (bs.Read() != false)
            {
                throw new InvalidOperationException("Заголовок A/N секции поддерживает только base-30 кодировку букв");
            }
            // prefix indicator
            if (bs.Read() != false)
            {
                throw new InvalidOperationException("Заголовок A/N секции не поддерживает префиксы");
            }
            // suffix indicator
            if (bs.Read() != false)
            {
                var suffixLengthList = new List<int>();
                this._anDecodeRunList(bs, suffixLengthList);

                foreach (var suffixLength in suffixLengthList)
                {
                    base10CharCount = base10CharCount + suffixLength;
                }
            }

            int bitsForParsing = bs.Length - bs.ReadOffset - this.CalcNonSignificantBitCount(bs);

            bool finishReadingFlag = false;
            for (; ; )
            {
                int bitsForCurrentStringSize = this.CalcBitCountByK10(base10CharCount);
                if (bitsForCurrentStringSize > bitsForParsing)
                {
                    throw new InvalidOperationException("Ошибка определения длины Binary-data подсекции секции A/N в PackedObjects");
                }

                if (bitsForCurrentStringSize == bitsForParsing)
                {
                    finishReadingFlag = true;
                    break;
                }

                bs.Read();
                base10CharCount = base10CharCount + 1;
                bitsForParsing = bitsForParsing - 1;
            }

            if (!finishReadingFlag)
            {
                throw new InvalidOperationException("Невозможно раскодировать A/N секцию PackedObject данных. Возможно, она имеет неподдерживаемый формат.");
            }
        }

        /// <summary>
        /// Uses the same chunking as the encoder, so it returns the exact bit size of charLen
        /// digits; 0 gives 0.
        /// </summary>
        private int CalcBitCountByK10(int charLen)
        {
            int ret_val = 0;

            int maxCharsIn1Shot = PackedObjectsKTable.bitsForNumBase10.Length - 1;

            while (charLen > 0)
            {
                int charsInChunk = Math.Min(maxCharsIn1Shot, charLen);

                ret_val += PackedObjectsKTable.bitsForNumBase10[charsInChunk];

                charLen -= charsInChunk;
            }

            return ret_val;
        }

        private void _anDecodeRunList(BitStream bs, List<int> suffixLengthList)
        {
            int curr_len = 0;
            bool isNotLast;
            do
            {
                isNotLast = this._anDecodeRun(bs, out curr_len);
                suffixLengthList.Add(curr_len);
            }
            while(isNotLast);
        }

        /// <summary>
        /// The run header holds a terminate flag, two bits that must be 0, and 3 bits n giving 2n+6
        /// digits. Returns true while more runs follow.
        /// </summary>
        private bool _anDecodeRun(BitStream bs, out int len)
        {
            len = 0;
            bool isLast = bs.Read();
            bool isNotSixBitEncoding = bs.Read();
            bool isNotNumericEncoding = bs.Read();

            if (isNotNumericEncoding || isNotSixBitEncoding)
            {
                throw new InvalidOperationException("A/N секция поддерживает только base-10 suffix-ы");
            }

            len = 2 * (int)bs.Read(3) + 6;

            return !isLast;
        }
        #endregion
    }
}
