using System;
using System.Collections.Generic;
using MelleVia.ISO;

namespace MelleVia.PackedObjects
{
	public class EncodeHelper
	{
		/// <summary>
		/// Runs are 6..20 digits and are written only while at least 8 digits remain; the run
		/// header stores (length - 6) / 2 in 3 bits, so only even lengths 6..20 round-trip.
		/// </summary>
		private const int MIN_PREFIX_RUN_LEN = 6;
		private const int MIN_PREFIX_RUN_ECONOMY_LEN = 8;
		private const int MAX_PREFIX_RUN_LEN = 20;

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

		private EncodeHelper()
		{ }

		/// <summary>
		/// Grows the extension by 6 bits at a time until the EBV-6 byte count of the total fits in
		/// the added bits. Example: base 100 gives 106 bits, 14 bytes, one 6-bit block, so 106 is
		/// returned.
		/// </summary>
		public int RecalcTotalBitLenWithEBV6Length(int baseBitLength)
		{
			int baseLen = baseBitLength;
			int additional = 0;
			BitStream bs;
			do
			{
				additional += 6;
				bs = new BitStream();
				int calcedSum = (baseLen + additional) / 8;
				if ((baseLen + additional) % 8 > 0)
				{
					calcedSum++;
				}
				this.EncodeEBVValue(bs, calcedSum, 6);
			}
			while (bs.Length > additional);
			return baseLen + additional;
		}

		public int GetEBVValueLength(int value, int ebvLength)
		{
			var bs = new BitStream();
			this.EncodeEBVValue(bs, value, ebvLength);
			return bs.Length;
		}

		#region Encode/Decode EBV Values
		/// <summary>
		/// Each block holds a flag bit then ebvLength - 1 value bits, most significant first. The
		/// loop runs while the flag is 1 and stops after the block whose flag is 0.
		/// </summary>
		public long DecodeEBVValue(BitStream bs, int ebvLength)
		{
			if (ebvLength <= 1)
			{
				throw new ArgumentException("EncodeEBVValue ebvLength should be greater then 1", "ebvLength");
			}

			long value = 0;
			bool haveMore;
			do
			{
				haveMore = !bs.Read();
				for (int i = 0; i < ebvLength - 1; i++)
				{
					value <<= 1;
					bool eightBit = bs.Read();
					if (eightBit)
					{
						value |= 1;
					}
				}
			} while (!haveMore);

			return value;
		}

		/// <summary>
		/// Value bits are gathered least significant first and padded with leading zeros to a
		/// multiple of ebvLength - 1. Blocks are then written from the most significant end.
		/// Example: 100 with EBV-6 is 7 bits, padded to 10, giving 1 00011 then 0 00100.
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

			// The result is discarded; the call throws nothing here because value was already
			// checked to be non-negative.
			this.GetMinBitLengthForValue(value);
			var bitList = new List<bool>();
			while (value != 0)
			{
				bool isNonZero = (value & 1) != 0;
				bitList.Add(isNonZero);
				value >>= 1;
			}
			// Zero still produces one block, so the decoder always has a flag bit to read.
			if (bitList.Count == 0)
			{
				bitList.Add(false);
			}

			int byPassCount = bitList.Count % (ebvLength - 1);
			if (byPassCount > 0)
			{
				byPassCount = ebvLength - 1 - byPassCount;
			}
			for (int i = 0; i < byPassCount; i++)
			{
				bitList.Add(false);
			}
			int pos = bitList.Count - 1;
			while (pos >= 0)
			{
				// Only the last block, the one holding bits 0..ebvLength-2, gets flag 0 and ends
				// the value.
				bool haveMore = pos < ebvLength - 1;
				// локальный флаг 8-ого бита
				bs.Write(haveMore ? 0 : 1, 1);

				for (int j = 0; j < ebvLength - 1; j++)
				{
					bs.Write(bitList[pos--] ? 1 : 0, 1);
				}
			}
		}

		#endregion

		#region K Numeric

