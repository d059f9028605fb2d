/*
 * An Exception subtype for connector failures that adds no members beyond the two base
 * constructors, one for a message and one for a message with an inner exception.
 */
namespace Alnotor.Connectivity
{
    using System;

    /// <summary>
    /// This class provides infrormation about a CloudException inside a connector.
    /// </summary>
    public class CloudException : Exception
    {
        public CloudException(string message)
            : base(message)
        {
        }

        public CloudException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
