/*
 * Reports how many bytes of read-write committed memory the process named in ProgramFileName is
 * using. The ZalvaVikMemoryUsage getter looks up a process index once through
 * ToolHelp.GetProcessIndex and caches it. On every read it passes that index to
 * GetProcessMemoryUsage, which fills a PROCVMINFO through CeGetProcVMInfo and the coredll
 * KernelLibIoControl call. The getter returns -1 while no index is found.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Compact
{
    public class ProcessMemorySniffer
    {
        public const int KMOD_CORE = 1;
        private const int IOCTL_KLIB_GETPROCMEMINFO = 8;
        public struct PROCVMINFO
        {
            public int hProc;
            public int cbRwMemUsed;      // RW committed memory in bytes
        }

        [DllImport("coredll.dll", SetLastError =true)]
        private static extern bool KernelLibIoControl(IntPtr hLib, int dwIoControlCode,
            IntPtr lpOutBuf, int nInBufSize, ref PROCVMINFO lpInBuf, int nOutBufSize, IntPtr lpBytesReturned);
        private static int GetProcessMemoryUsage(int processIndex)
        {
            PROCVMINFO procMemInfo = new PROCVMINFO();
            // The bool result is discarded, so if nothing is written, cbRwMemUsed keeps its
            // default of 0 and 0 is returned.
            CeGetProcVMInfo(processIndex, IOCTL_KLIB_GETPROCMEMINFO, ref procMemInfo);
            int res = procMemInfo.cbRwMemUsed;
            return res;
        }
        public static string ProgramFileName = "ZalvaVik.exe";

        /// <summary>
        /// Holds the cached process index, not a memory size; -1 means none was found yet, so a
        /// failed lookup is retried on the next read.
        /// </summary>
        private static int _zalvaVikMemoryUsage = -1;
        public static int ZalvaVikMemoryUsage
        {
            get
            {
                if(_zalvaVikMemoryUsage == -1)
                {
                    _zalvaVikMemoryUsage = ToolHelp.GetProcessIndex(ProgramFileName);
                    if(_zalvaVikMemoryUsage == -1)
                    {
                        return -1;
                    }
                }
                return GetProcessMemoryUsage(_zalvaVikMemoryUsage);
            }
        }
        private static bool CeGetProcVMInfo(int idxProc, int cbSize, ref PROCVMINFO pinfo)
        {
            return KernelLibIoControl(new IntPtr(KMOD_CORE), IOCTL_KLIB_GETPROCMEMINFO, IntPtr.Zero, idxProc, ref pinfo, cbSize, IntPtr.Zero);
        }
    }
}