		/// <summary>
		/// A positive auxLen overrides len. The value is zero-padded to len digits, and
		/// decimalPoint digits are then split off by a point. Example: len 5, decimalPoint 2, value
		/// 1234 gives "012.34".
		/// </summary>
		public string DecodeK10NumericNode(int auxLen, int decimalPoint, int len, BitStream bs)
		{
			if (auxLen > 0)
			{
				len = auxLen;
			}
			int bitLen = PackedObjectsKTable.bitsForNumBase10[len];

			long qword = (long)bs.Read(bitLen);
			string formatStr = string.Format("D{0}", len);
			string strResult = qword.ToString(formatStr);
			if (decimalPoint > 0)
			{
				strResult = strResult.Insert(strResult.Length - decimalPoint, ".");
			}
			return strResult;
		}

		#endregion
		#region GetBitLength

		public int GetMinBitLengthForValue(long value)
		{
			if (value < 0)
			{
				throw new ArgumentException("GetMinBitLengthForValue allows only non-negative numbers", "value");
			}
			if (value == 0)
			{
				return 1;
			}

			int len = 0;
			while (value != 0)
			{
				len++;
				value >>= 1;
			}
			return len;
		}

		/// <summary>
		/// Рассчитывает минимальное количество бит, которое необходимо для хранения целого числа в диапазоне [0; value - 1]
		/// </summary>
		/// <param name="value">Максимальное количество чисел возможных к хранению</param>
		/// <returns>Минимальное количество бит для хранения числа, возможные значения которого ограничены значением <paramref name="value"/></returns>
		public int GetMinBitLengthForRange(int value)
		{
			// Example: value 8 allows numbers 0..7 and needs 3 bits; value 1 or less needs 0 bits.
			int tmp = value - 1;
			int len = 0;
			while (tmp > 0)
			{
				len++;
				tmp >>= 1;
			}
			return len;
		}

		#endregion


		#region Calc padding length
		/// <summary>
		/// Assumes an 8-bit header followed by an EBV-6 byte count and a padding flag. Counts from
		/// the last bit of that length back to the first set bit, inclusive. ReadOffset is restored
		/// even if decoding throws.
		/// </summary>
		public int CalcPadBitCountWithotTrailing8Zeros(BitStream bs)
		{
			int mem = bs.ReadOffset;
			try
			{
				//	пропускаем header
				bs.ReadOffset = 8;

				//EBV, длина заполнения вместе с 8-ю нулями
				long padValue = DecodeEBVValue(bs, 6);

				bool hasPad = bs.Read();
				// если бит заполнения не установлен, возвращаем ноль
				if (!hasPad)
				{
					return 0;
				}

				//считаем количество значимых бит
				int paddedBitLenWithout0 = 0;
				// The last bit of the counted bytes lies just past the 8-bit header, hence the
				// later +8.
				int pos = (int)padValue * 8 - 1;
				// позиция после заголовка
				pos += 8;

				// считаем количество незначимых бит от нуля
				for (int i = pos; i >= 0; i--)
				{
					paddedBitLenWithout0++;
					//если найден значащий бит - считаем завершенным
					if (bs[i])
					{
						break;
					}
				}

				//возвращаем количество незначимых бит
				return paddedBitLenWithout0;
			}
			finally
			{
				//возвращаем последовательность в первоначальное состояние
				bs.ReadOffset = mem;
			}
		}

		/// <summary>
		/// Adds 8 to the count to cover the trailing zero byte that comes with the padding.
		/// </summary>
		public int CalcNonSignificantBitCount(BitStream bs)
		{
			int paddedBitLenWithout0 = this.CalcPadBitCountWithotTrailing8Zeros(bs);

			//вместе с заполнением добавляется сам ноль
			return paddedBitLenWithout0 + 8;
		}
		#endregion

		#region Encode/Decode AUXILIARY-DATA-ELEMENT-LENGTH

