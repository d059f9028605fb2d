/*
 * Performs arithmetic, ordering comparisons and bitwise OR/AND on boxed values whose types are
 * known only at run time. Add, Substract, Multiply, Divide, IsGreaterThan, IsLowerThan, BinaryOr
 * and BinaryAnd each call an Unsafe-prefixed worker and rethrow any exception from it as an
 * ArgumentException. That exception's message embeds both operands and their C# type names and
 * keeps the original exception as inner. The arithmetic workers dispatch on the left operand's
 * runtime type through fixed int, float, double and decimal branches, then fall back to computing
 * in decimal and converting the result back. The comparison and bitwise workers instead ask
 * CheckCasting which operand's type can hold the other, and then convert or reorder the operands.
 */
namespace Alnotor
{
    using System;
    using System.Globalization;

    public static partial class GenericMath
    {
        /// <summary>
        /// Result of ranking a left operand's type against a right operand's type; callers use it
        /// to decide which operand gets converted to the other's type.
        /// </summary>
        public enum TypeCastPrediction
        {
            WiderThan,     // The right type can be cast to the left type without data loss
            NarrowerThan,  // The right type possibly cannot be cast to the left type without data loss
            Incompatible,  // We dont know what will happen
        }

        /// <summary>
        /// Public entry for addition; a string on either side is concatenated rather than added
        /// numerically.
        /// </summary>
        public static object Add(object left, object right)
        {
            try
            {
                return UnsafeAdd(left, right);
            }
            catch (Exception e)
            {
                // Any failure inside the worker, whether an invalid cast, an overflow or a
                // NotSupportedException, reaches the caller only as this ArgumentException with
                // the original as inner exception.
                throw new ArgumentException(
                    string.Format("невозможно прибавить {0}({1}) к {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)),
                    e);
            }
        }

        /// <summary>
        /// Numeric left types are tried first, then a string on either side, then a decimal-based
        /// fallback for other IConvertible values.
        /// </summary>
        private static object UnsafeAdd(object left, object right)
        {
            // Null acts as an identity: Add(null, 5) and Add(5, null) both return 5, and two nulls
            // return null.
            if (left == null) return right;
            if (right == null) return left;

            // The result type follows C# promotion of the two operands, e.g. int 2 plus double 0.5
            // gives double 2.5 and int 2 plus long 3 gives long 5. Any other right type, such as
            // short or bool, is forced to int by Convert.ToInt32, so int 2 plus short 3 gives int
            // 5.
            if (left is int)
                if (right is int) return (int)left + (int)right;
                else if (right is float) return (int)left + (float)right;
                else if (right is double) return (int)left + (double)right;
                else if (right is decimal) return (decimal)(int)left + (decimal)right;
                else if (right is long) return (int)left + (long)right;
                else if (right is string) return left.ToString() + (string)right;
                else return (int)left + Convert.ToInt32(right);
            else if (left is float)
                if (right is int) return (float)left + (int)right;
                else if (right is float) return (float)left + (float)right;
                else if (right is double) return (float)left + (double)right;
                else if (right is decimal) return (decimal)(float)(float)left + (decimal)right;
                else if (right is long) return (float)left + (long)right;
                else if (right is string) return left.ToString() + (string)right;
                else return (float)left + Convert.ToSingle(right);
            else if (left is double)
                if (right is int) return (double)left + (int)right;
                else if (right is float) return (double)left + (float)right;
                else if (right is double) return (double)left + (double)right;
                else if (right is decimal) return (double)left + (double)(double)(decimal)right;
                else if (right is long) return (double)left + (long)right;
                else if (right is string) return left.ToString() + (string)right;
                else return (double)left + Convert.ToDouble(right);
            else if (left is decimal)
            {
                // With a decimal left the result stays decimal; a float or double right is
                // converted to decimal first, so NaN, infinity or a magnitude outside decimal's
                // range throws OverflowException. With a double left and a decimal right the sum
                // is a double instead.
                if (right is int) return (decimal)left + (decimal)(int)right;
                else if (right is float) return (decimal)left + (decimal)(float)(float)right;
                else if (right is double) return (decimal)left + (decimal)(double)(double)right;
                else if (right is decimal) return (decimal)left + (decimal)right;
                else if (right is long) return (decimal)left + (decimal)(long)right;
                else if (right is string) return left.ToString() + (string)right;
                else return (decimal)left + Convert.ToDecimal(right);
            }
            else if (left is string) return (string)left + right.ToString();
            else if (right is string) return left.ToString() + (string)right;

