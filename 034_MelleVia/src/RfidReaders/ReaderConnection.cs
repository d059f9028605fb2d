/*
 * Holds one web request together with a reader status; the class sets neither itself, so callers
 * must assign both.
 */
namespace RfidReaders
{
    using System.Net;

    internal class ReaderConnection
    {
        // Instance Property
        public WebRequest Request { get; set; }

        // Instance Property
        public MelleVia.RfidReaderStatus Status { get; set; }

    }
}