		/// <summary>
		/// A range of fewer than 8 or more than 44 uses a fixed-width offset. Otherwise it uses
		/// nibble escapes: 0..14 in 4 bits, 15..29 after one 1111 nibble, 30..44 after two, and
		/// larger values after three with 6 more bits. The maxlen &gt;= 1 check keeps ranges with
		/// no upper bound on the escaped form.
		/// </summary>
		public void AUXEncodeLength(BitStream bs, int len, int minlen, int maxlen)
		{
			int rangeBitsCount = maxlen - minlen;		// количество бит, необходимых для кодирования
			int normalLen = len - minlen;				// приводим к нормальному виду
			if (maxlen >= 1)
			{
				if (rangeBitsCount < 8 || rangeBitsCount > 44)
				{
					this._auxEncodeLengthLess8Greater44(bs, len, minlen, maxlen);
					return;
				}
			}

			if (normalLen >= 0 && normalLen <= 14)
			{
				this._auxEncodeLength0_14(bs, normalLen);
				return;
			}
			if (normalLen >= 15 && normalLen <= 29)
			{
				this._auxEncodeLength15_29(bs, normalLen);
				return;
			}
			if (normalLen >= 30 && normalLen <= 44)
			{
				this._auxEncodeLength30_44(bs, normalLen);
				return;
			}
			this._auxEncodeLengthGreater44(bs, normalLen);
		}

		/// <summary>
		/// Кодирует целое число в формат alphanumeric с переменной длиной. 
		/// Формат шифровки - Base-30 letter encoding.
		/// </summary>
		public void AlphaNumericVarLenEncode(BitStream bs, string data)
		{
			this._anVerfiyData(ref data);
			this._anWriteHeader(bs, data);
			this._anEncodeBinaryData(bs, data);
		}

		/// <summary>
		/// Every point is stripped. For a variable length each point also lowers the digit count,
		/// because it took a character but no digit.
		/// </summary>
		public void EncodeK10NumericNode(BitStream bs, string data, int len, bool fixedLen)
		{
			int pointPos;
			while (true)
			{
				pointPos = data.IndexOf(".");
				if (pointPos < 0)
				{
					break;
				}
				data = data.Remove(pointPos, 1);
				if (!fixedLen)
				{
					len--;
				}
			}
			string strQW = data;
			long qword = long.Parse(strQW);

			int bitLen = PackedObjectsKTable.bitsForNumBase10[len];
			bs.Write(qword, bitLen);
		}

		#endregion

		#region Decode Length

		#region Public methods

		public int AUXDecodeLength(BitStream bs, int minlen, int maxlen)
		{
			int rangeBitCount = maxlen - minlen;		// количество бит, необходимых для кодирования
			if (maxlen >= 1)
			{
				if (rangeBitCount < 8 || rangeBitCount > 44)
				{
					return _auxDecodeLengthLess8Greater44(bs, minlen, maxlen);
				}
			}

			// Each 1111 nibble adds 15. After three of them a 6-bit value follows, offset from 44
			// by the encoder.
			for (int i = 0; i < 3; i++)
			{
				int val = (int)bs.Read(4);
				if (val != 15)
				{
					return (i * 15) + val + minlen;
				}
			}

			int len = (int)bs.Read(6) + 44 + minlen;
			return len;
		}

		/// <summary>
		/// The digits are read in chunks of at most maxBitNCharLen, each zero-padded to its chunk
		/// length so leading zeros survive.
		/// </summary>
		public string AlphaNumericVarLenDecode(BitStream bs)
		{
			int base10CharCount;
			this._anDecodeHeader(bs, out base10CharCount);
			int maxBitNCharLen = PackedObjectsKTable.bitsForNumBase10.Length - 1;

			string result = "";
			while (base10CharCount > 0)
			{
				int nCharLen = Math.Min(base10CharCount, maxBitNCharLen);
				int qwordSize = PackedObjectsKTable.bitsForNumBase10[nCharLen];
				BigInteger qw = new BigInteger(0);
				for (int i = 0; i < qwordSize; i++)
				{
					qw <<= 1;
					if (bs.Read())
					{
						qw |= 1;
					}
				}

				// должна быть строка с числом, выравненная влево нулями 
				string strQword = qw.ToString();
				for (; strQword.Length < nCharLen; strQword = '0' + strQword)
				{ }

				result += strQword;
				base10CharCount -= nCharLen;
			}

			return result;
		}

