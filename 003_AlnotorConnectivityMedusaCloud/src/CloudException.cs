/*
 * Exception type that pairs a message with the inner exception it wraps.
 */
using System;

namespace Alnotor.Connectivity.MedusaCloud
{
    public class CloudException : Exception
    {
        public CloudException(string message, Exception innerException) : base (message, innerException)
        {
        }
    }
}
