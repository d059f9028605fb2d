namespace Alnotor.Connectivity.CloudLite.Models
{
    /// <summary>
    ///     Covers file operation cases
    /// </summary>
    public enum FileOperationStatusType
    {
        /// <summary>
        ///     Success
        /// </summary>
        Success = 0x00,

        /// <summary>
        ///     Error
        /// </summary>
        Error = 0x01,

        /// <summary>
        ///     Is sending
        /// </summary>
        Sending = 0x02
    }
}
