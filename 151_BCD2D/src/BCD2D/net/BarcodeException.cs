// Written from its callers (151's BodyWindow; in no part): the failure of a step of the scan engine's handshake, with
// its message.
using System;

namespace BCD2D.net
{
    public class BarcodeException : Exception
    {
        public BarcodeException(string message) : base(message)
        {
        }
    }
}
