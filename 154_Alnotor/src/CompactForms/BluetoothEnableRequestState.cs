/*
 * Process-wide flag, guarded by a single lock, that lets only one Bluetooth-enable request be in
 * progress at a time.
 */
namespace Alnotor.CompactForms
{
    public static class BluetoothEnableRequestState
    {
        private static readonly object _lock = new object();
        private static bool _isRequestInProgress;

        public static bool IsRequestInProgress
        {
            get
            {
                lock (_lock)
                {
                    return _isRequestInProgress;
                }
            }
        }

        public static void MarkRequestFinished()
        {
            lock (_lock)
            {
                _isRequestInProgress = false;
            }
        }

        /// <summary>
        /// Test and set under one lock: of two concurrent callers only one gets true, and the flag
        /// stays set until MarkRequestFinished is called.
        /// </summary>
        public static bool TryMarkRequestStarted()
        {
            lock (_lock)
            {
                if (_isRequestInProgress)
                    return false;
                _isRequestInProgress = true;
                return true;
            }
        }
    }
}
