/*
 * An exception type with only message and inner-exception constructors; it adds no data of its
 * own.
 */
using System;

namespace Alnotor.Warehouse
{
    public class CriticalException : Exception
    {
        public CriticalException(string message) : base(message) { }
        public CriticalException(string message, Exception innerException) : base(message, innerException) { }
    }
}
