/*
 * Byte-sized enum of tag memory bank choices, with None as the zero default.
 */
namespace MelleVia.Dorvator.Classes
{
    public enum Bank : byte
    {
        None = 0,
        Epc = 1,
        Tid = 2,
        User = 3,
        Reserved = 4,
    }
}
