namespace Alnotor.ISO
{
    /// <summary>
    /// Application Family Identifier
    /// </summary>
    public enum Afi : ushort
    {
        /// <summary>
        /// Unknown code, could be DataStickerModelCode.IndividualItem, DataStickerModelCode.CaseItem or from range 0x3:0xC0.
        /// </summary>
        Unknown = 0x0000,

        /// <summary>
        /// For tags in stock.
        /// </summary>
        InStock = 0x0007,

        /// <summary>
        /// For Baggage applications, refer to ISO/IEC 15693, section 12.1 table AFI of subpart 190:255.
        /// </summary>
        Baggage = 0x00C1,

        /// <summary>
        /// For Library Items applications, refer to ISO/IEC 15693, section 12.1 table AFI of subpart 190:255.
        /// </summary>
        LibraryItem = 0x00C2,
    }
}