            // Reached only when left is not int, float, double, decimal or string and right is not
            // a string, e.g. a long, short, byte or bool left.
            decimal convertedResult;
            // Both values are summed as decimal under the invariant culture, so the fraction is
            // lost when converting back to an integer left type: long 5 plus double 0.25 gives
            // 5.25m and then long 5.
            if (left is IConvertible)
            {
                convertedResult = (left as IConvertible).ToDecimal(CultureInfo.InvariantCulture) + Convert.ToDecimal(right);
                // The decimal sum is converted back to the left operand's type: short 3 plus int 4
                // gives short 7. Short 30000 plus short 30000 gives 60000m, which does not fit a
                // short, so OverflowException is thrown and Add rewraps it.
                return ((IConvertible)convertedResult).ToType(left.GetType(), CultureInfo.InvariantCulture);
            }
            else if (right is IConvertible)
            {
                convertedResult = Convert.ToDecimal(left) + (right as IConvertible).ToDecimal(CultureInfo.InvariantCulture);
                return ((IConvertible)convertedResult).ToType(right.GetType(), CultureInfo.InvariantCulture);
            }

            // Reached when neither operand implements IConvertible; the wrapper turns this into an
            // ArgumentException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Public entry for subtraction; its error message names the right operand first and the
        /// left second.
        /// </summary>
        public static object Substract(object left, object right)
        {
            try
            {
                return UnsafeSubstract(left, right);
            }
            catch (Exception e)
            {
                throw new ArgumentException(
                    string.Format("невозможно вычесть {0}({1}) из {2}({3})",
                        right, Reflection.GetCSharpTypeName(right),
                        left, Reflection.GetCSharpTypeName(left)),
                    e);
            }
        }

        /// <summary>
        /// Same dispatch as UnsafeAdd but without any string branch, so strings fall through to the
        /// decimal fallback.
        /// </summary>
        private static object UnsafeSubstract(object left, object right)
        {
            // A null operand yields the other operand as is, so Substract(null, 4) returns 4.
            if (left == null) return right;
            if (right == null) return left;

            // Result types follow the same promotion as UnsafeAdd: int 5 minus double 0.5 gives
            // double 4.5, and int 5 minus short 2 goes through Convert.ToInt32 and gives int 3.
            if (left is int)
                if (right is int) return (int)left - (int)right;
                else if (right is float) return (int)left - (float)right;
                else if (right is double) return (int)left - (double)right;
                else if (right is decimal) return (decimal)(int)left - (decimal)right;
                else if (right is long) return (int)left - (long)right;
                else return (int)left - Convert.ToInt32(right);
            else if (left is float)
                if (right is int) return (float)left - (int)right;
                else if (right is float) return (float)left - (float)right;
                else if (right is double) return (float)left - (double)right;
                else if (right is decimal) return (decimal)(float)(float)left - (decimal)right;
                else if (right is long) return (float)left - (long)right;
                else return (float)left - Convert.ToSingle(right);
            else if (left is double)
                if (right is int) return (double)left - (int)right;
                else if (right is float) return (double)left - (float)right;
                else if (right is double) return (double)left - (double)right;
                else if (right is decimal) return (double)left - (double)(double)(decimal)right;
                else if (right is long) return (double)left - (long)right;
                else return (double)left - Convert.ToDouble(right);
            else if (left is decimal)
            {
                // Decimal left keeps a decimal result; a float or double right outside decimal's
                // range, or NaN, throws OverflowException.
                if (right is int) return (decimal)left - (decimal)(int)right;
                else if (right is float) return (decimal)left - (decimal)(float)(float)right;
                else if (right is double) return (decimal)left - (decimal)(double)(double)right;
                else if (right is decimal) return (decimal)left - (decimal)right;
                else if (right is long) return (decimal)left - (decimal)(long)right;
                else return (decimal)left - Convert.ToDecimal(right);
            }

