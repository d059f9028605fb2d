/*
 * Maps device power units, clamped to 4 through 33, linearly to percents 1 through 100:
 * PowerToPercent(18) gives about 48.28, and PercentToPower(50) truncates 18.5 to 18.
 */
using System;

namespace MelleVia
{
    internal static class Power
    {
        private const int Max = 33;
        private const int Min = 4;

        internal static decimal PowerToPercent(byte power)
        {
            power = Math.Max((byte)Min, Math.Min(power, (byte)Max));
            decimal powerPercent = (decimal)((100.0 / (Max - Min)) * (power - Min));

            powerPercent = Math.Max(1, Math.Min(powerPercent, 100));

            return powerPercent;
        }

        internal static byte PercentToPower(int percent)
        {
            percent = Math.Max(1, Math.Min(percent, 100));
            return (byte)(((Max - Min) / 100.0 * percent) + Min);
        }
    }
}
