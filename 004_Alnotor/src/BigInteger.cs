using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor
{
    /// <summary>
    /// Неотрицательное целое произвольной длины: разбор из строки и запись в строку в системе
    /// счисления с основанием от 2 до 36 (нужно HuffmanBarcode для перевода битов штрихкода в цифры).
    /// </summary>
    public class BigInteger
    {
        /// <summary>
        /// Разряды по основанию 2^32, младший первым; у нуля разрядов нет.
        /// </summary>
        private readonly List<uint> digits = new List<uint>();

        public BigInteger(string value, int radix)
        {
            if (string.IsNullOrEmpty(value))
                throw new FormatException("Пустая строка не является числом");

            foreach (var c in value)
            {
                int d = DigitValue(c);
                if (d < 0 || d >= radix)
                    throw new FormatException("Символ '" + c + "' недопустим в системе счисления " + radix);
                MultiplyAdd((uint)radix, (uint)d);
            }
        }

        private static int DigitValue(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'A' && c <= 'Z') return c - 'A' + 10;
            if (c >= 'a' && c <= 'z') return c - 'a' + 10;
            return -1;
        }

        /// <summary>
        /// this = this * multiplier + addend
        /// </summary>
        private void MultiplyAdd(uint multiplier, uint addend)
        {
            ulong carry = addend;
            for (int i = 0; i < digits.Count; i++)
            {
                ulong v = (ulong)digits[i] * multiplier + carry;
                digits[i] = (uint)v;
                carry = v >> 32;
            }
            if (carry != 0)
                digits.Add((uint)carry);
        }

        public string ToString(int radix)
        {
            if (digits.Count == 0)
                return "0";

            // Делим копию на основание, собирая остатки с младшего разряда
            var n = new List<uint>(digits);
            var sb = new StringBuilder();
            while (n.Count > 0)
            {
                ulong rem = 0;
                for (int i = n.Count - 1; i >= 0; i--)
                {
                    ulong v = (rem << 32) | n[i];
                    n[i] = (uint)(v / (ulong)radix);
                    rem = v % (ulong)radix;
                }
                while (n.Count > 0 && n[n.Count - 1] == 0)
                    n.RemoveAt(n.Count - 1);
                sb.Insert(0, (char)(rem < 10 ? '0' + rem : 'A' + rem - 10));
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return ToString(10);
        }
    }
}
