/*
 * Application exception that passes its message, and optionally a wrapped inner exception,
 * straight to the base class.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
    public class DebugException : ApplicationException
    {
        public DebugException(string message) : base(message)
        { }
        public DebugException(string message, Exception baseExc) : base(message, baseExc)
        { }
    }
}
