/*
 * Declares the arithmetic, comparison, bitwise and logical operators that evaluated code uses on
 * untyped values, so each implementation decides how operand types combine. Every operator,
 * comparisons included, takes and returns object; CompiledCode uses GenericMath.Default when no
 * IMath is supplied.
 */
namespace Alnotor
{
    public interface IMath
    {
        object Add(object left, object right);
        object Substract(object left, object right);
        object Multiply(object left, object right);
        object Divide(object left, object right);
        object Mod(object left, object right);

        object Equals(object left, object right);
        object NotEquals(object left, object right);
        object IsGreaterThan(object left, object right);
        object IsGreaterOrEquals(object left, object right);
        object IsLowerThan(object left, object right);
        object IsLowerOrEquals(object left, object right);

        object BinaryOr(object left, object right);
        object BinaryAnd(object left, object right);

        bool LogicImplemented { get; }
        object LogicalAnd(object left, object right);
        object LogicalOr(object left, object right);
    }
}
