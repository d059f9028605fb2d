using System;
using System.IO;

namespace Alnotor
{
    /// <summary>
    /// LogFile synchronization interface
    /// </summary>
    public interface ILogFileSynchronizationProvider
    {
        /// <summary>
        /// Locks the log file and performs the provided action.
        /// </summary>
        /// <param name="filePath">Path to the log file to lock</param>
        /// <param name="action">Action which should be performed while the file is locked</param>
        void LockFileAccess(string filePath, Action action);
    }
}
