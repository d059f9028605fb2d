// Stand-in for OpenNETCF.Win32.Core (the Smart Device Framework's device helpers): GetDeviceID, the device's unique id, as
// CE's KernelIoControl(IOCTL_HAL_GET_DEVICEID) gives it (played by stubs/native/coredll): the preset and platform ids'
// bytes as hex. Called by 152's CP30 driver.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace OpenNETCF.Win32
{
	public static class Core
	{
		[DllImport("coredll.dll", SetLastError = true)]
		static extern int KernelIoControl(int code, IntPtr inBuf, int inSize, byte[] outBuf, int outSize, ref int returned);

		public static string GetDeviceID()
		{
			byte[] data = new byte[256];
			int returned = 0;
			if (KernelIoControl(0x01010054, IntPtr.Zero, 0, data, data.Length, ref returned) == 0)
				throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
			StringBuilder id = new StringBuilder();
			for (int field = 4; field <= 12; field += 8)
				for (int i = 0; i < BitConverter.ToInt32(data, field + 4); i++)
					id.Append(data[BitConverter.ToInt32(data, field) + i].ToString("X2"));
			return id.ToString();
		}
	}
}
