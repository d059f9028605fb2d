using System;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// An exchange that cannot go on (no exchange folder set, the client's folder or settings not found on the
    /// terminal); the synchronizer reports it as the run's error.
    /// </summary>
    public class SyncException : Exception
    {
        public SyncException(string message) : base(message)
        {
        }
    }
}
