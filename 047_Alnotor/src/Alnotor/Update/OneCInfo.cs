using System;

namespace Alnotor.Update
{
	/// <summary>
	/// Установленная платформа 1С:Предприятие: версия и путь к 1cv8.exe
	/// </summary>
	public class OneCInfo
	{
		public OneCInfo(Version version, string strPath)
		{
			Version = version;
			Path = strPath;
		}

		public Version Version { get; private set; }
		public string Path { get; private set; }

		public override string ToString()
		{
			return Version + " (" + Path + ")";
		}
	}
}
