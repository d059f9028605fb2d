/*
 * Reads the first 2048 bytes of the assembly's file and returns the PE/COFF header TimeDateStamp
 * (seconds since the Unix epoch) as local time.
 */
using System;
using System.IO;
using System.Reflection;

namespace Alnotor
{
	public static class Assembly_Extensions
	{
		public static DateTime RetrieveAssemblyTimestamp(this Assembly assembly)
		{
			string filePath = assembly.Location;
			byte[] buffer = new byte[2048];

			Stream fileStream = null;
			try
			{
				fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				fileStream.Read(buffer, 0, 2048);
			}
			finally
			{
				if (fileStream != null) fileStream.Close();
			}

			// Offset 0x3C holds the PE header's file offset; the timestamp sits 8 bytes past it,
			// after the signature and the machine and section-count fields.
			int peHeaderIndex = BitConverter.ToInt32(buffer, 0x3C);

			int peSignature = BitConverter.ToInt32(buffer, peHeaderIndex + 8);

			DateTime createdTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			createdTime = createdTime.AddSeconds(peSignature);
			createdTime = createdTime.ToLocalTime();

			return createdTime;
		}
	}
}
