using System;
using System.Runtime.InteropServices;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// The TCP table of iphlpapi.dll, as AppInstanceServer.GetTcpConnections reads it (written from that caller).
	/// </summary>
	internal static class NativeMethods
	{
		public enum TCP_TABLE_CLASS
		{
			TCP_TABLE_BASIC_LISTENER,
			TCP_TABLE_BASIC_CONNECTIONS,
			TCP_TABLE_BASIC_ALL,
			TCP_TABLE_OWNER_PID_LISTENER,
			TCP_TABLE_OWNER_PID_CONNECTIONS,
			TCP_TABLE_OWNER_PID_ALL,
			TCP_TABLE_OWNER_MODULE_LISTENER,
			TCP_TABLE_OWNER_MODULE_CONNECTIONS,
			TCP_TABLE_OWNER_MODULE_ALL
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct MIB_TCPTABLE_OWNER_PID
		{
			public uint dwNumEntries;
		}

		/// <summary>
		/// LocalPort is the port number in host order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MIB_TCPROW_OWNER_PID
		{
			public uint state;
			public uint localAddr;
			public byte localPort1;
			public byte localPort2;
			public byte localPort3;
			public byte localPort4;
			public uint remoteAddr;
			public byte remotePort1;
			public byte remotePort2;
			public byte remotePort3;
			public byte remotePort4;
			public int owningPid;

			public ushort LocalPort
			{
				get { return (ushort)((localPort1 << 8) + localPort2); }
			}
		}

		[DllImport("iphlpapi.dll", SetLastError = true)]
		public static extern uint GetExtendedTcpTable(IntPtr pTcpTable, ref int dwOutBufLen, bool sort, int ipVersion, TCP_TABLE_CLASS tblClass, int reserved);
	}
}
