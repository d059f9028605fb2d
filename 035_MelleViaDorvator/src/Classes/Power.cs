/*
 * Converts between a power level clamped to 5–30 and a percentage clamped to 1–100, in both
 * directions, by one straight-line mapping.
 */
using System;

namespace MelleVia.Dorvator.Classes
{
    internal static class Power
    {
        const int Max = 30;
        const int Min = 5;

        internal static decimal PowerToPercent(byte power)
        {
            power = Math.Max((byte)Min, Math.Min(power, (byte)Max));
            // Linear map: a power of 5 gives 0, which is raised to 1 below, and 30 gives 100.
            var percent = (decimal) (4*(1.0*power - Min));
            percent = Math.Max(1, Math.Min(percent, 100));
            return percent;
        }

        internal static byte PercentToPower(int percent)
        {
            percent = Math.Max(1, Math.Min(percent, 100));
            // The cast truncates: 50% gives 17.5, stored as 17, which maps back to 48%.
            var power = (byte)(((1.0*Max - Min)/100)*percent + Min);
            return power;
        }
    }
}
