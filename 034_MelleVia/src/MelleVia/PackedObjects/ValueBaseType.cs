/*
 * Lists the value base types, with Unknown at -1 and the bases numbered 0 to 6.
 */
namespace MelleVia.PackedObjects
{
    public enum ValueBaseType
    {
        Unknown = -1,
        Base10 = 0,
        Base13 = 1,
        Base30 = 2,
        Base40 = 3,
        Base74 = 4,
        Base84 = 5,
        Base256 = 6,
    }
}
