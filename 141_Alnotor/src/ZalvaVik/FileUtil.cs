using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Alnotor.ZalvaVik
{
	/// <summary>
	/// Which processes hold a file open, through the Windows Restart Manager. Written from its callers
	/// (BackupTools, AppDescription), which show the result in their lock messages and catch its errors.
	/// </summary>
	public static class FileUtil
	{
		[StructLayout(LayoutKind.Sequential)]
		struct RM_UNIQUE_PROCESS
		{
			public int dwProcessId;
			public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct RM_PROCESS_INFO
		{
			public RM_UNIQUE_PROCESS Process;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string strAppName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string strServiceShortName;
			public int ApplicationType;
			public uint AppStatus;
			public uint TSSessionId;
			[MarshalAs(UnmanagedType.Bool)] public bool bRestartable;
		}

		[DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
		static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

		[DllImport("rstrtmgr.dll")]
		static extern int RmEndSession(uint pSessionHandle);

		[DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
		static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

		[DllImport("rstrtmgr.dll")]
		static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

		public static List<Process> WhoIsLocking(string path)
		{
			uint handle;
			int res = RmStartSession(out handle, 0, Guid.NewGuid().ToString());
			if (res != 0)
				throw new Exception("RmStartSession: " + res);
			List<Process> processes = new List<Process>();
			try
			{
				res = RmRegisterResources(handle, 1, new string[] { path }, 0, null, 0, null);
				if (res != 0)
					throw new Exception("RmRegisterResources: " + res);
				uint needed, count = 0, reasons = 0;
				res = RmGetList(handle, out needed, ref count, null, ref reasons);
				if (res == 234) // ERROR_MORE_DATA: needed holds the count
				{
					RM_PROCESS_INFO[] infos = new RM_PROCESS_INFO[needed];
					count = needed;
					res = RmGetList(handle, out needed, ref count, infos, ref reasons);
					if (res != 0)
						throw new Exception("RmGetList: " + res);
					for (int i = 0; i < count; i++)
					{
						try { processes.Add(Process.GetProcessById(infos[i].Process.dwProcessId)); }
						catch (ArgumentException) { } // the process has ended meanwhile
					}
				}
				else if (res != 0)
					throw new Exception("RmGetList: " + res);
			}
			finally
			{
				RmEndSession(handle);
			}
			return processes;
		}

		/// <summary>
		/// The holders as "name (pid)", comma separated; null when none holds the file.
		/// </summary>
		public static string WhoIsLockingStr(string path)
		{
			List<string> names = WhoIsLocking(path).ConvertAll(p => string.Format("{0} ({1})", p.ProcessName, p.Id));
			return names.Count == 0 ? null : string.Join(", ", names.ToArray());
		}
	}
}
