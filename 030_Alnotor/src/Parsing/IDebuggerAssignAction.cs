/*
 * Receives each code element before it runs, and any error it throws.
 */
using System;

namespace Alnotor.Parsing
{
    public interface IDebuggerAssignAction
    {
        void Debug(IEvaluate element);
        void SetError(Exception exception);
        void Close();
    }
}
