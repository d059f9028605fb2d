namespace Alnotor
{
	using System.Runtime.InteropServices;

	public class MemoryAllocator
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

		///   Enumeration for result SetSystemMemoryDivision
		public enum SetSystemMemoryDivisionResult
		{
			///   Done
			Ok = 0,

			///   changes depend on the current state of the main memory
			NeedReboot = 1,

			///   current status cueses ommitted memory division. It may result crash
			NeedRebootAndTryAgain = 2,

			///   error 
			Failed = 3
		};

		[DllImport("CoreDll.dll", SetLastError = false)]
		public static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);

		/// <summary>
		/// Fills the store page count, the RAM page count and the page size; the page size is
		/// treated as bytes below.
		/// </summary>
		[DllImport("CoreDll.dll", SetLastError = false)]
		public static extern int GetSystemMemoryDivision(
			ref uint lpdwStorePages,
			ref uint lpdwRamPages,
			ref uint lpdwPageSize);

		/// <summary>
		///   set divisinon beteen RAM and main memory for huge memory apps
		///   needs CESystemIOControl privilege
		/// </summary>
		/// <param name="dwStorePage">total main memory in pages</param>
		[DllImport("CoreDll.dll", SetLastError = false)]
		public static extern int SetSystemMemoryDivision(
			uint dwStorePage);

		public static SetSystemMemoryDivisionResult SetStorageMemory(double sizeInMb)
		{
			uint dwStorePages = 0;
			uint dwRamPages = 0;
			uint dwPageSize = 0;
			int retval = GetSystemMemoryDivision(
				ref dwStorePages,
				ref dwRamPages,
				ref dwPageSize);

			// Converts megabytes to whole pages, truncated: 16 MB with 4096-byte pages gives 4096
			// pages.
			uint newStorePageCnt = (uint)(sizeInMb * 1024 * 1024 / dwPageSize);
			int intRes = SetSystemMemoryDivision(newStorePageCnt);
			// The native result is cast as is, so values other than 0–3 match no named member.
			return (SetSystemMemoryDivisionResult)intRes;
		}
	}
}
