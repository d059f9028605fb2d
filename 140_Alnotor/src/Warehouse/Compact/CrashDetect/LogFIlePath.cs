/*
 * Pairs a log file path with a flag saying whether the file is moved after sending.
 */
namespace Alnotor.Warehouse.Compact.CrashDetect
{
    internal struct LogFilePath
    {
        public string Path;
        public bool NeedMoveAfterSending;

        public LogFilePath(string path, bool needMoveAfterSending)
        {
            Path = path;
            NeedMoveAfterSending = needMoveAfterSending;
        }
    }
}
