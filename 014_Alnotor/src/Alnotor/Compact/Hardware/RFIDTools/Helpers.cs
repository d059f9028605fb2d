/*
 * Converts reader power between device units and percent, and wraps RFID lengths and data so one
 * value is available in several forms. Power maps [min, max] linearly onto 0–100 and uses 1
 * percent as the minimum-power marker in both directions. RfidDataLength starts from a bit count
 * and RfidData from a byte array. Each computes all derived forms once in its constructor and
 * converts implicitly to and from its source type.
 */
using MelleVia;
using MelleVia.BinaryCoding;

using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Alnotor.Compact.Hardware.RFIDTools
{
    public class Helpers
    {
        public static class Power
        {
            /// <summary>
            /// Перевод значения мощности в процентное выражение.
            /// </summary>
            /// <param name="min">Минимальная мощность устройства.</param>
            /// <param name="max">Максимальная мощность устройства.</param>
            /// <param name="power">Переводимое значение мощности..</param>
            public static uint PowerToPercent(uint power, uint min, uint max)
            {
                if (max < min) throw new ArgumentException();

                // Out-of-range power is clamped, so the percent never exceeds 100. Example: min
                // 10, max 30 and power 20 give 100 / 20 * 10 = 50.
                power = Math.Max(Math.Min(power, max), min);
                var percent = (uint)(100 / (double)(max - min) * (power - min));
                //0 интерпретируется как минимально возможная мощность.
                return percent == 0 ? 1u : percent;
            }
            /// <summary>
            /// Перевод значения мощности в процентное выражение.
            /// </summary>
            /// <param name="min">Минимальная мощность устройства.</param>
            /// <param name="max">Максимальная мощность устройства.</param>
            /// <param name="percent">Переводимое значение мощности.</param>
            public static uint PercentToPower(uint percent, uint min, uint max)
            {
                if (max < min) throw new ArgumentException();
                //1 интерпретируется как минимально возможная мощность.
                if (percent == 1) percent = 0;

                percent = Math.Max(Math.Min(percent, 100), 0);
                // Example: min 10, max 30 and percent 50 give 20 * 0.5 + 10 = 20, while percent 1
                // was turned into 0 above and gives 10.
                return (uint)Math.Round((max - min) * (percent / 100d) + min);
            }
        }
        [DebuggerDisplay("{Bytes,nq}")]
        public readonly struct RfidDataLength
        {
            public int Words { get; }
            public int Bytes { get; }
            public int Bits { get; }

            /// <summary>
            /// Bytes and Words are derived once from the bit count through extension methods.
            /// </summary>
            private RfidDataLength(int bitLen)
            {
                Bits = bitLen;
                Bytes = Bits.InBytesCeiling();
                Words = Bits.InWords();
            }

            public static implicit operator RfidDataLength(int data) => new RfidDataLength(data);
            public static implicit operator int(RfidDataLength dataLength) => dataLength.Bits;
            /// <summary>
            /// The int-to-sbyte cast keeps only the low eight bits in the default unchecked
            /// context, so counts above 127 do not survive.
            /// </summary>
            public static implicit operator sbyte(RfidDataLength dataLength) => (sbyte)dataLength.Bits;
        }
        [DebuggerDisplay("{String,nq}")]
        public readonly struct RfidData
        {
            public byte[] ByteArray { get; }
            public byte[] ReversedByteArray { get; }
            public string String { get; }
            public string ReversedString { get; }

            /// <summary>
            /// ByteArray keeps the caller's array reference, so later changes to that array show
            /// through ByteArray but not in the two strings computed here.
            /// </summary>
            private RfidData(byte[] data)
            {
                ByteArray = data;
                ReversedByteArray = BitStream.RotateBytes(data);
                String = HexString.GetString(ByteArray);
                ReversedString = HexString.GetString(ReversedByteArray);
            }

            public static implicit operator RfidData(byte[] byteData) => new RfidData(byteData);
            public static implicit operator byte[](RfidData data) => data.ByteArray;
            public static implicit operator string(RfidData data) => data.String;
        }
    }
}