		#endregion

		#region Private methods

		#region Encode

		/// <summary>
		/// Кодирует длину AUXILIARY-DATA-ELEMENT-LENGTH, когда диапазон длин меньше 8 или больше 44
		/// </summary>
		/// <param name="bs">В данный битовый поток будут записаны закодированные данные</param>
		/// <param name="len">Кодируемая длина</param>
		private void _auxEncodeLengthLess8Greater44(BitStream bs, int len, int minlen, int maxlen)
		{
			int rangeVal = maxlen - minlen + 1;
			int rangeLen = GetMinBitLengthForRange(rangeVal);
			if (rangeLen <= 0)
			{
				return;
			}
			bs.Write(len - minlen, rangeLen);
		}

		/// <summary>
		/// Кодирует длину, лежащую в диапазоне [0, 14]
		/// </summary>
		/// <param name="bs">В данный битовый поток будут записаны закодированные данные</param>
		/// <param name="value">Кодируемая длина</param>
		private void _auxEncodeLength0_14(BitStream bs, int value)
		{
			bs.Write(value, 4);
		}

		/// <summary>
		/// Кодирует длину, лежащую в диапазоне [15, 29]
		/// </summary>
		/// <param name="bs">В данный битовый поток будут записаны закодированные данные</param>
		/// <param name="value">Кодируемая длина</param>
		private void _auxEncodeLength15_29(BitStream bs, int value)
		{
			bs.Write(15, 4);
			bs.Write(value - 15, 4);
		}

		/// <summary>
		/// Кодирует длину, лежащую в диапазоне [30, 44]
		/// </summary>
		/// <param name="bs">В данный битовый поток будут записаны закодированные данные</param>
		/// <param name="value">Кодируемая длина</param>
		private void _auxEncodeLength30_44(BitStream bs, int value)
		{
			// 255 in 8 bits is two escape nibbles, 1111 1111.
			bs.Write(255, 8);
			bs.Write(value - 30, 4);
		}

		/// <summary>
		/// Кодирует длину, лежащую в диапазоне [45, inf]
		/// </summary>
		/// <param name="bs">В данный битовый поток будут записаны закодированные данные</param>
		/// <param name="value">Кодируемая длина</param>
		private void _auxEncodeLengthGreater44(BitStream bs, int value)
		{
			// 4095 in 12 bits is three escape nibbles.
			bs.Write(4095, 12);
			bs.Write(value - 44, 6);
		}

		/// <summary>
		/// Проверяет, что все символы строки могут быть представлены в числовом формате
		/// </summary>
		/// <param name="data">Строка с числами</param>
		private void _anVerfiyData(ref string data)
		{
			int pointCnt = 0;
			bool isNumeric = true;
			foreach (char ch in data)
			{
				if (ch == '.')
				{
					pointCnt++;
				}
				else if (!char.IsDigit(ch))
				{
					isNumeric = false;
					break;
				}
			}
			if (!isNumeric || pointCnt > 1)
			{
				throw new Exception(LR.Get("A/N data encoding in EANUCC is implemented only for numeric values.")); // A/N coding is supported only for numbers
			}
			// Points are removed, so decimal placement is not kept in an A/N section.
			data = data.Replace(".", "");
		}

		/// <summary>
		/// Записывает заголовок характеризующий тип A/N секции
		/// </summary>
		/// <param name="bs">Битовый поток, в котроый будет записан заголовок</param>
		private void _anWriteHeader(BitStream bs, string data)
		{
			// The flag bits follow the same order that _anDecodeHeader reads: encoding type,
			// prefix, suffix.
			int suffixRunCnt = this.CalcSuffixRuns(data);
			// base-30 letter encoding
			bs.Write(0, 1);
			// no prefix
			bs.Write(0, 1);
			// нужно ли записывать префиксы
			bs.Write(suffixRunCnt > 0 ? 1 : 0, 1);
			this._anEncodeSuffixRuns(bs, data);
			int charMapLen = this.CalcCharMapLen(data);
			// Each digit left out of the runs adds one zero bit. The decoder counts these by
			// matching the remaining bits against the binary data length.
			for (int i = 0; i < charMapLen; i++)
			{
				bs.Write(0, 1);
			}
		}

