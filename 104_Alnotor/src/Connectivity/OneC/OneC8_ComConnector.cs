namespace Alnotor.Connectivity.OneC
{
    /// <summary>
    /// The 1C server's load limit that the web connector checks before each call.
    /// </summary>
    public static class OneC8_ComConnector
    {
        /// <summary>
        /// True when the calls now waiting (this one counted) exceed the limit; a limit of 0 or less sets none.
        /// </summary>
        public static bool IsServerBusy(int connectionCount, int maxConcurrentWaitingConnections)
        {
            return maxConcurrentWaitingConnections > 0 && connectionCount > maxConcurrentWaitingConnections;
        }
    }
}
