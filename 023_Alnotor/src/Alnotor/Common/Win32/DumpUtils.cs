using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Alnotor.Common.Win32
{
    /// <summary>MINIDUMP_TYPE flags (dbghelp.h) that ConnectionCollector asks for.</summary>
    [Flags]
    public enum MinidumpType : uint
    {
        MiniDumpWithFullMemory = 0x00000002,
        MiniDumpWithHandleData = 0x00000004,
        MiniDumpWithUnloadedModules = 0x00000020,
        MiniDumpWithFullMemoryInfo = 0x00000800,
        MiniDumpWithThreadInfo = 0x00001000,
    }

    /// <summary>
    /// Writes a dump of the current process into a folder (dbghelp's MiniDumpWriteDump), named after the process
    /// and the time.
    /// </summary>
    public static class DumpUtils
    {
        [DllImport("dbghelp.dll", SetLastError = true)]
        static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeFileHandle hFile, MinidumpType dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        public static void WriteDump(string folder, MinidumpType dumpType)
        {
            Directory.CreateDirectory(folder);
            Process process = Process.GetCurrentProcess();
            string fileName = Path.Combine(folder, process.ProcessName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".dmp");
            using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                if (!MiniDumpWriteDump(process.Handle, (uint)process.Id, file.SafeFileHandle, dumpType, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }
    }
}