		/// <summary>
		/// Calculates how many suffix runs are needed depending on input string length
		/// </summary>	
		/// <param name="data">input data</param>
		/// <returns> suffix run amount</returns>
		private int CalcSuffixRuns(string data)
		{
			// Example: 45 digits gives 2 full runs of 20 plus a 5-digit tail, which is too short
			// for a run, so the result is 2.
			int baseCharRunCnt = data.Length / MAX_PREFIX_RUN_LEN;
			if (data.Length % MAX_PREFIX_RUN_LEN >= MIN_PREFIX_RUN_ECONOMY_LEN)
			{
				baseCharRunCnt++;
			}
			return baseCharRunCnt;
		}

		/// <summary>
		/// Calculates nseg input
		/// </summary>
		/// <param name="data">input string</param>
		/// <returns> returns nseg</returns>
		private int CalcCharMapLen(string data)
		{

			// A tail of 8 or more digits becomes a run, so only the odd leftover digit, if any,
			// stays in the map.
			int lastRunChars = data.Length % MAX_PREFIX_RUN_LEN;
			if (lastRunChars < MIN_PREFIX_RUN_ECONOMY_LEN)
			{
				return lastRunChars;
			}
			return lastRunChars % 2;
		}

		/// <summary>
		/// Кодирует префиксные сегменты
		/// </summary>
		/// <param name="bs">Битовый поток, в котроый будут записаны префиксные сегменты</param>
		private void _anEncodeSuffixRuns(BitStream bs, string data)
		{
			List<string> strList = new List<string>();
			while (data.Length >= MIN_PREFIX_RUN_ECONOMY_LEN)
			{
				int len = Math.Min(MAX_PREFIX_RUN_LEN, data.Length);
				string tmp = data.Substring(0, len);
				strList.Add(tmp);
				data = data.Substring(len);
			}
			// Runs are written in reverse order, and only the run at index 0 is flagged as last.
			// The decoder keeps reading while the flag is 0.
			for (int i = strList.Count - 1; i >= 0; i--)
			{
				string str = strList[i];
				this._anEncodeRun(bs, str, (i == 0));
			}
		}

		/// <summary>
		/// Кодирует префиксный сегмент
		/// </summary>
		/// <param name="bs">Битовый поток, в котроый будет записан префиксный сегментт</param>
		/// <param name="data">Префиксный сегмент</param>
		/// <param name="isLast">Это последний префиксный сегмент?</param>
		private void _anEncodeRun(BitStream bs, string data, bool isLast)
		{
			if (string.IsNullOrEmpty(data) ||
				data.Length < MIN_PREFIX_RUN_LEN ||
				data.Length > MAX_PREFIX_RUN_LEN)
			{
				throw new Exception(LR.Get("Invalid length for Prefix Run in EANUCC"));
			}
			bs.Write(isLast ? 1 : 0, 1);
			// numeric  - pure Base10-encoded numeric data
			bs.Write(0, 1);
			// encoded by bit complement (?)
			bs.Write(0, 1);
			int len = (data.Length - MIN_PREFIX_RUN_LEN) / 2;
			bs.Write(len, 3);
		}

		/// <summary>
		/// Кодирует основную часть A/N секции
		/// </summary>
		/// <param name="bs">Битовый поток, в котроый будут записаны префиксные сегменты</param>
		private void _anEncodeBinaryData(BitStream bs, string data)
		{
			int dataLen = data.Length;
			while (dataLen > 0)
			{
				// The string is split into chunks as long as the table allows. Each chunk is
				// left-padded with zeros to its fixed bit width, as the decoder expects.
				int len = Math.Min(PackedObjectsKTable.bitsForNumBase10.Length - 1, dataLen);
				string tmp = data.Substring(0, len);
				data = data.Substring(len);
				var num = new BigInteger(tmp, 10);
				string qb = num.ToRadixString(2);
				int qwordLen = PackedObjectsKTable.bitsForNumBase10[len];
				for (int i = 0; i < qwordLen - qb.Length; i++)
				{
					bs.Write(0, 1);
				}
				for (int i = 0; i < qb.Length; i++)
				{
					bs.Write(qb[i] == '0' ? 0 : 1, 1);
				}
				dataLen -= len;
			}
		}

