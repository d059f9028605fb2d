/*
 * Pairs a WebRequest with an RfidReaderStatus value in one mutable object; both properties just
 * read and write their backing fields without checks.
 */
using System.Net;
using MelleVia;

namespace RfidReaderClient
{
    internal class ReaderSession
    {
        private WebRequest request;
        private RfidReaderStatus Status;

        public WebRequest WebRequest
        {
            get { return request; }
            set { this.request = value; }
        }

        public RfidReaderStatus ReaderStatus
        {
            get { return Status; }
            set { this.Status = value; }
        }
    }
}