            // A string left ends up here; it is parsed as a decimal under the invariant culture,
            // so "5" minus int 2 gives 3m, which is converted back to the string "3". Non-numeric
            // text throws FormatException.
            decimal convertedResult;
            if (left is IConvertible)
            {
                convertedResult = (left as IConvertible).ToDecimal(CultureInfo.InvariantCulture) - Convert.ToDecimal(right);
                return ((IConvertible)convertedResult).ToType(left.GetType(), CultureInfo.InvariantCulture);
            }
            else if (right is IConvertible)
            {
                convertedResult = Convert.ToDecimal(left) - (right as IConvertible).ToDecimal(CultureInfo.InvariantCulture);
                return ((IConvertible)convertedResult).ToType(right.GetType(), CultureInfo.InvariantCulture);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Public entry for multiplication.
        /// </summary>
        public static object Multiply(object left, object right)
        {
            try
            {
                return UnsafeMultiply(left, right);
            }
            catch (Exception e)
            {
                throw new ArgumentException(
                    string.Format("невозможно умножить {0}({1}) на {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)),
                    e);
            }
        }

        /// <summary>
        /// Same dispatch as UnsafeSubstract: numeric left branches, then the decimal fallback
        /// converted back to the operand's type.
        /// </summary>
        private static object UnsafeMultiply(object left, object right)
        {
            // Null is treated as an identity, so Multiply(null, 3) returns 3 rather than zero or
            // null.
            if (left == null) return right;
            if (right == null) return left;

            // int 4 times double 0.5 gives double 2.0, and int 4 times long 3 gives long 12; other
            // right types are forced to int.
            if (left is int)
                if (right is int) return (int)left * (int)right;
                else if (right is float) return (int)left * (float)right;
                else if (right is double) return (int)left * (double)right;
                else if (right is decimal) return (decimal)(int)left * (decimal)right;
                else if (right is long) return (int)left * (long)right;
                else return (int)left * Convert.ToInt32(right);
            else if (left is float)
                if (right is int) return (float)left * (int)right;
                else if (right is float) return (float)left * (float)right;
                else if (right is double) return (float)left * (double)right;
                else if (right is decimal) return (decimal)(float)(float)left * (decimal)right;
                else if (right is long) return (float)left * (long)right;
                else return (float)left * Convert.ToSingle(right);
            else if (left is double)
                if (right is int) return (double)left * (int)right;
                else if (right is float) return (double)left * (float)right;
                else if (right is double) return (double)left * (double)right;
                else if (right is decimal) return (double)left * (double)(double)(decimal)right;
                else if (right is long) return (double)left * (long)right;
                else return (double)left * Convert.ToDouble(right);
            else if (left is decimal)
            {
                // Decimal products stay decimal; a result beyond decimal's range throws
                // OverflowException.
                if (right is int) return (decimal)left * (decimal)(int)right;
                else if (right is float) return (decimal)left * (decimal)(float)(float)right;
                else if (right is double) return (decimal)left * (decimal)(double)(double)right;
                else if (right is decimal) return (decimal)left * (decimal)right;
                else if (right is long) return (decimal)left * (decimal)(long)right;
                else return (decimal)left * Convert.ToDecimal(right);
            }

            // short 300 times short 300 gives 90000m, which overflows when converted back to short
            // and surfaces as ArgumentException.
            decimal convertedResult;
            if (left is IConvertible)
            {
                convertedResult = (left as IConvertible).ToDecimal(CultureInfo.InvariantCulture) * Convert.ToDecimal(right);
                return ((IConvertible)convertedResult).ToType(left.GetType(), CultureInfo.InvariantCulture);
            }
            else if (right is IConvertible)
            {
                convertedResult = Convert.ToDecimal(left) * (right as IConvertible).ToDecimal(CultureInfo.InvariantCulture);
                return ((IConvertible)convertedResult).ToType(right.GetType(), CultureInfo.InvariantCulture);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Public entry for division.
        /// </summary>
        public static object Divide(object left, object right)
        {
            try
            {
                return UnsafeDivide(left, right);
            }
            catch (Exception e)
            {
                throw new ArgumentException(
                    string.Format("невозможно разделить {0}({1}) на {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)),
                    e);
            }
        }

        /// <summary>
        /// Same dispatch as the other arithmetic workers; the integer branches divide with
        /// truncation.
        /// </summary>
        private static object UnsafeDivide(object left, object right)
        {
            // A null on either side returns the other operand, so Divide(8, null) and Divide(null,
            // 8) both return 8.
            if (left == null) return right;
            if (right == null) return left;

            // int 7 divided by int 2 is integer division giving 3, and an integer divisor of zero
            // throws DivideByZeroException; a float or double divisor of zero yields infinity or
            // NaN instead.
            if (left is int)
                if (right is int) return (int)left / (int)right;
                else if (right is float) return (int)left / (float)right;
                else if (right is double) return (int)left / (double)right;
                else if (right is decimal) return (decimal)(int)left / (decimal)right;
                else if (right is long) return (int)left / (long)right;
                else return (int)left / Convert.ToInt32(right);
            else if (left is float)
                if (right is int) return (float)left / (int)right;
                else if (right is float) return (float)left / (float)right;
                else if (right is double) return (float)left / (double)right;
                else if (right is decimal) return (decimal)(float)(float)left / (decimal)right;
                else if (right is long) return (float)left / (long)right;
                else return (float)left / Convert.ToSingle(right);
            else if (left is double)
                if (right is int) return (double)left / (int)right;
                else if (right is float) return (double)left / (float)right;
                else if (right is double) return (double)left / (double)right;
                else if (right is decimal) return (double)left / (double)(double)(decimal)right;
                else if (right is long) return (double)left / (long)right;
                else return (double)left / Convert.ToDouble(right);
            else if (left is decimal)
            {
                // Decimal division by zero of any handled type throws DivideByZeroException.
                if (right is int) return (decimal)left / (decimal)(int)right;
                else if (right is float) return (decimal)left / (decimal)(float)(float)right;
                else if (right is double) return (decimal)left / (decimal)(double)(double)right;
                else if (right is decimal) return (decimal)left / (decimal)right;
                else if (right is long) return (decimal)left / (decimal)(long)right;
                else return (decimal)left / Convert.ToDecimal(right);
            }

            // The fallback divides in decimal and then converts back, so short 7 divided by short
            // 2 gives 3.5m, which the conversion to short rounds to 4 rather than truncating to 3
            // as the int branch does.
            decimal convertedResult;
            if (left is IConvertible)
            {
                convertedResult = (left as IConvertible).ToDecimal(CultureInfo.InvariantCulture) / Convert.ToDecimal(right);
                return ((IConvertible)convertedResult).ToType(left.GetType(), CultureInfo.InvariantCulture);
            }
            else if (right is IConvertible)
            {
                convertedResult = Convert.ToDecimal(left) / (right as IConvertible).ToDecimal(CultureInfo.InvariantCulture);
                return ((IConvertible)convertedResult).ToType(right.GetType(), CultureInfo.InvariantCulture);
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Public comparison entry; unsupported or unconvertible pairs come back as
        /// ArgumentException.
        /// </summary>
        public static bool IsGreaterThan(object left, object right)
        {
            try
            {
                return UnsafeIsGreaterThan(left, right);
            }
            catch (Exception e)
            {
                throw new ArgumentException(
                    string.Format("невозможно сравнить {0}({1}) и {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)),
                     e);
            }
        }

        /// <summary>
        /// Public as well, so it can be called without the wrapper and then lets
        /// NotSupportedException and conversion errors escape directly.
        /// </summary>
        public static bool UnsafeIsGreaterThan(object left, object right)
        {
            // Two nulls are never greater than each other.
            if (left == null && right == null) return false;

            // A string left turns every right value into text, so IsGreaterThan("10", 9) compares
            // "10" with "9" as strings and returns false.
            var prediction = CheckCasting(left, right);
            // Converting first is needed because CompareTo on a boxed primitive throws when handed
            // a different type. For long 5 vs int 3 the prediction is WiderThan, right becomes
            // long 3, and the result is true. For int 3 vs double 2.5 it is NarrowerThan, so left
            // becomes double 3.0.
            if (prediction == TypeCastPrediction.WiderThan) right = Convert.ChangeType(right, left.GetType(), CultureInfo.InvariantCulture);
            else if (prediction == TypeCastPrediction.NarrowerThan) left = Convert.ChangeType(left, right.GetType(), CultureInfo.InvariantCulture);

            // Pairs such as int against decimal or string rank Incompatible and are refused here,
            // as are values where neither side implements IComparable.
            if (prediction == TypeCastPrediction.Incompatible || (!(left is IComparable) && !(right is IComparable)))
                throw new NotSupportedException();

            // If only the right operand is comparable, the comparison is made from its side with
            // the sign inverted.
            if (left is IComparable) return (left as IComparable).CompareTo(right) > 0;
            else return (right as IComparable).CompareTo(left) < 0;
        }

        /// <summary>
        /// Public comparison entry mirroring IsGreaterThan with the opposite ordering.
        /// </summary>
        public static bool IsLowerThan(object left, object right)
        {
            try
            {
                return UnsafeIsLowerThan(left, right);
            }
            catch (Exception e)
            {
                throw new ArgumentException(
                    string.Format("невозможно сравнить {0}({1}) и {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)),
                     e);
            }
        }

        /// <summary>
        /// Same conversion and refusal rules as UnsafeIsGreaterThan; only the sign tested at the
        /// end differs.
        /// </summary>
        public static bool UnsafeIsLowerThan(object left, object right)
        {
            if (left == null && right == null) return false;

            // int 2 vs long 5 ranks NarrowerThan, so left becomes long 2 and the result is true.
            var prediction = CheckCasting(left, right);
            if (prediction == TypeCastPrediction.WiderThan) right = Convert.ChangeType(right, left.GetType(), CultureInfo.InvariantCulture);
            else if (prediction == TypeCastPrediction.NarrowerThan) left = Convert.ChangeType(left, right.GetType(), CultureInfo.InvariantCulture);

            if (prediction == TypeCastPrediction.Incompatible || (!(left is IComparable) && !(right is IComparable)))
                throw new NotSupportedException();

            // With only the right side comparable the test flips, so right.CompareTo(left) > 0
            // means left is lower.
            if (left is IComparable) return (left as IComparable).CompareTo(right) < 0;
            else return (right as IComparable).CompareTo(left) > 0;
        }

        /// <summary>
        /// Public entry for bitwise or logical OR on bool and integer values.
        /// </summary>
        public static object BinaryOr(object left, object right)
        {
            try
            {
                return UnsafeBinaryOr(left, right);
            }
            catch (Exception e)
            {
                throw new ArgumentException(
                    string.Format("невозможно выполнить бинарное ИЛИ {0}({1}) с {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)),
                    e);
            }
        }

        /// <summary>
        /// Normalises the operands so the left one has the wider type, then converts the right
        /// value to that type before applying |.
        /// </summary>
        private static object UnsafeBinaryOr(object left, object right)
        {
            // Null is an identity: two nulls give null, and a null left is swapped to the right so
            // the other value comes back unchanged.
            if (left == null) return right == null ? null : UnsafeBinaryOr(right, left);
            if (right == null) return left;

            var prediction = CheckCasting(left, right);
            // The branches below convert right to the left's type, so a narrower left is swapped
            // to the right first: byte 1 | int 6 becomes int 6 | byte 1 and gives int 7.
            if (prediction == TypeCastPrediction.NarrowerThan) return UnsafeBinaryOr(right, left);

            // e.g. int | decimal lands here, because decimal is not a primitive type in
            // CheckCasting.
            if (prediction == TypeCastPrediction.Incompatible) throw new NotSupportedException();

            // C# promotes sbyte, byte, short and ushort operands of | to int, so byte 1 | byte 2
            // returns a boxed int 3; bool, int, uint, long and ulong keep their own type. A left
            // of any other type, such as char, float, double or string, throws.
            if (left is bool) return (bool)left | Convert.ToBoolean(right);
            else if (left is sbyte) return (sbyte)left | Convert.ToSByte(right);
            else if (left is byte) return (byte)left | Convert.ToByte(right);
            else if (left is short) return (short)left | Convert.ToInt16(right);
            else if (left is ushort) return (ushort)left | Convert.ToUInt16(right);
            else if (left is int) return (int)left | Convert.ToInt32(right);
            else if (left is uint) return (uint)left | Convert.ToUInt32(right);
            else if (left is long) return (long)left | Convert.ToInt64(right);
            else if (left is ulong) return (ulong)left | Convert.ToUInt64(right);
            else throw new ArgumentException(
                    string.Format("невозможно выполнить бинарное ИЛИ {0}({1}) с {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)));
        }

        /// <summary>
        /// Public entry for bitwise or logical AND; failures are rewrapped like the other
        /// operations.
        /// </summary>
        public static object BinaryAnd(object left, object right)
        {
            try
            {
                return UnsafeBinaryAnd(left, right);
            }
            catch (Exception e)
            {
                throw new ArgumentException(
                    string.Format("невозможно выполнить бинарное ИЛИ {0}({1}) с {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)),
                    e);
            }
        }

        /// <summary>
        /// Same null, swap and conversion rules as UnsafeBinaryOr, with &amp; in place of |.
        /// </summary>
        private static object UnsafeBinaryAnd(object left, object right)
        {
            // A null left is moved to the right, so a single null returns the other value and two
            // nulls return null.
            if (left == null) return right == null ? null : UnsafeBinaryAnd(right, left);
            if (right == null) return left;

            var prediction = CheckCasting(left, right);
            // int 6 & byte 3 needs no swap because int ranks WiderThan byte; byte 3 & int 6 is
            // swapped into that order.
            if (prediction == TypeCastPrediction.NarrowerThan) return UnsafeBinaryAnd(right, left);

            if (prediction == TypeCastPrediction.Incompatible) throw new NotSupportedException();

            // 6 & 3 gives int 2. Small integer types are promoted to int as with |, and a right
            // value outside the left type's range makes the Convert call throw OverflowException.
            if (left is bool) return (bool)left & Convert.ToBoolean(right);
            else if (left is sbyte) return (sbyte)left & Convert.ToSByte(right);
            else if (left is byte) return (byte)left & Convert.ToByte(right);
            else if (left is short) return (short)left & Convert.ToInt16(right);
            else if (left is ushort) return (ushort)left & Convert.ToUInt16(right);
            else if (left is int) return (int)left & Convert.ToInt32(right);
            else if (left is uint) return (uint)left & Convert.ToUInt32(right);
            else if (left is long) return (long)left & Convert.ToInt64(right);
            else if (left is ulong) return (ulong)left & Convert.ToUInt64(right);
            else throw new ArgumentException(
                    string.Format("невозможно выполнить бинарное ИЛИ {0}({1}) с {2}({3})",
                        left, Reflection.GetCSharpTypeName(left),
                        right, Reflection.GetCSharpTypeName(right)));
        }

        /// <summary>
        /// A null left ranks NarrowerThan and a null right WiderThan, so the comparison workers
        /// pass the null to Convert.ChangeType with the non-null operand's type.
        /// </summary>
        public static TypeCastPrediction CheckCasting(object left, object right)
        {
            if (left == null) return TypeCastPrediction.NarrowerThan;
            if (right == null) return TypeCastPrediction.WiderThan;

            return CheckCasting(left.GetType(), right.GetType());
        }

        /// <summary>
        /// Looks up the left type in a hand-written table of primitive types. WiderThan means a
        /// castTo value can be converted to type; NarrowerThan means the left value is converted to
        /// castTo instead. For example, long vs int gives WiderThan and int vs long gives
        /// NarrowerThan.
        /// </summary>
        public static TypeCastPrediction CheckCasting(Type type, Type castTo)
        {
            // Any value can be rendered as text, so a string left accepts every right type,
            // non-primitive ones included.
            if (type == typeof(string)) return TypeCastPrediction.WiderThan;
            if (type == castTo) return TypeCastPrediction.WiderThan;

            // A bool left is Narrower than any other type, so callers convert it, or move it,
            // toward the other operand.
            if (type == typeof(bool))
                return TypeCastPrediction.NarrowerThan;
            // In every numeric row a non-primitive castTo such as string or decimal is
            // Incompatible; for char only bool, char, byte and sbyte rank Wider.
            if (type == typeof(char))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(sbyte)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // byte accepts only bool and char; sbyte and all larger types rank Narrower.
            if (type == typeof(byte))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // sbyte additionally accepts byte.
            if (type == typeof(sbyte))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // int accepts bool, char, byte and sbyte; uint, long, float, double, short and ushort
            // all rank Narrower, so int vs long converts the int to long.
            if (type == typeof(int))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(sbyte)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // uint adds int to the accepted types.
            if (type == typeof(uint))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(sbyte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(int)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // long accepts every smaller integer type listed, including uint.
            if (type == typeof(long))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(sbyte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(int)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(uint)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // ulong accepts all other listed integer types, including long.
            if (type == typeof(ulong))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(sbyte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(int)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(uint)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(long)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // float accepts every listed integer type, ulong included; double ranks Narrower.
            if (type == typeof(float))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(sbyte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(int)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(uint)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(long)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(ulong)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // double accepts all listed integer types and float.
            if (type == typeof(double))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(sbyte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(int)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(uint)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(long)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(ulong)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(float)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // decimal is not a primitive type, so it can only be Incompatible as castTo, but as
            // the left type it accepts every listed integer type and float; double ranks Narrower.
            if (type == typeof(decimal))
                if (!castTo.IsPrimitive) return TypeCastPrediction.Incompatible;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(bool)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(char)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(byte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(sbyte)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(int)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(uint)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(long)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(ulong)) return TypeCastPrediction.WiderThan;
                else if (castTo == typeof(float)) return TypeCastPrediction.WiderThan;
                else return TypeCastPrediction.NarrowerThan;

            // short, ushort and any other type without a row, such as DateTime, land here and are
            // Incompatible with every type other than their own.
            return TypeCastPrediction.Incompatible;
        }
    }
}
