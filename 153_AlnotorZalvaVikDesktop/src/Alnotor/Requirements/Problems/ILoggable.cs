/*
 * Lets an implementer receive a callback through which it appends log text.
 */
using System;

namespace Alnotor.Requirements.Problems
{
    internal interface ILoggable
    {
        void SetLogAppender(Action<string> logAppender);
    }
}
