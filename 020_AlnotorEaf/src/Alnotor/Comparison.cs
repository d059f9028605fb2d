using System;

namespace Alnotor
{
    /// <summary>
    /// Result of Comparison.Compare; LessThan/GreaterThan and Less/Greater are the same values.
    /// </summary>
    public enum ComparisonResult
    {
        LessThan = -1,
        Less = LessThan,
        Equal = 0,
        GreaterThan = 1,
        Greater = GreaterThan,
    }

    public static class Comparison
    {
        /// <summary>
        /// Compares two values: null before any value, IComparable values by their own order
        /// (the second converted to the first's type when they differ).
        /// </summary>
        public static ComparisonResult Compare(object first, object second)
        {
            if (first == null || first is DBNull)
                return second == null || second is DBNull ? ComparisonResult.Equal : ComparisonResult.LessThan;
            if (second == null || second is DBNull)
                return ComparisonResult.GreaterThan;
            IComparable comparable = first as IComparable;
            if (comparable == null)
                throw new ArgumentException("The value cannot be compared.", "first");
            if (second.GetType() != first.GetType())
                second = Convertion.Convert(second, first.GetType());
            int r = comparable.CompareTo(second);
            return r < 0 ? ComparisonResult.LessThan : r > 0 ? ComparisonResult.GreaterThan : ComparisonResult.Equal;
        }
    }
}
