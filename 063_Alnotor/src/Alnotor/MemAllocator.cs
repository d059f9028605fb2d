/*
 * Windows CE memory helpers calling CoreDll. One moves the split between storage and program
 * memory; the other reports free physical memory as a megabyte string.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    class MemAllocator
    {
        public struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public uint dwTotalPhys;
            public uint dwAvailPhys;
            public uint dwTotalPageFile;
            public uint dwAvailPageFile;
            public uint dwTotalVirtual;
            public uint dwAvailVirtual;
        }

        [DllImport("CoreDll.DLL")]
        public static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);


        [DllImport("CoreDll.DLL")]
        public static extern int GetSystemMemoryDivision(
            ref uint lpdwStorePages,
            ref uint lpdwRamPages,
            ref uint lpdwPageSize);

        [DllImport("CoreDll.DLL")]
        public static extern int SetSystemMemoryDivision(
            uint dwStorePage);

        public enum SetSystemMemoryDivisionResult
        {
            Ok,
            NeedReboot,
            NeedRebootAndTryAgain,
            Failed,
        }

        public static SetSystemMemoryDivisionResult SetStorageMemory(double sizeInMb)
        {
            uint lpdwStorePages = 0, lpdwRamPages = 0, lpdwPageSize = 0;

            int res1 = GetSystemMemoryDivision(ref lpdwStorePages, ref lpdwRamPages, ref lpdwPageSize);

            // Converts megabytes to pages: 16 MB with a 4096-byte page gives 16 * 1048576 / 4096 =
            // 4096 pages.
            uint pages = (uint)(sizeInMb * 1024 * 1024 / lpdwPageSize);
            int res4 = SetSystemMemoryDivision(pages);
            // The native return value is cast by position in the enum: 0 Ok, 1 NeedReboot, 2
            // NeedRebootAndTryAgain, 3 Failed.
            return (SetSystemMemoryDivisionResult)res4;
        }

        public static string GetAvaibleMemory()
        {
            MEMORYSTATUS ms = new MEMORYSTATUS();
            try
            {
                GlobalMemoryStatus(ref ms);
            }
            catch (Exception)
            {
            }

            // If the native call threw, the struct is still zeroed and the result is "0.000".
            // Otherwise bytes become megabytes with three decimals, using the current culture's
            // decimal separator; for example, 50331648 bytes gives "48.000".
            double phys = ms.dwAvailPhys / 1024d / 1024d;
            return string.Format("{0:0.000}", phys);
        }
    }
}
