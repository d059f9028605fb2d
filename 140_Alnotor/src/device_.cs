/*
 * Declares a named device that yields a Stream from Connect, and a uint-backed operational status
 * enum.
 */
using System;
using System.IO;

namespace Alnotor
{
    public interface IStreamDevice
    {
        System.IO.Stream Connect();
        String Name { get; }
    }


    public enum IfOperStatus : uint
    {
        NonOperational,
        Unreacheable,
        Disconnected,
        Connecting,
        Connected,
        Operational
    }

}