		#endregion

		#region Decode

		/// <summary>
		/// Декодирует длину AUXILIARY-DATA-ELEMENT-LENGTH, когда диапазон длин меньше 8 или больше 44
		/// </summary>
		/// <param name="bs">Битовый поток из которого декодируется значение</param>
		/// <returns>Декодированная длина</returns>
		private int _auxDecodeLengthLess8Greater44(BitStream bs, int minlen, int maxlen)
		{
			int rangeVal = maxlen - minlen + 1;
			int rangeLen = GetMinBitLengthForRange(rangeVal);
			if (rangeLen <= 0)
			{
				return minlen;
			}
			return (int)bs.Read(rangeLen) + minlen;
		}

		/// <summary>
		/// Декодирует заголовок характеризующий тип A/N секции
		/// </summary>
		/// <param name="bs">Битовый поток с закодированными заголовком</param>
		/// <param name="base10CharCount">Количество символов в A/N секции</param>
		private void _anDecodeHeader(BitStream bs, out int base10CharCount)
		{
			base10CharCount = 0;

			bool anStandart = !bs.Read();
			if (!anStandart)
			{
				throw new InvalidOperationException(LR.Get("The A/N section header supports only base-30 letter encoding"));
			}

			bool prefix = bs.Read();
			if (prefix)
			{
				throw new InvalidOperationException(LR.Get("The A/N section header does not support prefixes"));
			}

			bool isSuffixEnabled = bs.Read();
			if (isSuffixEnabled)
			{
				var lenList = new List<int>();
				_anDecodeRunList(bs, lenList);
				foreach (int len in lenList)
				{
					base10CharCount += len;
				}
			}

			// The binary data is taken to fill everything before the padding and the zero byte.
			// Map bits are consumed one per extra digit until the binary length matches exactly.
			int remainingBits = bs.Length - bs.ReadOffset - CalcNonSignificantBitCount(bs);
			bool ready = false;
			while (true)
			{
				int qwordsBitLen = CalcBitCountByK10(base10CharCount);
				if (qwordsBitLen > remainingBits)
				{
					throw new InvalidOperationException(LR.Get("Error determining the length of the Binary-data sub-section of the A/N section in PackedObjects"));
				}
				if (qwordsBitLen == remainingBits)
				{
					ready = true;
					break;
				}
				bs.Read();
				base10CharCount++;
				--remainingBits;
			}
			if (!ready)
			{
				throw new InvalidOperationException(LR.Get("The A/N section of PackedObject data cannot be decoded. It may have an unsupported format."));
			}
		}

		private int CalcBitCountByK10(int charLen)
		{
			int len = 0;
			while (charLen > 0)
			{
				int nCharLen = Math.Min(PackedObjectsKTable.bitsForNumBase10.Length - 1, charLen);
				len += PackedObjectsKTable.bitsForNumBase10[nCharLen];
				charLen -= nCharLen;
			}
			return len;
		}

		private void _anDecodeRunList(BitStream bs, List<int> suffixLengthList)
		{
			int tmp;
			bool endRun;
			do
			{
				endRun = this._anDecodeRun(bs, out tmp);
				suffixLengthList.Add(tmp);
			} while (endRun);
		}

		private bool _anDecodeRun(BitStream bs, out int len)
		{
			len = 0;
			bool endRun = bs.Read();
			bool isBase10Numeric = bs.Read();
			bool isComplenent = bs.Read();
			if (isBase10Numeric || isComplenent)
			{
				throw new InvalidOperationException(LR.Get("The A/N section supports only base-10 suffixes"));
			}

			// This is the inverse of (length - 6) / 2, so odd run lengths cannot be recovered.
			len = 2 * (int)bs.Read(3) + MIN_PREFIX_RUN_LEN;
			return !endRun;
		}
		#endregion
		#endregion
		#endregion
	}
}
