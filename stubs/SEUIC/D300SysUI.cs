// Stand-in for the SEUIC (AutoID) D300 SDK's system calls (D300.System.D300SysUI), a device these machines lack: the
// played terminal's UUID is $SEUIC_UUID and its model $SEUIC_MODEL, both UTF-16 as the device gives them: the UUID into
// the caller's buffer, the model as bytes of its own length.
using System.Text;

namespace D300.System
{
	public static class D300SysUI
	{
		public struct OSVERSION
		{
			public byte[] DeviceMajorVersion;
		}

		public static bool GetUUID(byte[] buffer, int length)
		{
			return Fill(global::System.Environment.GetEnvironmentVariable("SEUIC_UUID"), buffer, length);
		}

		public static bool GetDeviceConfigInfo(ref OSVERSION version)
		{
			string model = global::System.Environment.GetEnvironmentVariable("SEUIC_MODEL");
			version.DeviceMajorVersion = model == null ? null : Encoding.Unicode.GetBytes(model);
			return model != null;
		}

		static bool Fill(string value, byte[] buffer, int length)
		{
			if (value == null)
				return false;
			byte[] bytes = Encoding.Unicode.GetBytes(value);
			global::System.Array.Copy(bytes, buffer, global::System.Math.Min(bytes.Length, length));
			return true;
		}
	}
}
