// Stand-in for the SEUIC (AutoID7) D300CS SDK's system calls (SEUIC.D300CS.D300SysUI), a device these machines lack:
// the played terminal's UUID is $SEUIC_UUID, written UTF-16 into the caller's buffer as far as it holds.
using System;
using System.Text;

namespace SEUIC.D300CS
{
	public static class D300SysUI
	{
		public static bool GetUUID(byte[] buffer, int length)
		{
			string uuid = Environment.GetEnvironmentVariable("SEUIC_UUID");
			if (uuid == null)
				return false;
			byte[] bytes = Encoding.Unicode.GetBytes(uuid);
			Array.Copy(bytes, buffer, Math.Min(bytes.Length, length));
			return true;
		}
	}
}
