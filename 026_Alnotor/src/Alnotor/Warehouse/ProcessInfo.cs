using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Информация о запущенном процессе (Windows)
    /// </summary>
    [ComVisible(false)]
    public class ProcessInfo
    {
        /// <summary>
        /// ComVisible(false) on the class keeps it out of what COM clients see. Values are set only
        /// here and there are no setters, so an instance never changes after construction.
        /// </summary>
        public ProcessInfo(uint processId, string exeFile, string cmdLine)
        {
            this.processId = processId;
            this.exeFile = exeFile;
            this.cmdLine = cmdLine;
        }

        private uint processId;
        /// <summary>
        /// Идентификатор процесса
        /// </summary>
        public uint ProcessId
        {
            get { return processId; }
        }

        private string exeFile;
        /// <summary>
        /// Полный путь к исполняемому файлу
        /// </summary>
        public string ExeFile
        {
            get { return exeFile; }
        }

        private string cmdLine;
        /// <summary>
        /// Полная командная строка для запуска процесса
        /// </summary>
        public string CmdLine
        {
            get { return cmdLine; }
        }
    }
}
