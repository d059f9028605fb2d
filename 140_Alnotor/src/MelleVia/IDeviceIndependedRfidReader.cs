namespace MelleVia
{
    /// <summary>
    ///     A bluetooth-device-independent RFID reader, which can be constructed from connection url.
    /// </summary>
    public interface IDeviceIndependedRfidReader
    {
        /// <summary>
        /// Settable, so the connection URL can change after the reader exists.
        /// </summary>
        string ConnectionUrl { get; set; }
    }
}
