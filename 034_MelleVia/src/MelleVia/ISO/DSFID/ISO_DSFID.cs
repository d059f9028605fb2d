/*
 * Names the access methods and data formats as byte codes.
 */
namespace MelleVia.ISO.DSFID
{
    public enum AccessMethod : byte
    {
        NonDirectory = 0,
        Directory = 1,
        SelfMappingTag = 2,
    }

    public enum DataFormat : byte
    {
        NotFormatted = 0,
        FullFeatured = 1,
        RootOidEncoded = 2,
        Iso15434 = 3,
        Iso6523 = 4,
        Iso15459 = 5,
        Iso28560 = 6,
        /// <summary>
        /// DataFormat has no member for 7, so casting 7 to it gives an unnamed value.
        /// </summary>
        Iso15961Combined = 8,
        EanUcc = 9,
        Di = 10,
        Upu = 11,
        Iata = 12,
        AnsiDiMappingTable = 13,
    }
}
