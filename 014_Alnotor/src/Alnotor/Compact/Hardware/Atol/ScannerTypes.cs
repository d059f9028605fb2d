namespace Alnotor.Compact.Hardware.Atol
{
    /// <summary>
    /// Enumerates supported scanner types
    /// </summary>
    public enum ScannerTypes
    {
        /// <summary>
        /// Zero is the unknown value, so a default or unset value reads as Unknow; the other
        /// numbers are explicit and must not be reordered.
        /// </summary>
        Unknow = 0,
        E3 = 1,
        SE4710 = 2,
        SE1800 = 3
    }
}
