using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Sequential layout must keep the native field order; reordering fields changes the offsets
	/// the native side reads.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct CEPROCESSENTRY
	{
		public UInt32 cntUsage;
		public UInt32 dwProcessID;
		public UInt32 dwDefaultHeapID;
		public UInt32 dwModuleID;
		public UInt32 cntThreads;
		public UInt32 dwParentProcessID;
		public UInt32 dwFlags;
		// For compatibility with the windows CE PROCESSENTRY32 we use
		// Byte[] instead of String 
		// (will need to convert to unicode before use)
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 260 * 2)]
		public Byte[] szExeFile;
		/// <summary>
		/// 520 bytes hold 260 two-byte characters, the same size as szExeFile.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 260 * 2)]
		public Byte[] szCmdLine;
		public UInt32 dwMemoryBase;
		public UInt32 dwAccessKey;
		public UInt32 dwDefaultHeapSize;
		public UInt32 dwKernelTime;
		public UInt32 dwUserTime;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct GetProcessListResult
	{
		/// <summary>
		/// The count comes first, followed by a single inline entry.
		/// </summary>
		public Int32 nEntries;
		public CEPROCESSENTRY pe;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct GetProcessListParams
	{
		/// <summary>
		/// In a struct, bool marshals by default as a 4-byte Win32 BOOL.
		/// </summary>
		public bool bIncludeHeapUsage;
	}
}
