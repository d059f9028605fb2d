/*
 * A platform exception that carries a time span and, for one constructor, a correlation string. It
 * implements ITtlException by exposing both values.
 */
using System;

namespace Alnotor.Exceptions;

public class PlatformTtlException : PlatformException, ITtlException
{
    private readonly TimeSpan inPeriod;
    private readonly string? correlation;

    public PlatformTtlException(string module, int code, string message, TimeSpan period)
        : base(module, code, message)
    {
        this.inPeriod = period;
    }
    public PlatformTtlException(string module, int code, string message, TimeSpan period, Exception exception)
        : base(module, code, message, exception)
    {
        this.inPeriod = period;
    }
    public PlatformTtlException(string module, int code, string message, TimeSpan period, string correlation)
        : base(module, code, message)
    {
        this.inPeriod = period;
        this.correlation = correlation;
    }

    public TimeSpan InPeriod => inPeriod;

    /// <summary>
    /// Only the correlation constructor sets the field, so after either of the other two
    /// constructors this returns null.
    /// </summary>
    public string Correlation => correlation!;

    /// <summary>
    /// Joins the two with no separator. A null Correlation counts as empty in the concatenation, so
    /// the result is just FullErrorCode.
    /// </summary>
    public string FullErrorCodeWithCorrelation => FullErrorCode + Correlation;
}
