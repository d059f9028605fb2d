/*
 * Result of a field search: Found is true when any matching name existed, even if Value is null.
 */
namespace Alnotor.Warehouse
{
    internal struct FieldValueLookup
    {
        internal FieldValueLookup(bool found, object value)
        {
            Found = found;
            Value = value;
        }

        internal bool Found { get; }
        internal object Value { get; }
    }
}
