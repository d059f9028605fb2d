using System;

namespace Alnotor
{
    /// <summary>
    /// A writer that Log hands its entries to once it is set as Log.Provider (NLogger, FileLogger).
    /// </summary>
    public interface ILogProvider
    {
        bool IsInitialized { get; }

        void Write(string additionText, Exception ex, Log.LogType logType);

        void ProcessMessage(string message, bool stackTrace);

        void Shutdown();
    }
}
