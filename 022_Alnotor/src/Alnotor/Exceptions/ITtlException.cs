/*
 * Contract for exceptions that expose a time span and a correlation string.
 */
using System;

namespace Alnotor.Exceptions;

public interface ITtlException
{
    TimeSpan InPeriod { get; }

    string Correlation { get; }
}
