/*
 * Declares the reader's state values, plus delegates for ref-based interop actions and for
 * tag-read notifications.
 */
namespace MelleVia.Dorvator.Classes
{
    internal delegate bool InteropAction<T>(ref T var);

    internal enum ReaderState
    {
        Standby,
        ReadReady,
        Reading,
        Writing
    }

    internal delegate void TagReadEvent(DorvatorRfidInteropReader reader, TagReadEventArgs tag);
}
