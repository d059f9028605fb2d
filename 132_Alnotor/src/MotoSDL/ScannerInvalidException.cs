/*
 * Exception raised for a scanner instance that is detached or was never claimed.
 */
using System;

namespace MotoSDL
{
    public class ScannerInvalidException : Exception
    {
        public ScannerInvalidException()
            : base("This scanner instance is either no longer attached or has not been claimed")
        {
        }
    }
}
