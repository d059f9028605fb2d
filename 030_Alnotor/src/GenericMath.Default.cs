namespace Alnotor
{
    using System;
    using System.Globalization;

    public static partial class GenericMath
    {
        private static readonly IMath defaultMath = new DefaultMath();

        /// <summary>
        /// The operator semantics of GenericMath as an <see cref="IMath"/>: what expressions and
        /// code use when no other math is given.
        /// </summary>
        public static IMath Default
        {
            get { return defaultMath; }
        }

        public static object Mod(object left, object right)
        {
            try
            {
                return UnsafeMod(left, right);
            }
            catch (Exception e)
            {
                throw new ArgumentException(
                    string.Format("невозможно найти остаток от деления {0}({1}) на {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)),
                    e);
            }
        }

        private static object UnsafeMod(object left, object right)
        {
            // Same null handling as the other operators: a missing operand gives the other one.
            if (left == null) return right;
            if (right == null) return left;

            if (left is int && right is int) return (int)left % (int)right;
            if (left is long && (right is long || right is int)) return (long)left % Convert.ToInt64(right);
            if (left is double || left is float || right is double || right is float)
                return Convert.ToDouble(left, CultureInfo.InvariantCulture) % Convert.ToDouble(right, CultureInfo.InvariantCulture);

            // Other types are computed in decimal and converted back to the left operand's type,
            // as Add does.
            decimal convertedResult = Convert.ToDecimal(left, CultureInfo.InvariantCulture) % Convert.ToDecimal(right, CultureInfo.InvariantCulture);
            return ((IConvertible)convertedResult).ToType(left.GetType(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Equality is object.Equals, so values of different types are not equal; the ordering
        /// operators and the arithmetic are GenericMath's; logic converts both sides to bool.
        /// </summary>
        private class DefaultMath : IMath
        {
            public object Add(object left, object right) { return GenericMath.Add(left, right); }
            public object Substract(object left, object right) { return GenericMath.Substract(left, right); }
            public object Multiply(object left, object right) { return GenericMath.Multiply(left, right); }
            public object Divide(object left, object right) { return GenericMath.Divide(left, right); }
            public object Mod(object left, object right) { return GenericMath.Mod(left, right); }

            public new object Equals(object left, object right) { return object.Equals(left, right); }
            public object NotEquals(object left, object right) { return !object.Equals(left, right); }
            public object IsGreaterThan(object left, object right) { return GenericMath.IsGreaterThan(left, right); }
            public object IsGreaterOrEquals(object left, object right) { return object.Equals(left, right) | GenericMath.IsGreaterThan(left, right); }
            public object IsLowerThan(object left, object right) { return GenericMath.IsLowerThan(left, right); }
            public object IsLowerOrEquals(object left, object right) { return object.Equals(left, right) | GenericMath.IsLowerThan(left, right); }

            public object BinaryOr(object left, object right) { return GenericMath.BinaryOr(left, right); }
            public object BinaryAnd(object left, object right) { return GenericMath.BinaryAnd(left, right); }

            public bool LogicImplemented
            {
                get { return true; }
            }
            public object LogicalAnd(object left, object right) { return Convert.ToBoolean(left) && Convert.ToBoolean(right); }
            public object LogicalOr(object left, object right) { return Convert.ToBoolean(left) || Convert.ToBoolean(right); }
        }
    }
}
