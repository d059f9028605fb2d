namespace MelleVia
{
    /// <summary>
    /// The Android client's reader interface that its reader base (RfidReader) names, in no part; nothing calls a reader
    /// through it (034's IRfidReader is the desktop library's COM interface, which that base does not implement).
    /// </summary>
    public interface IRfidReader
    {
    }
}
