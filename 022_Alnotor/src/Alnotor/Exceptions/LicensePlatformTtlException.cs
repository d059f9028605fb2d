/*
 * A PlatformTtlException subtype whose three constructors hand every argument unchanged to the
 * matching base constructor. It adds no state or behaviour of its own.
 */
using System;

namespace Alnotor.Exceptions;

public class LicensePlatformTtlException : PlatformTtlException
{
    public LicensePlatformTtlException(string module, int code, string message, TimeSpan period)
        : base(module, code, message, period)
    {
    }

    public LicensePlatformTtlException(string module, int code, string message, TimeSpan period, Exception exception)
        : base(module, code, message, period, exception)
    {
    }

    public LicensePlatformTtlException(string module, int code, string message, TimeSpan period, string correlation)
        : base(module, code, message, period, correlation)
    {
    }
}
