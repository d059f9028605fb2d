/*
 * Exception type derived from FormatException that carries an MSConnectionError value in Trouble.
 */
using System;

namespace Alnotor.Infrastructure
{
    public class MSConnectionExcetion : FormatException
    {
        public MSConnectionError Trouble;
        public MSConnectionExcetion(string message) : base(message)
        {
        }
    }
}
