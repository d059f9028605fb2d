namespace Alnotor.Compact.Core.SmartLite
{
    /// <summary>
    /// Тип сканера
    /// </summary>
    public enum ScannerType
    {
        /// <summary>
        /// HONEYWELL MobiLink (Intermec) SE1801
        /// </summary>
        SE1800,

        /// <summary>
        /// HONEYWELL MobiLink (Intermec) SE4710
        /// </summary>
        SE4710,

        /// <summary>
        /// HONEYWELL MobiLink (Intermec) E3
        /// </summary>
        E3
    };
}
