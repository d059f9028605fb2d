/*
 * Logging contracts: ILogger writes messages with optional exceptions, and IAppLog adds error
 * reporting and status updates.
 */
using System;

namespace MelleVia.Printing
{
	public interface IAppLog : ILogger
	{
        void FixError(String err, Exception ex);
        void UpdateStatus(String msg);
	}

    public interface ILogger
    {
        void Write(String msg);
        void Write(String text, Exception exception);
    }
}
